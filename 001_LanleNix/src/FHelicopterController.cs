/*
 * Helicopter vehicle controller that adds nothing to FVehicleController's behaviour.
 */
using UnityEngine;

public class FHelicopterController : FVehicleController
{

}

/*
 * Car vehicle type; adds nothing to FVehicle's behaviour here.
 */
using UnityEngine;

public class FVehicle_Car : FVehicle {
}

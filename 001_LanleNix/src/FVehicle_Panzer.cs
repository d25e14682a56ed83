/*
 * Panzer vehicle type; declares nothing beyond what FVehicle provides.
 */
using UnityEngine;

public class FVehicle_Panzer : FVehicle {
}

/*
 * Helicopter type; inherits passenger roping and crash fall from FVehicle_Aircraft.
 */
using UnityEngine;

public class FVehicle_Helicopter : FVehicle_Aircraft {
	
}

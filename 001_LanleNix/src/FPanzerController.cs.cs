/*
 * A vehicle controller that overrides the start-of-reload notification to do nothing.
 */
using UnityEngine;

public class FPanzerController : FVehicleController
{
	public override void NotifyStartReload(FWeapon weapon)
	{
	}
}

/*
 * Static state shared by the version-update callbacks; ResetState returns every field to its
 * starting value before a new run.
 */
using UnityEngine;

public static class GlobalVariables
{
	
	public static bool bGetVersion;
	public static bool bSuccess;

	public static ulong progress;

	public static uint uErr = 0;

	public static void ResetState()
	{
		uErr = 0;
		bGetVersion = false;
		bSuccess = false;
		progress = 0;
	}

}

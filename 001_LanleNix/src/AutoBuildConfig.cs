/*
 * Holds static boolean switches for auto-build asset-bundle modes and result logging; only their
 * defaults are set here.
 */
using UnityEngine;

public class AutoBuildConfig 
{
	public static bool AUTO_BUILD_MODE_ALL_AB = false;
	public static bool AUTO_BUILD_MODE_EXTRACT = true;
	public static bool AUTO_BUILD_MODE_NORMAL_AB = false;
    public static bool AUTO_BUILD_AB_RESULT_LOG = true;
}

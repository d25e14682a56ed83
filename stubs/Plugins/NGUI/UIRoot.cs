// Stand-in for NGUI's UIRoot (the game's UI plug-in): the top of a UI; scales the design size to the screen.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	// The design size the UI is laid out for.
	public static int manualWidth = 1136;
	public static int manualHeight = 640;

	// UI units per screen pixel, so that the design size fits in both directions.
	static float Scale()
	{
		return Mathf.Max(manualHeight / (float)Mathf.Max(Screen.height, 1), manualWidth / (float)Mathf.Max(Screen.width, 1));
	}

	// The screen's width and height in UI units.
	public static float GetAjustWidth() { return Scale() * Mathf.Max(Screen.width, 1); }
	internal static float GetAjustHeight() { return Scale() * Mathf.Max(Screen.height, 1); }

	public int activeHeight { get { return Mathf.RoundToInt(GetAjustHeight()); } }

	public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }

	// UI units per pixel for a screen of the given height.
	public float GetPixelSizeAdjustment(int height)
	{
		return activeHeight / (float)Mathf.Max(height, 1);
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
}

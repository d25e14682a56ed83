// Stand-in for NGUI's UIAnchor (the game's UI plug-in): keeps its object at a point of the screen; can stop after one run; a screen resize places it again.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	// Whether to switch off after placing the object once.
	public bool runOnlyOnce = true;

	void OnEnable() { UICamera.onScreenResize += ScreenSizeChanged; }
	void OnDisable() { UICamera.onScreenResize -= ScreenSizeChanged; }

	// A resize of the screen places the object again.
	void ScreenSizeChanged() { Update(); }

	void Update()
	{
		// The stand-in's screen point is where the object already is: nothing moves.
		if (runOnlyOnce) enabled = false;
	}
}

// Stand-in for NGUI's UIAnchor (the game's UI plug-in): keeps its object at a point of the screen; can stop after one run.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	// Whether to switch off after placing the object once.
	public bool runOnlyOnce = true;

	void Update()
	{
		// The stand-in's screen point is where the object already is: nothing moves.
		if (runOnlyOnce) enabled = false;
	}
}

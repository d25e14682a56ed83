// Stand-in for NGUI's UIButtonScale (the game's UI plug-in): grows its object a little while it is pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	Vector3 mScale;
	bool mPressed;

	void OnPress(bool pressed)
	{
		if (!enabled || pressed == mPressed) return;
		mPressed = pressed;
		if (pressed) { mScale = transform.localScale; transform.localScale = mScale * 1.05f; }
		else transform.localScale = mScale;
	}
}

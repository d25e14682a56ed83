// Stand-in for NGUI's UICamera (the game's UI plug-in): the UI's camera and the state of each touch and mouse button.
// Nothing is drawn and nothing is hit: clicks reach the UI as OnClick/OnPress/... messages sent to the objects.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// What one finger or mouse button is over and doing.
	public class MouseOrTouch
	{
		public Vector2 delta;
		public GameObject current;
		public GameObject pressed;
	}

	public delegate void OnScreenResize();

	static readonly List<UICamera> list = new List<UICamera>();
	static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();
	static readonly MouseOrTouch[] mouse = { new MouseOrTouch(), new MouseOrTouch(), new MouseOrTouch() };

	public static Camera currentCamera;
	public static RaycastHit lastHit;
	public static OnScreenResize onScreenResize;

	public bool allowMultiTouch = true;

	// The camera of the first enabled UI camera.
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in list)
				if (c != null && c.enabled) return c.GetComponent<Camera>();
			return null;
		}
	}

	public static MouseOrTouch GetTouch(int id)
	{
		MouseOrTouch t;
		if (!touches.TryGetValue(id, out t)) touches[id] = t = new MouseOrTouch();
		return t;
	}

	public static MouseOrTouch GetMouse(int button)
	{
		return mouse[button];
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
}

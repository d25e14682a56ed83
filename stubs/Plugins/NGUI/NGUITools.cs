// Stand-in for NGUI's NGUITools (the game's UI plug-in): helpers acting on the engine's object hierarchy.
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	// Plays a clip once through the scene's audio listener; null when there is none or the sound is off.
	public static AudioSource PlaySound(AudioClip clip)
	{
		if (clip == null || soundVolume < 0.01f) return null;
		AudioListener listener = Object.FindObjectOfType<AudioListener>();
		if (listener == null) return null;
		AudioSource source = listener.GetComponent<AudioSource>();
		if (source == null) source = listener.gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip, soundVolume);
		return source;
	}

	// A copy of the prefab under parent, with the prefab's local placement and the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (parent != null) Attach(parent, go, prefab.transform);
		return go;
	}

	// A new child object carrying a new T.
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		if (parent != null) Attach(parent, go, null);
		return go.AddComponent<T>();
	}

	static void Attach(GameObject parent, GameObject go, Transform placement)
	{
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = placement != null ? placement.localPosition : Vector3.zero;
		t.localRotation = placement != null ? placement.localRotation : Quaternion.identity;
		t.localScale = placement != null ? placement.localScale : Vector3.one;
		go.layer = parent.layer;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	// A button is clickable while enabled with an enabled collider (or none).
	internal static bool IsClickable(MonoBehaviour button)
	{
		Collider c = button.GetComponent<Collider>();
		return button.enabled && (c == null || c.enabled);
	}

	// Switches its collider, or the button itself when it has none.
	internal static void SetClickable(MonoBehaviour button, bool state)
	{
		Collider c = button.GetComponent<Collider>();
		if (c != null) c.enabled = state;
		else button.enabled = state;
	}

	// Raises the depth of the panels under go by adjustment, or of its widgets when it has no panel.
	public static void AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null) return;
		UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
		if (panels.Length > 0)
		{
			foreach (UIPanel p in panels) p.depth += adjustment;
			return;
		}
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) w.depth += adjustment;
	}

	// Fits go's box collider to its widget, or to the widgets under it.
	public static void UpdateWidgetCollider(GameObject go)
	{
		BoxCollider box = go != null ? go.GetComponent<BoxCollider>() : null;
		if (box == null) return;
		Bounds b = CalculateRelativeWidgetBounds(go.transform, go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
	}

	// The bounds of the widgets under content (itself included), in relativeTo's space.
	internal static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			foreach (Vector3 c in w.worldCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(c);
				if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}
}

// Stand-in for NGUI's UIRect (the game's UI plug-in): a rectangle that can anchor its sides to another object.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	// One side's anchor: a point between the target's two edges (relative 0..1) plus a pixel offset.
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
		public UIRect rect;

		internal AnchorPoint(float relative) { this.relative = relative; }

		// The anchored position along one axis, in world space (a point on the target's edge).
		internal Vector3 GetWorldPoint(bool horizontal)
		{
			if (target == null) return Vector3.zero;
			if (rect == null) rect = target.GetComponent<UIRect>();
			if (rect == null) return target.position;
			Vector3[] c = rect.worldCorners;
			return horizontal ? Vector3.Lerp(c[0], c[3], relative) : Vector3.Lerp(c[0], c[1], relative);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	public abstract float alpha { get; set; }
	public abstract Vector3[] localCorners { get; }
	// The local corners in world space.
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	protected bool isAnchored
	{
		get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; }
	}

	// Anchors every side to the whole of the given object.
	public void SetAnchor(GameObject go)
	{
		SetAnchor(go, 0, 0, 0, 0);
	}

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		Set(leftAnchor, t, 0f, left);
		Set(rightAnchor, t, 1f, right);
		Set(bottomAnchor, t, 0f, bottom);
		Set(topAnchor, t, 1f, top);
		ResetAnchors();
		UpdateAnchors();
	}

	static void Set(AnchorPoint a, Transform t, float relative, int absolute)
	{
		a.target = t;
		a.relative = relative;
		a.absolute = absolute;
	}

	// Looks the anchor targets' rectangles up again.
	public void ResetAnchors()
	{
		leftAnchor.rect = Find(leftAnchor);
		rightAnchor.rect = Find(rightAnchor);
		bottomAnchor.rect = Find(bottomAnchor);
		topAnchor.rect = Find(topAnchor);
	}

	static UIRect Find(AnchorPoint a)
	{
		return a.target != null ? a.target.GetComponent<UIRect>() : null;
	}

	// Moves the anchored sides to their targets now.
	public void UpdateAnchors()
	{
		if (isAnchored) OnAnchor();
	}

	protected virtual void OnAnchor() { }

	// Anchored rectangles follow their targets every frame.
	public void Update()
	{
		if (isAnchored) OnAnchor();
	}
}

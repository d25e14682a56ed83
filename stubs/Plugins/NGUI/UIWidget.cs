// Stand-in for NGUI's UIWidget (the game's UI plug-in): a rectangle with colour, depth, size and pivot; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(value, 0); MarkAsChanged(); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = Mathf.Max(value, 0); MarkAsChanged(); }
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; MarkAsChanged(); } }

	// Where the pivot sits in the rectangle: (0,0) bottom-left to (1,1) top-right.
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	// Bottom-left, top-left, top-right and bottom-right, relative to the pivot.
	public override Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * width, y0 = -po.y * height, x1 = x0 + width, y1 = y0 + height;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	// Midpoints of the left, top, right and bottom edges, in relativeTo's space (world space if null).
	public Vector3[] GetSides(Transform relativeTo)
	{
		Vector3[] c = worldCorners;
		Vector3[] s = new Vector3[] {
			Vector3.Lerp(c[0], c[1], 0.5f), Vector3.Lerp(c[1], c[2], 0.5f),
			Vector3.Lerp(c[2], c[3], 0.5f), Vector3.Lerp(c[3], c[0], 0.5f) };
		if (relativeTo != null)
			for (int i = 0; i < 4; i++) s[i] = relativeTo.InverseTransformPoint(s[i]);
		return s;
	}

	// There are no draw calls: nothing is drawn.
	public UIDrawCall drawCall { get { return null; } }

	protected virtual void MarkAsChanged() { }

	// Snaps the position to whole units; sprites and textures also take their source's size.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}

	// Fits a box collider on this object to the widget's rectangle.
	public void ResizeCollider()
	{
		NGUITools.UpdateWidgetCollider(gameObject);
	}

	// Moves the anchored sides: each side goes to its target's edge plus its offset, in the parent's space.
	protected override void OnAnchor()
	{
		Transform parent = transform.parent;
		Vector3[] c = localCorners;
		Vector3 pos = transform.localPosition;
		float left = pos.x + c[0].x, right = pos.x + c[2].x, bottom = pos.y + c[0].y, top = pos.y + c[2].y;
		if (leftAnchor.target != null) left = Side(leftAnchor, parent, true);
		if (rightAnchor.target != null) right = Side(rightAnchor, parent, true);
		if (bottomAnchor.target != null) bottom = Side(bottomAnchor, parent, false);
		if (topAnchor.target != null) top = Side(topAnchor, parent, false);
		Vector2 po = pivotOffset;
		mWidth = Mathf.Max(Mathf.RoundToInt(right - left), 0);
		mHeight = Mathf.Max(Mathf.RoundToInt(top - bottom), 0);
		transform.localPosition = new Vector3(Mathf.Lerp(left, right, po.x), Mathf.Lerp(bottom, top, po.y), pos.z);
		MarkAsChanged();
	}

	static float Side(AnchorPoint a, Transform parent, bool horizontal)
	{
		Vector3 p = a.GetWorldPoint(horizontal);
		if (parent != null) p = parent.InverseTransformPoint(p);
		return (horizontal ? p.x : p.y) + a.absolute;
	}
}

// Stand-in for NGUI's UIScrollView (the game's UI plug-in): moves a clipped panel over its content, kept inside the clip region.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }

	public delegate void OnDragFinished();

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	public OnDragFinished onDragFinished;

	UIPanel mPanel;
	bool mPressed;

	public UIPanel panel
	{
		get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; }
	}

	// The content's bounds in the panel's space.
	Bounds bounds { get { return NGUITools.CalculateRelativeWidgetBounds(transform, transform); } }

	// Moves the content and the clip region together, so the content shifts within the view.
	void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		if (panel != null) panel.clipOffset -= new Vector2(relative.x, relative.y);
	}

	// Scrolls to a point of the content: 0 shows its left/top edge, 1 its right/bottom edge.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;
		Bounds b = bounds;
		Vector4 clip = panel.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float cx = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float cy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		Vector3 rel = new Vector3(0f, 0f, 0f);
		if (movement != Movement.Vertical && b.size.x > clip.z) rel.x = clip.x - cx;
		if (movement != Movement.Horizontal && b.size.y > clip.w) rel.y = clip.y - cy;
		MoveRelative(rel);
	}

	// Back to the content's top-left.
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	// Brings the content back inside the clip region, at once or with a spring; true when it had to move.
	public bool RestrictWithinBounds(bool instant)
	{
		if (panel == null) return false;
		Bounds b = bounds;
		Vector4 clip = panel.finalClipRegion;
		Vector3 rel = new Vector3(Offset(b.min.x, b.max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f, true),
			Offset(b.min.y, b.max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f, false), 0f);
		if (movement == Movement.Horizontal) rel.y = 0f;
		if (movement == Movement.Vertical) rel.x = 0f;
		if (rel.sqrMagnitude < 0.01f) return false;
		if (instant) MoveRelative(rel);
		else SpringPanel.Begin(gameObject, transform.localPosition + rel, 13f);
		return true;
	}

	// How far content [min, max] must move to sit inside the view [vmin, vmax]; content smaller
	// than the view keeps to its left or top edge.
	static float Offset(float min, float max, float vmin, float vmax, bool horizontal)
	{
		if (max - min <= vmax - vmin) return horizontal ? vmin - min : vmax - max;
		if (min > vmin) return vmin - min;
		if (max < vmax) return vmax - max;
		return 0f;
	}

	// Pressing stops the content; letting go puts it back within the bounds and ends the drag.
	public void Press(bool pressed)
	{
		mPressed = pressed;
		if (pressed) return;
		if (restrictWithinPanel) RestrictWithinBounds(false);
		if (onDragFinished != null) onDragFinished();
	}

	// Follows a drag by delta (in UI units) along the allowed direction.
	internal void Drag(Vector2 delta)
	{
		if (!mPressed || !enabled) return;
		Vector3 rel = new Vector3(movement == Movement.Vertical ? 0f : delta.x, movement == Movement.Horizontal ? 0f : delta.y, 0f);
		MoveRelative(rel);
	}
}

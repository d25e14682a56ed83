// Stand-in for NGUI's UITable (the game's UI plug-in): stacks the active children top to bottom by their widgets' heights.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Each active child goes right under the one before, its top-left at the table's left edge.
	public void Reposition()
	{
		float y = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			Bounds b = NGUITools.CalculateRelativeWidgetBounds(t, t);
			t.localPosition = new Vector3(-b.min.x, y - b.max.y, t.localPosition.z);
			y -= b.size.y;
		}
	}
}

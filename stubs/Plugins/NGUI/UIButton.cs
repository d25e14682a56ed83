// Stand-in for NGUI's UIButton (the game's UI plug-in): a click runs its onClick list while it is enabled; it tints its widget.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// The button whose onClick list is running.
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] Color mDefaultColor;
	[SerializeField] bool mColorRead;
	static readonly Color disabledColor = Color.grey;

	// The widget's colour while enabled; read from the widget at first.
	public Color defaultColor
	{
		get
		{
			if (!mColorRead) { UIWidget w = GetComponent<UIWidget>(); mDefaultColor = w != null ? w.color : Color.white; mColorRead = true; }
			return mDefaultColor;
		}
		set { mDefaultColor = value; mColorRead = true; }
	}

	// Clickable when enabled with an enabled collider (or none).
	public bool isEnabled
	{
		get { return NGUITools.IsClickable(this); }
		set
		{
			NGUITools.SetClickable(this, value);
			UpdateColor(value, true);
		}
	}

	// Tints the widget with the colour of the button's state.
	public void UpdateColor(bool immediate)
	{
		UpdateColor(isEnabled, immediate);
	}

	// Tints the widget with the enabled or disabled colour.
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UIWidget w = GetComponent<UIWidget>();
		Color c = defaultColor;
		if (w != null) w.color = shouldBeEnabled ? c : disabledColor;
	}

	void OnClick()
	{
		if (!isEnabled) return;
		UIButton before = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = before;
	}
}

// Stand-in for NGUI's UIToggle (the game's UI plug-in): an on/off value; a click flips it, toggles of one group are exclusive.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	// The toggle whose onChange list is running.
	public static UIToggle current;

	// Toggles sharing a group number other than 0 are exclusive.
	public int group;
	public bool startsActive;
	// Whether the last active toggle of a group may be turned off.
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	// The state itself; setting it directly bypasses the group and the callbacks.
	public bool mIsActive;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else Set(value, false);
		}
	}

	// The active toggle of the group, or null.
	public static UIToggle GetActiveToggle(int group)
	{
		foreach (UIToggle t in list)
			if (t != null && t.group == group && t.mIsActive) return t;
		return null;
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		// Starting active counts as a change; starting off does not.
		mStarted = true;
		mIsActive = false;
		if (startsActive) Set(true, true);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	// A forced change may leave a group with none active.
	void Set(bool state, bool force)
	{
		if (!force && !state && !optionCanBeNone && group != 0 && mIsActive)
		{
			bool other = false;
			foreach (UIToggle t in list)
				if (t != this && t.group == group && t.mIsActive) other = true;
			if (!other) return;
		}
		if (mIsActive == state) return;
		mIsActive = state;
		if (state && group != 0)
		{
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false, true);
		}
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}

// Stand-in for NGUI's UIInput (the game's UI plug-in): an edit box's text, shown on its label; changes run onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad }

	// The input being typed in.
	static UIInput selection;

	public UILabel label;
	// At most this many characters; 0 for no limit.
	public int characterLimit;
	public KeyboardType keyboardType = KeyboardType.Default;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";

	public bool isSelected { get { return selection == this; } }

	// Shown while the value is empty.
	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; UpdateLabel(); }
	}

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			if (v == mValue) return;
			mValue = v;
			UpdateLabel();
			EventDelegate.Execute(onChange);
		}
	}

	void UpdateLabel()
	{
		if (label != null) label.text = mValue.Length > 0 ? mValue : mDefaultText;
	}

	void OnSelect(bool selected)
	{
		if (selected) selection = this;
		else if (selection == this) selection = null;
	}
}

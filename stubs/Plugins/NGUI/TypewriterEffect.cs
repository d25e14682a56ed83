// Stand-in for NGUI's TypewriterEffect (the game's UI plug-in): reveals its label's text a few characters per second.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	UILabel mLabel;
	string mFullText;
	int mOffset;
	float mNext;

	// Starts revealing the label's text again from the beginning.
	public void Replay()
	{
		mFullText = null;
		enabled = true;
	}

	void OnEnable()
	{
		mFullText = null;
	}

	void Update()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel == null) return;
		if (mFullText == null)
		{
			mFullText = mLabel.text;
			mOffset = 0;
			mNext = RealTime.time;
		}
		while (mOffset < mFullText.Length && mNext <= RealTime.time)
		{
			int tag = NGUIText.encoding ? NGUIText.TagLength(mFullText, mOffset) : 0;
			mOffset += tag > 0 ? tag : 1;
			if (tag == 0) mNext += 1f / Mathf.Max(charsPerSecond, 1);
		}
		mLabel.text = mFullText.Substring(0, mOffset);
		if (mOffset >= mFullText.Length) enabled = false;
	}
}

// Stand-in for NGUI's UITweener (the game's UI plug-in): moves a value from 'from' to 'to' over its duration with the player loop.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut, BounceIn }
	public enum Style { Once, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	// Whether the tween runs on being enabled; when off it waits for a Play call.
	public bool autoPlay = true;

	public List<EventDelegate> onFinished = new List<EventDelegate>();
	// Also told by message when the tween finishes.
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	int mDirection = 1;
	bool mStarted;
	bool mPlayCalled;
	float mStartTime;

	float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; } }

	void Update()
	{
		if (!autoPlay && !mPlayCalled) return;
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;
		mFactor += amountPerDelta * (ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime);

		if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1; }
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			mPlayCalled = false;
			Finish();
		}
		else Sample(mFactor, false);
	}

	void Finish()
	{
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		if (onFinished != null) onFinished.Remove(del);
	}

	// Applies the value at the given point of the tween (0 = from, 1 = to), eased by the method.
	protected void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseInOut: f = f * f * (3f - 2f * f); break;
			case Method.BounceIn: f = 1f - Bounce(1f - f); break;
		}
		OnUpdate(f, isFinished);
	}

	// A ball dropped from 1 to 0 bouncing three times, mirrored so it ends at 1.
	static float Bounce(float f)
	{
		if (f < 1f / 2.75f) return 7.5625f * f * f;
		if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
		if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		mPlayCalled = true;
		enabled = true;
	}

	// Goes back to where the current direction starts; the delay counts again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0 ? 1f : 0f;
		Sample(mFactor, false);
	}

	// Shows the start ('from') value, ready to play forward.
	public void OnResetToStart()
	{
		mStarted = false;
		mDirection = 1;
		mFactor = 0f;
		Sample(0f, false);
	}

	// Shows the end ('to') value.
	public void OnResetToEnd()
	{
		mStarted = false;
		mFactor = 1f;
		Sample(1f, false);
	}

	// With no duration the tween shows its end value at once and stops.
	protected void EndIfInstant()
	{
		if (duration > 0f) return;
		Sample(1f, true);
		enabled = false;
	}

	// Gets or adds a T on go and starts it from the beginning over the duration; what an earlier
	// run was to call when it finished is dropped.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.onFinished.Clear();
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1;
		comp.style = Style.Once;
		comp.duration = duration;
		comp.mPlayCalled = true;
		comp.enabled = true;
		return comp;
	}
}

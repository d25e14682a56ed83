/*
 * Fades a UISprite's alpha over a set duration in Update. FadeIn goes from opaque to transparent
 * and FadeOut from transparent to opaque, each ending at the exact limit. Durations under 0.1 s
 * are ignored and leave any running fade unchanged.
 */
using UnityEngine;

public class FStageTransitionMask : MonoBehaviour {
	private UISprite mask = null;
	private bool isFadeIn = false;
	private bool isFadeOut = false;
	private float duration = 0.0f;
	private float totalDeltaTime = 0.0f;

	void Awake ()
	{
		mask = GetComponent<UISprite>();
		mask.alpha = 0.0f;
	}

	public void Restart()
	{
	}

	void Update () {
		// Accumulates even when idle; each fade call resets it to 0.
		totalDeltaTime += Time.smoothDeltaTime;
		if(isFadeIn)
		{
			if(totalDeltaTime >= duration)
			{
				isFadeIn = false;
				mask.alpha = 0.0f;
			}
			else
			{
				mask.alpha = Mathf.Clamp(1.0f - totalDeltaTime / duration,0.0f,1.0f);
			}
		}
		else if(isFadeOut)
		{
			if(totalDeltaTime >= duration)
			{
				isFadeOut = false;
				mask.alpha = 1.0f;
			}
			else
			{
				mask.alpha = Mathf.Clamp(totalDeltaTime / duration,0.0f,1.0f);
			}
		}
	}

	public void FadeOut(float duration)
	{
		if(duration < 0.1f)
			return;

		isFadeOut = true;
		isFadeIn = false;
		totalDeltaTime = 0.0f;
		this.duration = duration;
		if(mask != null)
		{
			mask.alpha = 0.0f;
		}
	}

	public void FadeIn(float duration)
	{
		if(duration < 0.1f)
			return;
		
		isFadeOut = false;
		isFadeIn = true;
		totalDeltaTime = 0.0f;
		this.duration = duration;
		if(mask != null)
		{
			mask.alpha = 1.0f;
		}
	}
}

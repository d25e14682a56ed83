/*
 * Plays a frame animation on the UISprite of the same object by switching its sprite name through
 * FrameSprites, after an optional start delay. Start finds the sprite and resets playback. Update
 * keeps the timing, using real time or scaled game time as ignoreTimeScale says, and after the
 * last frame either wraps to the first or stops. FrameRate is the number of seconds each frame
 * stays on screen, not frames per second.
 */
using UnityEngine;

public class FFrameAnimationLittle : MonoBehaviour
{
    public string[] FrameSprites;
    public int FrameCount;
    public float FrameRate;
    public bool AnimationLoop;

    private UISprite mUISprite;
    private int mCurFrameIndex;
    private bool mCurAnimation;
    private float mNextFrameTime;

    private bool mStarted = false;
    public bool ignoreTimeScale = true;
    public float delay = 0;
    private float mStartTime = 0f;

    void Start()
    {
        if (mUISprite == null)
        {
            mUISprite = GetComponent<UISprite>();
        }
        if (mUISprite == null)
        {
            FDebug.LogWarning("FFrameAnimationLittle UISprite is null..");
        }
        if (FrameSprites.Length <= 0)
        {
            FDebug.LogWarning("FFrameAnimationLittle FrameSprites is empty..");
        }
        if (FrameSprites.Length < FrameCount)
        {
            FDebug.LogWarning("FFrameAnimationLittle FrameCount is out of range..");
        }

        mCurFrameIndex = 0;
        mCurAnimation = true;
        mNextFrameTime = Time.time;
        
        mStarted = false;
        mStartTime = 0f;


        Debug.Log("begin");
    }

    void Update()
    {
        if (!NGUITools.GetActive(gameObject))
        {
            return;
        }

        if (!mCurAnimation)
        {
            return;
        }
        if (mUISprite == null)
        {
            return;
        }
        if (FrameSprites.Length <= 0)
        {
            return;
        }
        ///顺序播放图片
        if (FrameSprites.Length < FrameCount)
        {
            return;
        }

        float currentTime = ignoreTimeScale ? RealTime.time : Time.time;

        // The first Update that passes the checks only sets the start time. With delay 0.5 and
        // currentTime 10, frames begin once the clock passes 10.5.
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = currentTime + delay;
            return;
        }

        if (currentTime < mStartTime) return;

        // This runs on the Update after the last frame was shown, so a non-looping animation keeps
        // its final sprite.
        if (mCurFrameIndex >= FrameCount)
        {
            if (AnimationLoop)
            {
                mCurFrameIndex = 0;
            }
            else
            {
                mCurAnimation = false;
            }
        }
        if (currentTime > mNextFrameTime && mCurFrameIndex < FrameCount)
        {
            // With FrameRate 0.1 and a frame shown at 2.0, the next frame waits until the clock
            // passes 2.1.
            mNextFrameTime = currentTime + FrameRate;
            mUISprite.spriteName = FrameSprites[mCurFrameIndex];
            mCurFrameIndex++;
        }
    }
}

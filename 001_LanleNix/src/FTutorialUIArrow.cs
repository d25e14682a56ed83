/*
 * Animates a tutorial pointer. A click cycle swaps between three frame sprites every FrameRate
 * seconds of real time and starts a ripple that fades the circle sprites in turn. The move methods
 * clear the click flag and start a TweenPosition slide, and LateUpdate turns the click cycle back
 * on 0.6 s later. With loop set, every third time frame 2 appears, the last slide replays from its
 * stored start point.
 */
using UnityEngine;

public class FTutorialUIArrow : MonoBehaviour
{
    public UISprite FrameSprite1;

    public UISprite FrameSprite2;

    public UISprite FrameSprite3;

    /// <summary>
    /// Seconds of real time between two flips of the click cycle.
    /// </summary>
    public float FrameRate;

    public UISprite[] CircleSprites;

    public int CircleFrameCount;

    private float mNextFrameTime;

    private float mNextTimeCircle;

    private bool mIsPlayCircle;

    private int mCurFrameCircle;

    private bool mIsPlayMoveAction;

    private float mPlayMoveTime;

    private bool mIsMoveActionLoop;

    private int mIsClickLoopCount;

    private bool mIsPlayClickAction = true;

    /// <summary>
    /// Start point of the last PlayMoveToSelf slide, which ReplayMoveAction reuses.
    /// PlayMoveToTarget does not change it.
    /// </summary>
    private Vector3 mMoveActionTarget = Vector3.zero;

    public FTutorialUIArrow()
    {
    }

    private void Start()
    {
        // The first flip happens on the first LateUpdate, because the next-flip time is set to
        // now.
        this.mNextFrameTime = RealTime.time;
        if (this.FrameSprite1)
        {
            this.FrameSprite1.gameObject.SetActive(true);
        }
        if (this.FrameSprite2)
        {
            this.FrameSprite2.gameObject.SetActive(false);
        }
        if (this.FrameSprite3)
        {
            this.FrameSprite3.gameObject.SetActive(false);
        }
        for (int i = 0; i < this.CircleSprites.Length; i++)
        {
            if (this.CircleSprites[i])
            {
                this.CircleSprites[i].alpha = 0f;
            }
        }
    }

    private void LateUpdate()
    {
        if (!NGUITools.GetActive(base.gameObject))
        {
            return;
        }
        if (this.mIsPlayClickAction)
        {
            // This return leaves the whole method. The move methods clear the click flag, though,
            // so the move timer below never reaches this check.
            if (this.FrameSprite1 == null || this.FrameSprite2 == null || this.FrameSprite3 == null)
            {
                return;
            }
            if (RealTime.time > this.mNextFrameTime)
            {
                // Frame 2 takes the inverse of the new frame 1, and frame 3 copies frame 2. The
                // display therefore alternates between frame 1 alone and frames 2 and 3 together:
                // starting from Start's state, the first flip shows 2 and 3, and the next shows 1.
                this.FrameSprite1.gameObject.SetActive(!this.FrameSprite1.gameObject.activeSelf);
                this.FrameSprite2.gameObject.SetActive(!this.FrameSprite1.gameObject.activeSelf);
                this.FrameSprite3.gameObject.SetActive(this.FrameSprite2.gameObject.activeSelf);
                // Each time frames 2 and 3 appear, the ripple restarts from sprite 0 with every
                // circle cleared.
                if (this.FrameSprite2.gameObject.activeSelf)
                {
                    this.mCurFrameCircle = 0;
                    this.mNextTimeCircle = RealTime.time;
                    this.mIsPlayCircle = true;
                    for (int i = 0; i < this.CircleSprites.Length; i++)
                    {
                        if (this.CircleSprites[i])
                        {
                            this.CircleSprites[i].alpha = 0f;
                        }
                    }
                    if (this.mIsMoveActionLoop)
                    {
                        this.mIsClickLoopCount++;
                        if (this.mIsClickLoopCount >= 3)
                        {
                            this.mIsClickLoopCount = 0;
                            this.ReplayMoveAction();
                        }
                    }
                }
                // The next flip is timed from now, not from the missed deadline, so a slow frame
                // never causes catch-up flips.
                this.mNextFrameTime = RealTime.time + this.FrameRate;
            }
            if (this.mIsPlayCircle)
            {
                // Ends the ripple once past the last sprite; the index is reset and the access
                // below is skipped so it stays in range.
                if (this.mCurFrameCircle >= this.CircleSprites.Length)
                {
                    this.mIsPlayCircle = false;
                    this.mCurFrameCircle = 0;
                }
                else if (RealTime.time > this.mNextTimeCircle)
                {
                    // Lights one circle every 0.1 s and fades it out over 0.5 s. With 4 circles
                    // the last one lights about 0.3 s after the first.
                    this.mNextTimeCircle = RealTime.time + 0.1f;
                    this.CircleSprites[this.mCurFrameCircle].alpha = 1f;
                    TweenAlpha.Begin(this.CircleSprites[this.mCurFrameCircle].gameObject, 0.5f, 0f);
                    this.mCurFrameCircle++;
                }
            }
        }
        if (this.mIsPlayMoveAction)
        {
            this.mPlayMoveTime += RealTime.deltaTime;
            // The slide tween lasts 0.5 s and this timer 0.6 s, in unscaled RealTime, before the
            // click cycle resumes.
            if (this.mPlayMoveTime >= 0.6f)
            {
                this.mIsPlayMoveAction = false;
                this.mIsPlayClickAction = true;
                this.mPlayMoveTime = 0f;
            }
        }
    }

    /// <summary>
    /// Places the pointer at the parent's origin and inverts only the x and y of the parent's own
    /// scale, so a parent scaled (2, 0.5) gives (0.5, 2). Deactivating before reactivating makes
    /// Unity send OnDisable and OnEnable under the new parent.
    /// </summary>
    public void Show(GameObject parent)
    {
        if (parent)
        {
            base.transform.parent = parent.transform;
            base.transform.localPosition = Vector3.zero;
            base.transform.localRotation = Quaternion.identity;
            Vector3 localScale = parent.transform.localScale;
            localScale.x = 1f / localScale.x;
            localScale.y = 1f / localScale.y;
            base.transform.localScale = localScale;
            base.gameObject.SetActive(false);
        }
        this.mIsMoveActionLoop = false;
        this.mIsPlayClickAction = true;
        this.mIsPlayMoveAction = false;
        base.gameObject.SetActive(true);
    }

    public void Show()
    {
        this.mIsMoveActionLoop = false;
        this.mIsPlayClickAction = true;
        this.mIsPlayMoveAction = false;
        base.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.mIsMoveActionLoop = false;
        this.mIsPlayClickAction = false;
        this.mIsPlayMoveAction = false;
        // Stops any slide in progress, so a hidden pointer does not keep moving.
        TweenPosition tween = base.gameObject.GetComponent<TweenPosition>();
        if (tween)
        {
            tween.enabled = false;
        }
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Slides from toPos back to the current position over 0.5 s, and stores toPos for looped
    /// replays.
    /// </summary>
    public void PlayMoveToSelf(Vector3 toPos, bool loop = false)
    {
        TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(base.gameObject, 0.5f);
        tweenPosition.from = toPos;
        tweenPosition.to = base.transform.localPosition;
        this.mIsMoveActionLoop = loop;
        this.mIsPlayMoveAction = true;
        this.mIsPlayClickAction = false;
        this.mPlayMoveTime = 0f;
        this.mMoveActionTarget = toPos;
    }

    /// <summary>
    /// The slide starts 150 units from the current position in the direction of the pivot. For
    /// example, a pointer at (100, 0) with BottomRight starts at (250, -150).
    /// </summary>
    public void PlayMoveToSelf(FTutorialUIArrow.MovePivot pivot, bool loop = false)
    {
        TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(base.gameObject, 0.5f);
        Vector3 fromPos = base.transform.localPosition;
        switch (pivot)
        {
            case FTutorialUIArrow.MovePivot.TopLeft:
                fromPos.x -= 150f;
                fromPos.y += 150f;
                break;
            case FTutorialUIArrow.MovePivot.TopRight:
                fromPos.x += 150f;
                fromPos.y += 150f;
                break;
            case FTutorialUIArrow.MovePivot.BottomLeft:
                fromPos.x -= 150f;
                fromPos.y -= 150f;
                break;
            case FTutorialUIArrow.MovePivot.BottomRight:
                fromPos.x += 150f;
                fromPos.y -= 150f;
                break;
            case FTutorialUIArrow.MovePivot.Left:
                fromPos.x -= 150f;
                break;
            case FTutorialUIArrow.MovePivot.Right:
                fromPos.x += 150f;
                break;
            case FTutorialUIArrow.MovePivot.Top:
                fromPos.y += 150f;
                break;
            case FTutorialUIArrow.MovePivot.Bottom:
                fromPos.y -= 150f;
                break;
        }
        tweenPosition.from = fromPos;
        tweenPosition.to = base.transform.localPosition;
        this.mIsMoveActionLoop = loop;
        this.mIsPlayMoveAction = true;
        this.mIsPlayClickAction = false;
        this.mPlayMoveTime = 0f;
        this.mMoveActionTarget = fromPos;
    }

    /// <summary>
    /// This tween lasts 1 s, but LateUpdate restores the click cycle after 0.6 s, so clicking
    /// resumes while the pointer is still moving. It never loops.
    /// </summary>
    public void PlayMoveToTarget(Vector3 tPos)
    {
        TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(base.gameObject, 1f);
        tweenPosition.from = base.transform.localPosition;
        tweenPosition.to = tPos;
        this.mIsMoveActionLoop = false;
        this.mIsPlayMoveAction = true;
        this.mIsPlayClickAction = false;
        this.mPlayMoveTime = 0f;
    }

    /// <summary>
    /// Circles take depth up to depth plus count minus 1, and the frames sit above them. For
    /// example, depth 10 with 3 circles gives circles 10 to 12 and frames 13, 14 and 15. It also
    /// clears the circles' alpha.
    /// </summary>
    public void SetUIDepth(int depth)
    {
        for (int i = 0; i < this.CircleSprites.Length; i++)
        {
            if (this.CircleSprites[i])
            {
                this.CircleSprites[i].alpha = 0f;
                this.CircleSprites[i].depth = depth + i;
            }
        }
        if (this.FrameSprite1)
        {
            this.FrameSprite1.depth = depth + this.CircleSprites.Length;
        }
        if (this.FrameSprite2)
        {
            this.FrameSprite2.depth = depth + this.CircleSprites.Length + 1;
        }
        if (this.FrameSprite3)
        {
            this.FrameSprite3.depth = depth + this.CircleSprites.Length + 2;
        }
    }

    private void ReplayMoveAction()
    {
        this.PlayMoveToSelf(this.mMoveActionTarget, this.mIsMoveActionLoop);
    }

    public enum MovePivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }
}

/*
 * Sizes an NGUI tooltip background around its label text and can draw a line sprite from an anchor
 * point toward one of two bound target objects. BindTargetLine stores the targets, shows the line
 * sprites and turns on line playback. Each Update then picks a target, measures the on-screen
 * distance, rotates the line toward the target and either grows it a step per frame or sets its
 * full length. When growth reaches the target, onLintAttackFinished is invoked. SetTipsStr (with
 * its reset flag) and UnbingTargetLine hide the line sprites and clear both playback flags.
 */
using UnityEngine;

public class FTutorialUITips : MonoBehaviour
{
    public delegate void VoidDelegate();
    /// <summary>
    /// Invoked when the growing line first reaches its target; a resetting SetTipsStr call clears
    /// it.
    /// </summary>
    public VoidDelegate onLintAttackFinished;
    public UISprite SpriteLine;
    public UISprite SpriteLinePoint;
    UILabel mLabelText;
    UISprite mSpriteBg;
    [Tooltip("提示框的最小宽度")]
    public int MinContainerWidth;
    [Tooltip("提示框的最大宽度")]
    public int MaxContainerWidth;
    [Tooltip("文本显示控件与边框的距离")]
    public Quaternion LabelContextEdge;
    bool mIsPlayLine;
    bool mIsStretchLine;
    GameObject mLineTarget;
    GameObject mLineTarget1;
    GameObject mLineTarget2;
    UIRoot mUIRoot;
    void Awake()
    {
        mLabelText = GetComponentInChildren<UILabel>();
        // Takes the first UISprite found on this object or its children as the background.
        mSpriteBg = GetComponentInChildren<UISprite>();
        mIsPlayLine = false;
        mIsStretchLine = false;
        mLineTarget = null;
        mLineTarget2 = null;
    }

    // Use this for initialization
    void Start()
    {
        if (mLabelText == null)
        {
            mLabelText = GetComponentInChildren<UILabel>();
        }
        if (mSpriteBg == null)
        {
            mSpriteBg = GetComponentInChildren<UISprite>();
        }
        // The first registered UIRoot scales distances; without one, raw screen pixels are used.
        if (UIRoot.list.Count > 0)
        {
            mUIRoot = UIRoot.list[0];
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!NGUITools.GetActive(gameObject))
        {
            return;
        }
        if (mIsPlayLine)
        {
            Vector3 mLinePoint = UICamera.mainCamera.WorldToScreenPoint(SpriteLine.transform.position);
            // -1 marks a target that is not bound.
            int mDisp1 = -1;
            int mDisp2 = -1;
            if (mLineTarget1 != null)
            {
                Vector3 mTarget1Pos = UICamera.mainCamera.WorldToScreenPoint(mLineTarget1.transform.position);
                mDisp1 = Mathf.RoundToInt(Vector3.Distance(mTarget1Pos, mLinePoint));
            }
            if (mLineTarget2 != null)
            {
                Vector3 mTarget2Pos = UICamera.mainCamera.WorldToScreenPoint(mLineTarget2.transform.position);
                mDisp2 = Mathf.RoundToInt(Vector3.Distance(mTarget2Pos, mLinePoint));
            }
            // && binds tighter than ||. Target1 wins when it is strictly nearer at a nonzero
            // distance, or when target2 is absent. For example, d1=120 and d2=300 picks target1,
            // while d1=0 falls to target2. With both absent, the null target1 is chosen and
            // playback stops.
            if (mDisp1 > 0 && mDisp1 < mDisp2 || mDisp2 < 0)
            {
                mLineTarget = mLineTarget1;
            }
            else
            {
                mLineTarget = mLineTarget2;
            }
            if (mLineTarget != null)
            {
                Vector3 mCurrPos = UICamera.mainCamera.WorldToScreenPoint(mLineTarget.transform.position);
                int distance = Mathf.RoundToInt(Vector3.Distance(mCurrPos, mLinePoint));
                if (mUIRoot != null)
                {
                    // Converts screen pixels into UI units so the sprite width matches the
                    // on-screen gap.
                    distance = Mathf.RoundToInt(mUIRoot.pixelSizeAdjustment * distance);
                }
                Vector3 dir = mLineTarget.transform.position - SpriteLine.transform.position;
                float ang = 0;
                // Vector3.Angle is unsigned (0–180), so the sign is flipped for downward
                // directions. A direction of (1,-1) gives -45 degrees around z.
                if (dir.y >= 0)
                {
                    ang = Vector3.Angle(Vector3.right, dir);
                }
                else
                {
                    ang = Vector3.Angle(Vector3.right, dir) * -1;
                }
                SpriteLine.transform.localRotation = Quaternion.AngleAxis(ang, Vector3.forward);

                if (mIsStretchLine)
                {
                    //实现拉伸走动的效果
                    int lengh = SpriteLine.width;
                    // Once the width reaches the distance, it is clamped and growth stops. Later
                    // frames set the width to the distance directly.
                    if (lengh >= distance)
                    {
                        SpriteLine.width = distance;
                        mIsStretchLine = false;
                        if (onLintAttackFinished != null)
                        {
                            mIsStretchLine = false;
                            onLintAttackFinished();
                        }
                    }
                    else
                    {
                        // Grows about 800 units per real-time second from the 20 set in
                        // BindTargetLine. A 0.02 s frame adds 16.
                        lengh = Mathf.RoundToInt(RealTime.deltaTime * 800) + lengh;
                        SpriteLine.width = lengh;
                    }
                }
                else
                {
                    SpriteLine.width = distance;
                }
                
            }
            else
            {
                // Tracking stops, but the sprites stay active.
                mIsPlayLine = false;
                mIsStretchLine = false;
            }
        }
        if (SpriteLine)
        {
            // Runs whether or not a line is playing, keeping the line's origin on the point
            // sprite.
            SpriteLine.transform.localPosition = SpriteLinePoint.transform.localPosition;
        }
    }
    /// <summary>
    /// 设置提示框的显示文本
    /// </summary>
    public void SetTipsStr(string tips, bool isResetLine = true)
    {
        if (mLabelText)
        {
            mLabelText.text = tips;
            if (mSpriteBg)
            {
                // Pads the printed text by 60 units vertically and 70 horizontally.
                int bgHeight = (int)mLabelText.printedSize.y;
                int bgWidth = (int)mLabelText.printedSize.x;
                mSpriteBg.height = bgHeight + 60;
                mSpriteBg.width = bgWidth + 70;
            }
        }
        if (isResetLine)
        {
            if (SpriteLinePoint)
            {
                SpriteLinePoint.gameObject.SetActive(false);
            }
            if (SpriteLine)
            {
                SpriteLine.gameObject.SetActive(false);
            }        
            onLintAttackFinished = null;
            mIsPlayLine = false;
            mIsStretchLine = false;
        }
    }

    /// <summary>
    /// 绑定需要指向的指针目标
    /// </summary>
    public void BindTargetLine(GameObject target, GameObject target2 = null, bool isForce = true)
    {
        // A non-forced call with the already-chosen target keeps the current animation. The
        // default isForce restarts it.
        if (target != null && mLineTarget != null && target == mLineTarget && !isForce)
        {
            return;
        }
        mLineTarget1 = target;
        mLineTarget2 = target2;
        if (SpriteLine)
        {
            SpriteLine.gameObject.SetActive(true);
        	
	        // Restarting from a short width lets the stretch animation grow again.
	        SpriteLine.width = 20;
        }
        if (SpriteLinePoint)
        {
            SpriteLinePoint.gameObject.SetActive(true);
        }
        mIsPlayLine = true;
        mIsStretchLine = true;
    }

    public void UnbingTargetLine()
    {
        if (SpriteLine)
        {
            SpriteLine.gameObject.SetActive(false);
        }
        if (SpriteLinePoint)
        {
            SpriteLinePoint.gameObject.SetActive(false);
        }
        mLineTarget = null;
        mIsPlayLine = false;
        mIsStretchLine = false;
    }

    //计算容器的宽度
    int CalculateContainerWidth(string context)
    {
        float printedSize = CalculatePrintedSize(context);
        // Printed size plus both margins, clamped to the range MinContainerWidth to
        // MaxContainerWidth. For example, "abc" with zero margins gives 90 before clamping.
        int width = Mathf.RoundToInt(printedSize + LabelContextEdge.x + LabelContextEdge.z);
        if (width < MinContainerWidth)
        {
            width = MinContainerWidth;
        }
        else if (width > MaxContainerWidth)
        {
            width = MaxContainerWidth;
        }
        return width;
    }

    //计算字符串长度
    float CalculatePrintedSize(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            if (NGUIText.encoding) text = NGUIText.StripSymbols(text);
            var t = text.TrimEnd('\0');
            // Estimates width as a flat 30 units per character after stripping symbols and
            // trailing nulls, not by font metrics. "Hello" gives 150.
            return (t.Length) * 30f;
        }
        return 0f;
    }
}

/*
 * Drives an NGUI assistant tip. ShowTipsContext sizes a speech container to the text and lays out
 * the label, icon and line anchor. It then either slides the assistant icon in from above the
 * screen or shows the content at once. Showing fades the container in, replays a typewriter effect
 * and, when targets were given, starts a pointer line that grows each frame toward the nearer of
 * up to two targets and then tracks it. Update runs the optional display countdown, which closes
 * the tip and fires onCloseTipsTimeFinished, and then steers the line.
 */
using UnityEngine;

public class FGameAssistantTips : MonoBehaviour
{
    [HideInInspector]
    public FGameAssistantTips.ParamDelegate onLinkAttackFinished = null;

    [HideInInspector]
    public FGameAssistantTips.VoidDelegate onCloseTipsTimeFinished = null;

    [HideInInspector]
    public FGameAssistantTips.VoidDelegate onAssistantSkipTutorial = null;

    public UIRoot TipsUIRoot = null;
    public UISprite SpriteLine = null;
    public UISprite SpriteLinePoint = null;
    public UISprite SpriteAssistantIcon = null;
    public UILabel LabelTipsContext = null;
    /// <summary>
    /// Holds four margins around the label rather than a rotation: x and z are subtracted from the
    /// container width to get the label width, and y and w are added to the printed text height to
    /// get the container height.
    /// </summary>
    public Quaternion LabelContextEdge;
    public UISprite SpriteContainer = null;
    public int MinContainerWidth;
    public int MaxContainerWidth;
    /// <summary>
    /// Multiplied by 1000 in Awake to get the line growth speed in pixels per second; a negative
    /// value is clamped to zero first.
    /// </summary>
    public float TargetLineRate;
    public TweenPosition TweenBlendIn = null;
    public GameObject goTest = null;

    public enum LineBeginPoint
    {
        TIPS_BP_LEFT = 0,
        TIPS_BP_RIGHT
    }

    // 是否显示助手提示
    private bool mIsShowTips = false;

    // 助手提示框结束时的坐标
    private Vector3 mBlendInEndPos;
    // 助手提示框开始时的坐标(屏幕外)
    private Vector3 mBlendInBeginPos;

    // 注意: TargetLineRate表示每秒的像素数量，mTargerLineSpeed也应该表示每秒的像素数量
    // 每帧移动的像素数量 = Time.deltaTime * mTargerLineSpeed
    // 每帧移动的像素数量 + 当前像素位置 = 最终像素位置
    private float mTargerLineSpeed;

    // 对话框上的字符串
    private string mStrContext = null;

    // 是否显示对话框提示持续时间
    private bool mIsShowTipsDelay = false;
    // 显示对话框提示持续时间
    private float mShowTipsTime = 0.0f;

    // 是否播放指向线特效
    private bool mIsPlayLine = false;
    // 持续是否增长指向线
    private bool mIsStretchLine = false;
    // 线的对象
    private GameObject mLineTarget = null;
    // 线的目标对象1
    private GameObject mLineTarget1 = null;
    // 线的目标对象2
    private GameObject mLineTarget2 = null;
    // 线的起始点类型
    public FGameAssistantTips.LineBeginPoint mLinePointBegin = FGameAssistantTips.LineBeginPoint.TIPS_BP_LEFT;

    void Awake()
    {
        if (TargetLineRate < 0.0f)
        {
            TargetLineRate = 0.0f;
        }
        // Example: a rate of 0.5 gives 500 pixels per second, so a 0.02 second frame grows the
        // line by 10 pixels. SetLineSpeed can later replace this value directly.
        mTargerLineSpeed = TargetLineRate * 1000.0f;

        if (SpriteContainer != null)
        {
            // The container's position is the icon's resting point. The start point keeps its x
            // and z but sits half the root's active height plus one container height up, above the
            // visible area. UpdateTipsWidgetPosition recomputes both x and y on every show.
            mBlendInEndPos = SpriteContainer.transform.localPosition;

            mBlendInBeginPos.x = mBlendInEndPos.x;
            mBlendInBeginPos.y = TipsUIRoot.activeHeight / 2.0f + SpriteContainer.height;
            mBlendInBeginPos.z = mBlendInEndPos.z;
        }
    }

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {
        // 是否显示
        if (!NGUITools.GetActive(gameObject))
        {
            // While the component's object is inactive, neither the countdown nor the line
            // advances.
            return;
        }

        // 显示助手提示持续时间
        if (mIsShowTipsDelay)
        {
            // The countdown only runs after ShowContext has set mIsShowTipsDelay. When it reaches
            // zero the tip is closed before the timeout delegate runs, so a handler that calls
            // ShowTipsContext starts from a closed tip.
            mShowTipsTime -= RealTime.deltaTime;
            if (mShowTipsTime <= 0.0f)
            {
                mShowTipsTime = 0.0f;
                mIsShowTipsDelay = false;

                // 隐藏
                CloseTipsContext();

                if (onCloseTipsTimeFinished != null)
                {
                    onCloseTipsTimeFinished();
                }
            }
        }

        // Runs after the countdown, so a tip closed in this frame has already stopped its line.
        UpdateTargetLine();
    }

    //-------------------------------------------------------------------
    public void ShowTipsContext(string context, float delayTime = 0.0f, GameObject target1 = null, GameObject target2 = null)
    {
        // Needs both the label and the container; without them it logs an error and leaves the
        // current tip as it is. A delayTime of zero or less keeps the tip up until
        // CloseTipsContext is called.
        if (LabelTipsContext == null || SpriteContainer == null)
        {
            FDebug.LogError("[FGameAssistantTips]:ShowTipsContext LabelTipsContext == null SpriteContainer == null.");
            return ;
        }
        mIsShowTips = true;
        mIsShowTipsDelay = false;

        // HideContext clears the line targets, so the new targets must be stored after this call,
        // not before it.
        HideContext();

        mShowTipsTime = delayTime;
        mLineTarget1 = target1;
        mLineTarget2 = target2;

        // 根据字符串计算容器的宽度
        int containerWidth = CalculateContainerWidth(context);
        // The width comes from CalculateContainerWidth, already clamped. The label gets that width
        // minus the left and right margins, so longer text wraps inside it.
        SpriteContainer.width = containerWidth;
        LabelTipsContext.width = containerWidth - Mathf.RoundToInt(LabelContextEdge.x + LabelContextEdge.z);

        LabelTipsContext.text = context;
        mStrContext = context;

        // Height is measured after the text is assigned, because printedSize reflects the text as
        // wrapped at the new label width.
        SpriteContainer.height = Mathf.RoundToInt(LabelTipsContext.printedSize.y + LabelContextEdge.y + LabelContextEdge.w);

        // 更新内容在SpriteContainer的位置
        UpdateTipsWidgetPosition();

        // With a blend-in tween, the icon slides from above the screen over 0.4 seconds. The fade,
        // the text and the line then wait until OnTipsBlendInFinished calls ShowContext. Without a
        // tween, the content appears immediately.
        if (TweenBlendIn != null)
        {
            if (SpriteAssistantIcon != null)
            {
                SpriteAssistantIcon.transform.localPosition = mBlendInBeginPos;
            }
            TweenPosition.Begin(SpriteAssistantIcon.gameObject, 0.4f, mBlendInEndPos);
        }
        else
        {
            ShowContext();
        }
    }
    public void CloseTipsContext()
    {
        // Clears the countdown and the line, fades the container out over 0.3 seconds and slides
        // the icon back above the screen.
        mIsShowTips = false;
        mIsShowTipsDelay = false;
        mShowTipsTime = 0.0f;

        OnStopTargetLineAnimation();

        // 对话框隐藏
        TweenAlpha.Begin(SpriteContainer.gameObject, 0.3f, 0.0f);
        if (SpriteAssistantIcon != null)
        {
            TweenPosition.Begin(SpriteAssistantIcon.gameObject, 0.4f, mBlendInBeginPos);
        }
    }
    public bool IsShowTipsTime()
    {
        // True only while a positive display countdown is running.
        return mIsShowTipsDelay;
    }
    public void SetLineSpeed(float fSpeed)
    {
        // Takes pixels per second directly, without the factor of 1000 applied in Awake.
        mTargerLineSpeed = fSpeed;
    }
    //-------------------------------------------------------------------
    private void ShowContext()
    {
        // NGUI的透明度是0.0f - 1.0f
        TweenAlpha.Begin(SpriteContainer.gameObject, 0.3f, 1.0f);

        // 播放目标点的线效果
        OnPlayTargetLineAnimation();

        // 设置文本
        if (LabelTipsContext)
        {
            LabelTipsContext.text = mStrContext;

            // The first show adds a typewriter at 50 characters per second; later shows replay the
            // existing one so the text types out again.
            TypewriterEffect twe = LabelTipsContext.GetComponent<TypewriterEffect>();
            if (twe != null)
            {
                twe.Replay();
            }
            else
            {
                twe = LabelTipsContext.gameObject.AddComponent<TypewriterEffect>();
                if (twe != null)
                {
                    twe.charsPerSecond = 50;
                }
            }
        }

        // 设置延时显示这个提示界面以及相关内容
        if(mShowTipsTime > 0.0f)
        {
            // Only a positive delay starts the countdown; otherwise the tip stays until it is
            // closed.
            mIsShowTipsDelay = true;
        }
    }
    private void HideContext()
    {
        OnStopTargetLineAnimation();

        // Alpha is set instantly rather than tweened, so the old tip vanishes before the new one
        // is laid out.
        SpriteContainer.alpha = 0.0f;
    }
    private int CalculateContainerWidth(string context)
    {
        float printedWidth = CalculatePrintedSize(context);
        // Example: "Hello" counts as 5 × 30 = 150 pixels; with margins of 20 and 20 the width is
        // 190. It is then raised to MinContainerWidth or lowered to MaxContainerWidth if it falls
        // outside that range.
        int width = Mathf.RoundToInt(printedWidth + LabelContextEdge.x + LabelContextEdge.z);
        if(width < MinContainerWidth)
        {
            width = MinContainerWidth;
        }
        else if(width > MaxContainerWidth)
        {
            width = MaxContainerWidth;
        }
        return width;
    }
    private void UpdateTipsWidgetPosition()
    {
        // 字符串 SpriteContainer的坐标是SpriteContainer右下脚的坐标
        // 字符串坐标是 LabelContextEdge.x - 图片宽 / 2
        // 字符串坐标是 -(LabelContextEdge.y + 字符串高 / 2)
        float x = ((SpriteContainer.width / 2.0f) - LabelContextEdge.x) * -1.0f;
        float y = ((LabelTipsContext.height / 2.0f) + LabelContextEdge.y) * -1.0f;

        Vector3 pos = new Vector3 (x, y, 0.0f);
        LabelTipsContext.transform.localPosition = pos;

        float i = 8.0f;

        // Both icon points share an x that starts half a container width left of the container's
        // origin and adds half the icon's width, so the icon keeps the same column relative to the
        // container's left side. The end y sits half an icon below the container, raised by i.
        mBlendInBeginPos.x = 26.0f + (SpriteAssistantIcon.width / 2.0f) - (SpriteContainer.width / 2.0f);
        mBlendInBeginPos.y = TipsUIRoot.activeHeight / 2.0f + SpriteContainer.height;
        
        mBlendInEndPos.x = 26.0f + (SpriteAssistantIcon.width / 2.0f) - (SpriteContainer.width / 2.0f);
        mBlendInEndPos.y = SpriteContainer.transform.localPosition.y - (SpriteAssistantIcon.height / 2.0f) + i;

        // 设置线的起点
        if (SpriteLinePoint) 
        {
            float fX = 0.0f;
            float fY = 0.0f;
            // TIPS_BP_LEFT places the line anchor just inside the container's left edge, otherwise
            // just inside the right edge; in both cases y is one container height down, offset by
            // half the anchor's height.
            if(mLinePointBegin == LineBeginPoint.TIPS_BP_LEFT)
            {
                fX = SpriteLinePoint.width / 2.0f - (SpriteContainer.width / 2.0f);
            }
            else
            {
                fX = (SpriteContainer.width / 2.0f) - SpriteLinePoint.width / 2.0f;
            }
            fY = (SpriteLinePoint.height / 2.0f) - SpriteContainer.height;

            Vector3 linePos = new Vector3 (fX, fY, 0.0f);
            SpriteLinePoint.transform.localPosition = linePos;
        }
    }
    private float CalculatePrintedSize(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            // Markup is stripped first when NGUI encoding is on, so it does not add to the width,
            // and trailing null characters are dropped. Each remaining character counts as 30
            // pixels, whatever the font.
            if (NGUIText.encoding) text = NGUIText.StripSymbols(text);
            string s = text.TrimEnd(new char[] { '\0' });
            return s.Length * 30.0f;
        }
        return 0f;
    }
    private bool OnPlayTargetLineAnimation()
    {
        // Starts the line only when at least one target exists; the stretch begins from the
        // 2-pixel width left by OnStopTargetLineAnimation.
        if(mLineTarget1 != null || mLineTarget2 != null)
        {
            mIsPlayLine = true;
            mIsStretchLine = true;
            if(SpriteLine)
            {
                SpriteLine.gameObject.SetActive(true);
            }
            if(SpriteLinePoint)
            {
                SpriteLinePoint.gameObject.SetActive(true);
            }

            return true;
        }
        return false;
    }

    private void OnStopTargetLineAnimation()
    {
        // Drops all three target references and resets the width to 2, so the next show stretches
        // again from a short line.
        mLineTarget = null;
        mLineTarget1 = null;
        mLineTarget2 = null;
        mIsPlayLine = false;
        mIsStretchLine = false;

        if (SpriteLine)
        {
            SpriteLine.width = 2;
            SpriteLine.gameObject.SetActive(false);
        }
        if (SpriteLinePoint)
        {
            SpriteLinePoint.gameObject.SetActive(false);
        }
    }
    private void UpdateTargetLine()
    {
        // 判断是否播放线
        if (!mIsPlayLine)
        {
            return;
        }

        // 先得到线的起始点，这个要用世界坐标解决
        // TargetLinePos转换成屏幕坐标
        // 再用世界坐标计算距离
        Vector3 linePos = UICamera.mainCamera.WorldToScreenPoint(SpriteLine.transform.position);

        // A value of -1 marks a missing target.
        int distance1 = -1;
        int distance2 = -1;

        // 如果有两个目标，计算出最近的目标点
        if (mLineTarget1 != null)
        {
            Vector3 target1Pos = UICamera.mainCamera.WorldToScreenPoint(mLineTarget1.transform.position);
            distance1 = Mathf.RoundToInt(Vector3.Distance(target1Pos, linePos));
        }
        if (mLineTarget2 != null)
        {
            Vector3 target2Pos = UICamera.mainCamera.WorldToScreenPoint(mLineTarget2.transform.position);
            distance2 = Mathf.RoundToInt(Vector3.Distance(target2Pos, linePos));
        }
        // Target1 wins when it is strictly nearer at a nonzero distance, or when there is no
        // target2. Examples: 120 and 80 pick target2; 120 and -1 pick target1; -1 and 80 pick
        // target2. With neither target, mLineTarget is null and the line stops below.
        if ((distance1 > 0 && distance1 < distance2) || distance2 < 0)
        {
            mLineTarget = mLineTarget1;
        }
        else
        {
            mLineTarget = mLineTarget2;
        }

        if (mLineTarget != null)
        {
            // 得到线中点与线的目标点之间的距离
            Vector3 targetPos = UICamera.mainCamera.WorldToScreenPoint(mLineTarget.transform.position);
            int distance = Mathf.RoundToInt(Vector3.Distance(targetPos, linePos));

            if (TipsUIRoot != null)
            {
                // Converts screen pixels into UI units so that the width matches the drawn
                // distance.
                distance = Mathf.RoundToInt(TipsUIRoot.pixelSizeAdjustment * distance);
            }

            Vector3 v3 = mLineTarget.transform.position - SpriteLine.transform.position;
            float fAngle = 0.0f;
            // Vector3.Angle returns an unsigned 0 to 180, so the sign is taken from y. A target
            // below and to the right at 45 degrees gives -45, turning the line clockwise about z.
            if (v3.y >= 0.0f)
            {
                fAngle = Vector3.Angle(Vector3.right, v3);
            }
            else
            {
                fAngle = Vector3.Angle(Vector3.right, v3) * -1.0f;
            }
            SpriteLine.transform.localRotation = Quaternion.AngleAxis(fAngle, Vector3.forward);

            if(mIsStretchLine)
            {
                int lineWidth = SpriteLine.width;
                // Once the growing width reaches the distance, it snaps to it, stretching ends and
                // OnTargetLineFinished fires once. After that, the else branch sets the width to
                // the distance every frame as the target moves.
                if (lineWidth >= distance)
                {
                    SpriteLine.width = distance;
                    mIsStretchLine = false;

                    OnTargetLineFinished();
                }
                else
                {
                    lineWidth = Mathf.RoundToInt(RealTime.deltaTime * mTargerLineSpeed) + lineWidth;
                    SpriteLine.width = lineWidth;
                }
            }
            else
            {
                SpriteLine.width = distance;
            }

        }
        else
        {
            mIsPlayLine = false;
            mIsStretchLine = false;
        }

        if(SpriteLine)
        {
            // Keeps the line's origin on the anchor point placed by UpdateTipsWidgetPosition.
            SpriteLine.transform.localPosition = SpriteLinePoint.transform.localPosition;
        }
    }

    private void OnTargetLineFinished()
    {
        if(onLinkAttackFinished != null)
        {
            onLinkAttackFinished(mLineTarget);
        }
    }

    public void OnTipsBlendInFinished()
    {
        // Does nothing if the tip was closed while the icon was still sliding in.
        if (!mIsShowTips)
        {
            return;
        }

        ShowContext();
    }

    public void OnAssistantClick()
    {
        if (onAssistantSkipTutorial != null)
        {
            onAssistantSkipTutorial();
        }
    }

    public delegate void ParamDelegate(GameObject target);
    public delegate void VoidDelegate();
}

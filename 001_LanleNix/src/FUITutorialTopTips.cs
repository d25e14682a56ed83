/*
 * Runs a tip box that can show plain text or text beside an assistant icon, close itself after a
 * timer, and draw a line that grows from a corner of the box toward one of two target objects.
 * Each frame, Update counts the timer down with RealTime.deltaTime and then advances the line, but
 * only while the object is active. ShowTips and ShowAssisterTips clear any line first, so
 * AttachTargetLine must follow them; it reads the box size to place the line's start point.
 * CloseTips clears the line, hides the box and raises onCloseTipsTimeFinished, and
 * onLinkAttackFinished fires when the line first reaches its target.
 */
using System;
using UnityEngine;

public class FUITutorialTopTips : MonoBehaviour {
    public delegate void ParamDelegate(GameObject target);
    public delegate void VoidDelegate();
    public enum LineBeginPoint {
         TIPS_BP_LEFT,
        TIPS_BP_RIGHT,
    }
    

    [Tooltip("提示框的背景图")]
    public UISprite SpriteContainer;

    [Tooltip("小师妹头像")]
    public UISprite SpriteAssistantIcon;

    [Tooltip("文本显示控件")]
    public UILabel LabelTipsContext;

    public UIRoot TipsUIRoot;

    [Tooltip("提示连线控件")]
    public UISprite SpriteLine;

    [Tooltip("提示连线起点")]
    public UISprite SpriteLinePoint;

    [Tooltip("提示框的最小宽度")]
    public int MinContainerWidth;

    [Tooltip("提示框的最大宽度")]
    public int MaxContainerWidth;

    [Tooltip("文本显示控件与边框的距离")]
    public Quaternion LabelContextEdge;

    /// <summary>
    /// Receives the chosen target once per attach, when the growing line first reaches it.
    /// </summary>
    [HideInInspector]
    public ParamDelegate onLinkAttackFinished;

    /// <summary>
    /// Line growth in UI width units per second; with a 0.016 s frame the width grows by
    /// round(12.8) = 13.
    /// </summary>
    private float mTargerLineSpeed = 800;

    /// <summary>
    /// Set only by the timed ShowAssisterTips overload; mShowTipsTime holds the seconds left.
    /// </summary>
    private bool mIsShowDuration;
    private float mShowTipsTime;

    /// <summary>
    /// mIsPlayLine keeps UpdateTargetLine running, and mIsStretchLine marks that the line is still
    /// growing rather than tracking the target's distance. mLineTarget is whichever of mLineTarget1
    /// and mLineTarget2 was chosen on the latest frame.
    /// </summary>
    private bool mIsPlayLine;
    private bool mIsStretchLine;
    private GameObject mLineTarget;
    private GameObject mLineTarget1;
    private GameObject mLineTarget2;

    /// <summary>
    /// Chooses the bottom-left or bottom-right corner of the box for the line's start point.
    /// </summary>
    public LineBeginPoint mLinePointBegin;

    [HideInInspector]
    public VoidDelegate onCloseTipsTimeFinished;

    private FTutorialPhase mTutorial;
    #region protected function 
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // Nothing advances while the object is inactive, so a pending countdown resumes when the
        // box is shown again.
        if (false == NGUITools.GetActive(gameObject)) {
            return;
        }
        if (mIsShowDuration) {
            mShowTipsTime -= RealTime.deltaTime;
            if (mShowTipsTime <= 0f) {
                mIsShowDuration = false;
                mShowTipsTime = 0f;
                // The timer fields are cleared before CloseTips, so its callback can start a new
                // timed tip without that tip's timer being overwritten.
                CloseTips();
            }
        }

        // Runs after the timer, so a line cleared by CloseTips on this frame is not advanced.
        UpdateTargetLine();
    }
#endregion

#region public function 
    /// <summary>
    /// The line state is cleared and the object deactivated before the callback, so a callback may
    /// show new tips.
    /// </summary>
    public void CloseTips() {
        OnStopTargetLineAnimation();
        this.gameObject.SetActive(false);
        if (null != onCloseTipsTimeFinished) {
            onCloseTipsTimeFinished();
        }
    }

    public void SetTutorial(FTutorialPhase phase) {
        mTutorial = phase;
    }

    /// <summary>
    /// Text and voice come from the same id independently; an empty text skips the box, but the
    /// voice still plays when a phase is linked.
    /// </summary>
    public void ShowTips(int contextID) {
        string text = FTableMgr.Instance.GetPopMsgStr(contextID);
        if (false == string.IsNullOrEmpty(text)) {
            ShowTips(text);
        }

        string voiceContent = FDefaultValues.Instance.GetString(contextID.ToString());
        if (false == string.IsNullOrEmpty(voiceContent) && null != mTutorial) {
            mTutorial.OnPlayAudioClip(voiceContent, false);
        }
    }

    /// <summary>
    /// Clears any attached line and hides the icon, then lays out the box. The label's x depends on
    /// whether the width was raised to the minimum, and its y is computed after the text is set
    /// because the height depends on the wrapped label.
    /// </summary>
    public void ShowTips(string context) {
        this.gameObject.SetActive(true);
        OnStopTargetLineAnimation();
        if (SpriteAssistantIcon) {
            SpriteAssistantIcon.gameObject.SetActive(false);
        }

        int width = CalculateContainerWidth(context);
        SpriteContainer.width = width;
        LabelTipsContext.width = width - Mathf.RoundToInt(LabelContextEdge.x + LabelContextEdge.z);

        // At the minimum width the label is centred by its estimated half width: 4 characters give
        // 120, so x = −60. Otherwise the label starts at the left inset from the left edge of a
        // box taken as centred: width 400 and inset 20 give x = 20 − 200 = −180.
        if (width <= MinContainerWidth) {
            float printedSize = CalculatePrintedSize(context);
            Vector3 labelpos = LabelTipsContext.transform.localPosition;
            labelpos.x = -printedSize * 0.5f;
            LabelTipsContext.transform.localPosition = labelpos;
        }
        else {
            Vector3 labelpos = LabelTipsContext.transform.localPosition;
            labelpos.x = LabelContextEdge.x - SpriteContainer.width * 0.5f;
            LabelTipsContext.transform.localPosition = labelpos;
        }

        LabelTipsContext.text = context;

        SpriteContainer.height = Mathf.RoundToInt(LabelTipsContext.printedSize.y + LabelContextEdge.y + LabelContextEdge.w);
        Vector3 lPos = LabelTipsContext.transform.localPosition;
        // Example: height 100, y inset 10 and w inset 14 give −50 + 14 − 10 = −46.
        lPos.y = SpriteContainer.height * -0.5f + LabelContextEdge.w - LabelContextEdge.y;
        LabelTipsContext.transform.localPosition = lPos;

        // The line parts stay hidden until AttachTargetLine shows them.
        if (SpriteLinePoint) {
            SpriteLinePoint.gameObject.SetActive(false);
        }
        if (SpriteLine) {
            SpriteLine.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lays out the box like ShowTips but leaves any current line and its targets running. The
    /// vertical label offset is applied only when the box is wider than the minimum, and the height
    /// is set last.
    /// </summary>
    public void ShowTipsDontUnAttach(string context) {
        this.gameObject.SetActive(true);
        if (SpriteAssistantIcon) {
            SpriteAssistantIcon.gameObject.SetActive(false);
        }

        int width = CalculateContainerWidth(context);
        SpriteContainer.width = width;
        LabelTipsContext.width = width - Mathf.RoundToInt(LabelContextEdge.x + LabelContextEdge.z);

        if (width <= MinContainerWidth) {
            float printedSize = CalculatePrintedSize(context);
            Vector3 labelpos = LabelTipsContext.transform.localPosition;
            labelpos.x = -printedSize * 0.5f;
            LabelTipsContext.transform.localPosition = labelpos;
        }
        else {
            Vector3 labelpos = LabelTipsContext.transform.localPosition;
            labelpos.x = LabelContextEdge.x - SpriteContainer.width * 0.5f;
            LabelTipsContext.transform.localPosition = labelpos;
        }

        LabelTipsContext.text = context;

        if (width > MinContainerWidth) {
            Vector3 lPos = LabelTipsContext.transform.localPosition;
            lPos.y = SpriteContainer.height * -0.5f + LabelContextEdge.w - LabelContextEdge.y;
            LabelTipsContext.transform.localPosition = lPos;
        }
        SpriteContainer.height = Mathf.RoundToInt(LabelTipsContext.printedSize.y + LabelContextEdge.y + LabelContextEdge.w);
    }

    /// <summary>
    /// Replaces both targets, and either may be null. The start point is placed from the current
    /// box size, so call this after a show method has sized the box.
    /// </summary>
    public void AttachTargetLine(GameObject target, GameObject target2 = null) {
        mLineTarget1 = target;
        mLineTarget2 = target2;
        if (SpriteLinePoint) {
            SpriteLinePoint.gameObject.SetActive(true);
        }

        if (SpriteLine) {
            SpriteLine.gameObject.SetActive(true);
        }

        RefreshLinePoint();

        OnPlayTargetLineAnimation();
    }

    /// <summary>
    /// Cancels any running timer and line. The icon plus a 15-unit gap widens the box beyond the
    /// clamped text width: an icon 60 wide adds 75, a text width of 300 gives a box of 375, label x
    /// = 20 + 75 − 187.5 = −92.5 and icon x = 15 − 187.5 = −172.5.
    /// </summary>
    public void ShowAssisterTips(string context) {
        this.gameObject.SetActive(true);
        OnStopTargetLineAnimation();
        mIsShowDuration = false;
        
        int tipsIconWidth = 0;
        if (SpriteAssistantIcon) {
            SpriteAssistantIcon.gameObject.SetActive(true);
            tipsIconWidth = SpriteAssistantIcon.width + 15;
        }
        int width = CalculateContainerWidth(context);
        SpriteContainer.width = width + tipsIconWidth;
        LabelTipsContext.width = width - Mathf.RoundToInt(LabelContextEdge.x + LabelContextEdge.z);

        Vector3 labelpos = LabelTipsContext.transform.localPosition;
        labelpos.x = LabelContextEdge.x + tipsIconWidth - SpriteContainer.width * 0.5f;
        LabelTipsContext.transform.localPosition = labelpos;

        if (SpriteAssistantIcon) {
            labelpos = SpriteAssistantIcon.transform.localPosition;
            labelpos.x = 15 - SpriteContainer.width * 0.5f;
            SpriteAssistantIcon.transform.localPosition = labelpos;
        }

        LabelTipsContext.text = context;

        SpriteContainer.height = Mathf.RoundToInt(LabelTipsContext.printedSize.y + LabelContextEdge.y + LabelContextEdge.w);
    }


    /// <summary>
    /// The layout overload resets the timer flag, so the duration and callback are set after it; a
    /// null callback clears any earlier one. A duration of zero or less closes the box on the next
    /// active frame.
    /// </summary>
    public void ShowAssisterTips(string context, float duration, VoidDelegate callback = null) {
        ShowAssisterTips(context);
        mShowTipsTime = duration;
        mIsShowDuration = true;
        onCloseTipsTimeFinished = callback;
    }

#endregion

#region private function 
    /// <summary>
    /// Estimated width plus horizontal padding, clamped to the configured limits; the assistant
    /// icon is not included.
    /// </summary>
    int CalculateContainerWidth(string context) {
        float printedSize = CalculatePrintedSize(context);
        int width = Mathf.RoundToInt(printedSize + LabelContextEdge.x + LabelContextEdge.z);
        if (width < MinContainerWidth) {
            width = MinContainerWidth;
        }
        else if (width > MaxContainerWidth) {
            width = MaxContainerWidth;
        }
        return width;
    }
    /// <summary>
    /// Estimates 30 units per character, unlike the bubble's 31, after stripping NGUI symbols when
    /// encoding is on and removing trailing null characters; null or empty text gives 0.
    /// </summary>
    float CalculatePrintedSize(string text) {
        if (!string.IsNullOrEmpty(text)) {
            if (NGUIText.encoding) {
                text = NGUIText.StripSymbols(text);
            }
            string visibleText = text.TrimEnd(new char[] { '\0' });
            return visibleText.Length * 30f;
        }
        return 0f;
    }

    /// <summary>
    /// Puts the start point flush with the chosen side, with its bottom edge the box's full height
    /// below the origin. Example: a 400×100 box and a 20×20 point give (−190, −90), or (190, −90)
    /// for the right side.
    /// </summary>
    void RefreshLinePoint() {
        if (SpriteLinePoint) {
            float xpos = SpriteLinePoint.width / 2f - SpriteContainer.width / 2f;
            if (mLinePointBegin == LineBeginPoint.TIPS_BP_RIGHT) {
                xpos =  SpriteContainer.width/2f - SpriteLinePoint.width / 2f;
            }
            float ypos = SpriteLinePoint.height / 2f - SpriteContainer.height;
            SpriteLinePoint.transform.localPosition = new Vector3(xpos, ypos, 0f);
        }
    }

    /// <summary>
    /// Starts the line only when at least one target exists; growth begins from the sprite's
    /// current width.
    /// </summary>
    bool OnPlayTargetLineAnimation() {
        if (null != mLineTarget1 || null != mLineTarget2) {
            mIsPlayLine = true;
            mIsStretchLine = true;
            if (SpriteLine) {
                SpriteLine.gameObject.SetActive(true);
            }
            if (SpriteLinePoint) {
                SpriteLinePoint.gameObject.SetActive(true);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The width goes back to 2 so the next attach grows the line from almost zero.
    /// </summary>
    void OnStopTargetLineAnimation() {
        mLineTarget = null;
        mLineTarget1 = null;
        mLineTarget2 = null;
        mIsPlayLine = false;
        mIsStretchLine = false;
        if (SpriteLine) {
            SpriteLine.width = 2;
            SpriteLine.gameObject.SetActive(false);
        }
        if (SpriteLinePoint) {
            SpriteLinePoint.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Distances are in screen pixels from the line's current position, with −1 marking a missing
    /// target.
    /// </summary>
    void UpdateTargetLine() {
        if (false == mIsPlayLine) {
            return;
        }
        Vector3 startScreenPos = UICamera.mainCamera.WorldToScreenPoint(SpriteLine.transform.position);
        int targetDistanceA = -1;
        int targetDistanceB = -1;
        if (null != mLineTarget1) {
            Vector3 Target1ScreenPos = UICamera.mainCamera.WorldToScreenPoint(mLineTarget1.transform.position);
            targetDistanceA = Mathf.RoundToInt(Vector3.Distance(Target1ScreenPos, startScreenPos));
        }

        if (null != mLineTarget2) {
            Vector3 Target2ScreenPos = UICamera.mainCamera.WorldToScreenPoint(mLineTarget2.transform.position);
            targetDistanceB = Mathf.RoundToInt(Vector3.Distance(Target2ScreenPos, startScreenPos));

        }

        // Target 1 wins when its distance is positive and smaller, or when target 2 is missing.
        // A=120, B=300 picks 1; A=−1, B=200 picks 2; A=0, B=50 picks 2; with both missing it picks
        // target 1, which is null, and the line stops below.
        if ((targetDistanceA > 0 && targetDistanceA < targetDistanceB)|| targetDistanceB < 0) {
            mLineTarget = mLineTarget1;
        }
        else {
            mLineTarget = mLineTarget2;
        }

        if (null != mLineTarget) {
            Vector3 TargetScreenPos = UICamera.mainCamera.WorldToScreenPoint(mLineTarget.transform.position);
            int targetDistance = Mathf.RoundToInt(Vector3.Distance(TargetScreenPos, startScreenPos));

            // pixelSizeAdjustment converts the screen-pixel distance into UI units, so the sprite
            // width fits scaled screens.
            if (null != TipsUIRoot) {
                targetDistance = Mathf.RoundToInt(TipsUIRoot.pixelSizeAdjustment * targetDistance);
            }

            Vector3 eulerAngles = mLineTarget.transform.position - SpriteLine.transform.position;
            float angle = 0f;
            // Vector3.Angle is unsigned (0..180), so the sign of y in the world direction decides
            // the rotation's direction about z.
            if (eulerAngles.y >= 0f) {
                angle = Vector3.Angle(Vector3.right, eulerAngles);
            }
            else {
                angle = (Vector3.Angle(Vector3.right, eulerAngles)) * -1;
            }
            SpriteLine.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);

            if (mIsStretchLine) {
                int currentLineWidth = SpriteLine.width;
                // Once the grown width reaches the distance, it snaps to it and
                // onLinkAttackFinished fires once; after that the width simply follows the
                // distance each frame.
                if (currentLineWidth >= targetDistance) {
                    SpriteLine.width = targetDistance;
                    mIsStretchLine = false;
                    OnTargetLineFinished();
                }
                else {
                    currentLineWidth = Mathf.RoundToInt(RealTime.deltaTime * mTargerLineSpeed) + currentLineWidth;
                    SpriteLine.width = currentLineWidth;
                }
            }
            else {
                SpriteLine.width = targetDistance;
            }
        }
        else {
            mIsPlayLine = false;
            mIsStretchLine = false;
        }

        if (SpriteLine) {
            // The line is moved to the start point each frame, after its rotation and width are
            // set.
            SpriteLine.transform.localPosition = SpriteLinePoint.transform.localPosition;
        }
    }

    void OnTargetLineFinished() {
        if (null != onLinkAttackFinished) {
            onLinkAttackFinished(mLineTarget);
        }
    }

#endregion

}

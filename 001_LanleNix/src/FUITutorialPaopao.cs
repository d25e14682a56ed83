/*
 * Shows a speech bubble with a pointer tip beside a given position and sizes it from its text. A
 * caller links a tutorial phase with SetTutorial, then calls ShowPaopao or ShowPaopaoEx with a
 * text id or a string, a Pivot and a position; the id overloads also play a voice clip through
 * that phase. The string overloads choose the visible tip and the frame anchor, estimate a width
 * from the character count, clamp it, set the text, take the height from the wrapped label and
 * then place the label inside the frame.
 */
using System;
using UnityEngine;

public class FUITutorialPaopao : MonoBehaviour {

    /// <summary>
    /// Each member's numeric value indexes PivotSprite, so the array must hold a tip sprite for
    /// every member in this order (TopLeft is 0, RightBottom is 7). Pairs such as TopLeft and Left
    /// share one frame anchor and label layout and differ only in which tip is shown.
    /// </summary>
    public enum Pivot {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Left,
        Right,
        LeftBottom,
        RightBottom
    }

    [Tooltip("窗口的底图")]
    public UISprite PaopaoFrame;

    [Tooltip("窗口的停靠尖角")]
    public UISprite[] PivotSprite;

    [Tooltip("文本显示控件")]
    public UILabel LabelContext;

    [Tooltip("提示框的最小宽度")]
    public int MinContainerWidth;

    [Tooltip("提示框的最大宽度")]
    public int MaxContainerWidth;

    /// <summary>
    /// Used as four paddings, not as a rotation: x is the label's left inset and y its top inset,
    /// while x+z and y+w are the total horizontal and vertical paddings.
    /// </summary>
    [Tooltip("文本显示控件与边框的距离")]
    public Quaternion LabelContextEdge;

    #region protected function 
    // Use this for initialization
    void Start () {

    }

    /// <summary>
    /// Drops the phase reference when the bubble is destroyed.
    /// </summary>
    void OnDestroy() {
        if (null != mTutorial) {
            mTutorial = null;
        }
    }
    #endregion

    #region public function 

    /// <summary>
    /// The stored phase plays the voice lines requested by the id overloads; while it is unset,
    /// voice is skipped.
    /// </summary>
    public void SetTutorial(FTutorialPhase phase) {
        mTutorial = phase;
    }

    /// <summary>
    /// Text and voice are looked up separately by the same id. An empty text skips the bubble but
    /// the voice can still play; an empty voice string or no linked phase skips the audio.
    /// </summary>
    public void ShowPaopao(int contextID, Pivot pivot,  Vector3 position) {
        string text = FTableMgr.Instance.GetPopMsgStr(contextID);
        if (false == string.IsNullOrEmpty(text)) {
            ShowPaopao(text, pivot, position);
        }

        string voiceContent = FDefaultValues.Instance.GetString(contextID.ToString());
        if (false == string.IsNullOrEmpty(voiceContent) && null != mTutorial) {
            mTutorial.OnPlayAudioClip(voiceContent, false);
        }
    }

    public void ShowPaopaoEx(int contextID, Pivot pivot,  Vector3 position)
    {
        string text = FTableMgr.Instance.GetPopMsgStr(contextID);
        if (false == string.IsNullOrEmpty(text))
        {
            ShowPaopaoEx(text, pivot, position);
        }

        string voiceContent = FDefaultValues.Instance.GetString(contextID.ToString());
        if (false == string.IsNullOrEmpty(voiceContent) && null != mTutorial)
        {
            mTutorial.OnPlayAudioClip(voiceContent, false);
        }
    }

    /// <summary>
    /// Each step reads the result of the one before. The width is set before the text so the label
    /// wraps to it, the text is set before printedSize is read for the height, and both sizes are
    /// set before RefreshLabelPosition, which offsets by them. Example with padding (20, 10, 20,
    /// 10) and 5 characters: width 155 + 40 = 195 if within the limits, label width 155.
    /// </summary>
    public void ShowPaopao(string context, Pivot pivot, Vector3 position) {
        this.gameObject.SetActive(true);
        SetPivot(pivot);
        int width = CalculateContainerWidth(context);
        PaopaoFrame.width = width;
        LabelContext.width = width - Mathf.RoundToInt(LabelContextEdge.x + LabelContextEdge.z);
        LabelContext.text = context;
        PaopaoFrame.height = Mathf.RoundToInt(LabelContext.printedSize.y + LabelContextEdge.y + LabelContextEdge.w);
        RefreshLabelPosition(pivot);
        // The position is applied as a local position, in the units of the frame's parent.
        PaopaoFrame.transform.localPosition = position;
    }

    public void ShowPaopaoEx(string context, Pivot pivot,  Vector3 position)
    {
        this.gameObject.SetActive(true);
        SetPivot(pivot);
        int width = CalculateContainerWidth(context);
        PaopaoFrame.width = width;
        LabelContext.width = width - Mathf.RoundToInt(LabelContextEdge.x + LabelContextEdge.z);
        LabelContext.text = context;
        PaopaoFrame.height = Mathf.RoundToInt(LabelContext.printedSize.y + LabelContextEdge.y + LabelContextEdge.w);
        RefreshLabelPosition(pivot);
        // Unlike ShowPaopao, the position here is in world space.
        PaopaoFrame.transform.position = position;
    }


    public void HidePaopao() {
        this.gameObject.SetActive(false);
    }
    #endregion

    #region private function 
    /// <summary>
    /// Hides every tip first so that only the one for pos stays visible, then anchors the frame at
    /// the matching corner; RefreshLabelPosition depends on that anchor.
    /// </summary>
    void SetPivot(Pivot pos) {
        //先屏蔽所有尖角
        for (int i = 0; i < PivotSprite.Length; ++i) {
            PivotSprite[i].gameObject.SetActive(false);
        }
        // 激活命中区域的尖角
        PivotSprite[(int)pos].gameObject.SetActive(true);
        //应用命名中的锚点
        switch (pos) {
            case Pivot.TopLeft:
            case Pivot.Left:
                PaopaoFrame.pivot = UIWidget.Pivot.TopLeft;
                break;
            case Pivot.TopRight:
            case Pivot.Right:
                PaopaoFrame.pivot = UIWidget.Pivot.TopRight;
                break;
            case Pivot.BottomLeft:
            case Pivot.LeftBottom:
                PaopaoFrame.pivot = UIWidget.Pivot.BottomLeft;
                break;
            case Pivot.BottomRight:
            case Pivot.RightBottom:
                PaopaoFrame.pivot = UIWidget.Pivot.BottomRight;
                break;
        }
    }

    /// <summary>
    /// Offsets are measured from the frame's anchor corner set by SetPivot. For right anchors the
    /// left edge lies at minus the width, so x = left inset − width, e.g. 20 − 195 = −175; for
    /// bottom anchors the top edge lies at plus the height, so y = height − top inset.
    /// </summary>
    void RefreshLabelPosition(Pivot pos) {
        switch (pos) {
            case Pivot.TopLeft:
            case Pivot.Left:
                LabelContext.transform.localPosition = new Vector3(LabelContextEdge.x, -LabelContextEdge.y);
                break;
            case Pivot.TopRight:
            case Pivot.Right: {
                    float posx = LabelContextEdge.x - PaopaoFrame.width;
                    LabelContext.transform.localPosition = new Vector3(posx, -LabelContextEdge.y);
                }
                break;
            case Pivot.BottomLeft:
            case Pivot.LeftBottom:
                {
                    float posy = PaopaoFrame.height - LabelContextEdge.y;
                    LabelContext.transform.localPosition = new Vector3(LabelContextEdge.x, posy);
                }
                break;
            case Pivot.BottomRight:
            case Pivot.RightBottom: {
                    float posx = LabelContextEdge.x - PaopaoFrame.width;
                    float posy = PaopaoFrame.height - LabelContextEdge.y;
                    LabelContext.transform.localPosition = new Vector3(posx, posy);
                }
                break;
        }
    }

    /// <summary>
    /// Estimated text width plus horizontal padding, clamped to
    /// MinContainerWidth..MaxContainerWidth. Example: 12 characters, padding 40, limits 100..300
    /// gives 372 + 40 = 412, clamped to 300.
    /// </summary>
    int CalculateContainerWidth(string context) {
        float printedSize = CalculatePrintedSize(context);
        int width = Mathf.RoundToInt(printedSize + LabelContextEdge.x + LabelContextEdge.z);
        if (width < MinContainerWidth) {
            width = MinContainerWidth;
        } else if (width > MaxContainerWidth) {
            width = MaxContainerWidth;
        }
        return width;
    }
    /// <summary>
    /// A rough width of 31 units per character, not measured from the font. NGUI symbols are
    /// stripped when encoding is on, and trailing null characters are removed before counting; null
    /// or empty text gives 0.
    /// </summary>
    float CalculatePrintedSize(string text) {
        if (!string.IsNullOrEmpty(text)) {
            if (NGUIText.encoding) {
                text = NGUIText.StripSymbols(text);
            }
            string visibleText = text.TrimEnd(new char[] { '\0' });
            return visibleText.Length * 31f;
        }
        return 0f;
    }

    /// <summary>
    /// A null parent changes nothing. Any UIRoot on this object is destroyed before reparenting,
    /// and the local scale is reset to one because assigning transform.parent keeps the world
    /// scale.
    /// </summary>
    public void SetParent(Transform parent) {
        if (parent == null) {
            return;
        }
        UIRoot root = transform.GetComponent<UIRoot>();
        if (root != null) {
            GameObject.Destroy(root);
        }

        transform.parent = parent;
        transform.localScale = Vector3.one;
    }
    #endregion
    #region private data
    private FTutorialPhase mTutorial;
    #endregion
}

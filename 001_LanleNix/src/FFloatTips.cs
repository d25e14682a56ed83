/*
 * Shows a sequence of numbers as floating labels that pop in large, shrink, rise and fade, reusing
 * a fixed set of label items. Push queues values in numValueList. ShowNewOne takes the front
 * value, places it on an unused item or recycles the oldest one, and adds that item to showList.
 * Each Update moves every shown item through BlendShow, Move, BlendHide and End, and an item
 * leaving BlendShow sets isAddOne so values appear one after another. When no value is pending and
 * all shown items have ended, Hide resets everything and disables the component.
 */
using UnityEngine;
using System;

/// <summary>
/// Runtime state kept on each pooled label; FFloatTips sets its state, lifeTime and position.
/// </summary>
public class FFLoatTipsItem : MonoBehaviour
{
    public UIWidget widget;
    public UILabel label;

    [HideInInspector]
    public FFloatTips.EFloatState state;
    [HideInInspector]
    public Vector3 MoveOffset;
    [HideInInspector]
    public float lifeTime;
}

public class FFloatTips : MonoBehaviour
{
    public delegate void FloatTipsCallBack(int value);

    public enum EFloatState
    {
        BlendShow,
        BlendHide,
        Move,
        End,
    }

    public FFLoatTipsItem[] itemList;
    /// <summary>
    /// Labels rise at three times this value per second.
    /// </summary>
    public float spaceing;

    /// <summary>
    /// Items currently on screen, oldest first; values waiting to be shown are kept front first in
    /// numValueList.
    /// </summary>
    private System.Collections.Generic.List<FFLoatTipsItem> showList = new System.Collections.Generic.List<FFLoatTipsItem>();
    private System.Collections.Generic.List<int> numValueList = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Alpha lost per second while fading, so a label that starts at alpha 1 is transparent after
    /// about 0.67 s.
    /// </summary>
    private float blendV = 1.5f;

    private float deltaAlpha;
    private Vector3 deltaPos;
    private Vector3 deltaScale;

    private Vector3 MoveV;
    private Vector3 ScaleV;

    private bool isStarted = false;
    /// <summary>
    /// Set when the next value should be shown during the coming Update.
    /// </summary>
    private bool isAddOne;

    private FloatTipsCallBack floatTipsCallBack;

    void Awake()
    {
        for (int i = 0; i < itemList.Length; ++i)
        {
            itemList[i].widget.gameObject.SetActive(false);
            itemList[i].state = EFloatState.End;
        }

        showList.Clear();
        numValueList.Clear();

        MoveV.y = spaceing * 3f;
        ScaleV = new Vector3(6f, 6f, 6f);
    }

    void Update()
    {
        if (!isStarted) return;

        // The per-frame steps are computed once and shared by all items, using RealTime.deltaTime.
        deltaAlpha = blendV * RealTime.deltaTime;
        deltaPos.y = MoveV.y * RealTime.deltaTime;
        deltaScale = ScaleV * RealTime.deltaTime;

        for (int i = 0; i < showList.Count; ++i)
        {
            UpdateFloatItem(showList[i], i);
        }

        // A pending value is shown first; the check for whether everything has ended waits for a
        // frame with nothing pending.
        if (isAddOne)
        {
            ShowNewOne();
        }
        else
        {
            bool allEnded = true;
            for (int i = 0; i < showList.Count; ++i)
            {
                if (showList[i].state != EFloatState.End)
                {
                    allEnded = false;
                    break;
                }
            }

            if (allEnded)
            {
                Hide();
            }
        }
    }

    public void Hide()
    {
        for (int i = 0; i < itemList.Length; ++i)
        {
            itemList[i].widget.gameObject.SetActive(false);
            itemList[i].state = EFloatState.End;
        }

        showList.Clear();
        numValueList.Clear();
        floatTipsCallBack = null;
        isStarted = false;

        enabled = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Appends one value and starts the loop if it was stopped. The next Update shows the value
    /// straight away, without waiting for the current label.
    /// </summary>
    public void Push(int numValue, bool showImmediate = false)
    {
        gameObject.SetActive(true);

        numValueList.Add(numValue);

        isAddOne = true;
        if (!isStarted)
        {
            enabled = true;
            isStarted = true;
        }
    }

    /// <summary>
    /// Replaces any queue with the first num values, clears the shown list and shows the first
    /// value now. callBack is called with each value as it is shown.
    /// </summary>
    public void Push(int[] numValues, int num, FloatTipsCallBack callBack = null)
    {
        floatTipsCallBack = callBack;
        gameObject.SetActive(true);
        numValueList.Clear();

        for (int i = 0; i < num; ++i)
        {
            numValueList.Add(numValues[i]);
        }

        showList.Clear();
        ShowNewOne();

        enabled = true;
        isStarted = true;
    }

    void ShowNewOne()
    {
        isAddOne = false;

        if (numValueList.Count <= 0) return;

        // If fewer items are shown than pooled, the next unused item is taken. Otherwise the
        // oldest item is moved to the end for reuse, and the item that becomes oldest is forced to
        // fade out.
        if (showList.Count < itemList.Length)
        {
            showList.Add(itemList[showList.Count]);
        }
        else
        {
            showList.Add(showList[0]);
            showList.RemoveAt(0);
            showList[0].state = EFloatState.BlendHide;
        }

        FFLoatTipsItem item = null;
        item = showList[showList.Count - 1];
        // New labels start at twice their size with 1.5 s of life.
        item.lifeTime = 1.5f;
        item.state = EFloatState.BlendShow;
        item.widget.alpha = 1f;
        item.widget.transform.localPosition = Vector3.zero;
        item.widget.transform.localScale = new Vector3(2f, 2f, 2f);

        item.widget.gameObject.SetActive(true);

        item.label.text = numValueList[0].ToString();

        if (floatTipsCallBack != null)
        {
            floatTipsCallBack(numValueList[0]);
        }

        numValueList.RemoveAt(0);
    }

    private void UpdateFloatItem(FFLoatTipsItem item, int index)
    {
        item.lifeTime -= RealTime.deltaTime;

        switch (item.state)
        {
            case EFloatState.BlendShow:
                BlendShow(item);
                break;
            case EFloatState.BlendHide:
                BlendHide(item);
                break;
            case EFloatState.Move:
                Move(item, index);
                break;
        }
    }

    private void BlendShow(FFLoatTipsItem item)
    {
        item.widget.transform.localPosition += deltaPos;
        // Shrinks at 6 per second and clamps at 1, so a label at scale 2 reaches full size in
        // about 0.17 s.
        if (item.widget.transform.localScale.y - deltaScale.y > 1f)
        {
            item.widget.transform.localScale -= deltaScale;
        }
        else
        {
            item.widget.transform.localScale = Vector3.one;
        }
        // Moves on only after 0.3 s of life have passed and the scale has settled, and then asks
        // for the next value.
        if (item.lifeTime < 1.2f)
        {
            if (item.widget.transform.localScale.y <= 1f)
            {
                isAddOne = true;
                item.state = EFloatState.Move;
            }
        }
    }

    private void BlendHide(FFLoatTipsItem item)
    {
        item.widget.transform.localPosition += deltaPos;

        if (item.widget.alpha > 0)
        {
            item.widget.alpha -= deltaAlpha;
        }

        // Ends only when both the lifetime and the alpha are used up.
        if (item.lifeTime < 0 && item.widget.alpha <= 0)
        {
            item.widget.gameObject.SetActive(false);
            item.state = EFloatState.End;
        }
    }

    private void Move(FFLoatTipsItem item, int index)
    {
        item.widget.transform.localPosition += deltaPos;

        if (item.widget.alpha > 0)
        {
            item.widget.alpha -= deltaAlpha;
        }

        // After 1.2 s of life the label switches to BlendHide for its last 0.3 s.
        if (item.lifeTime < 0.3f)
        {
            item.state = EFloatState.BlendHide;
        }
    }
}

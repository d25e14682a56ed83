/*
 * Drives one day slot of a claimable award grid, keyed by a table id. SetAwardData activates the
 * slot, stores the table id, applies the claimed and selected looks through their setters and
 * shows the day number. Clicks pass TableId to OnClickListener only while the slot is unclaimed.
 * ShowGet switches the slot to claimed with a scale tween on the check sprite and notifies
 * OnGetAwardAnimEndListener when the tween ends. BreakGetAwardAnim stops the tween without
 * notifying.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;

public class FUIMonthAwardItem_EX : MonoBehaviour
{
    #region show

    public System.Action<int> OnClickListener;
    public System.Action OnGetAwardAnimEndListener;

    /// <summary>
    /// Tween started by ShowGet. It is cleared when it finishes but kept by BreakGetAwardAnim.
    /// </summary>
    private TweenScale _getAwardTween;
    private bool _isInAnim;
    public UILabel DayLabel;
    [Tooltip("领取完成sprite")]
    public GameObject CheckSprite;
    [Tooltip("领取完成mask")]
    public GameObject CheckMask;
    [Tooltip("当前领取")]
    public GameObject SelectEffect;
    [Tooltip("可领取")]
    public GameObject canGetGo;
    [Tooltip("不能领取mask")]
    public GameObject CannotGetMask;
    public UIButton Btn;

    public int TableId { get; private set; }

    private bool _isAlreadyGet;
    /// <summary>
    /// The claimed state shows the check sprite and mask, and the backing field is written after
    /// the visuals.
    /// </summary>
    public bool IsAlreadyGet
    {
        get
        {
            return _isAlreadyGet;
        }
        private set
        {
            if (CheckSprite)
            {
                CheckSprite.SetActive(value);
            }
            if (CheckMask)
            {
                CheckMask.SetActive(value);
            }
            if (Btn)
            {
                // The button stays enabled exactly while the slot is not marked as claimed.
                Btn.enabled = !value;
            }
            _isAlreadyGet = value;
        }
    }

    private bool _isSelect;
    /// <summary>
    /// Selection shows or hides the select effect and the can-get marker together.
    /// </summary>
    public bool IsSelect
    {
        get { return _isSelect; }
        private set
        {
            if(SelectEffect)
            {
                SelectEffect.SetActive(value);
            }
            if (canGetGo)
            {
                canGetGo.SetActive(value);
            }
            _isSelect = value;
        }
    }

    #endregion

    public void SetAwardData(int tableId, int addDay, bool isAlreadyGet, bool isSelect)
    {
        gameObject.SetActive(true);
        TableId = tableId;
        IsAlreadyGet = isAlreadyGet;
        IsSelect = isSelect;

        // The cannot-get mask appears only for a slot that is neither claimed nor selected.
        if (isAlreadyGet || isSelect)
        {
            if (CannotGetMask)
            {
                CannotGetMask.SetActive(false);
            }
        }
        else
        {
            if (CannotGetMask)
            {
                CannotGetMask.SetActive(true);
            }
        }

        DayLabel.text = Convert.ToString(addDay);
    }

    public void OnClick()
    {
        // Claimed slots ignore clicks, including slots claimed through ShowGet, which sets the
        // backing field.
        if (IsAlreadyGet)
        {
            return;
        }

        if (OnClickListener != null)
        {
            OnClickListener(TableId);
        }
    }

    /// <summary>
    /// Stops a running claim tween and detaches its finish callback so OnGetAwardAnimEndListener is
    /// not called, then resets the check sprite to scale 1.
    /// </summary>
    public void BreakGetAwardAnim()
    {
        if (!_isInAnim)
        {
            return;
        }
        _isInAnim = false;
        if (_getAwardTween)
        {
            _getAwardTween.enabled = false;
            EventDelegate.Remove(_getAwardTween.onFinished, OnGetAwardAnimEnd);
        }
        if (CheckSprite)
        {
            CheckSprite.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Plays the claim look. The check sprite is scaled from 5 down to 1 over 0.3 seconds, the
    /// select effect and can-get marker are hidden, and the mask is shown. The backing field is set
    /// directly, so _isSelect keeps its value. Without a CheckSprite no tween runs and _isInAnim
    /// stays false.
    /// </summary>
    public void ShowGet()
    {
        if (_isInAnim)
        {
            FFileLogger.LogError(string.Format("FUIMonthAwardItem::GetAward  !!item is in anim!!"));
            return;
        }
        if (CheckSprite)
        {
            CheckSprite.SetActive(true);
            _getAwardTween = UITweener.Begin<TweenScale>(CheckSprite, 0.3f);
            if (null != _getAwardTween)
            {
                _getAwardTween.from = new Vector3(5, 5, 1);
                _getAwardTween.to = new Vector3(1, 1, 1);
                EventDelegate.Add(_getAwardTween.onFinished, OnGetAwardAnimEnd);
            }
            _isInAnim = true;
        }
        _isAlreadyGet = true;
        if (SelectEffect)
        {
            SelectEffect.SetActive(false);
        }
        if (canGetGo)
        {
            canGetGo.SetActive(false);
        }

        if (CheckMask)
        {
            CheckMask.SetActive(true);
        }
        if (Btn)
        {
            // Disabled here, as the IsAlreadyGet setter does for claimed slots.
            Btn.enabled = false;
        }
    }

    /// <summary>
    /// Runs when the tween finishes. It clears the animation state and the callback, then notifies
    /// the listener.
    /// </summary>
    void OnGetAwardAnimEnd()
    {
        _isInAnim = false;
        EventDelegate.Remove(_getAwardTween.onFinished, OnGetAwardAnimEnd);
        _getAwardTween = null;

        if (OnGetAwardAnimEndListener != null)
        {
            OnGetAwardAnimEndListener();
        }
    }

    void OnDestroy()
    {
        OnClickListener = null;
        OnGetAwardAnimEndListener = null;
    }
}

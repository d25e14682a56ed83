/*
 * Drives one slot of a monthly award grid. SetAwardData caches the item id, rev id, count, VIP
 * level and multiple, fills the labels and the FUIItem on the same object, and applies the select
 * and confirm looks through their property setters. IsChanged compares new values against that
 * cache, so a caller can skip a redundant refresh. GetAward marks the slot as claimed and plays a
 * scale tween on the check sprite. When the tween ends, OnGetAwardAnimEnd notifies
 * OnGetAwardAnimEndListener, while BreakGetAwardAnim stops the tween without notifying. Clicks
 * forward the cached item and rev ids to onClickSlot.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;

#region FUIMonthAwardItem
public class FUIMonthAwardItem : MonoBehaviour
{
    #region show

    [Tooltip("VIP等级")]
    public UILabel VipLevelLabel;
    [Tooltip("VIP倍数")]
    public UILabel VipMultipleLabel;
    [Tooltip("领取完成mask")]
    public GameObject VipLayout;
    [Tooltip("数量")]
    public UILabel LabelCount;
    [Tooltip("领取完成sprite")]
    public GameObject CheckSprite;
    [Tooltip("领取完成mask")]
    public UISprite CheckMask;
    [Tooltip("当前领取")]
    public GameObject SelectEffect;
    [Tooltip("超过边界隐藏粒子脚本")]
    public FScrollViewItem HideParticleItem;

    public delegate void ParamDelegate(int id, int revId);

    [HideInInspector]
    public ParamDelegate onClickSlot;

    public System.Action OnGetAwardAnimEndListener;

    /// <summary>
    /// Tween started by GetAward. It is cleared when it finishes but left set by BreakGetAwardAnim.
    /// </summary>
    private TweenScale _getAwardTween;
    /// <summary>
    /// True from GetAward until the tween finishes or is broken. While it is true, GetAward refuses
    /// to start again.
    /// </summary>
    private bool _isInAnim;
    private bool _isConfirm;
    private bool _isSelect;

    /// <summary>
    /// Claimed look: the check sprite is shown and the mask is dimmed to alpha 0.6. When unclaimed,
    /// the sprite is hidden and the mask returns to alpha 1.
    /// </summary>
    public bool IsConfirm
    {
        get
        {
            return _isConfirm;
        }
        private set
        {
            _isConfirm = value;
            if (CheckSprite)
            {
                CheckSprite.SetActive(value);
            }
            if (CheckMask)
            {
                CheckMask.alpha = value ? 0.6f : 1f;
            }
        }
    }

    public bool IsSelect
    {
        get { return _isSelect; }
        // Acts only on a change. The select effect and HideParticleItem turn on only when the slot
        // is selected and IsMonthSignToday is 0, and every other case turns both off.
        private set
        {
            if (_isSelect != value)
            {
                _isSelect = value;
                if (FGameRoot.Instance.loginMgr.IsMonthSignToday == 0 && _isSelect)
                {
                    HideParticleItem.enabled = true;
                    SelectEffect.SetActive(_isSelect);
                }
                else
                {
                    HideParticleItem.enabled = false;
                    SelectEffect.SetActive(false);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Compares the arguments against the values cached by SetAwardData and the current select and
    /// confirm states, returning true on any difference. Before the first SetAwardData, all cached
    /// ints are 0.
    /// </summary>
    public bool IsChanged(int ItemResID, int nCount, int revId, int vipLevel, int vipMultiple, bool isConfirm = false, bool isSelect = false)
    {
        return _itemResID != ItemResID || _count != nCount || _revId != revId || _vipLevel != vipLevel || _vipMultiple != vipMultiple || IsSelect != isSelect || IsConfirm != isConfirm;
    }
    private int _itemResID;
    private int _revId;
    private int _count;
    private int _vipLevel;
    private int _vipMultiple;
    public void SetAwardData(int nDate, int itemResID, int nCount, int revId, int vipLevel, int vipMultiple, bool isConfirm = false, bool isSelect = false)
    {
        _itemResID = itemResID;
        _revId = revId;
        _count = nCount;
        _vipLevel = vipLevel;
        _vipMultiple = vipMultiple;

        if (LabelCount)
        {
            LabelCount.text = string.Format("x{0}", nCount);
        }
        // The FUIItem on this same object gets the item and rev ids with count 0. The count is
        // shown through LabelCount instead, so a count of 5 reads x5.
        FUIItem uiItem = this.gameObject.GetComponent<FUIItem>();
        if (null != uiItem)
        {
            uiItem.SetData(itemResID, revId, 0, 0, -1);
        }
        if (VipLayout)
        {
            // VIP level 0 hides the VIP layout. Otherwise level 3 shows as V3, and the multiple
            // goes through getMultipleZh into message 413.
            bool showVip = (vipLevel != 0);
            VipLayout.SetActive(showVip);
            if (showVip)
            {
                if (VipLevelLabel)
                {
                    VipLevelLabel.text = string.Format("V{0}", vipLevel);
                }
                if (VipMultipleLabel)
                {
                    VipMultipleLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(413), getMultipleZh(vipMultiple));
                }
            }
        }

        // The setters run last so the select and confirm looks match the new data. IsSelect skips
        // its work when the value is unchanged.
        IsSelect = isSelect;
        IsConfirm = isConfirm;
    }
    
    public void OnClick()
    {
        if (onClickSlot != null)
        {
            onClickSlot.Invoke(_itemResID, _revId);
        }
    }

    /// <summary>
    /// Marks the slot as claimed. The check sprite shrinks from scale 5 to 1 over 0.3 seconds and
    /// selection is cleared. _isConfirm is set directly, and the mask is dimmed to 0.6 by hand,
    /// matching the IsConfirm setter. Without a CheckSprite no tween runs and _isInAnim stays
    /// false.
    /// </summary>
    public void GetAward()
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
        IsSelect = false;
        _isConfirm = true;
        if (CheckMask)
        {
            CheckMask.alpha = 0.6f;
        }
    }

    /// <summary>
    /// Stops a running claim tween and detaches its finish callback so the listener is not called,
    /// then snaps the check sprite back to scale 1.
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

    /// <summary>
    /// Maps a multiple to display text. A value of 2 returns message 669. Because 2 is caught
    /// first, the range branch only sees 3 to 10: 3 gives message 661 and 10 gives 668. Any other
    /// value, such as 1 or 12, is returned as its decimal number.
    /// </summary>
    string getMultipleZh(int num)
    {
        if (num == 2)
        {
            return FTableMgr.Instance.GetPopMsgStr(669);
        }
        else if (num >= 2 && num <= 10)
        {
            return FTableMgr.Instance.GetPopMsgStr(661 + num - 3);
        }
        return Convert.ToString(num);
    }

    void OnDestroy()
    {
        OnGetAwardAnimEndListener = null;
        onClickSlot = null;
    }
}
#endregion

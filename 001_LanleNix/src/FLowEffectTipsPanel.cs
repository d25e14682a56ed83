/*
 * Prompts the player to switch on a low-effect setting and reports the choice through a callback.
 * Awake registers the panel with FFrontEndHUD and hides it. Show starts an 8-second countdown.
 * Either button, or the countdown reaching zero, calls Hide, which stops the timer, hides the
 * panel and invokes the callback once. The callback receives whether to enable the setting and the
 * state of the "don't tip again" toggle.
 */
using UnityEngine;

using System;

public class FLowEffectTipsPanel : MonoBehaviour
{
    private const int _countDownTime = 8;

    public UILabel TimeCountDownLabel;
    public FToggleBtn ToggleNotTip;

    private Action<bool, bool> _onChooseEnd;
    private bool _isShow;
    private int _leftCountDownTime = _countDownTime;

    void Awake()
    {
        FFrontEndHUD.Instance.LowEffectTipsPanel = this;
        this.gameObject.SetActive(false);
        ToggleNotTip.SetToggle(false);
        UIEventListener.Get(ToggleNotTip.gameObject).onClick = OnToggleClick;
    }

    /// <summary>
    /// Flips the toggle. If the clicked object has no FToggleBtn, its state is taken as closed, so
    /// the toggle is set open.
    /// </summary>
    void OnToggleClick(GameObject btn)
    {
        FToggleBtn toggle = btn.GetComponent<FToggleBtn>();
        bool openState = false;
        if(toggle != null)
        {
            openState = toggle.isOpened;
        }
        ToggleNotTip.SetToggle(!openState);
    }

    void OnDestroy()
    {
        if(FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.LowEffectTipsPanel = null;
        }
    }

    /// <summary>
    /// Ignored while the panel is already shown, so the first caller's callback is kept.
    /// InvokeRepeating ticks first after 1 s, then every second.
    /// </summary>
    public void Show(Action<bool, bool> onChooseEnd)
    {
        if(_isShow == true)
        {
            return;
        }
        _isShow = true;
        this._onChooseEnd = onChooseEnd;
        this.gameObject.SetActive(true);
        TimeCountDownLabel.text = _countDownTime.ToString();
        _leftCountDownTime = _countDownTime;
        InvokeRepeating("StartCountDown", 1, 1f);
    }

    /// <summary>
    /// 自动控制关闭效果
    /// </summary>
    /// <param name="isOpenLowEffect">是否开启效果</param>
    /// <param name="isUserDisable">用户是否选择不再提示</param>
    public void Hide(bool isOpenLowEffect, bool isUserDisable)
    {
        _isShow = false;
        this.CancelInvoke("StartCountDown");
        this.gameObject.SetActive(false);
        if(this._onChooseEnd != null)
        {
            this._onChooseEnd(isOpenLowEffect, isUserDisable);
            this._onChooseEnd = null;
        }
    }

    public void OnClickIgore()
    {
        FToggleBtn toggle = ToggleNotTip.GetComponent<FToggleBtn>();
        bool openState = false;
        if (toggle != null)
        {
            openState = toggle.isOpened;
        }

        Hide(false, openState);
    }

    public void OnClickOpenLowEffect()
    {
        FToggleBtn toggle = ToggleNotTip.GetComponent<FToggleBtn>();
        bool openState = false;
        if (toggle != null)
        {
            openState = toggle.isOpened;
        }

        Hide(true, openState);
    }

    /// <summary>
    /// Counts down from 8 to 0. On the eighth tick it takes the ignore path, which hides the panel,
    /// and the label is still set to 0 afterwards.
    /// </summary>
    void StartCountDown()
    {
        _leftCountDownTime--;
        if(_leftCountDownTime == 0)
        {
            OnClickIgore();
        }

        TimeCountDownLabel.text = _leftCountDownTime.ToString();
    }
}

/*
 * Asks whether to use multi-talk for a single game, with a 10-second countdown that defaults to
 * off. Either button sets MultiTalkMgr.SingleGameUseMultiTalk and calls Hide, which stops the
 * countdown, hides the panel and runs the stored callback once. Show is ignored while the panel is
 * already up.
 */
using UnityEngine;

using System;

public class FMultiTalkTipsPanel : MonoBehaviour
{
    private const int _countDownTime = 10;
    public UILabel TimeCountDownLabel;

    private Action _onChooseEnd;
    private bool _isShow;
    private int _leftCountDownTime = _countDownTime;

    void Awake()
    {
        FFrontEndHUD.Instance.MultiTalkTipsPanel = this;
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if(FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.MultiTalkTipsPanel = null;
        }
    }

    public void Show(Action onChooseEnd)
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
    public void Hide()
    {
        _isShow = false;
        this.CancelInvoke("StartCountDown");
        this.gameObject.SetActive(false);
        if (this._onChooseEnd != null)
        {
            this._onChooseEnd();
            this._onChooseEnd = null;
        }
    }

    public void OnClickCloseMultiTalkBtn()
    {
        MultiTalkMgr.SingleGameUseMultiTalk = false;
        Hide();
    }

    public void OnClickOpenMultiTalkBtn()
    {
        MultiTalkMgr.SingleGameUseMultiTalk = true;
        Hide();
    }

    /// <summary>
    /// Ticks every second after a 1 s delay. On reaching 0 it takes the close path, which turns
    /// multi-talk off and hides the panel.
    /// </summary>
    void StartCountDown()
    {
        _leftCountDownTime--;
        if(_leftCountDownTime == 0)
        {
            OnClickCloseMultiTalkBtn();
        }

        TimeCountDownLabel.text = _leftCountDownTime.ToString();
    }
}

/*
 * Shows a wait box for WAIT-type popup messages, with a spinner that appears at once or one second
 * later. Show stores the message and fills the label. Each Update then reveals a delayed spinner
 * when it is due and counts down the message's own timer. When that timer falls below zero, the
 * message callback gets true and the box hides; with no message stored, Update hides the box at
 * once.
 */
using UnityEngine;

public class FPopWait : MonoBehaviour
{
    public GameObject WaitBoxView;
    public UILabel labWaitContent;
    public GameObject rolling;
    public UISprite labBg;

    private PopMsgCfg msg;
    private bool isShowed = false;
    private bool isRollShowed = false;
    private float showTime;

    private void Awake()
    {
        if (!CheckComponent())
        {
            return;
        }
    }

    private bool CheckComponent()
    {
        if (WaitBoxView == null)
        {
            FDebug.Log("WaitBoxView = null");
            return false;
        }


        if (labWaitContent == null)
        {
            FDebug.Log("labWaitContent = null");
            return false;
        }
        return true;
    }

    void Update()
    {
        HandleDelayShowRoll();
        HandleWaitTimer();
    }

    /// <summary>
    /// Messages of any other type are ignored, leaving the box as it was.
    /// </summary>
    public void Show(PopMsgCfg msg, bool delay = false)
    {
        this.msg = msg;
        if (this.msg.type == POPMSG_TYPE.WAIT)
        {
            isShowed = true;
            labWaitContent.text = this.msg.content;
            if (labWaitContent.text.Length <= 0)
            {
                labWaitContent.gameObject.SetActive(false);
            }
            else
            {
                labWaitContent.gameObject.SetActive(true);
                // Resetting the background anchors lets it refit around the new text.
                labBg.ResetAnchors();
            }
            gameObject.SetActive(true);

            if (!delay)
            {
                isRollShowed = true;
                rolling.SetActive(true);
            }
            else
            {
                isRollShowed = false;
                // Unscaled time keeps the one-second delay running while the game's time scale is
                // slowed or paused; e.g. Show at 12.0 reveals the spinner once unscaledTime
                // reaches 13.0.
                showTime = Time.unscaledTime + 1;
                rolling.SetActive(false);
            }            
        }
    }

    public void Hide()
    {
        isShowed = false;
        gameObject.SetActive(false);
    }

    private void HandleDelayShowRoll()
    {
        if (!isRollShowed && Time.unscaledTime >= showTime)
        {
            rolling.SetActive(true);
            isRollShowed = true;
        }
    }

    private void HandleWaitTimer()
    {
        if (msg != null)
        {
            // A timer of exactly zero is neither counted down nor treated as expired, so such a
            // message stays until Hide is called.
            if (msg.timer > 0)
            {
                msg.timer -= RealTime.deltaTime;
            }

            if (msg.timer < 0)
            {
                isShowed = false;
                if (msg.callBack != null)
                {
                    msg.callBack(true);
                }

                HideInner();
            }
        }
        else
        {
            Hide();
        }
    }

    private void HideInner()
    {
        if (!isShowed)
        {
            Hide();
        }
    }

}

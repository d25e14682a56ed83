/*
 * Shows a short tip that slides in by half the background height, counts down the message timer,
 * then slides back out and hides. TweenPosition calls OnTweenEnd after each slide, and an Invoke
 * calls it again after the outward slide; only the outward pass, flagged by isMoveOut, hides the
 * object. Separately, Update hides the tip once SHOW_MAX_TIME real-time seconds have passed since
 * Show.
 */
using UnityEngine;

public class FPopWarningTips : MonoBehaviour
{
    public GameObject view;
    public GameObject tweenObject;
    public UILabel labTips;
    public UISprite background;

    public const float SHOW_MAX_TIME = 5.0f;

    private PopMsgCfg msg;
    private TweenPosition tweenPos;
    private bool isShow = false;
    private bool isMoveOut = false;
    private float movePos;
    private float showingStartTime;
    private float showingDurTime;

    void Awake()
    {
        tweenPos = tweenObject.GetComponent<TweenPosition>();
        tweenPos.eventReceiver = gameObject;
        tweenPos.callWhenFinished = "OnTweenEnd";
        // Slide distance; e.g. a background 80 pixels high gives movePos 40, so the tip moves from
        // y 40 to -40.
        movePos = background.height / 2;
    }

    private void Update()
    {
        
        HandleWaitTimer();
        showingDurTime = Time.realtimeSinceStartup - showingStartTime;
        if (showingDurTime > SHOW_MAX_TIME)
        {
            Hide();
        }
    }

    public void Show(PopMsgCfg msg, float x = 0.0f, float y = 0.0f)
    {
        showingStartTime = Time.realtimeSinceStartup;
        this.msg = msg;
        this.msg.type = POPMSG_TYPE.TIPS;
        view.transform.localPosition = new Vector3(x, y);
        this.labTips.text = msg.content;
        isShow = true;
        this.gameObject.SetActive(true);
        isMoveOut = false;
        StartTween(movePos, -movePos);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void HandleWaitTimer()
    {
        // Only a positive timer counts down; a tip shown with a timer of 0 or less leaves only
        // through the five-second cap.
        if (isShow && msg != null && msg.timer > 0)
        {
            msg.timer -= RealTime.deltaTime;
            if (msg.timer < 0)
            {
                isShow = false;
                isMoveOut = true;
                StartTween(-movePos, movePos);
                Invoke("OnTweenEnd", tweenPos.duration);
            }
        }
    }

    private void HideInner()
    {
        if (!isShow)
        {
            Hide();
        }
        isMoveOut = false;
    }

    private void StartTween(float fY, float tY)
    {
        tweenPos.from.y = fY;
        tweenPos.to.y = tY;
        tweenPos.ResetToBeginning();
        tweenPos.enabled = true;
    }

    private void OnTweenEnd()
    {
        if (isMoveOut)
        {
            HideInner();
        }
    }
}

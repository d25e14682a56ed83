/*
 * Floats a short TIPS message at a given position: Show fades it in while it rises from y -20 to
 * 0, Update counts msg.timer down, and on expiry it fades out while rising to 20. OnTweenEnd then
 * deactivates it unless a new Show has started. Messages of other types are stored but not
 * displayed.
 */
using UnityEngine;
using protocol;

public class FPopTips : MonoBehaviour
{

    public GameObject view;
    public UILabel labTips;
    public GameObject background;

    private PopMsgCfg msg;

    private TweenAlpha tweenA;
    private TweenPosition tweenPos;

    private bool isShow;
    private bool isMoveOut;

    void Awake()
    {
        tweenA = labTips.GetComponent<TweenAlpha>();
        tweenPos = labTips.GetComponent<TweenPosition>();
        tweenPos.eventReceiver = gameObject;
        tweenPos.callWhenFinished = "OnTweenEnd";
    }

    void Update()
    {
        HandleWaitTimer();
    }

    public void Show(PopMsgCfg msg, float x = 0f, float y = 0f)
    {
        this.msg = msg;
        if (this.msg.type == POPMSG_TYPE.TIPS)
        {
            isShow = true;
            gameObject.SetActive(true);
            view.transform.localPosition = new Vector3(x, y);

            labTips.text = msg.content;
            isMoveOut = false;
            StartTween(-20, 0, 0f, 1f);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void HandleWaitTimer()
    {
        if (isShow)
        {
            if (msg != null && msg.timer > 0)
            {
                msg.timer -= RealTime.deltaTime;
                if (msg.timer < 0)
                {
                    
                    isShow = false;
                    isMoveOut = true;
                    StartTween(0, 20, 1f, 0f);
                }
            }
            else
            {
                isShow = false;
                isMoveOut = true;
                StartTween(0, 20, 1f, 0f);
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

    /// <summary>
    /// Alpha and position restart together; only the position tween calls OnTweenEnd, as wired in
    /// Awake.
    /// </summary>
    private void StartTween(float fY, float tY, float fA, float tA)
    {
        tweenA.from = fA;
        tweenA.to = tA;
        tweenPos.from.y = fY;
        tweenPos.to.y = tY;

        tweenA.ResetToBeginning();
        tweenPos.ResetToBeginning();

        tweenA.enabled = true;
        tweenPos.enabled = true;
    }

    void OnTweenEnd()
    {
        if (isMoveOut)
        {
            HideInner();
        }
    }
}

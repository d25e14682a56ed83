/*
 * Shows one top tip banner at a time, optionally with an item icon, sliding the view in and
 * sliding it back out once the message timer runs out. Show fills the banner and starts the
 * slide-in, Update counts msg.timer down with RealTime.deltaTime and starts the slide-out, and the
 * tween's finish callback OnTweenEnd then reaches Hide, which deactivates the banner and asks
 * FPopMsgMgr for the next tip. isShow and isMoveOut carry state across these steps so that a tip
 * shown during a slide-out is not hidden by it.
 */
using UnityEngine;
using protocol;

public class FPopItemTips : MonoBehaviour
{
    public const float SHOW_MAX_TIME = 5f;

    public GameObject view;
    public GameObject itemGo;
    public UILabel labTips;
    public UITexture itemIcon;
    public UISprite itemColor;
    public GameObject suipian;
    public UISprite background;
    public GameObject xianshiGo;

    public UILabel multiLenTips;

    private PopMsgCfg msg;
    private TweenPosition tweenPos;
    private bool isShow;
    private bool isMoveOut;

    private float movePos;   //移出屏幕的距离

    void Awake()
    {
        tweenPos = view.GetComponent<TweenPosition>();
        tweenPos.eventReceiver = gameObject;
        tweenPos.callWhenFinished = "OnTweenEnd";

        // Slide distance: the view tweens on y between +movePos and -movePos, half the background
        // height each way.
        movePos = background.height / 2;
    }

    void Update()
    {
        HandleWaitTimer();
    }

    private void Show(PopMsgCfg msg, int itemType, int resID, int iComposeID, int revID)
    {
        labTips.gameObject.SetActive(true);
        itemIcon.transform.parent.gameObject.SetActive(true);
        multiLenTips.gameObject.SetActive(false);

        this.msg = msg;
        //根据屏幕尺寸调整位置
        view.transform.parent.localPosition = new Vector3(0, UIRoot.GetAjustWidth()/ Screen.width * Screen.height / 2);
        if (resID == 0&&iComposeID==0) //为0则隐藏掉突出的图片
        {
            if (itemGo)
            {
                itemGo.SetActive(false);
            }       
        }
        else
        {
            if (itemType == (int)(ITEM_TYPE.ITEM_SUIPIAN))
            {
                // A fragment uses iComposeID for its icon when it is nonzero, and resID otherwise.
                FUICommon.SetItemIcon(iComposeID == 0 ? resID : iComposeID, itemIcon,revID,xianshiGo); //如果当前宠物碎片没有对应半神宠物,直接显示碎片                 
                if (suipian != null)
                {
                    suipian.SetActive(true);
                }
                else
                {
                    FDebug.LogError("icon's suipian child is null");
                }
            }
            else
            {
                FUICommon.SetItemIcon(resID, itemIcon, revID, xianshiGo);

                if (suipian != null)
                {
                    suipian.SetActive(false);
                }
            }

            if (itemColor != null)
            {
                itemColor.gameObject.SetActive(true);
                FMailUtil.SetItemColor(itemType, ref itemColor, revID, resID);
            }

            if (itemGo)
            {
                itemGo.SetActive(true);
            }
        }

        labTips.text = msg.content;
        isShow = true;
        gameObject.SetActive(true);
        isMoveOut = false;
        StartTween(movePos, -movePos);
    }

    public void Show(PopMsgCfg msg)
    {
        // TIPS messages must be TopTipsCfg to carry item data, otherwise Hide runs, which also
        // moves the queue on; other types use the multi-line label with no icon.
        if (msg.type == POPMSG_TYPE.TIPS)
        {
            var topTipsCfg = msg as TopTipsCfg;
            if (topTipsCfg != null)
            {
                Show(msg, topTipsCfg.itemType, topTipsCfg.resID, topTipsCfg.iComposeID,topTipsCfg.revID);
            }
            else
            {
                Hide();
            }
        }
        else
        {
            labTips.gameObject.SetActive(false);
            itemIcon.transform.parent.gameObject.SetActive(false);
            multiLenTips.gameObject.SetActive(true);

            this.msg = msg;
            //根据屏幕尺寸调整位置
            view.transform.parent.localPosition = new Vector3(0, UIRoot.GetAjustWidth() / Screen.width * Screen.height / 2);

            multiLenTips.text = msg.content;
            isShow = true;
            gameObject.SetActive(true);
            isMoveOut = false;
            StartTween(movePos, -movePos);
        }      
    }

    public void Hide()
    {
        isShow = false;
        msg = null;
        gameObject.SetActive(false);
        FPopMsgMgr.Instance.HandleNextTopTips();
    }

    //倒计时
    private void HandleWaitTimer()
    {
        if (isShow)
        {
            // Counts down only while the timer is positive, so a message whose timer starts at 0
            // or below stays shown until another call changes it.
            if (msg != null && msg.timer > 0)
            {
                msg.timer -= RealTime.deltaTime;
                if (msg.timer < 0)
                {
                    isShow = false;
                    isMoveOut = true;
                    StartTween(-movePos, movePos);
                }
            }
        }
    }

    private void HideInner()
    {
        // isShow is false only when no Show ran since the slide-out began; a tip shown meanwhile
        // sets it true and survives this callback.
        if (!isShow)
        {
            Hide();
        }
        isMoveOut = false;
    }

    private void StartTween(float fY, float tY)
    {
        // Only y is changed, so x and z keep the tween's configured values; resetting before
        // enabling restarts it from the new from value.
        tweenPos.from.y = fY;
        tweenPos.to.y = tY;
        tweenPos.ResetToBeginning();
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

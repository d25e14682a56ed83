/*
 * MonoBehaviour for the modal message box that FPopMsgMgr feeds one PopMsgCfg at a time. Show
 * fills the labels, lays out the buttons for the message type and slides MsgBoxView in. A confirm
 * or cancel click runs the message callback at once and slides the view out. When that tween ends,
 * TweenPosOver calls Hide, which deactivates the object and calls
 * FPopMsgMgr.Instance.HandleNextPopMsg to show the next queued message, so the manager must exist
 * when a box is dismissed.
 */
using UnityEngine;

public class FPopMsgBox : MonoBehaviour
{
    public GameObject MsgBoxView;
    public GameObject btnConfirm;
    public GameObject btnCancel;
    public GameObject btnClose;
    public UILabel labConfirm;
    public UILabel labCancel;
    public UILabel labContent;
    public UILabel labTitle;
    public UILabel labCancelText;
    public UILabel labConfirmText;
    /// <summary>
    /// Finger prefab instance, created once under btnConfirm and re-activated by later calls.
    /// </summary>
    private GameObject mTutorialHelp;
    
    private PopMsgCfg msg;

    private TweenPosition tweenPos;
    /// <summary>
    /// True while the slide-out plays; confirm and cancel clicks are ignored then, and TweenPosOver
    /// hides the box only when it is set.
    /// </summary>
    private bool isMoveOut;
    private bool isShowed;

    void Awake()
    {
        // If a required reference is missing, neither the tween callback nor any button handler is
        // hooked up.
        if (!CheckComponent())
        {
            return;
        }

        tweenPos = MsgBoxView.GetComponent<TweenPosition>();
        if (tweenPos == null)
        {
            FDebug.LogError("tweenPos is null");
        }
        else
        {
            tweenPos.eventReceiver = gameObject;
            // NGUI calls TweenPosOver on this object by name each time the tween finishes, after
            // the slide-in as well as the slide-out.
            tweenPos.callWhenFinished = "TweenPosOver";
        }

        UIEventListener.Get(btnConfirm).onClick = OnBtnConfirmClick;
        UIEventListener.Get(btnCancel).onClick = OnBtnCancelClick;
		// btnClose is optional; each use of it checks for null.
		if (btnClose != null)
		{
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
		}
    }

    private bool CheckComponent()
    {
        if (MsgBoxView == null)
        {
            FDebug.LogError("MsgBoxView = null");
            return false;
        }
        if (btnConfirm == null)
        {
            FDebug.LogError("btnConfirm = null");
            return false;
        }
        if (btnCancel == null)
        {
             FDebug.LogError("btnCancel = null");
            return false;
        }
        if (labConfirm == null)
        {
            FDebug.LogError("labConfirm = null");
            return false;
        }
        if (labCancel == null)
        {
          FDebug.LogError("labCancel = null");
            return false;
        }
        if (labContent == null)
        {
            FDebug.LogError("labContent = null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hides the box and hands control back to the manager so the next queued message, if any,
    /// appears.
    /// </summary>
    public void Hide()
    {
		    isShowed = false;
        gameObject.SetActive(false);
        FPopMsgMgr.Instance.HandleNextPopMsg();
    }

    public void Show(PopMsgCfg msg)
    {
        isShowed = true;
        gameObject.SetActive(true);

        this.msg = msg;

		labContent.text = msg.content;
		labTitle.text = msg.title;
        labConfirm.text = msg.yesTxt;
        labCancel.text = msg.noTxt;
        labCancelText.text = msg.cancelText;
        labConfirmText.text = msg.confirmText;

		if (btnClose != null)
		{
			btnClose.SetActive(false);
		}

        // OK shows only the confirm button, centred at x 0. The other types show both buttons with
        // confirm at x 150. btnClose, hidden above, comes back only for OK_NO_CLOSE.
        if (this.msg.type == POPMSG_TYPE.OK)
        {
            btnCancel.SetActive(false);
            btnConfirm.transform.localPosition = new Vector3(0, -145, 0);
        }
		else if (this.msg.type == POPMSG_TYPE.OK_NO_CLOSE)
		{		
			btnCancel.SetActive(true);
			if (btnClose != null)
			{
				btnClose.SetActive(true);
			}
			btnConfirm.transform.localPosition = new Vector3(150, -145, 0);
            if (msg.showTutorialFinger)
            {
                ShowTutorialFingerTips();
            }
		}
        else      //OK_NO
        {
            btnCancel.SetActive(true);
            btnConfirm.transform.localPosition = new Vector3(150, -145, 0);

            if(msg.showTutorialFinger)
            {
                ShowTutorialFingerTips();
            }
        }

        switch (this.msg.align)
        {
            case ALIGN_TYPE.CENTER:
                labContent.pivot = UIWidget.Pivot.Center;
                break;
            case ALIGN_TYPE.LEFT:
                labContent.pivot = UIWidget.Pivot.Left;
                break;
            case ALIGN_TYPE.RIGHT:
                labContent.pivot = UIWidget.Pivot.Right;
                break;
        }

        isMoveOut = false;
        // Slides in from y 800 to 0; with isMoveOut false, the finish callback does not hide the
        // box.
        AnimMove(800, 0);
    }

    public void ShowTutorialFingerTips()
    {
        // Acts only for OK_NO messages.
        if (msg.type == POPMSG_TYPE.OK_NO)
        {
            if(mTutorialHelp == null)
            {
                string path = FDefaultValues.Instance.GetString("UITutorialFingerClick");
                if (string.IsNullOrEmpty(path))
               {
                    return;
                }
                FLoadReq req = FResourceMgr.CreateLoadReq(path, ELoadResType.UI_InGame);
                if (req != null)
                {
                    FResourceMgr.Instance.Load(req, false);
                }
                // asset is read right after Load. When it is null nothing is created and
                // mTutorialHelp stays null, so the next call tries the load again.
                if (req == null || req.asset == null)
                {
                    return;
                }

                mTutorialHelp = NGUITools.AddChild(btnConfirm, req.asset as GameObject);

                if (mTutorialHelp)
                {
                    mTutorialHelp.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
            else
            {
                mTutorialHelp.SetActive(true);
            }
        }
    }

    public void HideTutorialFingerTips()
    {
        if (mTutorialHelp != null)
        {
            mTutorialHelp.SetActive(false);
        }
    }

    private void OnBtnConfirmClick(GameObject btn)
    {
        if (isMoveOut)
        {
            return;
        }
        // isShowed is cleared so HideInner hides the box once the slide from 0 to 800 finishes;
        // the callback below runs before that.
        isShowed = false;
        isMoveOut = true;
        AnimMove(0, 800);

        if (msg.callBack != null)
        {
            msg.callBack(true);
        }
        HideTutorialFingerTips();
    }

    private void OnBtnCancelClick(GameObject btn)
    {
        if (isMoveOut)
        {
            return;
        }
        isShowed = false;
        isMoveOut = true;
        AnimMove(0, 800);

        if (msg.callBack != null)
        {
            msg.callBack(false);
        }
        HideTutorialFingerTips();
    }

    /// <summary>
    /// Unlike confirm and cancel, this neither checks isMoveOut nor calls msg.callBack.
    /// </summary>
    private void OnBtnCloseClick(GameObject btn) 
    {
        isShowed = false;
        isMoveOut = true;
        AnimMove(0, 800);
        HideTutorialFingerTips();
    }

    private void HideInner()
    {
        if (!isShowed)
        {
            Hide();
        }
    }

    void TweenPosOver()
    {
        if (isMoveOut)
        {
            HideInner();
        }
    }

    private void AnimMove(float fY, float tY )
    {
        // Only the y of from and to is set; x and z keep what the tween already holds.
        // ResetToBeginning before enabling makes each call replay from fY.
        tweenPos.from.y = fY;
        tweenPos.to.y = tY;
        tweenPos.ResetToBeginning();
        tweenPos.enabled = true;
    }
}

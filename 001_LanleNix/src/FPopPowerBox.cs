/*
 * Pops up a confirmation box for a power message: POWER_REJECT shows the reject view, any other
 * type shows the give view with the friend's nickname and icon, and the box slides in from y 800
 * to 0. Either button passes false or true to msg.callBack and slides the box back to 800, and
 * when that tween ends TweenPosOver hides the box and clears its state. isMoveOut blocks further
 * clicks while the box slides out.
 */
using UnityEngine;

public class FPopPowerBox : MonoBehaviour
{
    public GameObject popPowerView;
    public GameObject rejectPowerView;
    public GameObject givePowerView;

    public GameObject btnRejctNo;
    public GameObject btnRejectYes;
    public GameObject btnGiveNo;
    public GameObject btnGiveYes;

    public UILabel labUserTo;
    
    public UITexture imgUser;

    private PopMsgCfg msg;

    private TweenPosition tweenPos;
    private bool isMoveOut;
    private bool isShowed;
    private ulong _friendGID;

    void Awake()
    {
        tweenPos = popPowerView.GetComponent<TweenPosition>();
        tweenPos.eventReceiver = gameObject;
        tweenPos.callWhenFinished = "TweenPosOver";

        UIEventListener.Get(btnRejctNo).onClick = OnBtnNoClick;
        UIEventListener.Get(btnRejectYes).onClick = OnBtnYesClick;
        UIEventListener.Get(btnGiveNo).onClick = OnBtnNoClick;
        UIEventListener.Get(btnGiveYes).onClick = OnBtnYesClick;
    }

    public void Show(PopMsgCfg msg, ulong gid)
    {
        isShowed = true;
        gameObject.SetActive(true);
        rejectPowerView.SetActive(false);
        givePowerView.SetActive(false);

        this.msg = msg;

        if (this.msg.type == POPMSG_TYPE.POWER_REJECT)
        {
            rejectPowerView.SetActive(true);
        }
        else
        {
            givePowerView.SetActive(true);
            // Nickname, icon and _friendGID are set only when gid is a current friend; otherwise
            // the give view keeps what the label and icon held before.
            if (FFriendSysManager.Instance.IsFriend(gid))
            {
                var fri = FFriendSysManager.Instance.GetFriendById(gid, false);
                if (labUserTo != null)
                {
                    labUserTo.text = FTableMgr.BytesToString(ref fri.stMsdkFriendInfo.szNickName);
                }
                MSDKUserMgr.Instance.GetUserIcon(fri.ullGID.ToString(),ref imgUser);
                _friendGID = gid;
			}
        }

        isMoveOut = false;
        AnimMove(800, 0);
    }

    public void Hide()
    {
        isShowed = false;
        msg = null;
        _friendGID = 0;
        gameObject.SetActive(false);
    }

    private void OnBtnNoClick(GameObject btn)
    {
        // Ignores clicks during the slide-out so the callback fires once per showing.
        if (isMoveOut) return;
        isShowed = false;

        if (msg != null && msg.callBack != null)
        {
            msg.callBack(false);
        }

        isMoveOut = true;
        AnimMove(0, 800);
    }

    private void OnBtnYesClick(GameObject btn)
    {
        if (isMoveOut) return;
        isShowed = false;

        if (msg != null && msg.callBack != null)
        {
			// The chosen friend's gid is exposed on CacheGiveHealthFriend only for the duration of
			// the callback, then reset to 0.
			if (FFriendSysManager.Instance != null)
			{
				FFriendSysManager.Instance.CacheGiveHealthFriend = _friendGID;
			}
			msg.callBack(true);
			if (FFriendSysManager.Instance != null)
			{
				FFriendSysManager.Instance.CacheGiveHealthFriend = 0;
			}
        }

        isMoveOut = true;
        AnimMove(0, 800);
    }

    private void HideInner()
    {
        // Hides only if no new Show ran during the slide-out, since Show sets isShowed back to
        // true.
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

    private void AnimMove(float fY, float tY)
    {
        tweenPos.from.y = fY;
        tweenPos.to.y = tY;
        tweenPos.ResetToBeginning();
        tweenPos.enabled = true;
    }

    void OnDestroy()
    {
        // Releases the texture left on imgUser and drops the reference when the box is destroyed.
        Resources.UnloadAsset(imgUser.mainTexture);
        imgUser.mainTexture = null;
    }
}

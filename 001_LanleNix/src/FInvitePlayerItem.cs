/*
 * Fills one invitation row. SetData numbers the row from 1 and passes each gift slot its index,
 * the invitee record and that slot's receive record. It then places the player icon by the last
 * slot whose chIsPass is 1. When no slot has passed or there is no invitee, the row shows an empty
 * placeholder whose icon click opens the invite view. Otherwise it shows the invitee's name, loads
 * the head image and moves the icon above the reached slot.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FInvitePlayerItem : MonoBehaviour
{
    public UITexture playerIcon;
    public GameObject playerNone;
    public UILabel playerName;

    public UISprite startCircle;
    public UISprite startFlag;
    public UILabel startProgress;

    public UILabel index;
    public FInvitePlayerGiftItem[] giftItems;
    public UILabel tips;

    private Vector3 iconBasePos;
    private GiftInvitationInfo info;


    void Awake()
    {
        // This position is kept so the empty state can move the icon back after a filled state
        // shifted it along the slots.
        iconBasePos = playerIcon.transform.localPosition;

        startProgress.text = FTableMgr.Instance.GetPopMsgStr(700199);
        startProgress.color = new Color(0.054f, 0.137f, 0.223f);
    }

    public void SetData(int index, GiftInvitationInfo info)
    {
        this.info = info;
        int hasReceivedIndex = -1;

        this.index.text = (index + 1).ToString();

        if (info != null)
        {
            // info.astReceiveInfo must hold at least giftItems.Length entries. hasReceivedIndex
            // ends as the highest passed index; for example, passes at 0 and 2 give 2.
            for (int i = 0; i < giftItems.Length; ++i)
            {
                giftItems[i].SetData(i, info, info.astReceiveInfo[i]);
                if (info.astReceiveInfo[i].chIsPass == 1)
                {
                    hasReceivedIndex = i;
                }
            }
        }
        else
        {
            for (int i = 0; i < giftItems.Length; ++i)
            {
                giftItems[i].SetData(i, null, null);
            }
        }

        // This call runs after every slot's SetData, because each of those resets its scale and
        // SetProgress then enlarges the chosen slot.
        SetProgress(hasReceivedIndex);
    }

    private void SetProgress(int prgs = -1)
    {
        // SetData never passes a value this high, since its value comes from a loop bounded by
        // giftItems.Length.
        if (prgs >= giftItems.Length)
        {
            return;
        }
        if (prgs < 0)
        {
            startFlag.spriteName = "T_icon_PULLNEW_07";
            startCircle.spriteName = "T_icon_PULLNEW_11";
            playerNone.SetActive(true);
            playerName.gameObject.SetActive(false);
            playerIcon.transform.localPosition = iconBasePos;
            playerIcon.mainTexture = null;
            tips.gameObject.SetActive(true);
            tips.text = FTableMgr.Instance.GetPopMsgStr(934);
            playerIcon.collider.enabled = true;
            // The handler is attached only once, so repeated empty refreshes don't stack it.
            if (UIEventListener.Get(playerIcon.gameObject).onClick == null)
                UIEventListener.Get(playerIcon.gameObject).onClick = PlayerNoneClick;

            startProgress.gameObject.SetActive(true);
            return;
        }
        // Disabling the collider keeps PlayerNoneClick from firing while an invitee is shown.
        playerIcon.collider.enabled = false;
        tips.gameObject.SetActive(false);
        playerNone.SetActive(false);
        playerName.gameObject.SetActive(true);
        Vector3 pos = giftItems[prgs].transform.localPosition;
        Vector3 selfpos = playerIcon.transform.localPosition;
        // Only x follows the slot; the icon keeps its current y.
        playerIcon.transform.localPosition = new Vector3(pos.x, selfpos.y);
        giftItems[prgs].SetCurSelect();

        startFlag.spriteName = "T_icon_PULLNEW_06";
        startCircle.spriteName = "T_icon_PULLNEW_08";
        startProgress.gameObject.SetActive(false);
        // info is non-null here, because a non-negative index is only produced when info exists.
        playerName.text = FTableMgr.BytesToString(ref info.szName);
        string iconUrl = FTableMgr.BytesToString(ref info.szHeadImgUrl);
        MSDKUserMgr.Instance.AddInForAndLoadIcon(info.ullInviteeId.ToString(), false, null, null, iconUrl, playerIcon);
    }

    private void PlayerNoneClick(GameObject go)
    {
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance._friendSysPanel && FFrontEndHUD.Instance._friendSysPanel.inviteFriendGo)
        {
            FInvitePlayerView view = FFrontEndHUD.Instance._friendSysPanel.invitePlayerView;
            if (view != null)
            {
                view.ShowInviteView();
            }
        }
    }
}

/*
 * Shows one gift-box slot in an invitation row. SetData stores the slot index and the invitee and
 * receive records, resets the scale and writes the progress label. It then picks closed or opened
 * box textures and the enabled or disabled sprites from chIsPass and chIsReceive. The six texture
 * paths are read in Awake, so SetData has to run after Awake. A click either shows a tip for an
 * already received gift or passes the stored index and records to the invite view's ShowAwardBox.
 * SetCurSelect enlarges the box until the next SetData shrinks it again.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FInvitePlayerGiftItem : MonoBehaviour
{
    public UITexture giftBg;
    public UISprite circle;
    public UISprite line;
    public UILabel progress;
    public GameObject lightLine;
    /// <summary>
    /// Null when the row has no invitee, so every read of chIsPass or chIsReceive sits behind a
    /// null check.
    /// </summary>
    private GiftReceiveInfo giftInfo;
    private GiftInvitationInfo inviteeInfo;
    private int index;
    /// <summary>
    /// Odd-numbered paths hold closed boxes and even-numbered paths the opened ones; each
    /// closed/open pair is shared by two slot indices in SetGiftIcon.
    /// </summary>
    private string iconPath1;
    private string iconPath2;
    private string iconPath3;
    private string iconPath4;
    private string iconPath5;
    private string iconPath6;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnBtnClick;
        iconPath1 = FDefaultValues.Instance.GetString("Shop_TongBX");
        iconPath2 = FDefaultValues.Instance.GetString("Shop_TongBXOpen");
        iconPath3 = FDefaultValues.Instance.GetString("Shop_YinBX");
        iconPath4 = FDefaultValues.Instance.GetString("Shop_YinBXOpen");
        iconPath5 = FDefaultValues.Instance.GetString("Shop_JinBX");
        iconPath6 = FDefaultValues.Instance.GetString("Shop_JinBXOpen");
    }

    private void OnBtnClick(GameObject go)
    {
        // A received gift (chIsReceive nonzero) only shows a two-second tip. A null record falls
        // through and still opens the award box.
        if (null != giftInfo && giftInfo.chIsReceive != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700204), 2f);
            return;
        }
        // Each link of the HUD chain is tested, so the click does nothing while the friend panel
        // or its invite object is absent.
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance._friendSysPanel && FFrontEndHUD.Instance._friendSysPanel.inviteFriendGo)
        {
            FInvitePlayerView view = FFrontEndHUD.Instance._friendSysPanel.invitePlayerView;
            if (view != null)
            {
                view.ShowAwardBox(index,inviteeInfo, giftInfo);
            }
        }
    }

    public void SetData(int index, GiftInvitationInfo inviteeInfo,GiftReceiveInfo giftInfo)
    {
        this.index = index;
        this.giftInfo = giftInfo;
        this.inviteeInfo = inviteeInfo;
        // The scale is reset first so a slot enlarged by an earlier SetCurSelect returns to normal
        // size. The row calls SetCurSelect afterwards for its current slot.
        giftBg.transform.localScale = Vector3.one;
        this.SetProgress(index);
        // A null record or a chIsPass of 0 gives the disabled look and a closed box. Otherwise the
        // box shows opened once received, and lightLine is lit only while the slot is passed but
        // not yet received.
        if (null == giftInfo || giftInfo.chIsPass == 0)
        {
            SetGetEnable(false);
            SetGiftIcon(index, false);
            lightLine.SetActive(false);
        }
        else
        {
            SetGetEnable(true);
            SetGiftIcon(index, !(this.giftInfo.chIsReceive == 0));
            lightLine.SetActive(this.giftInfo.chIsReceive == 0);
        }
    }

    public void SetGetEnable(bool isEnabled)
    {
        if (isEnabled)
        {
            line.spriteName = "T_icon_PULLNEW_15";
            circle.spriteName = "T_icon_PULLNEW_10";
            progress.color = Color.white;
        }
        else
        {
            line.spriteName = "T_icon_PULLNEW_14";
            circle.spriteName = "T_icon_PULLNEW_13";
            progress.color = new Color(0.054f, 0.137f, 0.223f);
        }
    }

    public void SetCurSelect()
    {
        giftBg.transform.localScale = new Vector3(1.1f, 1.1f);
    }

    private void SetGiftIcon(int index, bool isOpened)
    {
        if (isOpened == true) 
        {
            // Slots pair up by index: 0 and 1 share a texture, 2 and 3 the next, and 4 and 5 the
            // last. Any other index leaves the current texture unchanged.
            switch (index) 
            {
                case 0:
                case 1:
                    FResourceMgr.Instance.LoadTexture(giftBg, iconPath2);
                    break;
                case 2:
                case 3:
                    FResourceMgr.Instance.LoadTexture(giftBg, iconPath4);
                    break;
                case 4:
                case 5:
                    FResourceMgr.Instance.LoadTexture(giftBg, iconPath6);
                    break;
            }
        } 
        else 
        {
            switch (index) 
            {
                case 0:
                case 1:
                    FResourceMgr.Instance.LoadTexture(giftBg, iconPath1);
                    break;
                case 2:
                case 3:
                    FResourceMgr.Instance.LoadTexture(giftBg, iconPath3);
                    break;
                case 4:
                case 5:
                    FResourceMgr.Instance.LoadTexture(giftBg, iconPath5);
                    break;

            }

        }
    }

    private void SetProgress(int index)
    {
        // Slot 0 gets a fixed message. Every other slot builds its label from the config record
        // keyed by the slot index, and a missing record or sublevel leaves the label untouched.
        if (index == 0)
        {
            progress.text = FTableMgr.Instance.GetPopMsgStr(700200);
            return;
        }
        ResPullNewerCfg cfg = FTableMgr.Instance.pullNewerCfg.GetRecord(index);
        if (cfg != null)
        {
            FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(cfg.iLockLevelId);
            if (subLevel != null)
            {


                // The label starts with a message chosen by difficulty. For any other difficulty
                // it keeps its previous text, and the section and level are appended to that.
                if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_EASY)
                {
                    progress.text = FTableMgr.Instance.GetPopMsgStr(241);
                }
                else if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_COMM)
                {
                    progress.text = FTableMgr.Instance.GetPopMsgStr(242);
                }
                else if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_NIGHTMARE)
                {
                    progress.text = FTableMgr.Instance.GetPopMsgStr(243);
                }
                // Ids pack section and level digits. For 3000012, sectionId is 3 and the non-elite
                // path appends 12, giving the suffix "3-12 ".
                int sectionId = subLevel.subLevelId / 1000000;
                progress.text += sectionId.ToString() + '-';
                if (subLevel.isElite)
                {
                    // Elite levels use the last three digits of requiredSubLevelID, not
                    // subLevelId, formatted into message 222.
                    progress.text += string.Format(FTableMgr.Instance.GetPopMsgStr(222), (subLevel.requiredSubLevelID % 1000) % 1000);

                }
                else
                {
                    progress.text += (subLevel.subLevelId % 1000) % 1000 + " ";

                }


            }
        }
    }
}

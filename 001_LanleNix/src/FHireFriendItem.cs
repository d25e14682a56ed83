/*
 * Shows one player row in a hire-friend list and lets the player pick that row as a hire.
 * setItemInfo stores the player record in roleInfo, then fills the level, name, combat power,
 * weapon power, VIP, head, weapon and title widgets. It also shows either the free state or a
 * diamond price with a countdown. Players on the recommend list show add-friend buttons instead.
 * ClickItem, OnAddFriend, CheckIsHireFree and SetSelect(ulong) all read roleInfo, so setItemInfo
 * must run before any of them.
 */
using UnityEngine;

public class FHireFriendItem : MonoBehaviour
{
    public UILabel txtLevel;

    public UILabel txtName;

    public UILabel txtStrength;

    public UILabel txtWeaponPower;

    public UITexture weaponIcon;

    public UITexture playerIcon;

    public UILabel txtPrice;

    public UILabel txtTime;

    public UISlider slTime;

    public GameObject price;

    public GameObject free;

    public GameObject down;

    public GameObject rightObj;

    public GameObject addFriendObj;

    public GameObject beginAddFriendBtn;

    public GameObject endAddFriendBtn;

    public GameObject rightObjNode;

    public UILabel VipLabel;

    public UITexture titleIcon;
    public UITexture titleRibbon;

    /// <summary>
    /// Set only by setItemInfo. SetSelect(ulong) with a nonzero gid and OnAddFriend read it without
    /// a null check, while ClickItem does check for null.
    /// </summary>
    [HideInInspector] public protocol.PowerRankExt roleInfo;

    bool isGetPic;

    /// <summary>
    /// Text colour used while the row is selected; upColor below is the unselected colour.
    /// </summary>
    private Color downColor = new Color (0.0f,0.327f,0.626f);

    private Color upColor = new Color(202.0f/255.0f,244.0f/255.0f,255.0f/255.0f);

    /// <summary>
    /// Countdown component on txtTime. It may be null, so CheckIsHireFree checks it before starting
    /// a countdown.
    /// </summary>
    private FCountTime time;

    void Awake()
    {
        time = this.txtTime.GetComponent<FCountTime>();
        if(time)
        {
            time.IgnoreTimeScale = true;
        }

        // Assigning onClick with = replaces any handler already on this button's listener rather
        // than adding to it.
        UIEventListener.Get(this.beginAddFriendBtn).onClick = this.OnAddFriend;
    }

    void OnDestroy()
    {
        if (playerIcon != null && playerIcon.mainTexture != null)
        {
            playerIcon.mainTexture = null;
        }
    }

    /*
*@brief unity LifeCycle Function

*@param None

*@return 
*/
    void OnEnable()
    {
        if (roleInfo != null && !isGetPic)
        {
        }
    }

    public void SetSelect(ulong gid)
    {
        // A gid of 0 never matches, so passing 0 deselects every row. Because gid is tested first,
        // roleInfo is not read in that case.
        if (gid != 0 && gid == roleInfo.ullGID)
        {
            SetSelect(true);
        }
        else
        {
            SetSelect(false);
        }
    }

    private void SetSelect(bool select)
    {
        // The down object marks the selected state; ClickItem reads down.activeSelf to treat a
        // second click as deselect.
        down.SetActive(select);
        if (select)
        {
            txtName.color = downColor;
            txtStrength.color = downColor;
            txtLevel.color = downColor;
            txtTime.color = downColor;
        }
        else
        {
            txtName.color = upColor;
            txtStrength.color = upColor;
            txtLevel.color = upColor;
            txtTime.color = upColor;
        }
    }

    public void setItemInfo(protocol.PowerRankExt roleInfo)
    {
        protocol.FriendNewBaseInfo friendInfo = null;
        bool isGetWeaponIcon = false;
        // A recommended player gets the add-friend buttons and no weapon icon. Begin or end is
        // chosen by whether a request was already sent. Anyone else is looked up in the friend
        // list and gets the weapon icon.
        if(FFriendSysManager.Instance.IsRecommendFriend(roleInfo.ullGID))//如果推荐列表里有
        {
            rightObj.SetActive(false);
            addFriendObj.SetActive(true);
            rightObjNode.SetActive(false);
            if(FFriendSysManager.Instance.GetRecommendFriendTypeById(roleInfo.ullGID) == RecommendFriendType.notSend)
            {
                beginAddFriendBtn.gameObject.SetActive(true);
                endAddFriendBtn.gameObject.SetActive(false);
            }
            else
            {
                beginAddFriendBtn.gameObject.SetActive(false);
                endAddFriendBtn.gameObject.SetActive(true);
            }
            friendInfo = FFriendSysManager.Instance.GetRecommendFriendById(roleInfo.ullGID, false);
            isGetWeaponIcon = false;
        }
        else//如果是好友
        {
            rightObj.SetActive(true);
            addFriendObj.SetActive(false);
            rightObjNode.SetActive(true);
            friendInfo = FFriendSysManager.Instance.GetFriendById(roleInfo.ullGID, false);
            isGetWeaponIcon = true;
        }


        // Stored before the early returns below. If no record is found, the row keeps this
        // roleInfo but its labels keep whatever text they showed before.
        this.roleInfo = roleInfo;
        if(titleIcon)
        {
            titleIcon.gameObject.SetActive(false);
        }

        if (!FFriendSysManager.Instance.IsFriend(roleInfo.ullGID) && !FFriendSysManager.Instance.IsRecommendFriend(roleInfo.ullGID)) return;
        if (friendInfo == null) return;
        if (txtLevel)
            txtLevel.text = "LV." + friendInfo.stRoleBaseInfo.iLevel.ToString();
        if (txtName)
            txtName.text = FTableMgr.BytesToString(ref friendInfo.stRoleBaseInfo.szName);
        if (txtStrength)
            txtStrength.text = friendInfo.stPowerInfo.dwCombatPower.ToString();
        if (txtWeaponPower)
        {
            int weaponPower = friendInfo.stRoleBaseInfo.stMainHand.iPower;
			// NGUI colour markup: [ff9966] tints the number and [-] ends the tint.
			txtWeaponPower.text = string.Format ("[ff9966]{0}[-]", weaponPower);
        }
        if (VipLabel != null)
        {
            // A VIP value of 0 or less hides the label's parent object, not just the label.
            if (friendInfo.stRoleBaseInfo.bGameVip <= 0)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = friendInfo.stRoleBaseInfo.bGameVip.ToString();
            }
        }

        if (txtPrice)
        {
            CheckIsHireFree();
        }
        // IDs up to 10000 get the default head. Larger IDs are passed as a string to MSDKUserMgr
        // together with playerIcon by ref.
        if (roleInfo.ullGID <= 10000)
        {
            FUICommon.SetDefaultHeadIcon(playerIcon);
        }
        else
        {
            MSDKUserMgr.Instance.GetUserIcon(roleInfo.ullGID.ToString(),ref playerIcon);
        }

        if (weaponIcon && isGetWeaponIcon)
        {
            // When the base info or main-hand item is missing, both IDs are 0. SetWeaponIcon then
            // looks up record 0 and hides the icon if no record exists.
            if(null == friendInfo.stRoleBaseInfo || null == friendInfo.stRoleBaseInfo.stMainHand)
            {
                SetWeaponIcon(0,0);
            }
            else
            {
                SetWeaponIcon(friendInfo.stRoleBaseInfo.stMainHand.iResID,friendInfo.stRoleBaseInfo.stMainHand.iAvatarId);
            }
        }

        if (titleIcon)
            FTitleManager.Instance.SetUITitleInfo(friendInfo.iTitleId, null, titleIcon, titleRibbon);
    }


    void OnFreeHireFriendNow()
    {
        free.SetActive(true);
        price.SetActive(false);
    }

    bool CheckIsHireFree()
    {
        // The free state is the default. The price state replaces it only while a paid countdown
        // is still running, and true means hiring costs nothing now.
        free.SetActive(true);
        price.SetActive(false);
        uint nowTime = FGlobalPlayerData.Instance.NowServerTime;
        // A price of 0 skips the countdown entirely, so the row stays free.
        if (roleInfo.iPrice != 0)
        {
            uint hireEndTime = roleInfo.dwUpTime + (uint)roleInfo.iCD + 5;//免钻石雇佣倒计时真实结束时间(多加5秒钟为了防止数据不同步造成错误判断)
            if (nowTime < hireEndTime)
            {
                // Example: dwUpTime 1000 and iCD 600 give an end time of 1605. At nowTime 1300,
                // leftTime is 305 and the slider is 305/600, about 0.51. Right after dwUpTime the
                // ratio can slightly exceed 1 because of the 5-second margin.
                int leftTime = (int)(hireEndTime - nowTime);

                txtPrice.text = roleInfo.iPrice.ToString();
                if(time!=null)
                {
                    // When the countdown finishes, OnFreeHireFriendNow switches the row back to
                    // the free state.
                    time.SetTime(txtTime, leftTime, OnFreeHireFriendNow, FCountTime.ETimeFormat.HH_MM_SS);
                }
                
				slTime.value = (float)leftTime / roleInfo.iCD;
                free.SetActive(false);
                price.SetActive(true);
                return false;
            }
        }
        return true;
    }

    public void ClickItem()
    {
        // Clicks are ignored when no record is set, when the hire panel is missing, or while the
        // panel's isClickStart is set.
        if (roleInfo == null || null == FFrontEndHUD.Instance || null == FFrontEndHUD.Instance.hireFriendPanel || FFrontEndHUD.Instance.hireFriendPanel.isClickStart)
            return;

        // Recommended players cannot be hired. The tip differs depending on whether a friend
        // request was already sent.
        if(FFriendSysManager.Instance.IsRecommendFriend(roleInfo.ullGID))
        {
            if (FFriendSysManager.Instance.GetRecommendFriendTypeById(roleInfo.ullGID) == RecommendFriendType.alreadySend)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_RECOMMFRIEND_HIREERROR2), 2.0f);
            }
            else
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_RECOMMFRIEND_HIREERROR), 2.0f);
            }
            return;
        }
        else
        {
            // A second click clears the panel's selection. This method does not call
            // SetSelect(false) on the row itself.
            if (down.activeSelf)
            {
                FFrontEndHUD.Instance.hireFriendPanel.SetSelectedFriendGid(null, 0);
                return;
            }
            // CheckIsHireFree also refreshes the price display. The diamond check runs only when
            // the hire is not free.
            if (!CheckIsHireFree() && !FGlobalPlayerData.Instance.CheckIsDiamondEnough(roleInfo.iPrice, true, 700051, null))
                return;
            //选一次雇佣任务完成
            FFrontEndHUD.Instance.hireFriendPanel.SetSelectedFriendGid(this, roleInfo.ullGID);
            // The row is registered with the panel first and then highlighted. After that, the
            // hire task and the tutorial selection event are notified.
            SetSelect(true);
            FTaskManager.NotifyHire(null);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_SELECT_HIREFRIEND, null, null);
        }
    }

    private void OnAddFriend(GameObject btn)
    {
        // The recommend state is marked as sent and the buttons are swapped only when the request
        // is accepted; on failure nothing changes.
        if(FFriendSysManager.Instance.ApplyAddFriend(roleInfo.ullGID, false))
        {
            FFriendSysManager.Instance.SetRecommendFriendType(roleInfo.ullGID, RecommendFriendType.alreadySend);
            beginAddFriendBtn.SetActive(false);
            endAddFriendBtn.SetActive(true);
        }
    }

    private void SetWeaponIcon(int nResID, int nWeaponAvatarResID)
    {
        if (null == weaponIcon)
        {
            return;
        }

        tdrStruct.ResItemInfo recordRow = null;
        // A nonzero avatar ID takes precedence. For example, iResID 123 with iAvatarId 0 looks up
        // record 123, while iAvatarId 456 looks up 456.
        if (0 != nWeaponAvatarResID)
        {
            recordRow = FTableMgr.Instance.itemDescTable.FindRecord(nWeaponAvatarResID);
        }
        else
        {
            recordRow = FTableMgr.Instance.itemDescTable.FindRecord(nResID);
        }

        if (null != recordRow)
        {
            weaponIcon.gameObject.SetActive(true);
            // The icon is loaded from the record's small-icon path, and the icon is hidden when no
            // record is found.
            string icon = FTableMgr.BytesToString(ref recordRow.szSmallIconPath);
            FUICommon.LoadUITexture(icon, weaponIcon);
        }
        else
        {
            weaponIcon.gameObject.SetActive(false);
        }
    }
}

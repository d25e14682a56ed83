/*
 * Builds a victory share screen for a pass: score, the main role's two weapon icons, the player's
 * and battle friend's names and heads, the level label, and a scrolling list of friends whose
 * score was passed. Awake registers the screen with the HUD, wires the buttons and hides the
 * screen. Show fills the data and then activates it. OnDestroy unloads the gun and role textures
 * held by the image slots. The return button hides the screen and reopens the HUD's fight-win
 * screen.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FWinParade : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the main hand and 1 the off hand.
    /// </summary>
    public UITexture[] imgGun;

    /// <summary>
    /// Index 0 is the player and 1 the battle friend; labName uses the same indices.
    /// </summary>
    public UITexture[] imgRole;

    public UILabel[] labName;

    public UILabel levelNum;

    public UILabel levelName;

    public UILabel score;

    public UISprite maxScore;

    public FScrollView friendList;

    public GameObject btnLeft;

    public GameObject btnRight;

    public GameObject btnReturn;

    public GameObject btnWX;

    public GameObject btnQQ;

    private FHUD hud;

    /// <summary>
    /// Friend GIDs for the list, fetched once and reused on later Shows.
    /// </summary>
    private List<ulong> surpassList;

    private void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            this.hud = FPlayerController.Instance.myHUD;
            this.hud.fkWinParade = this;
        }
        UIEventListener.Get(this.btnLeft).onClick = new UIEventListener.VoidDelegate(this.OnBtnLeftClick);
        UIEventListener.Get(this.btnRight).onClick = new UIEventListener.VoidDelegate(this.OnBtnRightClick);
        UIEventListener.Get(this.btnReturn).onClick = new UIEventListener.VoidDelegate(this.OnBtnReturnClick);
        UIEventListener.Get(this.btnWX).onClick = new UIEventListener.VoidDelegate(this.OnBtnWXClick);
        UIEventListener.Get(this.btnQQ).onClick = new UIEventListener.VoidDelegate(this.OnBtnQQClick);
        base.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Each texture is unloaded and its slot cleared, so the screen keeps no reference to it.
        for (int i = 0; i < this.imgGun.Length; i++)
        {
            Resources.UnloadAsset(this.imgGun[i].mainTexture);
            this.imgGun[i].mainTexture = null;
        }
        for (int j = 0; j < this.imgRole.Length; j++)
        {
            Resources.UnloadAsset(this.imgRole[j].mainTexture);
            this.imgRole[j].mainTexture = null;
        }
    }

    public void Show()
    {
        this.SetData();
        base.gameObject.SetActive(true);
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    private void SetData()
    {
        this.score.text = FTaskResult.TotalScore.ToString();
        int mainRoleGID = StorageModule.Instance.GetMainRoleGID();
        PlayListDetail playerWeaponTakenInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(mainRoleGID);
        // The off-hand slot stays hidden unless its icon loads.
        this.imgGun[1].gameObject.SetActive(false);
        if (playerWeaponTakenInfo != null)
        {
            FWeaponProp weaponInfo = StorageModule.Instance.GetWeaponInfo(playerWeaponTakenInfo.iMainHandID);
            // A weapon is shown only if it resolves and its resource ID is in the weapon type
            // table; the icon path also depends on the skin avatar ID.
            if (weaponInfo != null && FTableMgr.Instance.weaponTypeTable.ContainsKey(weaponInfo.resID))
            {
                FLoadReq mainHandIconReq = FResourceMgr.CreateLoadReq(FWeaponUtil.Instance.GetWeapon2DIconPath2(weaponInfo.weaponDetail.iResId, weaponInfo.weaponDetail.iSkinAvatarId), ELoadResType.Default, null, null);
                FResourceMgr.Instance.Load(mainHandIconReq, false);
                // The asset is read right after Load, so the icon is set only when the request
                // already holds it.
                if (mainHandIconReq != null && mainHandIconReq.asset != null)
                {
                    this.imgGun[0].mainTexture = (mainHandIconReq.asset as Texture);
                }
            }
            weaponInfo = StorageModule.Instance.GetWeaponInfo(playerWeaponTakenInfo.iOffHandID);
            if (weaponInfo != null && FTableMgr.Instance.weaponTypeTable.ContainsKey(weaponInfo.resID))
            {
                FLoadReq offHandIconReq = FResourceMgr.CreateLoadReq(FWeaponUtil.Instance.GetWeapon2DIconPath2(weaponInfo.weaponDetail.iResId, weaponInfo.weaponDetail.iSkinAvatarId), ELoadResType.Default, null, null);
                FResourceMgr.Instance.Load(offHandIconReq, false);
                if (offHandIconReq != null && offHandIconReq.asset != null)
                {
                    this.imgGun[1].gameObject.SetActive(true);
                    this.imgGun[1].mainTexture = (offHandIconReq.asset as Texture);
                }
            }
        }
        // The friend portrait and name stay hidden unless a battle friend ID is set and the friend
        // system finds that friend.
        this.imgRole[1].transform.parent.gameObject.SetActive(false);
        this.labName[1].gameObject.SetActive(false);
        if (FLansquenetManager.Instance.battleFriendId != 0UL)
        {
            FriendNewBaseInfo friendById = FFriendSysManager.Instance.GetFriendById(FLansquenetManager.Instance.battleFriendId, false);
            if (friendById != null)
            {
                this.labName[1].gameObject.SetActive(true);
                this.labName[1].text = FTableMgr.BytesToString(ref friendById.stRoleBaseInfo.szName);
                // GIDs of 10000 or less get the default head icon instead of a platform user icon;
                // the same rule applies to the list rows.
                if (friendById.ullGID <= 10000UL)
                {
                    FUICommon.SetDefaultHeadIcon(this.imgRole[1]);
                }
                else
                {
                    MSDKUserMgr.Instance.GetUserIcon(friendById.ullGID.ToString(), ref this.imgRole[1]);
                }
                this.imgRole[1].transform.parent.gameObject.SetActive(true);
            }
        }
        if (MSDKUserMgr.Instance.userSelf != null)
        {
            MSDKUserMgr.Instance.GetUserIcon(MSDKUserMgr.Instance.userSelf.openId, ref this.imgRole[0]);
            this.labName[0].text = MSDKUserMgr.Instance.userSelf.nickName;
        }
        else
        {
            // Without a logged-in platform user, the name comes from the message table and the
            // head is left untouched.
            this.labName[0].text = FTableMgr.Instance.GetPopMsgStr(0x164);
        }
        int curSublevel = FSectionMgr.Instance.GetCurSublevel();
        FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(curSublevel);
        if (sublevel != null)
        {
            // The label is the chapter, a dash, then the sublevel ID modulo 1000 (0x3E8), so
            // chapter 3 with sublevel 20305 reads 3-305. Elite levels instead format
            // requiredSubLevelID modulo 1000 through a message template.
            this.levelNum.text = FGlobalMiscData.ProgressInfo.CurChapterIndex.ToString() + "-";
            if (sublevel.isElite)
            {
                this.levelNum.text += string.Format(FTableMgr.Instance.GetPopMsgStr(0xDE), sublevel.requiredSubLevelID % 0x3E8 % 0x3E8);
            }
            else
            {
                UILabel levelLabel = this.levelNum;
                levelLabel.text = levelLabel.text + (sublevel.subLevelId % 0x3E8 % 0x3E8).ToString() + " ";
            }
            this.levelName.text = sublevel.name;
        }
        if (this.surpassList == null)
        {
            this.surpassList = FGameRoot.Instance.levelMgr.GetSurpassFriendsByLevel(curSublevel, FTaskResult.TotalScore);
        }
        // Binds one list row per surpassed friend; the view calls ProcessItemByIndex to fill each
        // row.
        this.friendList.BindDataSource(this.surpassList.Count, new FListView.UpdateItemByIndex(this.ProcessItemByIndex), 0);
    }

    /// <summary>
    /// Puts the friend's head into the UITexture on the row's first child; an index past the list
    /// or an unknown friend leaves the row as it is.
    /// </summary>
    private void ProcessItemByIndex(Transform item, int index)
    {
        if (this.surpassList != null && index < this.surpassList.Count)
        {
            FriendNewBaseInfo friendById = FFriendSysManager.Instance.GetFriendById(this.surpassList[index], false);
            if (friendById != null)
            {
                UITexture headIcon = null;
                Transform child = item.GetChild(0);
                if (child != null)
                {
                    headIcon = child.GetComponent<UITexture>();
                }
                if (headIcon != null)
                {
                    if (friendById.ullGID <= 10000UL)
                    {
                        FUICommon.SetDefaultHeadIcon(headIcon);
                    }
                    else
                    {
                        MSDKUserMgr.Instance.GetUserIcon(friendById.ullGID.ToString(), ref headIcon);
                    }
                }
            }
        }
    }

    private void OnBtnLeftClick(GameObject btn)
    {
    }

    private void OnBtnRightClick(GameObject btn)
    {
    }

    /// <summary>
    /// Does nothing unless both the HUD and its fight-win screen exist.
    /// </summary>
    private void OnBtnReturnClick(GameObject btn)
    {
        if (this.hud == null)
        {
            return;
        }
        if (this.hud.fightWin == null)
        {
            return;
        }
        this.Hide();
        this.hud.fightWin.Show();
    }

    private void OnBtnWXClick(GameObject btn)
    {
    }

    private void OnBtnQQClick(GameObject btn)
    {
    }
}

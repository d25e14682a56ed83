/*
 * Shows one of five team slots on the expedition screen and opens the matching screen when tapped.
 * SetData resets every flag, then fills the icon by slot index. Slot 0 is the main role's equipped
 * avatar, slots 1–3 follow the active Lansquenet list (locked, filled, or empty with an add flag),
 * and slot 4 is the hired friend. The stored GID drives both the health bar, read from the
 * expedition manager's per-role battle state, and OnItemClick's choice between the team screen, a
 * Lansquenet picker, the hire screen or a friend detail request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FLevelExpeditionRoleItem : MonoBehaviour
{
    public UITexture icon;

    public GameObject addFlag;

    public GameObject lockFlag;

    public GameObject deadFlag;

    public UISlider health;

    /// <summary>
    /// Zero marks an empty slot; filled slots store the role's GID, which the health bar and click
    /// routing read.
    /// </summary>
    private int roleGid = 0;

    /// <summary>
    /// Slot index kept for OnItemClick.
    /// </summary>
    private int idx = 0;


    public void SetData(int index)
    {
        icon.gameObject.SetActive(false);
        addFlag.SetActive(false);
        lockFlag.SetActive(false);
        deadFlag.SetActive(false);
        health.gameObject.SetActive(false);
        roleGid = 0;
        idx = index;

        // An index outside 0–4 matches no case and leaves the slot blank apart from the health
        // step.
        switch (index)
        {
            //local player
            case 0:
            {
                roleGid = StorageModule.Instance.GetMainRoleGID();
                // A missing skin or avatar config returns early, which also skips the health
                // update.
                protocol.SkinOne skin = StorageModule.Instance.GetEquipAvatarInfo();
                if (skin == null)
                {
                    return;
                }
                tdrStruct.ResAvatarType myAvatarCfg = StorageModule.Instance.GetLocalAvatarInfo(skin.iAvatarID);
                if(myAvatarCfg == null)
                {
                    return;
                }
                string tmppath = FTableMgr.BytesToString(ref myAvatarCfg.stAvatorDesc.szHeadIconPath);
                FUICommon.LoadUITexture(tmppath, icon);

                icon.gameObject.SetActive(true);
            }
            break;
            case 1:
            case 2:
            case 3:
            {
                bool islocked = false;
                //未解锁
                List<int> activeLans = FLansquenetManager.Instance.GetActiveLansList();
                // A slot past the number of active entries may be locked; only slots 2 and 3 check
                // the storage unlock, so slot 1 is never locked here. Example: two active entries
                // and index 3 locks the slot if slot 3 is not unlocked, otherwise it shows the add
                // flag.
                if (index > activeLans.Count)
                {
                    tdrStruct.ResLansquenetLatticeUnlock unlock = FTableMgr.Instance.lansUnLockCfg.FindRecord(index);
                    if (index == 2) { islocked = !StorageModule.Instance.IsUnlockLansquenetSlot(2); }
                    else if (index == 3) { islocked = !StorageModule.Instance.IsUnlockLansquenetSlot(3); }
                }

                if (islocked)
                {
                    lockFlag.SetActive(true);
                }
                else
                {
                    FTempLansquenetData team = null;
                    // activeLans is 0-based, so slot n maps to entry n-1.
                    if (index <= activeLans.Count)
                    {
                        team = FLansquenetManager.Instance.FindLansquenetData(activeLans[index - 1], 0);
                    }

                    if (team != null)
                    {
                        FUICommon.SetItemIcon(team.resId, icon);
                        icon.gameObject.SetActive(true);
                        roleGid = team.lansquenetGID;
                    }
                    else
                    {
                        addFlag.SetActive(true);
                    }
                }
            }
            break;
            case 4:
            {
                FEpdtHireFriend hireFriend = FGameRoot.Instance.expeditionMgr.hireFriend;
                // The friend's gid is stored even when the friend is not in battle; the check
                // after the health update hides the bar in that case.
                roleGid = (int)hireFriend.gid;
                if (hireFriend.gid != 0 && hireFriend.isBattle)
                {
                    // Avatar ID fallback order: friend list base info, then the hired-friend
                    // detail's resId when non-zero, else this fixed default.
                    int resID = 205001;
                    protocol.FriendNewBaseInfo info = FFriendSysManager.Instance.GetFriendById(hireFriend.gid);
                    if (info != null)
                    {
                        resID = (int)info.stRoleBaseInfo.dwAvatarID;
                    }
                    else if (hireFriend.detail != null && hireFriend.detail.stFriendRoleInfo.iResId != 0)
                    {
                        resID = hireFriend.detail.stFriendRoleInfo.iResId;
                    }
                    tdrStruct.ResAvatarType tmputype = StorageModule.Instance.GetLocalAvatarInfo(resID);
                    if (tmputype != null)
                    {
                        string tmpstr = FTableMgr.BytesToString(ref tmputype.stAvatorDesc.szHeadIconPath);
                        FUICommon.LoadUITexture(tmpstr, icon);
                    }
                    // The icon is shown even when no avatar config is found, keeping whatever
                    // texture it already had.
                    icon.gameObject.SetActive(true);
                }
                else
                {
                    addFlag.SetActive(true);
                }
            }
            break;
        }

        SetExpeditionRoleHealth(index);

        if (index == 4)
        {
            FEpdtHireFriend hireFriend = FGameRoot.Instance.expeditionMgr.hireFriend;
            if (hireFriend.gid == 0 || !hireFriend.isBattle)
            {
                health.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs only for a positive roleGid. No battle record gives a full bar of 1, health at or below
    /// zero shows the dead flag instead of the bar, and otherwise the bar is health over maxHealth,
    /// e.g. 30 of 120 gives 0.25.
    /// </summary>
    private void SetExpeditionRoleHealth(int index)
    {
        if (roleGid > 0)
        {
            FEpdtRoleBattle roleBattle = null;
                roleBattle = FGameRoot.Instance.expeditionMgr.GetRoleBattle(roleGid);

            if (roleBattle == null)
            {
                health.gameObject.SetActive(true);
                health.value = 1;
            }
            else
            {
                if (roleBattle.health <= 0)
                {
                    deadFlag.SetActive(true);
                }
                else
                {
                    health.gameObject.SetActive(true);
                    health.value = roleBattle.health / (float)roleBattle.maxHealth;
                }
            }
        }
    }

    /// <summary>
    /// Slot 0 opens the team screen with this slot index preset.
    /// </summary>
    public void OnItemClick()
    {
        switch (idx)
        {
            case 0:
            {
                FFrontEndHUD.Instance.teamPanel.ResetIndex = idx;
                FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
            }
            break;
        case 1:
        case 2:
        case 3:
            {
                // Filled or locked slots open the team screen. Empty slots count owned Lansquenets
                // that have details and are not equipped; zero shows a tip, otherwise the replace
                // picker opens.
                if (roleGid != 0 || lockFlag.activeSelf)
                {
                    FFrontEndHUD.Instance.teamPanel.ResetIndex = idx;
                    FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
                }
                else
                {
                    List<int> list = StorageModule.Instance.GetOwnLansquenetList();

                    int cnt = 0;

                    if (list != null)
                    {
                        FLansquenetProp lans = null;

                        for (int i = 0; i < list.Count; i++)
                        {
                            lans = StorageModule.Instance.GetLansqueneInfo(list[i]);

                            if (lans == null)
                            {
                                continue;
                            }

                            if (lans.lansquenetDetail == null)
                            {
                                continue;
                            }

                            if (StorageModule.Instance.IsEquipLanquenet(list[i]))
                            {
                                continue;
                            }
                            cnt++;
                        }
                    }

                    if (cnt <= 0)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(-50003), 2f);
                    }
                    else
                    {
                        // Converts the 1-based slot to the 0-based Lansquenet position.
                        FLansquenetManager.Instance.nowEnterPlayIndex = idx-1;
                        FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Lanquenet_Replace, roleGid);
                        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
                    }
                }
            }
            break;
        case 4:
            {
                // With no hired friend the hire screen opens; otherwise the friend's details are
                // requested with operation 7.
                if (FGameRoot.Instance.expeditionMgr.hireFriend.gid == 0)
                {
                    FFEStateManager.Instance.ReplaceState(typeof(FFEHireFriendState));
                }
                else
                {
                    FFriendSysManager.Instance.nowViewFriendId = FGameRoot.Instance.expeditionMgr.hireFriend.gid;
                    FFriendSysManager.Instance.ReqFriendOperation(string.Empty, (FFriendSysManager.Instance.nowViewFriendId), 7);
                }
            }
            break;
        }
    }
}

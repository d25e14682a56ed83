/*
 * Fills the detail panel for a chosen festival sub-level. SetData stores the sub-level and its
 * festival detail, publishes the detail as the festival manager's current item, and rebuilds the
 * panel. The rebuild writes the title, description, recommended and current power, required level,
 * reward icons and difficulty frame. Current power is coloured green when the active role's battle
 * power and main-hand weapon power reach the sub-level's recommendations, and red otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using tsf4g_tdr_csharp;
using protocol;
using ResData = tdrStruct.ResLootEntry;

public class FFestivalBattleLevelInfo : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;
    public UILabel powerFire;
    public UILabel curPowerFire;
    public UILabel labelDesc;
    public UILabel labelDesc02;
    public UILabel psyPower;

    public FUIItem[] items;

    public UISprite bgOuter;
    int hardStyle;

    FSubLevel subLevel;
    FFestivalDetailItem info;

    // Use this for initialization
    void Start()
    {

    }



    public void SetData(FSubLevel subLevel, FFestivalDetailItem info = null)
    {
        // A null sub-level leaves the stored state and the display untouched.
        if (subLevel == null)
        {
            return;
        }
        this.subLevel = subLevel;
        hardStyle = (int)this.subLevel.levelDiffulty;
        this.info = info;
        // Overwrites the manager's current item even when info is null.
        FFestivalManager.Instance.curFestivalDetailItem = info;

        RefreshPanel();
    }

    void RefreshPanel()
    {
        SetTitle();
        ShowItemInfo();

        if (desc)
        {
            desc.text = subLevel.desc;
        }
        if (powerFire)
        {
            // Builds recommended combat plus recommended fire. NGUI markup shows the fire part in
            // a gold colour, and "[-]" ends the colour.
            powerFire.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), subLevel.recommCombat.ToString()) + " + [e1b40a]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000014), subLevel.recommFire.ToString()) + "[-]";
        }
        if (labelDesc)
        {
            labelDesc.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700185), subLevel.requiredLevel);
        }
        if (labelDesc02)
        {
            // Receives the same required-level text as labelDesc.
            labelDesc02.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700185), subLevel.requiredLevel);
        }
        if (psyPower)
        {
            psyPower.text = subLevel.power.ToString();
        }

        if (curPowerFire)
        {
            int roleID = FRoleManager.Instance.GetActiveRoleGID();
            FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(roleID);
            PlayListDetail playListDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(roleID);
            // The text is built in two steps: the battle-power part replaces the label text, and
            // the weapon part is appended after it. If roleData is null, the weapon part is added
            // to whatever the label held before.
            if (roleData != null)
            {
                if (roleData.attrCalculator.BattlePower >= subLevel.recommCombat)
                {
                    curPowerFire.text = "[64f724]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), roleData.attrCalculator.BattlePower.ToString()) + "[-]" + " +";

                }
                else
                {
                    curPowerFire.text = "[ef441c]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), roleData.attrCalculator.BattlePower.ToString()) + "[-]" + " +";
                }
            }
            if (playListDetail != null)
            {
                FWeaponProp mainHand = StorageModule.Instance.GetWeaponInfo(playListDetail.iMainHandID);
                if (mainHand != null)
                {
                    int weaponPower = FWeaponUtil.Instance.GetWeaponBattlePower(mainHand.weaponDetail, true);
                    // For example, a recommended fire of 500 with a weapon power of 480 shows the
                    // weapon part in red.
                    if (weaponPower >= subLevel.recommFire)
                    {
                        curPowerFire.text = curPowerFire.text + " " + "[64f724]" + string.Format(FTableMgr.Instance.GetPopMsgStr(130), weaponPower.ToString()) + "[-]";
                    }
                    else
                    {
                        curPowerFire.text = curPowerFire.text + " " + "[ef441c]" + string.Format(FTableMgr.Instance.GetPopMsgStr(130), weaponPower.ToString()) + "[-]";
                    }

                }
            }
        }

        // Uses the same difficulty-to-frame mapping as the list card. Values other than 1, 2 and 3
        // keep the current sprite.
        if (bgOuter != null)
        {
            if (hardStyle == 1)
            {
                bgOuter.spriteName = "T_BG_PVEroom_16";
            }
            else if (hardStyle == 2)
            {
                bgOuter.spriteName = "T_BG_PVEroom_15";
            }
            else if (hardStyle == 3)
            {
                bgOuter.spriteName = "T_BG_PVEroom_14";
            }
        }
    }

    void SetTitle()
    {
        if (title == null)
            return;

        if (info == null || info.festivalIndexItem == null)
        {
            return;
        }
        // For any other difficulty this stays empty, so the title is just the activity name.
        string difStr = string.Empty;

        if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_EASY)
        {
            difStr = FTableMgr.Instance.GetPopMsgStr(241);
        }
        else if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_COMM)
        {
            difStr = FTableMgr.Instance.GetPopMsgStr(242);
        }
        else if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_NIGHTMARE)
        {
            difStr = FTableMgr.Instance.GetPopMsgStr(243);
        }

        title.text = difStr + FTableMgr.BytesToString(ref info.festivalIndexItem.szFActivityName);
    }

    /// <summary>
    /// Hides every slot, then for each award package shows the item of its first loot entry in the
    /// next free slot. The slot index advances only when the slot's SetData succeeds, so a failed
    /// package frees the slot for the next one. Packages beyond the slot count are ignored.
    /// </summary>
    public void ShowItemInfo()
    {
        if (items == null)
            return;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == null)
                continue;
            items[i].gameObject.SetActive(false);
        }
        if (subLevel == null || subLevel.awardPkgID == null)
        {
            return;
        }
        int itemPos = 0;

        List<ResData> recordList = null;

        for (int i = 0; i < subLevel.awardPkgID.Count; i++)
        {
            if (itemPos < items.Length)
            {
                recordList = FTableMgr.Instance.lootEntryCfg.FindRecord(subLevel.awardPkgID[i]);
                if (recordList != null && recordList.Count > 0 && items[itemPos].SetData(recordList[0].iItemId, 0, 0, 0, -1))
                {
                    itemPos++;
                }
            }
        }
    }

}

/*
 * Drives one festival battle card in a list. SetData picks, from the festival detail, the
 * sub-level whose difficulty equals hardStyle, and only then calls RefreshPanel. RefreshPanel
 * fills the labels, the lock overlay, the background texture and the difficulty frame from
 * info.festivalIndexItem and the parent panel's unlock checks. A click reports indexNum and
 * hardStyle to the parent panel, and SetState toggles the selection marker. While the countdown
 * label is visible, Update rewrites it every frame, and OnDestroy unloads the loaded background
 * texture.
 */
using UnityEngine;
using tsf4g_tdr_csharp;
using protocol;
using ResData = tdrStruct.ResLootEntry;

public class FFestivalBattleItemNew : MonoBehaviour
{
    public GameObject selectObj;
    public GameObject[] titleDowns;
    public UITexture texBg;
    public UILabel battleTimesDown;
    public UILabel levelLimitLabel;
    public GameObject lockObj;
    public UILabel countDownLabel;
    public UISprite bgOuter;
    public UILabel useUpLabel;

    public int indexNum;
    public int hardStyle;
    public FFestivalBattleNewPanel parentBattlePanel;

    public int needLv;
    public FFestivalDetailItem info;

    /// <summary>
    /// Holds the sub-level of info whose difficulty matches hardStyle. It stays null when none
    /// matches, and in that case SetData never reaches RefreshPanel.
    /// </summary>
    FSubLevel subLevel;

    void Awake()
    {
        // Registers the click handler on the card's own GameObject through NGUI's UIEventListener,
        // so a click anywhere on the card selects it.
        UIEventListener.Get(gameObject).onClick = ThisClick;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (countDownLabel != null && countDownLabel.gameObject.activeSelf)
        {
            // Rebuilt every frame so the hh:mm:ss countdown ticks down. RefreshPanel turns the
            // label on only when no tries are left.
            countDownLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005018), GetTimerDesc(FFestivalManager.Instance.GetNextRefreshTime()));
        }

    }

    // 1 简单 2 普通 3 噩梦
    public void SetData(FFestivalDetailItem info, int indexNum, int hardStyle, FFestivalBattleNewPanel parentBattlePanel)
    {
        // Cleared first so that a reused card does not keep the previous entry's sub-level when
        // the new info has no matching difficulty.
        subLevel = null;
        this.info = info;
        this.indexNum = indexNum;
        this.hardStyle = hardStyle;
        this.parentBattlePanel = parentBattlePanel;

        if (selectObj)
        {
            selectObj.gameObject.SetActive(false);
        }

        if (info == null)
            return;

        if (info.fSection.subLevels == null)
            return;

        // The loop never breaks, so if several sub-levels share the difficulty, the last one wins.
        for (int i = 0; i < info.fSection.subLevels.Length; i++)
        {
            if ((int)info.fSection.subLevels[i].levelDiffulty == hardStyle)
            {
                subLevel = info.fSection.subLevels[i];
            }
        }
        if (subLevel == null)
            return;


        RefreshPanel();
    }

    public void RefreshShow(FFestivalDetailItem info)
    {
        this.info = info;

        if (info == null)
            return;

        if (info.fSection.subLevels == null)
            return;

        // Unlike SetData, RefreshShow does not reset subLevel, so a sub-level found earlier stays
        // in place when the new info has no match.
        for (int i = 0; i < info.fSection.subLevels.Length; i++)
        {
            if ((int)info.fSection.subLevels[i].levelDiffulty == hardStyle)
            {
                subLevel = info.fSection.subLevels[i];
            }
        }
        if (subLevel == null)
            return;

        RefreshPanel();
    }

    public void RefreshPanel()
    {
        if (info == null)
            return;

        SetTitle(info.festivalIndexItem.chFActivityType);

        if (battleTimesDown != null)
        {
            // Shows remaining tries over the maximum. For example, a maximum of 3 with 1 used
            // gives "2/3". The label hides once the used count reaches the maximum.
            battleTimesDown.text = (info.festivalIndexItem.iChlgMaxTimes - info.festivalIndexItem.iCurrChlgTimes).ToString() + "/" + info.festivalIndexItem.iChlgMaxTimes;
            if (info.festivalIndexItem.iCurrChlgTimes < info.festivalIndexItem.iChlgMaxTimes)
            {
                battleTimesDown.gameObject.SetActive(true);
            }
            else
            {
                battleTimesDown.gameObject.SetActive(false);
            }
        }

        needLv = info.festivalIndexItem.iRoleLevel;
        if (levelLimitLabel != null)
        {
            levelLimitLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(331), info.festivalIndexItem.iRoleLevel.ToString());
            if (info.festivalIndexItem.iRoleLevel > 0)
            {
                levelLimitLabel.gameObject.SetActive(true);
            }
            else
            {
                levelLimitLabel.gameObject.SetActive(false);
            }
        }

        if (lockObj != null)
        {
            lockObj.SetActive(false);
            // The overlay is reset to hidden and then shown if the sub-level is level-locked, the
            // tries check fails or the festival is over. parentBattlePanel is used without a null
            // check, so it must be set before this runs with lockObj assigned.
            if (!parentBattlePanel.CheckLevelUnLock(subLevel) || !parentBattlePanel.CheckIsTimesUnlock(info) || FFestivalManager.Instance.CheckIsFestivalOver())
                lockObj.SetActive(true);
        }

        if (countDownLabel != null)
        {
            countDownLabel.gameObject.SetActive(false);
        }

        if (useUpLabel != null)
        {
            useUpLabel.gameObject.SetActive(false);
        }

        // With no tries left, the card shows a countdown to the next refresh, except on the
        // festival's last day, when the used-up label appears instead.
        if (info.festivalIndexItem.iCurrChlgTimes >= info.festivalIndexItem.iChlgMaxTimes)//次数不够
        {
            if (!FFestivalManager.Instance.IsFestivalLastDay())
            {
                if (countDownLabel != null)
                {
                    countDownLabel.gameObject.SetActive(true);
                    countDownLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005018), GetTimerDesc(FFestivalManager.Instance.GetNextRefreshTime()));
                }
            }
            else if (useUpLabel != null)
            {
                useUpLabel.gameObject.SetActive(true);
            }
        }
        if (texBg != null)
        {
            string szBackgroundMapId = null;
            // The map id arrives as a byte field and is converted to a string. An empty result
            // leaves the current texture in place.
            szBackgroundMapId = FTableMgr.BytesToString(ref info.festivalIndexItem.szBackgroundMapId);
            if (!string.IsNullOrEmpty(szBackgroundMapId))
            {
                FResourceMgr.Instance.LoadTexture(texBg, szBackgroundMapId);
            }
        }
        if (bgOuter != null)
        {
            // Difficulty 1, 2 and 3 each get their own frame sprite. Any other value leaves the
            // sprite as it was.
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

    /// <summary>
    /// Returns false only for missing data or when the active role's level is below iRoleLevel. A
    /// requirement of 0 or less always passes, and missing role data logs an error but still counts
    /// as unlocked.
    /// </summary>
    public bool CheckIsLevelUnlock()
    {
        if (info == null || info.festivalIndexItem == null)
        {
            return false;
        }
        if (info.festivalIndexItem.iRoleLevel > 0)
        {
            int roleID = FRoleManager.Instance.GetActiveRoleGID();
            FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(roleID);
            if (roleData != null)
            {
                if (roleData.level < info.festivalIndexItem.iRoleLevel)
                {
                    return false;
                }
            }
            else
            {
                FDebug.LogError("roleData is null!!!");
            }
        }
        return true;
    }
    /// <summary>
    /// Returns true while used tries are below the maximum. For example, 3 used of 3 gives false.
    /// </summary>
    public bool CheckIsTimesUnlock()
    {
        if (info == null || info.festivalIndexItem == null)
        {
            return false;
        }
        if (info.festivalIndexItem.iCurrChlgTimes >= info.festivalIndexItem.iChlgMaxTimes)
        {
            return false;
        }
        return true;
    }

    public void ThisClick(GameObject obj)
    {
        if (parentBattlePanel != null)
        {
            parentBattlePanel.SetSelect(indexNum, hardStyle);
        }
    }
    /// <summary>
    /// A state of 0 hides the selection marker, and any other value shows it.
    /// </summary>
    public void SetState(int state)
    {
        if (state == 0)
        {
            if (selectObj != null)
            {
                selectObj.SetActive(false);
            }
        }
        else
        {
            if (selectObj != null)
            {
                selectObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides every title mark, then shows at most one, chosen by battle style at slots 0 to 3.
    /// titleDowns needs enough entries for the matched slot, and a style outside these four shows
    /// none.
    /// </summary>
    void SetTitle(int battleStyle)
    {
        if (titleDowns != null)
        {
            for (int i = 0; i < titleDowns.Length; i++)
            {
                titleDowns[i].SetActive(false);
            }
            if (battleStyle == (int)E_BattleStyle.EBS_SINGLE_NORMAL)
            {
                titleDowns[0].SetActive(true);
            }
            if (battleStyle == (int)E_BattleStyle.EBS_NIGHT_MARE)
            {
                titleDowns[1].SetActive(true);
            }
            if (battleStyle == (int)E_BattleStyle.EBS_SINGLE_CRUSADE)
            {
                titleDowns[2].SetActive(true);
            }
            if (battleStyle == (int)E_BattleStyle.EBS_NEW)
            {
                titleDowns[3].SetActive(true);
            }
        }
    }

    void OnDestroy()
    {
        // Frees the loaded background texture asset, then clears the reference so the widget no
        // longer points at it.
        if (texBg != null && texBg.mainTexture != null)
        {
            Resources.UnloadAsset(texBg.mainTexture);
            texBg.mainTexture = null;
        }

    }
    //格式化浮动时间
    private string GetTimerDesc(uint t)
    {
        // Splits seconds into hours, minutes and seconds with hours uncapped. For example, 3725
        // gives 1, 125 / 60 = 2 and 125 % 60 = 5, shown as "01:02:05".
        return string.Format("{0:D2}:{1:D2}:{2:D2}", t / 3600, t % 3600 / 60, t % 3600 % 60);
    }
}

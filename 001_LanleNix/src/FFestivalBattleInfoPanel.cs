/*
 * Shows the details of one festival sub-level and starts its battle from the start button. The
 * details are a difficulty-prefixed title, the description, the energy cost, recommended versus
 * current combat power and firepower, and reward icons. Show stores the sub-level and festival
 * entry, publishes the entry to FFestivalManager, refreshes the widgets and activates the panel.
 * The start handler checks energy, writes the level and chapter into the global progress info,
 * then asks FFestivalManager to start the game. Any widget left unassigned is skipped.
 */
using UnityEngine;

public class FFestivalBattleInfoPanel : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;
    public UILabel powerFire;
    public UILabel curPowerFire;
    public GameObject btnStart;
    public FUIItem[] items;
	public UILabel needPower;

    FSubLevel subLevel = null;
    FFestivalDetailItem info = null;      // 数据

	void Awake()
	{ 
		if (btnStart)
		{
			UIEventListener.Get(btnStart).onClick = OnBtnStartClick;
		}
	}
	
	void Start ()
	{
	}

	/// <summary>
	/// A null sub-level makes this do nothing, so RefreshPanel and the start handler can rely on
	/// subLevel once a Show has gone through; info may be null, which leaves the title untouched.
	/// </summary>
	public void Show(FSubLevel subLevel, FFestivalDetailItem info = null)
	{
		if (subLevel == null)
		{
			return;
		}

        this.subLevel = subLevel;
        this.info = info;
		FFestivalManager.Instance.curFestivalDetailItem = info;		// 记录到当前的单例中
		RefreshPanel();
		gameObject.SetActive(true);
	}

	void RefreshPanel()
	{
		SetTitle();
		ShowItemInfo();        
		if (needPower != null && subLevel != null)
			needPower.text = string.Format(FTableMgr.Instance.GetPopMsgStr(307), subLevel.power.ToString());
		if (desc != null)
			desc.text = subLevel.desc;
        if (powerFire != null)                                                                
            powerFire.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), subLevel.recommCombat.ToString()) + " + " + string.Format(FTableMgr.Instance.GetPopMsgStr(1000014), subLevel.recommFire.ToString());

        // Current combat power comes from the active role's calculated battle power, and firepower
        // from its main-hand weapon only; either part is skipped when its data is missing.
        if (curPowerFire != null)
        {
            int gid = FRoleManager.Instance.GetActiveRoleGID();
            FTempRoleData data = FRoleManager.Instance.FindSingleRoleData(gid);
            protocol.PlayListDetail temp = StorageModule.Instance.GetPlayerWeaponTakenInfo(gid);
            if(data != null)
                curPowerFire.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000013), data.attrCalculator.BattlePower.ToString());
            if (temp != null)
            {
                FWeaponProp mainWeapon = StorageModule.Instance.GetWeaponInfo(temp.iMainHandID);//副武器不计算
                if (mainWeapon != null)
                {
                    int fire = FWeaponUtil.Instance.GetWeaponBattlePower(mainWeapon.weaponDetail, true);//消息自动刷新
                    curPowerFire.text += " + " + string.Format(FTableMgr.Instance.GetPopMsgStr(1000014), fire.ToString()) + "[-]";
                }
            }
        }
	}

	void SetTitle()
	{
		if (title == null)
		{
			return;
		}

		if (info == null || info.festivalIndexItem == null)
		{
			return;
		}

		string desc = string.Empty;
		// A difficulty that matches none of the three branches leaves the prefix empty, so the
		// title is just the festival name.
		if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_EASY)
		{
			desc = FTableMgr.Instance.GetPopMsgStr(241);	// 普通
		}
		else if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_COMM)
		{
			desc = FTableMgr.Instance.GetPopMsgStr(242);	// 困难
		}
		else if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_NIGHTMARE)
		{
			desc = FTableMgr.Instance.GetPopMsgStr(243);	// 噩梦
		}

		title.text = desc + FTableMgr.BytesToString(ref info.festivalIndexItem.szFActivityName);
	}

	public void ShowItemInfo()
	{
		if (items == null)
		{
			return;
		}

		// Every slot is hidden first, so slots filled for an earlier sub-level with more rewards
		// do not stay visible.
		for (int i = 0; i < items.Length; ++i)
		{
			if (items[i] == null)
			{
				continue;
			}

			items[i].gameObject.SetActive(false);
		}

		if (subLevel == null || subLevel.awardPkgID == null)
		{
			return;
		}

		// ii is the next free slot and advances only when SetData accepts the item, so a package
		// without loot records or a rejected item leaves no gap; with three slots and five
		// packages where the second has no record, the slots show packages one, three and four.
		int ii = 0;
		System.Collections.Generic.List<tdrStruct.ResLootEntry> lootEntryRecord = null;
		for (int i = 0; i < subLevel.awardPkgID.Count; i ++)
		{
			if (ii < items.Length)
			{
				// Only the first loot entry of each award package is displayed.
				lootEntryRecord = FTableMgr.Instance.lootEntryCfg.FindRecord(subLevel.awardPkgID[i]);
				if (lootEntryRecord != null && lootEntryRecord.Count > 0)
				{
					if (items[ii].SetData(lootEntryRecord[0].iItemId, 0, 0, 0, -1))
					{
						ii++;
					}
				}
			}
			else
			{
				break;
			}
		}
	}

	void OnBtnStartClick(GameObject obj)
	{
        if (subLevel == null)
            return;
		FGlobalMiscData.Instance.BeaconUploadVigorType = "FestivalBattle";

        // Stops here when the top-left panel is missing or reports too little energy for the
        // level's cost.
        if (FFrontEndHUD.Instance.leftTopPanel == null || !FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower(subLevel.power))
            return;

        FGlobalMiscData.ProgressInfo.CurLevelID = subLevel.subLevelId;
        FGlobalMiscData.ProgressInfo.CurChapterIndex = FSectionMgr.Instance.GetSectionIndex(subLevel.chapterId);
        FGlobalMiscData.ProgressInfo.CurChapterID = subLevel.chapterId;
		if (FFestivalManager.Instance != null)
		{
			FFestivalManager.Instance.StartGame(FFestivalManager.EStartGameState.SelectLevel, 0ul);
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}

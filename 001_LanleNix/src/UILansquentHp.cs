/*
 * Drives the in-battle HUD panel of up to three slots, each showing one fighting lansquenet's
 * icon, health bar, low-health effect, death mark and latest kill. Awake hides every slot and
 * creates the slot-to-pawn map. Start either hides the panel for modes and levels that exclude
 * lansquenets or calls InitInfo, which fills the occupied slots, wires the press handlers and
 * records which pawns can take slot presses. Other game code then calls SetHp, DeathLans,
 * SetKillinfo and OnParallelAttrStateChange, each turning a GID into a slot index through
 * FLansquenetManager. Update runs down each slot's kill display and refreshes the substitution
 * countdown labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILansquentHp : MonoBehaviour
{
    /// <summary>
    /// Slot roots, indexed like the slot index that GetGameInActiveLansIndex returns; each is
    /// looked up for children named "Death", "GunIcon", "Target", "Teammate1Icon" and "HP".
    /// </summary>
    public GameObject[] HpObjectlist;
    public GameObject[] EffectObjectlist;
    public UISprite[] spDiedFlagList;
    public UILabel[] labelSubTimeList;
    public GameObject[] benchTips;
    /// <summary>
    /// Seconds left on each slot's kill display, set by SetKillinfo and counted down by Update; it
    /// must be at least as long as any slot index in use.
    /// </summary>
    public float[] shotTimeList;

    public float duringTime = 3f;

	/// <summary>
	/// Maps slot index to the pawn that pressing that slot acts on; it is created in Awake so that
	/// Start and OnParallelAttrStateChange can rely on it.
	/// </summary>
	protected Dictionary<int, FLansquenetPawn> dicParaInfo;

    private void Awake()
    {
        // All slots start hidden; InitLanUIData shows only the ones that hold a lansquenet, so
        // empty positions stay invisible.
        for (int i = 0; i < HpObjectlist.Length; i++)
            HpObjectlist[i].SetActive(false);

        dicParaInfo = new Dictionary<int, FLansquenetPawn>();

        if (benchTips != null)
        {
            for (int i = 0; i < benchTips.Length; i++)
            {
                // Bench tips are shown in every mode except expedition mode.
                benchTips[i].SetActive(!FGlobalMiscData.Instance.IsExpeditionMode());
            }
        }
    }

    void Start()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            // The HUD reference is set before the checks below, so it is set even when the panel
            // then hides itself.
            FPlayerController.Instance.myHUD.lansquenethp = this;
        }
		
        FSubLevel curLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
		if (curLevel == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		for(int iLabel = 0; iLabel < labelSubTimeList.Length; iLabel++)
		{
			if(labelSubTimeList[iLabel])
			{
				labelSubTimeList[iLabel].text = string.Empty;
			}
		}
		
        tdrStruct.ResSpecialLevelDesc descRes = FTableMgr.Instance.specialLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);

        // A missing special-level record does not hide the panel; only a record whose
        // iCanUseLansquenet is 0 does, alongside PVP, team PVE and Vehicle or Undefine levels.
        if (FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsTeamPVEMode() ||
            (curLevel != null && (curLevel.levelType == ELevelType.Vehicle || curLevel.levelType == ELevelType.Undefine)) ||
            (descRes != null && descRes.iCanUseLansquenet == 0))
        {
            gameObject.SetActive(false);
        }
        else
        {
            InitInfo();
        }

        //Update Challenge UI
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.Event_Challenge_Lans_State_UI_Init_Finish, null, null);
        }
    }
	
	private void InitInfo()
	{
        // Position in nowFightlans is the slot index; a GID of 0 or below marks an empty slot, and
        // entries beyond the slot count are ignored.
        List<int> gidList = FLansquenetManager.Instance.nowFightlans;

        for (int i = 0; i < gidList.Count; ++i)
		{
            if (i >= HpObjectlist.Length)
                break;
			
            if (gidList[i] > 0)
            {
                InitLanUIData(i, gidList[i]);
            }
		}
		
		OnRegisterClickEvent();
		
		FLansquenetController lanController = null;
		FLansquenetPawn lanUsePawn = null;
		
		// Only pawns whose ParallelCanUse is true at start get a slot entry; later changes arrive
		// through OnParallelAttrStateChange.
		for(int ilter = 0; ilter < FPlayerController.Instance.lansquenets.Count; ilter++)
		{
			lanController = FPlayerController.Instance.lansquenets[ilter] as FLansquenetController;
			if (null == lanController || null == lanController.MyPawn)
				continue;
			
			lanUsePawn = lanController.MyPawn as FLansquenetPawn;
			if (null == lanUsePawn)
				continue;
			
			if (lanUsePawn.ParallelCanUse())
			{
				int iIndex = FLansquenetManager.Instance.GetGameInActiveLansIndex(lanUsePawn.lansquenetGID);
				if (iIndex < 0 || iIndex >= HpObjectlist.Length)
					continue;
				
				if (null != dicParaInfo)
				{
					// Add throws on a key that is already present, so each slot index has to come
					// from one pawn only.
					dicParaInfo.Add(iIndex, lanUsePawn);
				}
				
			}
		}
	}

    #region InitHpLanInfoData

    protected void InitLanUIData(int index, int lanGID)
    {
        // If no data is found for the GID, the slot keeps the hidden state Awake gave it.
        FTempLansquenetData lanData = FLansquenetManager.Instance.FindLansquenetData(lanGID, 0);
        if (lanData == null)
            return;

        HpObjectlist[index].SetActive(true);
		// Clearing the timer keeps Update from hiding kill info for a slot that has no kill yet.
		shotTimeList[index] = 0f;
		
        // Just in init hp, set default value
        GameObject death = FUICommon.GetChild(HpObjectlist[index], "Death");
        if (death != null)
            death.SetActive(false);

        GameObject gunIcon = FUICommon.GetChild(HpObjectlist[index], "GunIcon");
        if (gunIcon != null)
            gunIcon.SetActive(false);

        GameObject targetIcon = FUICommon.GetChild(HpObjectlist[index], "Target");
        if (targetIcon != null)
            targetIcon.SetActive(false);


        GameObject lanIcon = FUICommon.GetChild(HpObjectlist[index], "Teammate1Icon");
        if (lanIcon != null)
        {
            UITexture lanTexture = lanIcon.GetComponent<UITexture>();
            if (lanTexture != null)
            {
                FUICommon.SetItemIcon(lanData.resId, lanTexture);
            }
        }

        GameObject go = FUICommon.GetChild(HpObjectlist[index], "HP");
        if (go != null)
        {
            UISlider hpSilder = go.GetComponent<UISlider>();
            if (hpSilder != null)
            {
                // The health bar starts full; SetHp later writes fractions into the same slider.
                hpSilder.value = 1f;
            }
            go.gameObject.SetActive(true);
        }

        if (EffectObjectlist[index] != null)
            EffectObjectlist[index].SetActive(false);   
    }

    #endregion

    //Add Btn Event
    private void OnRegisterClickEvent()
    {
        // Registers exactly three slots and three death flags, so both arrays need at least three
        // entries.
        if (HpObjectlist == null)
            return;

        UIEventListener.Get(HpObjectlist[0]).onPress = OnClickSlotFirst;
        UIEventListener.Get(HpObjectlist[1]).onPress = OnClickSlotSecond;
        UIEventListener.Get(HpObjectlist[2]).onPress = OnClickSlotThird;

        UIEventListener.Get(spDiedFlagList[0].gameObject).onPress = OnClickSubFirst;
        UIEventListener.Get(spDiedFlagList[1].gameObject).onPress = OnClickSubSecond;
        UIEventListener.Get(spDiedFlagList[2].gameObject).onPress = OnClickSubThird;
    }

    protected void OnClickSlotFirst(GameObject slot, bool state)
    {
        // NGUI's onPress fires with true on press and false on release; returning on false runs
        // the action once per press.
        if (!state) return;
        OnLanSlotClicked(0);
    }

    protected void OnClickSlotSecond(GameObject slot, bool state)
    {
        if (!state) return;
        OnLanSlotClicked(1);
    }

    protected void OnClickSlotThird(GameObject slot, bool state)
    {
        if (!state) return;
        OnLanSlotClicked(2);
    }

    protected void OnClickSubFirst(GameObject slot, bool state)
    {
        if (!state) return;
        int index = 0;
        OnSubLanClicked(index);
    }

    protected void OnClickSubSecond(GameObject slot, bool state)
    {
        if (!state) return;
        int index = 1;
        OnSubLanClicked(index);
    }

    protected void OnClickSubThird(GameObject slot, bool state)
    {
        if (!state) return;
        int index = 2;
        OnSubLanClicked(index);
    }

    protected void OnSubLanClicked(int index)
    {
    }

    protected void OnLanSlotClicked(int index)
    {
        // Presses do nothing on award levels, on slots without a map entry, on a null pawn or
        // while the pawn is in transfer.
        if (FChallengeManager.Instance.IsAwardLevel())
            return;

        if (!dicParaInfo.ContainsKey(index))
        {
            return;
        }
        
        FLansquenetPawn lanUsePawn = dicParaInfo[index];
        if (null == lanUsePawn)
        {
            return;
        }
		
		if(lanUsePawn.IsInTransfer())
			return;
		
        // Passes the fixed value 9 together with the pawn's own PawnID.
        lanUsePawn.NotifyTriggerParrallelAttr(9, lanUsePawn.PawnID);
    }

    public void DeathLans(int gid)
    {
        int index = FLansquenetManager.Instance.GetGameInActiveLansIndex(gid);
        if (index < 0 || index >= HpObjectlist.Length)
            return;
		
		// The slot stays visible after death; only the death mark appears while the health bar and
		// low-health effect are hidden.
		GameObject death = FUICommon.GetChild(HpObjectlist[index], "Death");
		if (death != null) 
		{
			death.SetActive(true);
		}
		
		GameObject go = FUICommon.GetChild(HpObjectlist[index], "HP");
		if (go != null)
			go.SetActive(false);

       
		if (EffectObjectlist[index] != null)
            EffectObjectlist[index].SetActive(false);
    }
	
	/// <summary>
	/// Accumulates frame time so the countdown logic below runs about once per second; it resets to
	/// zero, so the leftover fraction of each second is dropped.
	/// </summary>
	private float timeSecond = 0f;
	private void UpdateSubLanTime()
	{
		// When this function is forbidden, the countdown labels are left untouched.
		if(FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.CheckFuncForbid((int)ECheckFunctionForbidID.ckLansquentSubTime))
			return;
		
		timeSecond += Time.deltaTime;
		if (timeSecond < 1f)
		{
			return;
		}
		timeSecond = 0f;
		//update 每秒钟一次
		List<int> allList = FLansquenetManager.Instance.GetActiveLansList();
		if (null == allList || allList.Count <= 0)
		{
			return;
		}
		for(int iPawn = 0; iPawn < allList.Count; ++iPawn)
		{
			if(allList[iPawn] <= 0)
				continue;
			
			// The loop index is used as the slot index for both the substitution check and the
			// label array.
			if(!FLansquenetManager.Instance.HasLanToSubstitution(iPawn))
				continue;
				
			int iTheGID = FLansquenetManager.Instance.GetPreLegalLanGID(allList[iPawn]);
			LansquenetInGameState lanInfo = FLansquenetManager.Instance.GetLanGameInState(iTheGID);
			
			if(labelSubTimeList[iPawn])
			{
				// Remaining time is diedTime plus subLastTime minus now; with diedTime 10,
				// subLastTime 15 and Time.time 17.3 it is 7.7 and the label shows 8, and once it
				// drops below zero the label is cleared.
				if(lanInfo.diedTime + lanInfo.subLastTime - Time.time < 0.0f)
				{
					//此张牌冷却结束，应该替换
					OnSubLanClicked(iPawn);
					//display
					labelSubTimeList[iPawn].text = string.Empty;
				}
				else
				{
					//显示冷却时间
					labelSubTimeList[iPawn].text = Mathf.CeilToInt(lanInfo.diedTime + lanInfo.subLastTime - Time.time).ToString();
				}
			}
		}
	}
	
    /// <summary>
    /// value is a 0 to 1 fraction written straight into the slider.
    /// </summary>
    public void SetHp(int gid, float value)
    {
        int index = FLansquenetManager.Instance.GetGameInActiveLansIndex(gid);
        if (index < 0 || index >= HpObjectlist.Length)
            return;
		
		GameObject go = FUICommon.GetChild(HpObjectlist[index], "HP");
		if (go != null) 
		{
			UISlider hpSilder = go.GetComponent<UISlider>();
			if (hpSilder != null)
			{
				hpSilder.value = value;
			}
		}

        // The setting is a whole percentage turned into a fraction; with 30 the threshold is 0.3,
        // so a value of 0.3 shows the low-health effect and 0.31 hides it.
        float fHurt = FDefaultValues.Instance.GetInt("LansquenetHurt")/100.0f;
        if (value <= fHurt)
        {
            if (EffectObjectlist[index] != null)
                EffectObjectlist[index].SetActive(true);
        }
        else
        {
            if(EffectObjectlist[index] != null)
                EffectObjectlist[index].SetActive(false);
        }
    }
	
	/// <summary>
	/// Returns an empty string when the soldier table is missing or no record matches; vehicles are
	/// looked up in the vehicle table and every other pawn in the soldier table.
	/// </summary>
	string GetPawnIconName(FPawn victim)
	{
		string pawIconName = string.Empty;
        var tableMgr = FTableMgr.Instance;
        
		if(null == tableMgr || null == tableMgr.soldierBaseTable)
		{
		    return pawIconName;
		}
        
        if (victim is FVehicle)
        {
            tdrStruct.ResVehicleBase vehicleRes = FTableMgr.Instance.vehicleBaseTable.FindRecord(victim.npcResId);
            if (null == vehicleRes)
            {
                return pawIconName;
            }
            pawIconName = FTableMgr.BytesToString(ref vehicleRes.szIconID);				
        }
        else
        {
            tdrStruct.ResSoldierBase soldRes = tableMgr.soldierBaseTable.FindRecord(victim.npcResId);
            if (null == soldRes)
            {
                return pawIconName;
            }
            pawIconName = FTableMgr.BytesToString(ref soldRes.szIconID);			
        }

        return pawIconName;
    }
	
    string GetDamageTypeSpriteName(bool headShot, DamageType damageType, FPawn killer)
    {
		string weaponPicName = string.Empty;
        // Explosion, grenade and RPG damage use fixed sprites; any other type takes its sprite
        // from the killer's main weapon type.
        switch (damageType)
        {
            case DamageType.DAMAGETYPE_EXPLOSION:
                weaponPicName = "icon_zhasi";
                break;
			case DamageType.DAMAGETYPE_GRENADE:
				weaponPicName = "icon_shoulei";
				break;
			case DamageType.DAMAGETYPE_RPG:
				weaponPicName = "icon_huojiandan";
				break;
            default:
                int usedWeaponID = killer.GetMainWeaponResId();
                tdrStruct.ResWeaponType weaponTypeRes = FTableMgr.Instance.weaponTypeTable.FindRecord(usedWeaponID);
                if (null != weaponTypeRes)
                {
                    // iWeaponType counts from 1, so type 1 reads element 0 of mWeaponTypeFlag2.
                    weaponPicName = FWeaponUtil.mWeaponTypeFlag2[weaponTypeRes.iWeaponType - 1];
                }
                break;
        }
        return weaponPicName;
    }
	
    /// <summary>
    /// Kill info is not shown on award levels or for a pawn that has no valid slot.
    /// </summary>
    public void SetKillinfo(FLansquenetPawn lanspawn, FPawn victim, DamageType damageType)
    {
        if (FPlayerController.Instance.LansqunetMgr.IsInAwardLevel)
        {
            return;
        }

        int index = FLansquenetManager.Instance.GetGameInActiveLansIndex(lanspawn.lansquenetGID);
        if (index < 0 || index >= HpObjectlist.Length)
            return;

        string icoName = GetPawnIconName(victim);
        string weaponPicName = GetDamageTypeSpriteName(victim.isHeadShoot, damageType, lanspawn);

        GameObject target = FUICommon.GetChild(HpObjectlist[index], "Target");
        if (target != null)
        {
            target.SetActive(true);
            GameObject go = FUICommon.GetChild(target, "TargetIcon");
            if (go != null)
            {
                UITexture gotTexture = go.GetComponent<UITexture>();
                if (gotTexture != null)
                {
                    FUICommon.SetItemIconByName(gotTexture, icoName);
                }
            }
        }

		GameObject gunIcon = FUICommon.GetChild(HpObjectlist[index], "GunIcon");
        if (gunIcon != null)
        {   
            gunIcon.SetActive(true);
            UISprite gunSprite = gunIcon.GetComponent<UISprite>();
            if (gunSprite != null)
            {
                gunSprite.spriteName = weaponPicName;
            }
        }

        // Each kill restarts the timer, so with duringTime 3 the target and gun icons disappear
        // about three seconds after the latest kill.
        shotTimeList[index] = duringTime;
    }

	private void Update()
	{
        for (int i = 0; i < shotTimeList.Length; i++)
        {
            if (shotTimeList[i] > 0f)
            {
                // Counts down with NGUI's RealTime.deltaTime, while UpdateSubLanTime accumulates
                // Time.deltaTime.
                shotTimeList[i] -= RealTime.deltaTime;
				
                // This check sits inside the positive branch, so the icons are hidden once, on the
                // frame the timer crosses zero.
                if (shotTimeList[i] <= 0f)
				{
                    GameObject gunIcon = FUICommon.GetChild(HpObjectlist[i], "GunIcon");
                    if (gunIcon != null)
                        gunIcon.SetActive(false);
					
					GameObject target = FUICommon.GetChild(HpObjectlist[i], "Target");
					if(target != null)
						target.SetActive(false);
				}
            }
        }	
		
		//显示下张牌冷却时间
		UpdateSubLanTime();
	}
	
	/// <summary>
	/// Adds or replaces the slot entry for a pawn that can be used; when ParallelCanUse is false it
	/// returns early and leaves any existing entry for that slot as it is.
	/// </summary>
	public void OnParallelAttrStateChange(FLansquenetPawn lanPawn)
	{
        if (null == lanPawn)
            return;

        if (HpObjectlist == null)
            return;

        int iIndex = FLansquenetManager.Instance.GetGameInActiveLansIndex(lanPawn.lansquenetGID);
        if (iIndex < 0 || iIndex >= HpObjectlist.Length)
            return;

        if (!lanPawn.ParallelCanUse())
            return;
		
        if (dicParaInfo.ContainsKey(iIndex))
        {
            dicParaInfo[iIndex] = lanPawn;
        }
        else
        {
            dicParaInfo.Add(iIndex, lanPawn);
        }
	}
}

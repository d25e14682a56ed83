/*
 * Shows two weapons side by side and lets the player equip the target weapon or open its upgrade
 * screen. ShowWeaponCompare stores the source and target details, the owner GID and the select
 * mode. OnCompareDataChanged then fills both info items and writes the battle-power and
 * per-attribute difference indicators onto the second item only. The current/limit toggles change
 * compareIndex and run that refresh again. Equipping follows one of two paths. Inside the KOF
 * fight-prepare state it edits the prepare panel's slots, asking first when the weapon is already
 * armed elsewhere. Otherwise it sends a switch request or updates storage locally.
 */
using UnityEngine;
using System.Collections.Generic;

public class FUIWeaponCompare : MonoBehaviour 
{	
	/// <summary>
	/// Item 1 always shows the source weapon and item 2 the target; only item 2 receives difference
	/// indicators.
	/// </summary>
	public FUIWeaponInfoItem weaponInfoItem1;
	public FUIWeaponInfoItem weaponInfoItem2;

	public UILabel equipLabel;

	// 设定显示比较武器当前属性
	public UIToggle btnCurProp;
	// 设定显示比较武器极限属性
	public UIToggle btnLimitProp;
	// 升级品级按钮
	public UIButton btnUpQuality;
	// 升级等级按钮
	public UIButton btnUpLvl;

	// 装备按钮
	public Transform ButtonEquip;
	
	/// <summary>
	/// targetDetail is the weapon that equip and upgrade act on. srcDetail may be null, in which
	/// case equipLabel is shown in place of item 1.
	/// </summary>
	private WeaponDetail_TssSdt targetDetail;
	private WeaponDetail_TssSdt srcDetail;

	//資訊彈出時是哪一個 GID 使用的?指派角色還是 KOF
	private int targetPlayerGID;

	/// <summary>
	/// The two compare modes pick current values or limit values from FWeaponUtil; both showing and
	/// hiding reset compareIndex to the current mode.
	/// </summary>
	private static int COMPARE_CURPROP = 0;
	private static int COMPARE_LIMITPROP = 1;
	private int compareIndex = COMPARE_CURPROP;

	private SelectMode selectMode;

	private FFrontEndHUD mHud = null;
	
	//======================================//
	
	private void Awake()
	{
		// Awake registers this panel on the HUD and builds both items' rows through Init, which
		// must happen before any SetWeaponInfo call.
		mHud = FFrontEndHUD.Instance;
		
		if(mHud)
		{
			mHud.weaponCompare = this;
		}
		
		if(weaponInfoItem1)
		{
			
			weaponInfoItem1.Init();
		}
		
		if(weaponInfoItem2)
		{
			weaponInfoItem2.Init();
		}
		
		// The panel starts hidden, and ShowWeaponCompare is what activates it.
		this.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () 
	{
	}

	void OnDestroy()
	{
		// Clears the HUD's back-reference so it does not point at a destroyed panel.
		if(FFrontEndHUD.Instance != null)
			FFrontEndHUD.Instance.weaponCompare = null;
	}
	
	//=====================================//
	
	public void HideWeaponCompare()
	{
		this.gameObject.SetActive(false);
		compareIndex = COMPARE_CURPROP;
	}

	// 显示武器Compare
	public void ShowWeaponCompare(WeaponDetail_TssSdt src,WeaponDetail_TssSdt target,int playerGID,SelectMode mode)
	{
		FDebug.Log("[FUIWeaponCompare]::ShowWeaponCompare");
		// While the panel is visible a second call is ignored and keeps the old data, so
		// HideWeaponCompare must come first to show a different pair.
		if(this.gameObject.activeSelf == true)
			return;
		this.gameObject.SetActive(true);
		targetPlayerGID = playerGID;
		targetDetail = target;
		srcDetail = src;
		selectMode = mode;
		
		// Both toggles are put back to the current-property state, matching the reset of
		// compareIndex below.
		if(btnCurProp)
		{
			btnCurProp.value = true;
		}
		
		if(btnLimitProp)
		{
			btnLimitProp.value = false;
		}
		
		compareIndex = COMPARE_CURPROP;
		OnCompareDataChanged();
	}

	protected void OnCompareDataChanged()
	{
		WeaponDetail_TssSdt src = srcDetail;
		WeaponDetail_TssSdt target = targetDetail;

		FDebug.Log("[FUIWeaponCompare]::ShowWeaponCompare compareIndex = "+compareIndex);
		if(weaponInfoItem1)
		{
			// The isSrc flag decides which equip-status text the item writes: the equip-type
			// message on the source side and a fixed message on the target side.
			weaponInfoItem1.SetWeaponInfo(src,compareIndex == COMPARE_LIMITPROP,true);
		}
		
		if(weaponInfoItem2)
		{
			weaponInfoItem2.SetWeaponInfo(target,compareIndex == COMPARE_LIMITPROP,false);
		}
		
		ValueType valueType = ValueType.VALUE_TYPE_INT;		
		float srcValue = 0.0f;
		float targetValue = 0.0f;
		float srcLimitValue = 0.0f;
		float targetLimitValue = 0.0f;
		int equalRes = 0;
		// With no source weapon, item 1 is hidden and equipLabel takes its place; the target still
		// shows but receives no indicators.
		if(src != null)
		{
			if(weaponInfoItem1)
			{
				weaponInfoItem1.gameObject.SetActive(true);
			}
			
			if(equipLabel)
			{
				equipLabel.gameObject.SetActive(false);
			}
		}
		else
		{
			if(equipLabel)
			{
				equipLabel.gameObject.SetActive(true);
			}
			
			if(weaponInfoItem1)
			{
				weaponInfoItem1.gameObject.SetActive(false);
			}
		}

		int srcCombatInfluence = 0;
		int tarCombatInfluence = 0;
		if(compareIndex == COMPARE_CURPROP)
		{
			srcCombatInfluence = FWeaponUtil.Instance.GetWeaponBattlePower(src);
			tarCombatInfluence = FWeaponUtil.Instance.GetWeaponBattlePower(target);
		}
		else if(compareIndex == COMPARE_LIMITPROP)
		{
			srcCombatInfluence = FWeaponUtil.Instance.GetWeaponLimitBattlePower(src);
			tarCombatInfluence = FWeaponUtil.Instance.GetWeaponLimitBattlePower(target);
		}
		
		// 战力指示
		if(weaponInfoItem2 && src != null)
		{
			// The battle-power indicator is written only when a source exists. Its value is source
			// minus target, and the comparison result is negated before it is passed on.
			equalRes = FMathTools.IsEqual(srcCombatInfluence,tarCombatInfluence,3);
			weaponInfoItem2.SetCombatIndicator(-equalRes,srcCombatInfluence - tarCombatInfluence,ValueType.VALUE_TYPE_INT);
		}
		
		int index = -1;
		float showValue = 0.0f;
		// Covers attribute ids 1 to 10, and row i of item 2 receives attribute i+1.
		for(int i = 0 ;i < 10;i ++)
		{
			index = i + 1;
			if(src != null)
			{
				if(compareIndex == COMPARE_CURPROP)
				{
					srcValue = FWeaponUtil.Instance.GetWeaponAttrValue(src,index,out valueType);
				}
				else if(compareIndex == COMPARE_LIMITPROP)
				{
					FWeaponUtil.Instance.GetWeaponAttrLimitValue(src,index,out srcValue,out srcLimitValue,out valueType);
				}

				// Each side is multiplied by its addition factor, the same scaling
				// FUIWeaponInfoItem applies to the shown values, so the deltas match the displayed
				// numbers.
				float propAddition = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(src,index);				
				srcValue *= propAddition;
			}			

			ValueType targetValueType = ValueType.VALUE_TYPE_INT;
			if(target != null)
			{
				if(compareIndex == COMPARE_CURPROP)
				{
					targetValue = FWeaponUtil.Instance.GetWeaponAttrValue(target,index,out targetValueType);
				}
				else if(compareIndex == COMPARE_LIMITPROP)
				{
					FWeaponUtil.Instance.GetWeaponAttrLimitValue(target,index,out targetValue,out targetLimitValue,out targetValueType);
				}

				float propAddition = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(target,index);				
				targetValue *= propAddition;
				
				if(src != null)
				{
					//显示对比
					if(valueType == ValueType.VALUE_TYPE_INT && targetValueType == ValueType.VALUE_TYPE_INT)
					{
						equalRes = FMathTools.IsEqual(srcValue,targetValue,0);
					}
					else
					{
						if(valueType == ValueType.VALUE_TYPE_INT)
						{
							srcValue = Mathf.FloorToInt(srcValue);
						}
						
						if(targetValueType == ValueType.VALUE_TYPE_INT)
						{
							targetValue = Mathf.FloorToInt(targetValue);
						}

						equalRes = FMathTools.IsEqual(srcValue,targetValue,3);
					}

					// For attributes 6 and 8 the sign of the comparison is flipped before it
					// reaches the indicator.
					if(index == 8 || index == 6)
						equalRes *= -1;
				}
				
				if(targetValueType != valueType)
				{
					// On mixed types the display type becomes whichever of the two has the larger
					// underlying enum value.
					valueType = (ValueType)Mathf.Max((int)valueType,(int)targetValueType);
				}
				// For integer types the shown value is the comparison result itself. For the float
				// types it is a difference truncated per side, for example FLOAT1 with 12.37 and
				// 10.05 gives (123 - 100) / 10 = 2.3.
				if(valueType == ValueType.VALUE_TYPE_INT)
				{
					showValue = equalRes;
				}
				else if(valueType == ValueType.VALUE_TYPE_FLOAT1)
				{
					showValue =(Mathf.FloorToInt(srcValue * 10.0f) - Mathf.FloorToInt(targetValue * 10.0f))/10.0f;
				}
				else if(valueType == ValueType.VALUE_TYPE_FLOAT2)
				{
					showValue = (Mathf.FloorToInt(srcValue * 100.0f) - Mathf.FloorToInt(targetValue * 100.0f))/100.0f;
				}
				else if(valueType == ValueType.VALUE_TYPE_RATIO)
				{
					showValue = (Mathf.FloorToInt(srcValue * 1000.0f) - Mathf.FloorToInt(targetValue * 1000.0f))/1000.0f;
				}
				// No indicator is written for a row when the target is null.
				weaponInfoItem2.SetItemIndicator(-equalRes,i,showValue,valueType);
			}
		}
		
		UpdateUpLevelQualityShow();
	}

	public void UpdateUpLevelQualityShow()
	{
		if(targetDetail == null)
		{
			return;
		}
	}

	//==============================================//

	public void OnBtnCurPropClicked()
	{
		// A click on the mode that is already active does nothing, which avoids a redundant
		// refresh.
		if(compareIndex == COMPARE_CURPROP)
			return;
		compareIndex = COMPARE_CURPROP;
		OnCompareDataChanged();

	}
	
	public void OnBtnLimitPropClicked()
	{
		if(compareIndex == COMPARE_LIMITPROP)
			return;
		compareIndex = COMPARE_LIMITPROP;
		OnCompareDataChanged();
	}

	protected void OnBtnUpLvlClicked()
	{
		FDebug.Log("[FUIWeaponCompare]::OnBtnUpLvlClicked");
		if(targetDetail == null)
		{
			return;			
		}

		// The static fields on FFEWeaponUpState are set before ReplaceState so that the new state
		// can read which weapon to open and at which stage.
		FFEWeaponUpState.targetWeaponGID = targetDetail.iId;
		FFEWeaponUpState.startType = UpgradeStage.STAGE_UPGRADE_LEV;
		//跳转到升级画面
		FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpState),null,null);
	}

	protected void OnBtnUpQualityClicked()
	{		
		FDebug.Log("[FUIWeaponCompare]::OnBtnUpQualityClicked");
		if(targetDetail == null)
		{
			return;			
		}
		
		FFEWeaponUpState.targetWeaponGID = targetDetail.iId;
		FFEWeaponUpState.startType = UpgradeStage.STAGE_UPGRADE_QUALITY;
		//跳转到升级画面
		FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpState),null,null);
		
	}
	
	//==========================================//
	
	//当前武器信息被激活
	public void OnActiveWeaponCompare()
	{
		// Refreshes from the stored details without changing the compare mode.
		FDebug.Log("[FUIWeaponCompare]::OnActiveWeaponUp");
		OnCompareDataChanged();		
	}
	
	/// <summary>
	/// Does nothing without a target weapon. The KOF prepare path returns early, and the normal
	/// path only proceeds for an applicable weapon in major or vice select mode.
	/// </summary>
	private void HandleEquipBtnClicked()
	{
		if(targetDetail == null)
			return;
		
		//如果是KOF战斗准备状态的话
		if(FFEStateManager.Instance.CheckIsExist(typeof(FFEFightPrepareState)))
		{
			List<FFightPrepareSoldierSlot> slotList = new List<FFightPrepareSoldierSlot>();
			List<protocol.LansOptKOFBrief> tokenList = new List<protocol.LansOptKOFBrief>();

			if(FFrontEndHUD.Instance && FFrontEndHUD.Instance.fightPrepareKOF)
			{
				FFightPrepareKOF prepare = FFrontEndHUD.Instance.fightPrepareKOF;
				slotList = prepare.PrepareSoldierList;
				tokenList = prepare.tokenSoldier;

				// resID stays 0 when no data is found for the GID, so token matching then relies
				// on the lans ID alone.
				FTempLansquenetData tempLans= FPVPManger.Instance.findLansData(targetPlayerGID);
				int resID = 0;
				if(tempLans != null)
				{
					resID = tempLans.resId;
				}

				// A weapon already armed on another slot stops here with a confirmation popup.
				// ReplaceKOFWeapon then repeats the assignment after clearing the old slot.
				int changeIndex = prepare.IndexofWeaponArmed(targetDetail.iId);
				if(changeIndex > -1)
				{
					FPopMsgMgr.Instance.Show("该武器已经装备到另一个佣兵身上，是否替换？",POPMSG_TYPE.OK_NO,string.Empty,ReplaceKOFWeapon);
					return;
				}
		
				// Only the first slot whose itemGId matches gets the weapon.
				for(int k=0;k<slotList.Count;k++)
				{
					if(slotList[k].itemGId == targetPlayerGID)
					{
						slotList[k].weaponGid = targetDetail.iId;
						break;
					}
				}

				//1. 当前出战列表中已存在，检查是否是替补，如果是则将上场角色修改
				if(prepare.IsSoldierIsToken(targetPlayerGID,resID))
				{
					// tokenList is indexed up to MAX_TOKEN_SOLDIER_COUNT, so it needs at least
					// that many entries. A token matches by the same lans ID or by the same resId
					// as the target's data.
					for(int i=0;i<StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT;i++)
					{
						FTempLansquenetData z = FPVPManger.Instance.findLansData(tokenList[i].iLansID);
						if(tokenList[i].iLansID == targetPlayerGID || (z!= null && tempLans != null && tempLans.resId == z.resId))
						{
							prepare.HandleKOFChangeReq(i,targetPlayerGID,targetDetail.iId);
							break;
						}
					}
				}
				
				//2. 主角
				if(targetPlayerGID == 0)
				{
					// GID 0 is sent as its own change request with the fixed index 10 and GID 0.
					prepare.HandleKOFChangeReq(10,0,targetDetail.iId);
				}
			}
			// The panel hides and the current state exits even when no KOF prepare panel was
			// found.
			HideWeaponCompare();
			
			FFEStateManager.Instance.ExitState();
			return;
		}
		
		//教学模式下点击出枪
		FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_WEAPONSELECT_OPERATING,FTutorialWeaponSelect.WeaponOp.TWOP_Click_EquipWeapon,null);
		
		// slotIndex is resolved before the checks below but is used only by the networked request.
		int slotIndex = StorageModule.Instance.GetSlotIndexByRoleGID(targetPlayerGID);
		
		int weaponEquipType = FWeaponUtil.Instance.GetWeaponEquipType(targetDetail.iId);

		int slotType = -1;
		bool isMain = false;
		
		// Only weapons whose equip type is the apply value can be equipped from here.
		if(weaponEquipType != tdrStruct.UIDef.UIDTWEAPONEQUIP_APPLY)
		{
			return;
		}

		// Major mode sends slot type 1 and marks the weapon as main; vice mode sends slot type 2;
		// any other mode aborts.
		if(selectMode == SelectMode.SelectModeMajor)
		{
			isMain = true;
			slotType = 1;
		}
		else if(selectMode == SelectMode.SelectModeVice)
		{
			slotType = 2;
		}
		else
		{
			return;
		}

		// With networking on, the change goes out as a request. Otherwise storage is switched
		// directly with the main/vice flag.
		if (LoginControl.NET_TOGGLE)
		{
			FWeaponUtil.Instance.HandleWeaponReqSwitch(slotIndex,slotType,targetDetail.iId);
		}
		else
		{
			//同步武器状态
			StorageModule.Instance.OnPlayerSwitchWeapon(targetPlayerGID, targetDetail.iId, isMain);
		}
	}

	/// <summary>
	/// Popup callback: a decline does nothing. A confirm repeats HandleEquipBtnClicked's KOF
	/// assignment, first unarming the weapon from its current slot.
	/// </summary>
	private void ReplaceKOFWeapon(bool isConfirm)
	{
		if(!isConfirm)
		{
			return;
		}
		
		List<FFightPrepareSoldierSlot> slotList = new List<FFightPrepareSoldierSlot>();
		List<protocol.LansOptKOFBrief> tokenList = new List<protocol.LansOptKOFBrief>();
		
		if(FFrontEndHUD.Instance && FFrontEndHUD.Instance.fightPrepareKOF)
		{
			FFightPrepareKOF prepare = FFrontEndHUD.Instance.fightPrepareKOF;
			slotList = prepare.PrepareSoldierList;
			tokenList = prepare.tokenSoldier;
			
			FTempLansquenetData tempLans= FPVPManger.Instance.findLansData(targetPlayerGID);
			int resID = 0;
			if(tempLans != null)
			{
				resID = tempLans.resId;
			}
			
			int changeIndex = prepare.IndexofWeaponArmed(targetDetail.iId);
			if(changeIndex > -1)
			{
				// changeIndex from IndexofWeaponArmed is used directly as an index into
				// PrepareSoldierList.
				slotList[changeIndex].weaponGid = 0;
			}

			for(int i=0;i<slotList.Count;i++)
			{
				if(slotList[i].itemGId == targetPlayerGID)
				{
					slotList[i].weaponGid = targetDetail.iId;
					break;
				}
			}

			//1. 当前出战列表中已存在，检查是否是替补，如果是则将上场角色修改
			if(prepare.IsSoldierIsToken(targetPlayerGID,resID))
			{
				for(int i=0;i<StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT;i++)
				{
					FTempLansquenetData z = FPVPManger.Instance.findLansData(tokenList[i].iLansID);
					if(tokenList[i].iLansID == targetPlayerGID || (z!= null && tempLans != null && tempLans.resId == z.resId))
					{
						prepare.HandleKOFChangeReq(i,targetPlayerGID,targetDetail.iId);
						break;
					}
				}
			}

			//2. 主角
			if(targetPlayerGID == 0)
			{
				prepare.HandleKOFChangeReq(10,0,targetDetail.iId);
			}
		}
		
		// As in the direct path, it finishes by hiding the panel and leaving the current state.
		HideWeaponCompare();
		
		FFEStateManager.Instance.ExitState();
	}
}

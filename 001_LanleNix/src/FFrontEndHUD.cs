/*
 * Keeps one lazily filled reference for each front-end UI panel and shares the HUD through a
 * static singleton that Awake sets and OnDestroy clears. Every panel property works the same way:
 * its getter passes the backing field to AssurePanelInstantiated, which asks FFrontEndUILoader for
 * that type's prefab while the field is still null, and then returns the field as it stands, so
 * the result is non-null only once something has stored the panel through the setter or the public
 * field. OnDestroy drops the cached references and then resets the PVP invite manager. Start marks
 * entry into the front end, triggers a collection, closes a PVP match connection unless the player
 * is in a manual room, and schedules a team-info reset half a second later, while LoadPlayerPrefab
 * swaps a named child model under the HUD's transform.
 */
using UnityEngine;

/// <summary>
/// 主界面UI管理类
/// </summary>
public class FFrontEndHUD : MonoBehaviour
{
    //单例
    static FFrontEndHUD mInstance = null;    

    /// <summary>
    /// 奖励
    /// </summary>
    [HideInInspector]
    public FAwardPanel _awardPanel = null;
    /// <summary>
    /// Every panel property below has this shape. The getter calls AssurePanelInstantiated with the
    /// current field value and then reads the field again, so it returns whatever has been stored
    /// by the time the load call returns. The helper receives only a copy of the reference and
    /// cannot write the field itself. If nothing stores a panel, the getter returns null, and each
    /// later read tries the load again.
    /// </summary>
    public FAwardPanel awardPanel
    {
        get
        {
            // Reading the property is enough to trigger a prefab load, so code that only wants to
            // know whether the award panel already exists has to read _awardPanel instead.
            AssurePanelInstantiated(_awardPanel);
            return _awardPanel;
        }

        // The setter stores the reference as given, null included. Storing null makes the next get
        // request a fresh load, and replacing an instance does not destroy the previous one,
        // because this class only holds references.
        set { _awardPanel = value; }
    }

    /// <summary>
    /// PlatformType_VipPop
    /// </summary>
    [HideInInspector]
    public FUIPopPlatformVip _popPlatformVipPanel = null;
    public FUIPopPlatformVip popPlatformVipPanel
    {
        get
        {
            // The generic argument is inferred from the field's declared type, here
            // FUIPopPlatformVip, so the loader request is keyed by that type. Giving the field a
            // different type changes which prefab is requested.
            AssurePanelInstantiated(_popPlatformVipPanel);
            return _popPlatformVipPanel;
        }

        set { _popPlatformVipPanel = value; }
    }

    /// <summary>
    /// HideInInspector keeps this public field out of the Unity Inspector while leaving it public,
    /// so other scripts can still assign it directly without going through the setter.
    /// </summary>
    [HideInInspector]
    public FNoticePanel _noticePanel = null;
    public FNoticePanel noticePanel
    {
        get
        {
            // When FFrontEndUILoader.Instance is null, the helper does nothing and this getter
            // returns the field unchanged, which may be null. Dereferencing the result without a
            // check then throws NullReferenceException.
            AssurePanelInstantiated(_noticePanel);
            return _noticePanel;
        }

        set { _noticePanel = value; }
    }

    [HideInInspector]
    public FActivePanel _activePanel = null;
    /// <summary>
    /// Property casing varies (ActivePanel, noticePanel, loginGiftPanel). Only the backing field
    /// and its type take part in loading, so the casing carries no meaning beyond the name callers
    /// must use.
    /// </summary>
    public FActivePanel ActivePanel
    {
        get
        {
            // Because the getter has a side effect, a debugger watch or a log statement that reads
            // ActivePanel can itself request the prefab.
            AssurePanelInstantiated(_activePanel);
            return _activePanel;
        }

        set { _activePanel = value; }
    }

    [HideInInspector]
    public FUIYearActOnePanel _yearActOnePanel = null;

    /// <summary>
    /// Each of the three year-activity panels has its own field and its own load request. Reading
    /// YearActOnePanel asks only for FUIYearActOnePanel and does not request the two sibling types.
    /// </summary>
    public FUIYearActOnePanel YearActOnePanel
    {
        get
        {
            AssurePanelInstantiated(_yearActOnePanel);
            return _yearActOnePanel;
        }

        set { _yearActOnePanel = value; }
    }

    [HideInInspector]
    public FUIYearActTwoPanel _yearActTwoPanel = null;

    public FUIYearActTwoPanel YearActTwoPanel
    {
        get
        {
            AssurePanelInstantiated(_yearActTwoPanel);
            return _yearActTwoPanel;
        }

        set { _yearActTwoPanel = value; }
    }

    [HideInInspector]
    public FUIYearActThreePanel _yearActThreePanel = null;
    public FUIYearActThreePanel YearActThreePanel
    {
        get
        {
            AssurePanelInstantiated(_yearActThreePanel);
            return _yearActThreePanel;
        }

        set { _yearActThreePanel = value; }
    }


    [HideInInspector]
    public FSpringFestivalPanel _springFestivalPanel = null;
    public FSpringFestivalPanel SpringFestivalPanel
    {
        get
        {
            AssurePanelInstantiated(_springFestivalPanel);
            return _springFestivalPanel;
        }

        set { _springFestivalPanel = value; }
    }

    [HideInInspector]
    public FLoginGiftPanel _loginGiftPanel = null;
    public FLoginGiftPanel loginGiftPanel
    {
        get
        {
            AssurePanelInstantiated(_loginGiftPanel);
            return _loginGiftPanel;
        }

        set { _loginGiftPanel = value; }
    }

	[HideInInspector]
	public FFightChlgVSResult _chlgVSResult = null;
	public FFightChlgVSResult chlgVSResult{
		get{
			AssurePanelInstantiated(_chlgVSResult);
			return _chlgVSResult;
		}

		set{ _chlgVSResult = value;}
	}

	[HideInInspector]
	public MainPagePanel _mainPagePanel = null;
	/// <summary>
	/// Nothing here loads the main page panel eagerly. It exists for this class only after the
	/// first read of this property, or after some code has stored a reference.
	/// </summary>
	public MainPagePanel mainPagePanel{
		get{
			AssurePanelInstantiated(_mainPagePanel);
			return _mainPagePanel;
		}

		set{ _mainPagePanel = value;}
	}
	
	[HideInInspector]
	public FFightPrepare _fightPrepare = null;
	/// <summary>
	/// The three fight-preparation variants (plain, vehicle and KOF) are separate caches, and
	/// OnDestroy resets all three together.
	/// </summary>
	public FFightPrepare fightPrepare{
		get{
			AssurePanelInstantiated(_fightPrepare);
			return _fightPrepare;
		}

		set{ _fightPrepare = value;}
	}

	[HideInInspector]
	public FFightPrepareVehicle _fightPrepareVehicle = null;
	public FFightPrepareVehicle fightPrepareVehicle{
		get{
			AssurePanelInstantiated(_fightPrepareVehicle);
			return _fightPrepareVehicle;
		}

		set{ _fightPrepareVehicle = value;}
	}

	[HideInInspector]
	public FFightPrepareKOF _fightPrepareKOF = null;
	public FFightPrepareKOF fightPrepareKOF{
		get{
			AssurePanelInstantiated(_fightPrepareKOF);
			return _fightPrepareKOF;
		}

		set{ _fightPrepareKOF = value;}
	}
		

	[HideInInspector]
	public FUIWeaponCompare _weaponCompare = null;
	public FUIWeaponCompare weaponCompare{
		get{
			AssurePanelInstantiated(_weaponCompare);
			return _weaponCompare;
		}

		set{ _weaponCompare = value;}
	}

	[HideInInspector]
	public UIWeaponUpgrade _weaponUIUpgradePanel = null;
	/// <summary>
	/// The weapon upgrade screen and the popups that follow it (level, quality, decompose, batch
	/// decompose and widget) each cache one instance. Showing a popup a second time reuses the
	/// stored object instead of requesting the prefab again.
	/// </summary>
	public UIWeaponUpgrade weaponUIUpgradePanel{
		get{
			AssurePanelInstantiated(_weaponUIUpgradePanel);
			return _weaponUIUpgradePanel;
		}

		set{ _weaponUIUpgradePanel = value;}
	}

	[HideInInspector]
	public UIWeaponUpgradePre _weaponUIUpgradePre = null;
	public UIWeaponUpgradePre weaponUIUpgradePre{
		get{
			AssurePanelInstantiated(_weaponUIUpgradePre);
			return _weaponUIUpgradePre;
		}

		set{ _weaponUIUpgradePre = value;}
	}

	[HideInInspector]
	public UIPopWeaponUpLevel _weaponUIPopUpLevel = null;
	public UIPopWeaponUpLevel weaponUIPopUpLevel{
		get{
			AssurePanelInstantiated(_weaponUIPopUpLevel);
			return _weaponUIPopUpLevel;
		}

		set{ _weaponUIPopUpLevel = value;}
	}

	[HideInInspector]
	public UIPopWeaponUpQuality _weaponUIPopUpQuality = null;
	public UIPopWeaponUpQuality weaponUIPopUpQuality{
		get{
			AssurePanelInstantiated(_weaponUIPopUpQuality);
			return _weaponUIPopUpQuality;
		}

		set{ _weaponUIPopUpQuality = value;}
	}

	[HideInInspector]
    public UIPopWeaponDecompose _weaponUIPopDecompose = null;
	/// <summary>
	/// UIPopWeaponDecompose and UIPopWeaponDecompose2 are distinct types, so each has its own load
	/// request and its own cached instance.
	/// </summary>
	public UIPopWeaponDecompose weaponUIPopDecompose{
		get{
			AssurePanelInstantiated(_weaponUIPopDecompose);
			return _weaponUIPopDecompose;
		}

		set{ _weaponUIPopDecompose = value;}
	}

	[HideInInspector]
	public UIPopWeaponDecompose2 _weaponUIPopDecompose2 = null;
	public UIPopWeaponDecompose2 weaponUIPopDecompose2{
		get{
			AssurePanelInstantiated(_weaponUIPopDecompose2);
			return _weaponUIPopDecompose2;
		}
		
		set{ _weaponUIPopDecompose2 = value;}
	}

	[HideInInspector]
	public UIPopWeaponBatchDecompose _weaponUIPopBatchDecompose = null;
	/// <summary>
	/// OnDestroy resets the batch decompose popup, its back popup and the widget popup together.
	/// </summary>
	public UIPopWeaponBatchDecompose weaponUIPopBatchDecompose{
		get{
			AssurePanelInstantiated(_weaponUIPopBatchDecompose);
			return _weaponUIPopBatchDecompose;
		}
		
		set{ _weaponUIPopBatchDecompose = value;}
	}

	[HideInInspector]
	public UIPopWeaponBatchDecomposeBack _weaponUIPopBatchDecomposeBack = null;
	public UIPopWeaponBatchDecomposeBack weaponUIPopBatchDecomposeBack{
		get{
			AssurePanelInstantiated(_weaponUIPopBatchDecomposeBack);
			return _weaponUIPopBatchDecomposeBack;
		}
		
		set{ _weaponUIPopBatchDecomposeBack = value;}
	}

	[HideInInspector]
	public UIPopWeaponWidgetUp _weaponPopWidgetUp = null;
	public UIPopWeaponWidgetUp weaponPopWidgetUp{
		get{
			AssurePanelInstantiated(_weaponPopWidgetUp);
			return _weaponPopWidgetUp;
		}
		
		set{ _weaponPopWidgetUp = value;}
	}

	[HideInInspector]
	public FHireFriendPanel _hireFriendPanel = null;
	public FHireFriendPanel hireFriendPanel{
		get{
			AssurePanelInstantiated(_hireFriendPanel);
			return _hireFriendPanel;
		}
		
		set{ _hireFriendPanel = value;}
	}

	[HideInInspector]
	public FUIEquipmentUpgrade _equipmentUpgradeUI = null;
	public FUIEquipmentUpgrade equipmentUpgradeUI{
		get{
			AssurePanelInstantiated(_equipmentUpgradeUI);
			return _equipmentUpgradeUI;
		}
		
		set{ _equipmentUpgradeUI = value;}
	}

	[HideInInspector]
	public FStoryPanel _storyPanel = null;
	public FStoryPanel storyPanel{
		get{
			AssurePanelInstantiated(_storyPanel);
			return _storyPanel;
		}
		
		set{ _storyPanel = value;}
	}

	[HideInInspector]
	public FLeftTopPanel _leftTopPanel = null;
	/// <summary>
	/// The left-top and left-bottom panels are fetched through the same lazy path. The first read
	/// of each property, not the start of the scene, is what requests them.
	/// </summary>
	public FLeftTopPanel leftTopPanel{
		get{
			AssurePanelInstantiated(_leftTopPanel);
			return _leftTopPanel;
		}
		
		set{ _leftTopPanel = value;}
	}

	[HideInInspector]
	public FLeftBottomPanel _leftBottomPanel = null;
	public FLeftBottomPanel leftBottomPanel{
		get{
			AssurePanelInstantiated(_leftBottomPanel);
			return _leftBottomPanel;
		}
		
		set{ _leftBottomPanel = value;}
	}

	[HideInInspector]
	public UIExchangeStorePanel _exchangeStorePanel = null;
	public UIExchangeStorePanel exchangeStorePanel{
		get{
			AssurePanelInstantiated(_exchangeStorePanel);
			return _exchangeStorePanel;
		}
		
		set{ _exchangeStorePanel = value;}
	}

	[HideInInspector]
	public FBattlePowerChangePanel _battlePowerChangeMenu = null;
	public FBattlePowerChangePanel battlePowerChangeMenu{
		get{
			AssurePanelInstantiated(_battlePowerChangeMenu);
			return _battlePowerChangeMenu;
		}
		
		set{ _battlePowerChangeMenu = value;}
	}

	[HideInInspector]
	public FMailPanel _mailPanel = null;
	public FMailPanel mailPanel{
		get{
			AssurePanelInstantiated(_mailPanel);
			return _mailPanel;
		}
		
		set{ _mailPanel = value;}
	}

	[HideInInspector]
	public FUIWeaponPlanPanel _weaponPlanPanel = null;
	public FUIWeaponPlanPanel weaponPlanPanel{
		get{
			AssurePanelInstantiated(_weaponPlanPanel);
			return _weaponPlanPanel;
		}
		
		set{ _weaponPlanPanel = value;}
	}

	[HideInInspector]
	public FWelfarePanel _welfarePanel = null;
	public FWelfarePanel welfarePanel{
		get{
			AssurePanelInstantiated(_welfarePanel);
			return _welfarePanel;
		}
		
		set{ _welfarePanel = value;}
	}

	[HideInInspector]
	public FRulePanel _rulePanel = null;
	public FRulePanel rulePanel{
		get{
			AssurePanelInstantiated(_rulePanel);
			return _rulePanel;
		}
		
		set{ _rulePanel = value;}
	}

	[HideInInspector]
	public FUICompetitionMainPanel _competitionPanel = null;
	public FUICompetitionMainPanel competitionPanel{
		get{
			AssurePanelInstantiated(_competitionPanel);
			return _competitionPanel;
		}
		
		set{ _competitionPanel = value;}
	}
	
	[HideInInspector]
	public FCompetitionTotalPanel _competitionTotalPanel = null;
	public FCompetitionTotalPanel competitionTotalPanel{
		get{
			AssurePanelInstantiated(_competitionTotalPanel);
			return _competitionTotalPanel;
		}
		
		set{ _competitionTotalPanel = value;}
	}
	
	[HideInInspector]
	public FReportPanel _reportPanel = null;
	public FReportPanel reportPanel{
		get{
			AssurePanelInstantiated(_reportPanel);
			return _reportPanel;
		}
		
		set{ _reportPanel = value;}
	}
	
	[HideInInspector]
	public FVehicleUpgradePanel _vehicleUpgradePanel = null;
	/// <summary>
	/// The five vehicle panels (upgrade, level-up, refine, weapon upgrade and level-up result) are
	/// reset together in OnDestroy.
	/// </summary>
	public FVehicleUpgradePanel vehicleUpgradePanel{
		get{
			AssurePanelInstantiated(_vehicleUpgradePanel);
			return _vehicleUpgradePanel;
		}
		
		set{ _vehicleUpgradePanel = value;}
	}

	[HideInInspector]
	public FVehicleLevelUpPanel _vehicleLevelUpPanel = null;
	public FVehicleLevelUpPanel vehicleLevelUpPanel{
		get{
			AssurePanelInstantiated(_vehicleLevelUpPanel);
			return _vehicleLevelUpPanel;
		}
		
		set{ _vehicleLevelUpPanel = value;}
	}

	[HideInInspector]
	public FVehicleRefinePanel _vehicleRefinePanel = null;
	public FVehicleRefinePanel vehicleRefinePanel{
		get{
			AssurePanelInstantiated(_vehicleRefinePanel);
			return _vehicleRefinePanel;
		}
		
		set{ _vehicleRefinePanel = value;}
	}

	[HideInInspector]
	public FVehicleWeaponUpgradePanel _vehicleWeaponUpgradePanel = null;
	public FVehicleWeaponUpgradePanel vehicleWeaponUpgradePanel{
		get{
			AssurePanelInstantiated(_vehicleWeaponUpgradePanel);
			return _vehicleWeaponUpgradePanel;
		}
		
		set{ _vehicleWeaponUpgradePanel = value;}
	}

	[HideInInspector]
	public FVehicleLevelUpResult _vehicleLevelUpResult = null;
	public FVehicleLevelUpResult vehicleLevelUpResult{
		get{
			AssurePanelInstantiated(_vehicleLevelUpResult);
			return _vehicleLevelUpResult;
		}

		set{ _vehicleLevelUpResult = value;}
	}

	[HideInInspector]
	public FUITeamInfoPanel _teamPanel = null;
	public FUITeamInfoPanel teamPanel{
		get{
			AssurePanelInstantiated(_teamPanel);
			return _teamPanel;
		}
		
		set{ _teamPanel = value;}
	}

	[HideInInspector]
	public FUIFriendInfoPanel _friendPanel = null;
	/// <summary>
	/// FriendPanel and FriendSysPanel use different types (FUIFriendInfoPanel and FFriendPanelView)
	/// with separate caches, so reading one never requests the other.
	/// </summary>
	public FUIFriendInfoPanel FriendPanel{
		get{
			AssurePanelInstantiated(_friendPanel);
			return _friendPanel;
		}
		
		set{ _friendPanel = value;}
	}

	[HideInInspector]
	public FPopMsgBox _popMsgBox = null;
	/// <summary>
	/// A chained call that reads popMsgBox and immediately calls into the result throws when the
	/// loader singleton is absent, because the getter then returns the field unchanged.
	/// </summary>
	public FPopMsgBox popMsgBox{
		get{
			AssurePanelInstantiated(_popMsgBox);
			return _popMsgBox;
		}
		
		set{ _popMsgBox = value;}
	}

	[HideInInspector]
	public FChannelPanel _channelPanel = null;
	public FChannelPanel channelPanel{
		get{
			AssurePanelInstantiated(_channelPanel);
			return _channelPanel;
		}
		
		set{ _channelPanel = value;}
	}
	
	[HideInInspector]
	public FCreateRolePanel _createRolePanel = null;
	public FCreateRolePanel createRolePanel{
		get{
			AssurePanelInstantiated(_createRolePanel);
			return _createRolePanel;
		}
		
		set{ _createRolePanel = value;}
	}

	[HideInInspector]
	public FAboutPanel _aboutPanel = null;
	public FAboutPanel aboutPanel{
		get{
			AssurePanelInstantiated(_aboutPanel);
			return _aboutPanel;
		}
		
		set{ _aboutPanel = value;}
	}

	[HideInInspector]
	public FFeedBackPanel _feedBackPanel = null;
	public FFeedBackPanel feedBackPanel{
		get{
			AssurePanelInstantiated(_feedBackPanel);
			return _feedBackPanel;
		}
		
		set{ _feedBackPanel = value;}
	}

	[HideInInspector]
	public FTaskSysPanel _taskSysPanel = null;
	public FTaskSysPanel taskSysPanel{
		get{
			AssurePanelInstantiated(_taskSysPanel);
			return _taskSysPanel;
		}
		
		set{ _taskSysPanel = value;}
	}

	[HideInInspector]
	public FTaskAwardBox _taskAwardPanel = null;
	public FTaskAwardBox taskAwardPanel{
		get{
			AssurePanelInstantiated(_taskAwardPanel);
			return _taskAwardPanel;
		}
		
		set{ _taskAwardPanel = value;}
	}

	[HideInInspector]
	public FPVPEntrancePanel _pvpEntrancePanel = null;
	public FPVPEntrancePanel pvpEntrancePanel{
		get{
			AssurePanelInstantiated(_pvpEntrancePanel);
			return _pvpEntrancePanel;
		}
		
		set{ _pvpEntrancePanel = value;}
	}


    /// <summary>
    /// This public field has no HideInInspector, so it is listed in the Inspector and can hold a
    /// reference assigned in the editor. When it does, the getter finds it non-null and never calls
    /// the loader.
    /// </summary>
    public FHappyPVPEntrancePanel _happyPvpEntrancePanel = null;
    public FHappyPVPEntrancePanel HappyPvpEntrancePanel
    {
        get
        {
            AssurePanelInstantiated(_happyPvpEntrancePanel);
            return _happyPvpEntrancePanel;
        }

        set { _happyPvpEntrancePanel = value; }
    }

    /// <summary>
    /// This field is private and has no attribute, so code outside this class can store the
    /// tutorial panel only through the ToturialClickClosePanelBigHead setter. The same holds for
    /// the two tutorial fields that follow.
    /// </summary>
    FToturialClickClosePanel_BigHead	_toturialClickClosePanelBigHead = null;
	public FToturialClickClosePanel_BigHead ToturialClickClosePanelBigHead{
		get{
		    AssurePanelInstantiated(_toturialClickClosePanelBigHead);
			return _toturialClickClosePanelBigHead;
		}
		
		set{ _toturialClickClosePanelBigHead = value;}
	}

	FToturialClickClosePanel_GetRes	_toturialClickClosePanelGetRes = null;
	public FToturialClickClosePanel_GetRes ToturialClickClosePanelGetRes{
		get{
		    AssurePanelInstantiated(_toturialClickClosePanelGetRes);
			return _toturialClickClosePanelGetRes;
		}
		
		set{ _toturialClickClosePanelGetRes = value;}
	}
	
	FToturialClickClosePanel_LansKOF	_toturialClickClosePanelLansKOF = null;
	public FToturialClickClosePanel_LansKOF ToturialClickClosePanelLansKOF{
		get{
		    AssurePanelInstantiated(_toturialClickClosePanelLansKOF);
			return _toturialClickClosePanelLansKOF;
		}
		
		set{ _toturialClickClosePanelLansKOF = value;}
	}

	[HideInInspector]
	public FPVPFestivalEntrancePanel _pvpFestivalEntrancePanel = null;
	public FPVPFestivalEntrancePanel pvpFestivalEntrancePanel{
		get{
			AssurePanelInstantiated(_pvpFestivalEntrancePanel);
			return _pvpFestivalEntrancePanel;
		}
		
		set{ _pvpFestivalEntrancePanel = value;}
	}

    [HideInInspector]
    public FUIPVPInviteFriendPanel _PVPInviteFriendPanel = null;
    /// <summary>
    /// The invite panel, the invite tips and the be-invited panel below each cache their own
    /// instance and are requested independently.
    /// </summary>
    public FUIPVPInviteFriendPanel PVPInviteFriendPanel
    {
        get
        {
            AssurePanelInstantiated(_PVPInviteFriendPanel);
            return _PVPInviteFriendPanel;

        }
        set { _PVPInviteFriendPanel = value; }
    }

    [HideInInspector]
    public FUIPVPBeInviteTips _PVPBeInviteTips = null;
    public FUIPVPBeInviteTips PVPBeInviteTips
    {
        get
        {
            AssurePanelInstantiated(_PVPBeInviteTips);
            return _PVPBeInviteTips;

        }
        set { _PVPBeInviteTips = value; }
    }

    [HideInInspector]
    public FUIPVPbeInviteFriendPanel _PVPbeInviteFriendPanel = null;
    public FUIPVPbeInviteFriendPanel PVPbeInviteFriendPanel
    {
        get
        {
            AssurePanelInstantiated(_PVPbeInviteFriendPanel);
            return _PVPbeInviteFriendPanel;

        }
        set { _PVPbeInviteFriendPanel = value; }
    }

    [HideInInspector]
    public FPVPMatchingLayer _PVPMatchingLayer = null;
    /// <summary>
    /// The matching layer is fetched lazily like the panels, so reading it when matching begins can
    /// itself trigger a prefab load.
    /// </summary>
    public FPVPMatchingLayer PVPMatchingLayer
    {
        get
        {
            AssurePanelInstantiated(_PVPMatchingLayer);
            return _PVPMatchingLayer;
        }
        set { _PVPMatchingLayer = value; }
    }

	[HideInInspector]
	public FRechargePanel _rechargeDiamondPanel = null;
	public FRechargePanel rechargeDiamondPanel{
		get{
			AssurePanelInstantiated(_rechargeDiamondPanel);
			return _rechargeDiamondPanel;
		}
		
		set{ _rechargeDiamondPanel = value;}
	}

	[HideInInspector]
	public FBuyGoldPanel _buyGoldPanel = null;
	/// <summary>
	/// While _buyGoldPanel stays null, each read of this property issues another LoadFrontEndPrefab
	/// request. Repeated reads before a reference is stored can therefore request the prefab more
	/// than once.
	/// </summary>
	public FBuyGoldPanel buyGoldPanel{
		get{
			AssurePanelInstantiated(_buyGoldPanel);
			return _buyGoldPanel;
		}
		
		set{ _buyGoldPanel = value;}
	}
	
	[HideInInspector]
	public FLevelPanel _levelPanel = null;
	public FLevelPanel levelPanel{
		get{
			AssurePanelInstantiated(_levelPanel);
			return _levelPanel;
		}
		
		set{ _levelPanel = value;}
	}

	[HideInInspector]
	public FLevelMainPanel _levelMainPanel = null;
	public FLevelMainPanel levelMainPanel{
		get{
			AssurePanelInstantiated(_levelMainPanel);
			return _levelMainPanel;
		}
		
		set{ _levelMainPanel = value;}
	}
	
	[HideInInspector]
	public FLevelExpedition _levelExpedition = null;
	public FLevelExpedition levelExpedition{
		get{
			AssurePanelInstantiated(_levelExpedition);
			return _levelExpedition;
		}
		
		set{ _levelExpedition = value;}
	}
	
	[HideInInspector]
	public FAchievementPanel _achievementPanel = null;
	public FAchievementPanel achievementPanel{
		get{
			AssurePanelInstantiated(_achievementPanel);
			return _achievementPanel;
		}
		
		set{ _achievementPanel = value;}
	}
	
	[HideInInspector]
	public FAchieveAwardBox _achieveAwardPanel = null;
	public FAchieveAwardBox achieveAwardPanel{
		get{
			AssurePanelInstantiated(_achieveAwardPanel);
			return _achieveAwardPanel;
		}
		
		set{ _achieveAwardPanel = value;}
	}

	[HideInInspector]
	public FTitleGetViewBox _titleGetViewBoxPanel = null;
	public FTitleGetViewBox titleGetViewBoxPanel{
		get{
			AssurePanelInstantiated(_titleGetViewBoxPanel);
			return _titleGetViewBoxPanel;
		}
		
		set{ _titleGetViewBoxPanel = value;}
	}

	[HideInInspector]
	public FUIStageCurtain _uiStageCurtain = null;
	public FUIStageCurtain uiStageCurtain{
		get{
			AssurePanelInstantiated(_uiStageCurtain);
			return _uiStageCurtain;
		}
		
		set{ _uiStageCurtain = value;}
	}

	[HideInInspector]
	public FUIStorageMainPanel _uiStorageMainPanel = null;
	/// <summary>
	/// The storage main panel, dialog manager and select panel each hold one instance. A manager is
	/// cached the same way as a panel because the helper only requires a MonoBehaviour.
	/// </summary>
	public FUIStorageMainPanel uiStorageMainPanel{
		get{
			AssurePanelInstantiated(_uiStorageMainPanel);
			return _uiStorageMainPanel;
		}
		
		set{ _uiStorageMainPanel = value;}
	}


	[HideInInspector]
	public FUIStorageDialogMgr _uiStorageDialog = null;
	public FUIStorageDialogMgr uiStorageDialog{
		get{
			AssurePanelInstantiated(_uiStorageDialog);
			return _uiStorageDialog;
		}
		
		set{ _uiStorageDialog = value;}
	}

	[HideInInspector]
	public FUIStorageSelectPanel _uiStorageSelectPane = null;
	public FUIStorageSelectPanel uiStorageSelectPane{
		get{
			AssurePanelInstantiated(_uiStorageSelectPane);
			return _uiStorageSelectPane;
		}
		
		set{ _uiStorageSelectPane = value;}
	}

	[HideInInspector]
	public FWeaponPlanSelectPanel _uiWeaponPlanSelectPane = null;
	public FWeaponPlanSelectPanel uiWeaponPlanSelectPane{
		get{
			AssurePanelInstantiated(_uiWeaponPlanSelectPane);
			return _uiWeaponPlanSelectPane;
		}
		
		set{ _uiWeaponPlanSelectPane = value;}
	}


	[HideInInspector]
	public FUIActorPanel _actorPanel = null;
	/// <summary>
	/// The actor panel, level-up panel and compare panel are three separate caches. Opening the
	/// compare view through its property does not request the base actor panel.
	/// </summary>
	public FUIActorPanel actorPanel{
		get{
			AssurePanelInstantiated(_actorPanel);
			return _actorPanel;
		}
		
		set{ _actorPanel = value;}
	}

	[HideInInspector]
	public FUIActorLevelUpPanel _actorLevelPanel = null;
	public FUIActorLevelUpPanel actorLevelPanel{
		get{
			AssurePanelInstantiated(_actorLevelPanel);
			return _actorLevelPanel;
		}
		
		set{ _actorLevelPanel = value;}
	}
	
	[HideInInspector]
	public FUIActorComparePanel _actorcomparePanel = null;
	public FUIActorComparePanel actorcomparePanel{
		get{
			AssurePanelInstantiated(_actorcomparePanel);
			return _actorcomparePanel;
		}
		
		set{ _actorcomparePanel = value;}
	}

	[HideInInspector]
	public FUIMonthAwardPanel _uiMonthAwardPanel = null;
	public FUIMonthAwardPanel uiMonthAwardPanel{
		get{
			AssurePanelInstantiated(_uiMonthAwardPanel);
			return _uiMonthAwardPanel;
		}
		
		set{ _uiMonthAwardPanel = value;}
	}


	[HideInInspector]
	public FMopUpPanel _mopUpPanel = null;
	public FMopUpPanel mopUpPanel{
		get{
			AssurePanelInstantiated(_mopUpPanel);
			return _mopUpPanel;
		}
		
		set{ _mopUpPanel = value;}
	}

	[HideInInspector]
	public FChallengLevelPanel _challengeLevelPanel = null;
	public FChallengLevelPanel challengeLevelPanel{
		get{
			AssurePanelInstantiated(_challengeLevelPanel);
			return _challengeLevelPanel;
		}
		
		set{ _challengeLevelPanel = value;}
	}

	[HideInInspector]
	public FChlgMainPanel _chlgMainPanel = null;
	public FChlgMainPanel chlgMainPanel{
		get{
			AssurePanelInstantiated(_chlgMainPanel);
			return _chlgMainPanel;
		}
		
		set{ _chlgMainPanel = value;}
	}
	
	[HideInInspector]
	public FChlgRecordPanel _chlgRecordPanel = null;
	public FChlgRecordPanel chlgRecordPanel{
		get{
			AssurePanelInstantiated(_chlgRecordPanel);
			return _chlgRecordPanel;
		}
		
		set{ _chlgRecordPanel = value;}
	}

	[HideInInspector]
	public FChlgSessionDetail _chlgSessionDetail = null;
	public FChlgSessionDetail chlgSessionDetail{
		get{
			AssurePanelInstantiated(_chlgSessionDetail);
			return _chlgSessionDetail;
		}
		
		set{ _chlgSessionDetail = value;}
	}

	[HideInInspector]
	public FPVPStorePanel _storePVPPanel = null;
	/// <summary>
	/// The PVP, challenge and guild store panels are reset together in OnDestroy.
	/// </summary>
	public FPVPStorePanel storePVPPanel{
		get{
			AssurePanelInstantiated(_storePVPPanel);
			return _storePVPPanel;
		}
		
		set{ _storePVPPanel = value;}
	}

	[HideInInspector]
	public FChallengeStorePanel _storeChlgPanel = null;
	public FChallengeStorePanel storeChlgPanel{
		get{
			AssurePanelInstantiated(_storeChlgPanel);
			return _storeChlgPanel;
		}
		
		set{ _storeChlgPanel = value;}
	}

	[HideInInspector]
	public FGuildStorePanel _storeGuildPanel = null;
	public FGuildStorePanel storeGuildPanel{
		get{
			AssurePanelInstantiated(_storeGuildPanel);
			return _storeGuildPanel;
		}
		
		set{ _storeGuildPanel = value;}
	}

	[HideInInspector]
	public FShareInterfacePanel _shareInterfacePanel = null;
	/// <summary>
	/// The nine share panels from here through shareChlgVSWinPanel are each cached by their own
	/// type, and OnDestroy resets every one of them.
	/// </summary>
	public FShareInterfacePanel shareInterfacePanel{
		get{
			AssurePanelInstantiated(_shareInterfacePanel);
			return _shareInterfacePanel;
		}
		
		set{ _shareInterfacePanel = value;}
	}
	
	[HideInInspector]
	public FShareLotteryGunPanel _shareLotteryGunPanel = null;
	public FShareLotteryGunPanel shareLotteryGunPanel{
		get{
			AssurePanelInstantiated(_shareLotteryGunPanel);
			return _shareLotteryGunPanel;
		}
		
		set{ _shareLotteryGunPanel = value;}
	}
	
	[HideInInspector]
	public FShareLotteryLanquenetPanel _shareLotteryLanquenetPanel = null;
	public FShareLotteryLanquenetPanel shareLotteryLanquenetPanel{
		get{
			AssurePanelInstantiated(_shareLotteryLanquenetPanel);
			return _shareLotteryLanquenetPanel;
		}
		
		set{ _shareLotteryLanquenetPanel = value;}
	}
	
	[HideInInspector]
	public FShareWeekAccountPanel _shareWeekAccountPanel = null;
	public FShareWeekAccountPanel shareWeekAccountPanel{
		get{
			AssurePanelInstantiated(_shareWeekAccountPanel);
			return _shareWeekAccountPanel;
		}
		
		set{ _shareWeekAccountPanel = value;}
	}
	
	[HideInInspector]
	public FShareCompetitonUpRank _shareCompetitionUpRank = null;
	public FShareCompetitonUpRank shareCompetitionUpRank{
		get{
			AssurePanelInstantiated(_shareCompetitionUpRank);
			return _shareCompetitionUpRank;
		}
		
		set{ _shareCompetitionUpRank = value;}
	}
	
	[HideInInspector]
	public FShareAnniversaryPanel _shareAnniversary = null;
	public FShareAnniversaryPanel shareAnniversary{
		get{
			AssurePanelInstantiated(_shareAnniversary);
			return _shareAnniversary;
		}

		set{ _shareAnniversary = value;}
	}

	[HideInInspector]
	public FShareAchievementDonePanel _shareAchievementPanel = null;
	public FShareAchievementDonePanel shareAchievementPanel{
		get{
			AssurePanelInstantiated(_shareAchievementPanel);
			return _shareAchievementPanel;
		}
		
		set{ _shareAchievementPanel = value;}
	}

	[HideInInspector]
	public FShareSelfGuildPanel _shareSelfGuildPanel = null;
	public FShareSelfGuildPanel shareSelfGuildPanel{
		get{
			AssurePanelInstantiated(_shareSelfGuildPanel);
			return _shareSelfGuildPanel;
		}
		
		set{ _shareSelfGuildPanel = value;}
	}

	[HideInInspector]
	public FShareChlgVSWinPanel _shareChlgVSWinPanel = null;
	public FShareChlgVSWinPanel shareChlgVSWinPanel{
		get{
			AssurePanelInstantiated(_shareChlgVSWinPanel);
			return _shareChlgVSWinPanel;
		}

		set{ _shareChlgVSWinPanel = value;}
	}

	[HideInInspector]
	public FShowCharacterController _uiShowCharacterCtrl = null;
	/// <summary>
	/// Not every cached object is a panel. The character display controller, the 3D weapon display
	/// and the background music player also go through the helper, which accepts any MonoBehaviour
	/// type.
	/// </summary>
	public FShowCharacterController uiShowCharacterCtrl{
		get{
			AssurePanelInstantiated(_uiShowCharacterCtrl);
			return _uiShowCharacterCtrl;
		}
		
		set{ _uiShowCharacterCtrl = value;}
	}
	
	[HideInInspector]
	public UIWeapon3DShow _weapon3DShow = null;
	public UIWeapon3DShow weapon3DShow{
		get{
			AssurePanelInstantiated(_weapon3DShow);
			return _weapon3DShow;
		}
		
		set{ _weapon3DShow = value;}
	}

	[HideInInspector]
	public FPlayBackgroundMusic _backgroundmusic = null;
	public FPlayBackgroundMusic backgroundmusic{
		get{
			AssurePanelInstantiated(_backgroundmusic);
			return _backgroundmusic;
		}

		set{ _backgroundmusic = value;}
	}

	[HideInInspector]
	public FLevelUp _levelUpPanel = null;
	public FLevelUp levelUpPanel{
		get{
			AssurePanelInstantiated(_levelUpPanel);
			return _levelUpPanel;
		}

		set{ _levelUpPanel = value;}
	}

	[HideInInspector]
	public FFriendPanelView _friendSysPanel = null;
	public FFriendPanelView FriendSysPanel{
		get{
			AssurePanelInstantiated(_friendSysPanel);
			return _friendSysPanel;
		}
		
		set{ _friendSysPanel = value;}
	}

	[HideInInspector]
	public FSettingsPanel _settingPanel = null;
	public FSettingsPanel SettingPanel{
		get{
			AssurePanelInstantiated(_settingPanel);
			return _settingPanel;
		}
		
		set{ _settingPanel = value;}
	}

	[HideInInspector]
	public FUIItemTips _itemTips = null;
	/// <summary>
	/// The item tip and the prop detail views (weapon, role, consumable, weapon skin, lease weapon,
	/// bag and gift) each have a separate type and cache, so opening one detail view requests only
	/// its own prefab.
	/// </summary>
	public FUIItemTips ItemTips{
		get{
			AssurePanelInstantiated(_itemTips);
			return _itemTips;
		}
		
		set{ _itemTips = value;}
	}

	[HideInInspector]
	public FPropWeaponDetail _propWeaponDetail = null;
	public FPropWeaponDetail PropWeaponDetail{
		get{
			AssurePanelInstantiated(_propWeaponDetail);
			return _propWeaponDetail;
		}
		
		set{ _propWeaponDetail = value;}
	}

	[HideInInspector]
	public FPropRoleDetail _propRoleDetail = null;
	public FPropRoleDetail PropRoleDetail{
		get{
			AssurePanelInstantiated(_propRoleDetail);
			return _propRoleDetail;
		}
		
		set{ _propRoleDetail = value;}
	}

	[HideInInspector]
	public FPropConsumDetail _propConsumDetail = null;
	public FPropConsumDetail PropConsumDetail{
		get{
			AssurePanelInstantiated(_propConsumDetail);
			return _propConsumDetail;
		}
		
		set{ _propConsumDetail = value;}
	}


	[HideInInspector]
	public FPropWeaponSkinDetail _propWeaponSkinDetail = null;
	public FPropWeaponSkinDetail PropWeaponSkinDetail{
		get{
			AssurePanelInstantiated(_propWeaponSkinDetail);
			return _propWeaponSkinDetail;
		}
		
		set{ _propWeaponSkinDetail = value;}
	}

	[HideInInspector]
	public FWeaponSkinEquip _weaponSkinEquip = null;
	public FWeaponSkinEquip WeaponSkinEquip {
		get {
			AssurePanelInstantiated(_weaponSkinEquip);
			return _weaponSkinEquip;
		}

		set { _weaponSkinEquip = value; }
	}

	[HideInInspector]
	public FPropLeaseWeaponDetail _propLeaseWeaponDetail = null;
	public FPropLeaseWeaponDetail PropLeaseWeaponDetail{
		get{
			AssurePanelInstantiated(_propLeaseWeaponDetail);
			return _propLeaseWeaponDetail;
		}
		
		set{ _propLeaseWeaponDetail = value;}
	}


	[HideInInspector]
	public FPropBagDetail _propBagDetail = null;
	public FPropBagDetail PropBagDetail{
		get{
			AssurePanelInstantiated(_propBagDetail);
			return _propBagDetail;
		}
		
		set{ _propBagDetail = value;}
	}

	[HideInInspector]
	public FPropGiftDetail _propGiftDetail = null;
	public FPropGiftDetail PropGiftDetail{
		get{
			AssurePanelInstantiated(_propGiftDetail);
			return _propGiftDetail;
		}
		
		set{ _propGiftDetail = value;}
	}

	[HideInInspector]
	public FUIStorageWeaponSkinDetail _uiStorageWeaponSkinDetail = null;
	public FUIStorageWeaponSkinDetail UIStorageWeaponSkinDetail{
		get{
			AssurePanelInstantiated(_uiStorageWeaponSkinDetail);
			return _uiStorageWeaponSkinDetail;
		}
		
		set{ _uiStorageWeaponSkinDetail = value;}
	}

	[HideInInspector]
	public FGetRandomBagView _rdmBagAward = null;
	public FGetRandomBagView RdmBagAward{
		get{
			AssurePanelInstantiated(_rdmBagAward);
			return _rdmBagAward;
		}
		
		set{ _rdmBagAward = value;}
	}

	[HideInInspector]
	public FLAwardFlauntView _flauntWeapon = null;
	/// <summary>
	/// The property is spelled FLauntWeapon, but it still reads and writes only _flauntWeapon,
	/// which has the type FLAwardFlauntView.
	/// </summary>
	public FLAwardFlauntView FLauntWeapon{
		get{
			AssurePanelInstantiated(_flauntWeapon);
			return _flauntWeapon;
		}
		
		set{ _flauntWeapon = value;}
	}

	[HideInInspector]
	public FFLauntLansquenet _flauntLansquenet = null;
	public FFLauntLansquenet FlauntLansquenet{
		get{
			AssurePanelInstantiated(_flauntLansquenet);
			return _flauntLansquenet;
		}

		set{ _flauntLansquenet = value;}
	}

	[HideInInspector]
	public FFLauntDiamond _flauntDiamond = null;
	public FFLauntDiamond FlauntDiamond{
		get{
			AssurePanelInstantiated(_flauntDiamond);
			return _flauntDiamond;
		}
		
		set{ _flauntDiamond = value;}
	}

	[HideInInspector]
	public FLAwardView _lotteryAward = null;
	public FLAwardView LotteryAward{
		get{
			AssurePanelInstantiated(_lotteryAward);
			return _lotteryAward;
		}
		
		set{ _lotteryAward = value;}
	}

	[HideInInspector]
	public FLevelFriends _levelFriends = null;
	public FLevelFriends LevelFriends{
		get{
			AssurePanelInstantiated(_levelFriends);
			return _levelFriends;
		}
		
		set{ _levelFriends = value;}
	}

	[HideInInspector]
	public FLevelDownLoad _levelDownload = null;
	public FLevelDownLoad LevelDownload{
		get{
			AssurePanelInstantiated(_levelDownload);
			return _levelDownload;
		}
		
		set{ _levelDownload = value;}
	}

	[HideInInspector]
	public FUICharactorAvatarShow _charactorAvatarPanel = null;
	public FUICharactorAvatarShow charactorAvatarPanel{
		get{
			AssurePanelInstantiated(_charactorAvatarPanel);
			return _charactorAvatarPanel;
		}
		
		set{ _charactorAvatarPanel = value;}
	}

	[HideInInspector]
	public FUIChgleRankAwardPanel _chgleRankAward = null;
	public FUIChgleRankAwardPanel ChgleRankAwardPanel{
		get{
			AssurePanelInstantiated(_chgleRankAward);
			return _chgleRankAward;
		}
		
		set{ _chgleRankAward = value;}
	}
				
	[HideInInspector]
	public FUINewerGoalSys _newerGoalSys = null;
	public FUINewerGoalSys NewerGoalSys{
		get{
			AssurePanelInstantiated(_newerGoalSys);
			return _newerGoalSys;
		}
		
		set{ _newerGoalSys = value;}
	}

	[HideInInspector]
	public FUIPVPMilitaryUp _pvpmilitaryup = null;
	/// <summary>
	/// PVPMilitaryUp and PVPRankUp use different types, FUIPVPMilitaryUp and FUIPvpRankUp, so each
	/// popup is loaded and cached on its own.
	/// </summary>
	public FUIPVPMilitaryUp PVPMilitaryUp{
		get{
			AssurePanelInstantiated(_pvpmilitaryup);
			return _pvpmilitaryup;
		}
		
		set{ _pvpmilitaryup = value;}
	}
		
	[HideInInspector]
	public FUIPvpRankUp _pvprankup = null;
	public FUIPvpRankUp PVPRankUp{
		get{
			AssurePanelInstantiated(_pvprankup);
			return _pvprankup;
		}
		
		set{ _pvprankup = value;}
	}

	[HideInInspector]
	FUICompetitionGradeUp _lmGradeUp = null;
	public FUICompetitionGradeUp LMGradeUp{
		get{
			AssurePanelInstantiated(_lmGradeUp);
			return _lmGradeUp;
		}
		
		set{ _lmGradeUp = value;}
	}
	[HideInInspector]
	public FPVPUICreateRoomPanel _pvpCreateRoomPanel = null;
	public FPVPUICreateRoomPanel PvpCreateRoomPanel{
		get{
			AssurePanelInstantiated(_pvpCreateRoomPanel);
			return _pvpCreateRoomPanel;
		}
		
		set{ _pvpCreateRoomPanel = value;}
	}

	/// <summary>
	/// Of the PVP room panels, only _pvpCreateRoomPanel is a public field. This one and the four
	/// after it are private, so other classes can store them only through their property setters.
	/// </summary>
	[HideInInspector]
	FPVPUIRoomTeamPanel _pvpRoomTeamPanel = null;
	public FPVPUIRoomTeamPanel PvpRoomTeamPanel{
		get{
			AssurePanelInstantiated(_pvpRoomTeamPanel);
			return _pvpRoomTeamPanel;
		}
		
		set{ _pvpRoomTeamPanel = value;}
	}

	[HideInInspector]
	FPVPUIRoomListPanel _pvpRoomListPanel = null;
	public FPVPUIRoomListPanel PvpRoomListPanel{
		get{
			AssurePanelInstantiated(_pvpRoomListPanel);
			return _pvpRoomListPanel;
		}
		
		set{ _pvpRoomListPanel = value;}
	}

	[HideInInspector]
	FPVPUISelectModePanel _pvpSelectModePanel = null;
	public FPVPUISelectModePanel PvpSelectModePanel{
		get{
			AssurePanelInstantiated(_pvpSelectModePanel);
			return _pvpSelectModePanel;
		}
		
		set{ _pvpSelectModePanel = value;}
	}

	[HideInInspector]
	FPVPUISelectServerPanel _pvpSelectServerPanel = null;
	public FPVPUISelectServerPanel PvpSelectServerPanel{
		get{
			AssurePanelInstantiated(_pvpSelectServerPanel);
			return _pvpSelectServerPanel;
		}
		
		set{ _pvpSelectServerPanel = value;}
	}

	[HideInInspector]
	FPVPUIRoomChangeMapPopPanel _pvpUIRoomChangeMapPopPanel = null;
	public FPVPUIRoomChangeMapPopPanel PvpUIRoomChangeMapPopPanel{
		get{
			AssurePanelInstantiated(_pvpUIRoomChangeMapPopPanel);
			return _pvpUIRoomChangeMapPopPanel;
		}
		
		set{ _pvpUIRoomChangeMapPopPanel = value;}
	}

	//社交相关
	[HideInInspector]
	public FChatPanel _chatPanel = null;
	public FChatPanel ChatPanel{
		get{
			AssurePanelInstantiated(_chatPanel);
			return _chatPanel;
		}
		
		set{ _chatPanel = value;}
	}

	//公会相关
	[HideInInspector]
	public FUIGuildMainPanel _guildMainPanel = null;
	public FUIGuildMainPanel GuildMainPanel{
		get{
			AssurePanelInstantiated(_guildMainPanel);
			return _guildMainPanel;
		}
		
		set{ _guildMainPanel = value;}
	}

	[HideInInspector]
	public FUIGuildListPanel _guildListPanel = null;
	public FUIGuildListPanel GuildListPanel{
		get{
			AssurePanelInstantiated(_guildListPanel);
			return _guildListPanel;
		}
		
		set{ _guildListPanel = value;}
	}

	[HideInInspector]
	public FUIGuildDialogManager _guildDialogManager = null;
	public FUIGuildDialogManager GuildDialogManager{
		get{
			AssurePanelInstantiated(_guildDialogManager);
			return _guildDialogManager;
		}
		
		set{ _guildDialogManager = value;}
	}

	//组队副本相关

	[HideInInspector]
	public FPVETeamEntrancePanel _pveTeamEntrancePanel = null;
	/// <summary>
	/// The team-dungeon entrance, member and invite panels are requested one type at a time. A
	/// screen that reads all three properties can trigger up to three separate load requests.
	/// </summary>
	public FPVETeamEntrancePanel PVETeamEntrancePanel{
		get{
			AssurePanelInstantiated(_pveTeamEntrancePanel);
			return _pveTeamEntrancePanel;
		}
		
		set{ _pveTeamEntrancePanel = value;}
	}
	
	[HideInInspector]
	public FPVETeamMemberPanel _pveTeamMemberPanel = null;
	public FPVETeamMemberPanel PVETeamMemberPanel{
		get{
			AssurePanelInstantiated(_pveTeamMemberPanel);
			return _pveTeamMemberPanel;
		}
		
		set{ _pveTeamMemberPanel = value;}
	}

	[HideInInspector]
	public FPVETeamInviteFriendPanel _pveTeamInvitePanel = null;
	public FPVETeamInviteFriendPanel PVETeamInvitePanel{
		get{
			AssurePanelInstantiated(_pveTeamInvitePanel);
			return _pveTeamInvitePanel;
		}
		
		set{ _pveTeamInvitePanel = value;}
	}

	[HideInInspector]
	FUIMaterialGuide _uiMaterialGuide = null;
	public FUIMaterialGuide UIMaterialGuide{
		get{
			AssurePanelInstantiated(_uiMaterialGuide);
			return _uiMaterialGuide;
		}
		
		set{ _uiMaterialGuide = value;}
	}

	[HideInInspector]
	FChallengeSkipLvEffectPanel _chlgSkipLvEffectPanel = null;
	/// <summary>
	/// The field is private, but OnDestroy still resets it, next to the activity panel.
	/// </summary>
	public FChallengeSkipLvEffectPanel ChlgSkipLvEffectPanel{
		get{
			AssurePanelInstantiated(_chlgSkipLvEffectPanel);
			return _chlgSkipLvEffectPanel;
		}
		
		set{ _chlgSkipLvEffectPanel = value;}
	}
	[HideInInspector]
	FPVETeamAwards _pveTeamAwards = null;
	public FPVETeamAwards PveTeamAwards{
		get{
			AssurePanelInstantiated(_pveTeamAwards);
			return _pveTeamAwards;
		}
		set{ _pveTeamAwards = value;}
	}
  
  	[HideInInspector]
	FFestivalCanDropView _festivalChestCanDropView = null;		
	/// <summary>
	/// OnDestroy resets the four festival views (can-drop, battle, chest and chest award) together.
	/// </summary>
	public FFestivalCanDropView festivalChestCanDropView{
		get{
			AssurePanelInstantiated(_festivalChestCanDropView);
			return _festivalChestCanDropView;
		}
		set{ _festivalChestCanDropView = value; }
	}
	
	[HideInInspector]
	FFestivalBattleNewPanel _festivalBattleNewPanel = null;
	public FFestivalBattleNewPanel festivalBattleNewPanel{
		get{
			AssurePanelInstantiated(_festivalBattleNewPanel);
			return _festivalBattleNewPanel;
		}
		set{ _festivalBattleNewPanel = value; }
	}

	[HideInInspector]
	FFestivalChestPanel _festivalChestPanel = null;
	public FFestivalChestPanel festivalChestPanel{
		get{
			AssurePanelInstantiated(_festivalChestPanel);
			return _festivalChestPanel;
		}
		set{ _festivalChestPanel = value; }
	}

	[HideInInspector]
	FFestivalChestAwardView _festivalChestAwardView = null;
	public FFestivalChestAwardView festivalChestAwardView{
		get{
			AssurePanelInstantiated(_festivalChestAwardView);
			return _festivalChestAwardView;
		}
		set{ _festivalChestAwardView = value; }
	}

    //公会资源领取界面
    [HideInInspector]
    public FUIGuildGiftAwardPanel _guildGiftAwardPanel = null;
    public FUIGuildGiftAwardPanel guildGiftAwardPanel
    {
        get
        {
            AssurePanelInstantiated(_guildGiftAwardPanel);
            return _guildGiftAwardPanel;
        }
        set { _guildGiftAwardPanel = value; }
    }
    //改名
    [HideInInspector]
    public FUIChangeName _changeNamePanel = null;
    public FUIChangeName changeNamePanel
    {
        get
        {
            AssurePanelInstantiated(_changeNamePanel);
            return _changeNamePanel;
        }
        set { _changeNamePanel = value; }
    }
    
    [HideInInspector]
    public FVipLevelUp _vipLevelUp = null;
    public FVipLevelUp vipLevelUp
    {
        get
        {
            AssurePanelInstantiated(_vipLevelUp);
            return _vipLevelUp;
        }
        set 
        { 
            _vipLevelUp = value; 
        }
    }


    [HideInInspector]
    public FUIOlderGoalSys _olderGoalSys = null;
    public FUIOlderGoalSys olderGoalSys
    {
        get
        {
            AssurePanelInstantiated(_olderGoalSys);
            return _olderGoalSys;
        }
        set
        {
            _olderGoalSys = value;
        }
    }

    [HideInInspector]
    FUIWeaponBatchSalePanel _weaponBatchSalePanel = null;
    public FUIWeaponBatchSalePanel weaponBatchSalePanel
    {
        get
        {
            AssurePanelInstantiated(_weaponBatchSalePanel);
            return _weaponBatchSalePanel;
        }
        set { _weaponBatchSalePanel = value; }
    }

    /// <summary>
    /// Here the backing field is private and HideInInspector sits on the property. Outside code
    /// stores the armor panel only through the ArmorPanel setter, and the same applies to the three
    /// properties that follow.
    /// </summary>
    FArmorPanel _armorPanel = null;
    [HideInInspector]
    public FArmorPanel ArmorPanel
    {
        get
        {
            AssurePanelInstantiated(_armorPanel);
            return _armorPanel;
        }
        set { _armorPanel = value; }
    }

    FArmorTipsPanel _armorTipsPanel = null;
    [HideInInspector]
    public FArmorTipsPanel ArmorTipsPanel
    {
        get
        {
            AssurePanelInstantiated(_armorTipsPanel);
            return _armorTipsPanel;
        }
        set { _armorTipsPanel = value; }
    }
    FMultiTalkTipsPanel _multiTalkTipsPanel = null;
	[HideInInspector]
    public FMultiTalkTipsPanel MultiTalkTipsPanel
    {
        get
        {
            AssurePanelInstantiated(_multiTalkTipsPanel);
            return _multiTalkTipsPanel;
        }
        set { _multiTalkTipsPanel = value; }
    }

    FUIActorOneClickQualityPanel _actorOneCliclQualutyPanel = null;
    [HideInInspector]
    public FUIActorOneClickQualityPanel ActorOneCliclQualutyPanel
    {
        get
        {
            AssurePanelInstantiated(_actorOneCliclQualutyPanel);
            return _actorOneCliclQualutyPanel;
        }
        set { _actorOneCliclQualutyPanel = value; }
    }

    [HideInInspector]
    public FUIHaulBackSys _haulbackSys = null;
    public FUIHaulBackSys HaulbackSys
    {
        get
        {
            AssurePanelInstantiated(_haulbackSys);
            return _haulbackSys;
        }
        set { _haulbackSys = value; }
    }

    [HideInInspector]
    public FUISummonFriends _summonFriends = null;
    public FUISummonFriends SummonFriends
    {
        get
        {
            AssurePanelInstantiated(_summonFriends);
            return _summonFriends;
        }
        set { _summonFriends = value; }
    }

    /// <summary>
    /// Like _happyPvpEntrancePanel, this public field has no HideInInspector. It therefore shows in
    /// the Inspector, and a reference set there means the getter never needs to load.
    /// </summary>
    public FUIOlderWelfare _olderWelfare = null;
    public FUIOlderWelfare OlderWelfare
    {
        get
        {
            AssurePanelInstantiated(_olderWelfare);
            return _olderWelfare;
        }
        set { _olderWelfare = value; }
    }

    [HideInInspector]
    public FUIAlarmTaskPanel _uiAlarmTaskPanel = null;
    public FUIAlarmTaskPanel UIAlarmTaskPanel
    {
        get
        {
            AssurePanelInstantiated(_uiAlarmTaskPanel);
            return _uiAlarmTaskPanel;
        }
        set { _uiAlarmTaskPanel = value; }
    }

    [HideInInspector]
    public FChallengeCanDropView _challengeCanDropView = null;
    public FChallengeCanDropView challengeCanDropView
    {
        get
        {
            AssurePanelInstantiated(_challengeCanDropView);
            return _challengeCanDropView;
        }
        set { _challengeCanDropView = value; }
    }

    [HideInInspector]
	public FStoreMainPanel _storeMainPanel = null;
	public FStoreMainPanel StoreMainPanel
	{
		get
		{
			AssurePanelInstantiated(_storeMainPanel);
			return _storeMainPanel;
		}
		set{ _storeMainPanel = value;}
	}

	[HideInInspector]
	public FShareTitleDonPanel _shareTitlePanel = null;
	public FShareTitleDonPanel shareTitlePanel{
		get{
			AssurePanelInstantiated(_shareTitlePanel);
			return _shareTitlePanel;
		}
		
		set{ _shareTitlePanel = value;}
	}

	[HideInInspector]
	public FUILockCodePanel _lockCodePanel = null;
	/// <summary>
	/// The lock-code panel and its confirmation panel are separate types, and OnDestroy resets
	/// both.
	/// </summary>
	public FUILockCodePanel lockCodePanel{
		get{
			AssurePanelInstantiated(_lockCodePanel);
			return _lockCodePanel;
		}
		
		set{ _lockCodePanel = value;}
	}

	/// <summary>
	/// The field is private and has no attribute, so from outside the class only the
	/// alternateLansquenet setter can store this panel.
	/// </summary>
	FUIAlternateLansquenet _alternateLansquenet = null;
	public FUIAlternateLansquenet alternateLansquenet{
		get{
			AssurePanelInstantiated(_alternateLansquenet);
			return _alternateLansquenet;
		}
		
		set{ _alternateLansquenet = value;}
	}

	[HideInInspector]
	public FUIEnsureLockCodePanel _ensurelockCodePanel = null;
	public FUIEnsureLockCodePanel ensurelockCodePanel{
		get{
			AssurePanelInstantiated(_ensurelockCodePanel);
			return _ensurelockCodePanel;
		}
		
		set{ _ensurelockCodePanel = value;}
	}

	[HideInInspector]
	FLowEffectTipsPanel _lowEffectTipsPanel = null;
	public FLowEffectTipsPanel LowEffectTipsPanel{
		get{
			AssurePanelInstantiated(_lowEffectTipsPanel);
			return _lowEffectTipsPanel;
		}
		
		set{ _lowEffectTipsPanel = value;}
	}
    /// <summary>
    /// Requests a load only when both conditions hold: the given reference is null and the loader
    /// singleton exists. Otherwise it does nothing and reports nothing. The reference is passed by
    /// value, so the method cannot set the caller's field, and the loaded panel reaches the
    /// property only if it is stored through the setter or the public field. For example, with T as
    /// FMailPanel and _mailPanel null, one read of mailPanel calls
    /// LoadFrontEndPrefab&lt;FMailPanel&gt;() and then returns _mailPanel as it stands.
    /// </summary>
    private void AssurePanelInstantiated<T>(T panel) where T : MonoBehaviour
    {
        // T is constrained to MonoBehaviour, so null == panel binds to UnityEngine.Object's
        // equality operator, which also reports a destroyed component as null. A panel whose
        // GameObject has been destroyed is therefore requested again.
        if (null == panel && null != FFrontEndUILoader.Instance)
        {
            // No value is read back from the loader. The only effect this class can see is
            // whatever the call stores into the HUD's fields.
            FFrontEndUILoader.Instance.LoadFrontEndPrefab<T>();
        }
    }
            
   
    /// <summary>
    /// 获取主界面UI管理单例实例
    /// </summary>
    /// <value>The instance.</value>
    public static FFrontEndHUD Instance
    {
        // Returns the static reference without creating anything. It is null until this
        // component's Awake has run and after OnDestroy, and Unity does not fix the Awake order
        // between objects, so other scripts reading it from their own Awake may see null.
        get { return mInstance; }
    }

	/// <summary>
	/// mono调用
	/// </summary>
	void Awake()
    {
        // Assigned without checking for an existing HUD, so the most recently awakened instance is
        // the one Instance returns. For objects loaded together with it, Awake runs before any
        // Start, so their Start methods can rely on it.
        mInstance = this;

							// Application.runInBackground is an application-wide setting, so it
							// stays in effect after this HUD is gone until other code changes it.
							Application.runInBackground = false; // 不在后台运行时暂停游戏
    }

	// 主界面 销毁
	void OnDestroy()
    {
        // Drops the cached references that this instance lists. The panels themselves are not
        // destroyed here, only forgotten. A new panel field that should be dropped along with the
        // HUD needs its own line in this list.
        _awardPanel = null;
        _noticePanel = null;
        _loginGiftPanel = null;
        _mainPagePanel = null;
        _fightPrepare = null;

		_fightPrepareVehicle = null;
		_fightPrepareKOF = null;

		_springFestivalPanel = null;
        _weaponUIUpgradePre = null;
        _weaponUIUpgradePanel = null;
        _hireFriendPanel = null;
        _equipmentUpgradeUI = null;
        _storyPanel = null;
        _leftTopPanel = null;
        _leftBottomPanel = null;
        _mailPanel = null;
        _welfarePanel = null;
        _rulePanel = null;

		_competitionPanel = null;
		_reportPanel = null;

		_teamPanel = null;
        _friendPanel = null;
        
        _battlePowerChangeMenu = null;
        _popMsgBox = null;
        
        _channelPanel = null;
        _createRolePanel = null;

		_vehicleUpgradePanel = null;
		_vehicleLevelUpPanel = null;
		_vehicleRefinePanel = null;
		_vehicleWeaponUpgradePanel = null;
		_vehicleLevelUpResult = null;

        _aboutPanel = null;
        _feedBackPanel = null;
        _taskSysPanel = null;
        _taskAwardPanel = null;
        _rechargeDiamondPanel = null;
        _levelPanel = null;
        _achievementPanel = null;
        _achieveAwardPanel = null;
        _titleGetViewBoxPanel = null;
        _pvpEntrancePanel = null;
        _mopUpPanel = null;
        _challengeLevelPanel = null;
        _storePVPPanel = null;
        _storeChlgPanel = null;
        _storeGuildPanel = null;
        _uiMonthAwardPanel = null;
        _levelUpPanel = null;
        _friendSysPanel = null;
        _settingPanel = null;
        _shareInterfacePanel = null;
        _shareLotteryGunPanel = null;
        _shareLotteryLanquenetPanel = null;
        _shareWeekAccountPanel = null;
        _shareCompetitionUpRank = null;
        _shareAchievementPanel = null;
        _shareSelfGuildPanel = null;  
        _shareChlgVSWinPanel = null;
        _shareAnniversary = null;
        _activePanel = null;
		_chlgSkipLvEffectPanel = null;

		_festivalChestCanDropView = null;
		_festivalBattleNewPanel = null;
		_festivalChestPanel = null;
		_festivalChestAwardView = null;
        _weaponBatchSalePanel = null;
        _weaponUIPopBatchDecompose = null;
        _weaponUIPopBatchDecomposeBack = null;
		_weaponPopWidgetUp = null;
		_pveTeamInvitePanel = null;
        _guildGiftAwardPanel = null;
        _challengeCanDropView = null;
        _lockCodePanel = null;
        _ensurelockCodePanel = null;
		_happyPvpEntrancePanel = null;
		_lowEffectTipsPanel = null;
        // Cleared after the fields, so from this point Instance reports null, including to any
        // code that ResetInviteManager runs next.
        mInstance = null;

        // Runs last, after the HUD has released its references and its singleton slot.
        // FPVPManger.Instance is used directly here, so the PVP manager needs to be alive when the
        // HUD is destroyed.
        FPVPManger.Instance.InviteMgr.ResetInviteManager();
    }

	/// <summary>
	/// Replaces a child model under the HUD. Any existing direct child named assignName is
	/// destroyed, then prefab is instantiated, parented to this transform and renamed to
	/// assignName, so the next call with the same name finds and replaces it. If the prefab is null
	/// or the name is empty, it only logs and changes nothing.
	/// </summary>
	public void LoadPlayerPrefab( GameObject prefab, string assignName ) {
		
		// The name is compared only with string.Empty, so a null assignName is not rejected here.
		// The prefab test uses UnityEngine.Object equality, so a destroyed prefab reference also
		// fails the check.
		if ( null != prefab && string.Empty != assignName )
		{ 
			// 移出先有的
			Transform playerModel = transform.FindChild ( assignName ) ;
			// Object.Destroy is deferred until the end of the current frame, so for the rest of
			// this frame the old child and the new one exist side by side under the same name.
			if ( null != playerModel ) GameObject.Destroy ( playerModel.gameObject ) ;

			// Instantiate gives the clone a name ending in (Clone). The rename below is what lets
			// the lookup above match it on the next call.
			GameObject goShow = GameObject.Instantiate ( prefab ) ;
			// Assigning transform.parent keeps the clone's world position, rotation and scale, so
			// the prefab's own transform values stay in world space and are not taken relative to
			// the HUD.
			goShow.transform.parent = this.transform ;
			goShow.name = assignName ;
			
		} else {
			// A null prefab or a null name shows as an empty part of this message, because string
			// concatenation treats null as empty.
			FDebug.Log( "LoadPlayerPrefab fail! invalid prfab=" + prefab + ", or assignName=" + assignName ) ;
		}
		
	}

	/// <summary>
	/// Runs once, after Awake and before this component's first Update.
	/// </summary>
	void Start () {

		// Set on every front-end start. The flag lives on FGlobalMiscData, so it stays true after
		// this scene is left until other code changes it.
		FGlobalMiscData.Instance.bEnterFromFrontEnd = true ;

		//load before battle (Garbage Collection)
		FGameRoot.GC ();

		FPVPInviteManager invite = FPVPManger.Instance.InviteMgr;

		// The PVP connection stays open only while the player is in a manually created room. In
		// every other case, any state other than NET_DISCONNECTED leads to DisconnectPVPServer.
		if( !FPVPManger.Instance.RoomMgr.IsInManualRoom() )
		{
			// This check avoids calling DisconnectPVPServer when the match connection is already
			// down.
			if( FMatchGCPConnection.NET_DISCONNECTED != FMatchGCPConnection.Instance.GetNetState() )
			{
				FPVPManger.Instance.JoinManager.DisconnectPVPServer() ;
			}
		}

		// 继续上次多人副本
		Invoke ( "DelayResetPlayAgainTeamInfo", 0.5f ) ;
	}

	/// <summary>
	/// Called only through Invoke by name from Start, 0.5 seconds after the front end starts.
	/// Invoke looks the method up by its string name at run time, so renaming this method without
	/// updating that string stops the call. If the HUD is destroyed before the delay ends, the call
	/// does not happen.
	/// </summary>
	private void DelayResetPlayAgainTeamInfo() {

		// Because of the half-second delay, this reset runs after Start has already decided
		// whether to disconnect from the PVP server.
		FTeamPVEMgr.Instance.ResetPlayAgainTeamInfo ( ) ;
	}

}

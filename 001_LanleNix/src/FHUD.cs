/*
 * Keeps the references to the in-game HUD panels and passes gameplay notifications to them. Most
 * panels sit behind properties whose getters ask uiLoader to load the panel's prefab while the
 * backing field is null, then read the field again. Three of those getters return null outside
 * team PVE or festival mode. Awake subscribes the HUD to the keys in eventKeyArray and OnDestroy
 * drops the panel references and unsubscribes. OnFireEvent sends level, kill and team PVE events
 * to the panels, and the public methods do the same for ammo, weapon, sniper scope, kill,
 * visibility, vehicle, recharge and result calls. Shared state is small: bHudVisible,
 * bSniperScopeVisible and bSetWeaponIconSuccess.
 */
using System;
using UnityEngine;
using protocol;

public class FHUD : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Starts true. SetHUDVisible stores every requested value here even when no UI camera can be
    /// reached, so IsHudVisible reports the last request rather than the camera's actual state.
    /// </summary>
    private bool bHudVisible = true;

    // 游戏界面上显示的信息面板
    [HideInInspector]
    public FGameUIRoot uiRoot;
    [HideInInspector]
    public FCrosshairMgr crosshairMgr;	//游戏界面上的准星的显示和管理
    [HideInInspector]
    public FImageLoader weaponIcon;		//游戏界面上的武器图标
    [HideInInspector]
    public FAmmoDisplay ammoDisplay;	//游戏界面上的子弹显示
    [HideInInspector]
    public bool bSetWeaponIconSuccess = false;

    [HideInInspector]
    public FSniperAimButton sniperAimButton; // 狙击枪瞄准按钮
    [HideInInspector]
    public GameObject prevBunkerButton;
    [HideInInspector]
    public GameObject nextBunkerButton;
    [HideInInspector]
    public FMutiKillMenu mutiKillMenu;
    [HideInInspector]
    public FMultiKillInfo multiKillInfo;
    [HideInInspector]
    public FKillInfoMgr killInfoMgr;
    [HideInInspector]
    public FLockedWarningMenu lockWarningMenu;
    [HideInInspector]
    public FDamageDirection damageDirection;
    [HideInInspector]
    public FDebugDisplayer debugDisplayer;
    [HideInInspector]
    public FGameTimeMenu gameTimeMenu;
    [HideInInspector]
    public FScoreMenu scoreMenu;
    [HideInInspector]
    public FLowHealthMenu lowHealthMenu;
    [HideInInspector]
    public FGameEndMenu gameEndMenu;
    [HideInInspector]
    public FReloadIndicator reloadIndicator;
    [HideInInspector]
    public FTeamateMenu teamateMenu;
    [HideInInspector]
    public FLevelWinMenu levelWinMenu;
    [HideInInspector]
    public FLevelFailMenu levelFailMenu;
	[HideInInspector]
    public UILabel billBoard;
    [HideInInspector]
    public FUICountdownMenu countdownMenu;
    [HideInInspector]
    public FGameUICtrl obleRoUIRoot;
    [HideInInspector]
    public FUIEnemyWarning enemyWarningPanel;
    [HideInInspector]
    public FBeyondFriend beyondFriend;
    [HideInInspector]
    public FFreeMoveScoreBox fmScoreBox;
    [HideInInspector]
    public FUIHitScreen gameHitScreen;
    /// <summary>
    /// This field has no HideInInspector, so unlike the surrounding fields Unity shows it in the
    /// Inspector, where it can be assigned.
    /// </summary>
    public GameObject DamageLayer;
    [HideInInspector]
    public FGameFPS fpsLabel;
    [HideInInspector]
    public FGameUILoader uiLoader;
    [HideInInspector]
    public FPickBuffTips pickBuffTips;
    [HideInInspector]
    public UILansquentHp lansquenethp;
    [HideInInspector]
    public FResurrectionTips resurrectionTips;
    [HideInInspector]
    public FPSOperateSelector operateSeletor;
    [HideInInspector]
    public FBlindEffect blindEffect;
    [HideInInspector]
    public FTimeBombUI timeBombUI;
    [HideInInspector]
    public FFireButtonEffect fireClickEffect;
    [HideInInspector]
    public FGoldLevelInfo goldLevelInfo;
    [HideInInspector]
    public FPVPUITransTip transTip;
    
    // 多人PVE界面相关
    [HideInInspector]
    public FUIHitScreen _gameHitScreenDynamic;
    
    /// <summary>
    /// Lazy accessor used by most panel properties below. While the backing field is null, the
    /// getter asks uiLoader to load the prefab for the type and then rereads the field. It yields a
    /// panel only once the field holds one, for example after the setter has run.
    /// </summary>
    public FUIHitScreen gameHitScreenDynamic
    {
        get
        {
            AssurePanelInstantiated<FUIHitScreen>(_gameHitScreenDynamic);
            return _gameHitScreenDynamic;
        }
        
        set
        {
            _gameHitScreenDynamic = value;
        }
    }

    [HideInInspector]
    public FFightWin _fightWin;
    [HideInInspector]
    public FPVPUIOberserList _oberserList;
    /// <summary>
    /// These two backing fields lack HideInInspector, so they can be assigned in the Inspector.
    /// Their getters still fall back to the loader when the field is empty.
    /// </summary>
    public FInGameLansquenetPKPanel _lansPKPanel;
    public FInGameGetResPanel _pvpGetResPanel;
    [HideInInspector]
    public FFightFail _fightFail;
    [HideInInspector]
    public FShootAward _shootAward;
    [HideInInspector]
    public FSniperScope _sniperScope;
    [HideInInspector]
    public FGamePause _gamePause;
    [HideInInspector]
    public FGamePauseFreeMove _pvpFreeMoveGamePause;
    [HideInInspector]
    public FVehicleLevel _fkVehicleLevelUI;
    [HideInInspector]
    public FWinDetail _fkWinDetail;
    [HideInInspector]
    public FWinDetailChlg _winDetailChlg;
    [HideInInspector]
    public FWinParade _fkWinParade;
    [HideInInspector]
    public FPVPMainPanel _pvpMainPanel;
    [HideInInspector]
    public FRankUpChlg _rankUpChlg;
    [HideInInspector]
    public FCountdown _countDown;
    [HideInInspector]
    public FFightChlgRevive _fightChlgRevive;
    [HideInInspector]
    public FFightWinChlg _fightWinChlg;
    [HideInInspector]
    public FFightFailChlg _fightFailChlg;
    [HideInInspector]
    public FStageResult _stageResult;
    [HideInInspector]
    public FChallengeNewLevelLoading _newChlgLevelResult;
    [HideInInspector]
    public FShowCoin _showCoin;
    [HideInInspector]
    public FRechargeView _recharge;
    [HideInInspector]
    public FAwardTime _awardTime;

    public FFightWin fightWin
    {
        get
        {
            AssurePanelInstantiated<FFightWin>(_fightWin);
            return _fightWin;
        }

        set
        {
            _fightWin = value;
        }
    }
    public FPVPUIOberserList oberserList
    {
        get
        {
            AssurePanelInstantiated<FPVPUIOberserList>(_oberserList);
            return _oberserList;
        }

        set
        {
            _oberserList = value;
        }
    }
    public FInGameLansquenetPKPanel lansPKPanel
    {
        get
        {
            AssurePanelInstantiated<FInGameLansquenetPKPanel>(_lansPKPanel);
            return _lansPKPanel;
        }

        set
        {
            _lansPKPanel = value;
        }
    }
    public FInGameGetResPanel PvpGetResPanel
    {
        get
        {
            AssurePanelInstantiated<FInGameGetResPanel>(_pvpGetResPanel);
            return _pvpGetResPanel;
        }

        set
        {
            _pvpGetResPanel = value;
        }
    }
    public FFightFail fightFail
    {
        get
        {
            AssurePanelInstantiated<FFightFail>(_fightFail);
            return _fightFail;
        }

        set
        {
            _fightFail = value;
        }
    }
    public FShootAward shootAward
    {
        get
        {
            AssurePanelInstantiated<FShootAward>(_shootAward);
            return _shootAward;
        }

        set
        {
            _shootAward = value;
        }
    }
    /// <summary>
    /// This getter, unlike the other panel properties, never requests a load. sniperScope stays
    /// null until something assigns it, and SetSniperScopeVisible logs when it is missing.
    /// </summary>
    public FSniperScope sniperScope
    {
        get
        {
            return _sniperScope;
        }

        set
        {
            _sniperScope = value;
        }
    }
    public FGamePause gamePause
    {
        get
        {
            AssurePanelInstantiated<FGamePause>(_gamePause);
            return _gamePause;
        }

        set
        {
            _gamePause = value;
        }
    }
    public FGamePauseFreeMove pvpFreeMoveGamePause
    {
        get
        {
            AssurePanelInstantiated<FGamePauseFreeMove>(_pvpFreeMoveGamePause);
            return _pvpFreeMoveGamePause;
        }

        set
        {
            _pvpFreeMoveGamePause = value;
        }
    }
    public FVehicleLevel fkVehicleLevelUI
    {
        get
        {
            AssurePanelInstantiated<FVehicleLevel>(_fkVehicleLevelUI);
            return _fkVehicleLevelUI;
        }

        set
        {
            _fkVehicleLevelUI = value;
        }
    }
    public FWinDetail fkWinDetail
    {
        get
        {
            AssurePanelInstantiated<FWinDetail>(_fkWinDetail);
            return _fkWinDetail;
        }

        set
        {
            _fkWinDetail = value;
        }
    }
    public FWinDetailChlg winDetailChlg
    {
        get
        {
            AssurePanelInstantiated<FWinDetailChlg>(_winDetailChlg);
            return _winDetailChlg;
        }

        set
        {
            _winDetailChlg = value;
        }
    }
    public FWinParade fkWinParade
    {
        get
        {
            AssurePanelInstantiated<FWinParade>(_fkWinParade);
            return _fkWinParade;
        }

        set
        {
            _fkWinParade = value;
        }
    }
    public FPVPMainPanel pvpMainPanel
    {
        get
        {
            AssurePanelInstantiated<FPVPMainPanel>(_pvpMainPanel);
            return _pvpMainPanel;
        }

        set
        {
            _pvpMainPanel = value;
        }
    }
    public FRankUpChlg rankUpChlg
    {
        get
        {
            AssurePanelInstantiated<FRankUpChlg>(_rankUpChlg);
            return _rankUpChlg;
        }

        set
        {
            _rankUpChlg = value;
        }
    }
    public FCountdown countDown
    {
        get
        {
            AssurePanelInstantiated<FCountdown>(_countDown);
            return _countDown;
        }

        set
        {
            _countDown = value;
        }
    }
    public FFightChlgRevive fightChlgRevive
    {
        get
        {
            AssurePanelInstantiated<FFightChlgRevive>(_fightChlgRevive);
            return _fightChlgRevive;
        }

        set
        {
            _fightChlgRevive = value;
        }
    }
    public FFightWinChlg fightWinChlg
    {
        get
        {
            AssurePanelInstantiated<FFightWinChlg>(_fightWinChlg);
            return _fightWinChlg;
        }

        set
        {
            _fightWinChlg = value;
        }
    }
    public FFightFailChlg fightFailChlg
    {
        get
        {
            AssurePanelInstantiated<FFightFailChlg>(_fightFailChlg);
            return _fightFailChlg;
        }

        set
        {
            _fightFailChlg = value;
        }
    }
    public FStageResult stageResult
    {
        get
        {
            AssurePanelInstantiated<FStageResult>(_stageResult);
            return _stageResult;
        }

        set
        {
            _stageResult = value;
        }
    }
    public FChallengeNewLevelLoading newChlgLevelResult
    {
        get
        {
            AssurePanelInstantiated<FChallengeNewLevelLoading>(_newChlgLevelResult);
            return _newChlgLevelResult;
        }

        set
        {
            _newChlgLevelResult = value;
        }
    }
    public FShowCoin showCoin
    {
        get
        {
            AssurePanelInstantiated<FShowCoin>(_showCoin);
            return _showCoin;
        }

        set
        {
            _showCoin = value;
        }
    }
    public FRechargeView recharge
    {
        get
        {
            AssurePanelInstantiated<FRechargeView>(_recharge);
            return _recharge;
        }

        set
        {
            _recharge = value;
        }
    }
    public FAwardTime awardTime
    {
        get
        {
            AssurePanelInstantiated<FAwardTime>(_awardTime);
            return _awardTime;
        }

        set
        {
            _awardTime = value;
        }
    }

    [HideInInspector]
    public FShareInterfacePanel _shareInterface;
    [HideInInspector]
    public FSharePVPWinOnePanel _sharePVPWinOne;
    [HideInInspector]
    public FSharePVPBountyPanel _sharePVPBounty;
    [HideInInspector]
    public FShareCPTPVPWinOnePanel _shareCPTPVPWinOne;
    [HideInInspector]
    public FSharePVPWinTwoPanel _sharePVPWinTwo;
    [HideInInspector]
    public FSharePVPWinFourPanel _sharePVPWinFour;
    [HideInInspector]
    public FSharePVPWinFivePanel _sharePVPWinFive;
    [HideInInspector]
    public FShareWeekHighScorePanel _shareWeekHighScore;
    [HideInInspector]
    public FShareChlgUpFriendPanel _shareChlgUpFriend;
    [HideInInspector]
    public FSharePVEUpFriendPanel _sharePVEUpFriend;
    [HideInInspector]
    public FSharePVEWinPanel _sharePVEWin;
    [HideInInspector]
    public FShareChlgVSWinPanel _shareChlgVSWinPanel;
    public FShareInterfacePanel shareInterface
    {
        get
        {
            AssurePanelInstantiated<FShareInterfacePanel>(_shareInterface);
            return _shareInterface;
        }

        set
        {
            _shareInterface = value;
        }
    }
    public FSharePVPWinOnePanel sharePVPWinOne
    {
        get
        {
            AssurePanelInstantiated<FSharePVPWinOnePanel>(_sharePVPWinOne);
            return _sharePVPWinOne;
        }

        set
        {
            _sharePVPWinOne = value;
        }
    }
    public FSharePVPBountyPanel sharePVPBounty
    {
        get
        {
            AssurePanelInstantiated<FSharePVPBountyPanel>(_sharePVPBounty);
            return _sharePVPBounty;
        }

        set
        {
            _sharePVPBounty = value;
        }
    }
    public FShareCPTPVPWinOnePanel shareCPTPVPWinOne
    {
        get
        {
            AssurePanelInstantiated<FShareCPTPVPWinOnePanel>(_shareCPTPVPWinOne);
            return _shareCPTPVPWinOne;
        }

        set
        {
            _shareCPTPVPWinOne = value;
        }
    }
    public FSharePVPWinTwoPanel sharePVPWinTwo
    {
        get
        {
            AssurePanelInstantiated<FSharePVPWinTwoPanel>(_sharePVPWinTwo);
            return _sharePVPWinTwo;
        }

        set
        {
            _sharePVPWinTwo = value;
        }
    }
    public FSharePVPWinFourPanel sharePVPWinFour
    {
        get
        {
            AssurePanelInstantiated<FSharePVPWinFourPanel>(_sharePVPWinFour);
            return _sharePVPWinFour;
        }

        set
        {
            _sharePVPWinFour = value;
        }
    }
    public FSharePVPWinFivePanel sharePVPWinFive
    {
        get
        {
            AssurePanelInstantiated<FSharePVPWinFivePanel>(_sharePVPWinFive);
            return _sharePVPWinFive;
        }

        set
        {
            _sharePVPWinFive = value;
        }
    }
    public FShareWeekHighScorePanel shareWeekHighScore
    {
        get
        {
            AssurePanelInstantiated<FShareWeekHighScorePanel>(_shareWeekHighScore);
            return _shareWeekHighScore;
        }

        set
        {
            _shareWeekHighScore = value;
        }
    }
    public FShareChlgUpFriendPanel shareChlgUpFriend
    {
        get
        {
            AssurePanelInstantiated<FShareChlgUpFriendPanel>(_shareChlgUpFriend);
            return _shareChlgUpFriend;
        }

        set
        {
            _shareChlgUpFriend = value;
        }
    }
    public FSharePVEUpFriendPanel sharePVEUpFriend
    {
        get
        {
            AssurePanelInstantiated<FSharePVEUpFriendPanel>(_sharePVEUpFriend);
            return _sharePVEUpFriend;
        }

        set
        {
            _sharePVEUpFriend = value;
        }
    }
    public FSharePVEWinPanel sharePVEWin
    {
        get
        {
            AssurePanelInstantiated<FSharePVEWinPanel>(_sharePVEWin);
            return _sharePVEWin;
        }

        set
        {
            _sharePVEWin = value;
        }
    }
    public FShareChlgVSWinPanel shareChlgVSWinPanel
    {
        get
        {
            AssurePanelInstantiated<FShareChlgVSWinPanel>(_shareChlgVSWinPanel);
            return _shareChlgVSWinPanel;
        }

        set
        {
            _shareChlgVSWinPanel = value;
        }
    }
    //挑战模式失败面板
    [HideInInspector]
    public FFightFailChlgDetail _fightFailChlgDetail;
    [HideInInspector]
    public FFightFailChlgRewardItem _fightFailChlgRewardItem;

    public FFightFailChlgDetail fightFailChlgDetail
    {
        get
        {
            AssurePanelInstantiated<FFightFailChlgDetail>(_fightFailChlgDetail);
            return _fightFailChlgDetail;
        }

        set
        {
            _fightFailChlgDetail = value;
        }
    }

    public FFightFailChlgRewardItem fightFailChlgRewardItem
    {
        get
        {
            AssurePanelInstantiated<FFightFailChlgRewardItem>(_fightFailChlgRewardItem);
            return _fightFailChlgRewardItem;
        }

        set
        {
            _fightFailChlgRewardItem = value;
        }
    }


    [HideInInspector]
    public FInGameTeamPVEPanel _inGameTeamPVEPanel;

    /// <summary>
    /// 与创建速度较慢的父级UI分离，以保证进入战场时，友军/中立buff和boss显示的速度
    /// </summary>
    /// <value>The in game team PVE panel.</value>
    public FInGameTeamPVEPanel inGameTeamPVEPanel
    {
        // Outside team PVE mode this returns null without touching the loader, so a caller's null
        // check also works as a mode check. Inside that mode it loads lazily like the other
        // panels.
        get
        {            
            if (!FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                return null;
            }
            AssurePanelInstantiated<FInGameTeamPVEPanel>(_inGameTeamPVEPanel);
            return _inGameTeamPVEPanel;
        }

        set
        {
            _inGameTeamPVEPanel = value;
        }
    }

    [HideInInspector]
    public FFightTeamPVERevive _fightTeamPVERevive;
    [HideInInspector]
    public FFightFestivalRevive _fightFestivalRevive;
    [HideInInspector]
    public FGameUITeamPVEStageResult _teamPVEStageResultPanel;
    [HideInInspector]
    public FGameUITeamPVEResult _teamPVEResultPanel;

    public FFightTeamPVERevive fightTeamPVERevive
    {
        get
        {
            // Returns null outside team PVE mode, so the revive handling in OnFireEvent does
            // nothing in other modes. Inside the mode it loads on demand.
            if (!FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                return null;
            }
            AssurePanelInstantiated<FFightTeamPVERevive>(_fightTeamPVERevive);
            return _fightTeamPVERevive;
        }

        set
        {
            _fightTeamPVERevive = value;
        }
    }

    public FFightFestivalRevive fightFestivalRevive
    {
        get
        {
            // Returns null whenever no festival is running, so no festival revive prefab is
            // requested outside festivals.
            if (!FFestivalManager.IsFestivaling)
            {
                return null;
            }
            AssurePanelInstantiated<FFightFestivalRevive>(_fightFestivalRevive);
            return _fightFestivalRevive;
        }
        set
        {
            _fightFestivalRevive = value;
        }
    }
    public FGameUITeamPVEStageResult teamPVEStageResultPanel
    {
        get
        {
            AssurePanelInstantiated<FGameUITeamPVEStageResult>(_teamPVEStageResultPanel);
            return _teamPVEStageResultPanel;
        }

        set
        {
            _teamPVEStageResultPanel = value;
        }
    }
    public FGameUITeamPVEResult teamPVEResultPanel
    {
        get
        {
            AssurePanelInstantiated<FGameUITeamPVEResult>(_teamPVEResultPanel);
            return _teamPVEResultPanel;
        }

        set
        {
            _teamPVEResultPanel = value;
        }
    }

    [HideInInspector]
    public FUIItemTips _itemTips;
    public FUIItemTips itemTips
    {
        get
        {
            AssurePanelInstantiated<FUIItemTips>(_itemTips);
            return _itemTips;
        }

        set
        {
            _itemTips = value;
        }
    }

    [HideInInspector]
    public FUILevelTipsPanel _levelTipsPanel;
    /// <summary>
    /// Shares _levelTipsPanel with ShowTeamPVEResult, which destroys that panel directly through
    /// the field without calling this getter.
    /// </summary>
    public FUILevelTipsPanel LevelipsPanel
    {
        get
        {
            AssurePanelInstantiated<FUILevelTipsPanel>(_levelTipsPanel);
            return _levelTipsPanel;
        }

        set
        {
            _levelTipsPanel = value;
        }
    }

    [HideInInspector]
    private FPVPUIResault _pvpResultUI;

    /// <summary>
    /// _pvpResultUI is private, so Unity does not serialize it by default, and only this class,
    /// through this property, can assign it.
    /// </summary>
    public FPVPUIResault pvpResultUI
    {
        get
        {
            AssurePanelInstantiated<FPVPUIResault>(_pvpResultUI);
            return _pvpResultUI;
        }

        set
        {
            _pvpResultUI = value;
        }
    }

    public FPVPUIResultNew PVPResuktNewUI
    {
        get
        {
            AssurePanelInstantiated<FPVPUIResultNew>(_pvpResultNewUI);
            return _pvpResultNewUI;
        }

        set
        {
            _pvpResultNewUI = value;
        }
    }
    public FPVPUICompetitionResult PVPLMResuktNewUI
    {
        get
        {
            AssurePanelInstantiated<FPVPUICompetitionResult>(_pvpLMResultNewUI);
            return _pvpLMResultNewUI;
        }

        set
        {
            _pvpLMResultNewUI = value;
        }
    }
    public FPVPUIBountyResult PVPBountyResuktNewUI {
        get
        {
            AssurePanelInstantiated<FPVPUIBountyResult>(_pvpBountyResultNewUI);
            return _pvpBountyResultNewUI;
        }

        set
        {
            _pvpBountyResultNewUI = value;
        }
    }


    [HideInInspector]
    public FPVPUIResultNew _pvpResultNewUI;
    [HideInInspector]
    public FPVPUICompetitionResult _pvpLMResultNewUI;
    [HideInInspector]
    public FPVPUIBountyResult _pvpBountyResultNewUI;

    [HideInInspector]
    public FRankUpMultPVE _rankUpMultUp;
    public FRankUpMultPVE rankUpMultUp
    {
        get
        {
            AssurePanelInstantiated<FRankUpMultPVE>(_rankUpMultUp);
            return _rankUpMultUp;
        }

        set
        {
            _rankUpMultUp = value;
        }
    }

    [HideInInspector]
    public ObleRoFestivalResult _festivalResult;
    public ObleRoFestivalResult festivalResult
    {
        get
        {
            AssurePanelInstantiated<ObleRoFestivalResult>(_festivalResult);
            return _festivalResult;
        }

        set
        {
            _festivalResult = value;
        }
    }

    [HideInInspector]
    public FFightChlgVSResult _chlgVSResult;
    public FFightChlgVSResult chlgVSResult
    {
        get
        {
            AssurePanelInstantiated<FFightChlgVSResult>(_chlgVSResult);
            return _chlgVSResult;
        }

        set
        {
            _chlgVSResult = value;
        }
    }

    [HideInInspector]
    public FLevelProcessTips _levelProcessTips;
    public FLevelProcessTips LevelProcessTips
    {
        get
        {
            AssurePanelInstantiated<FLevelProcessTips>(_levelProcessTips);
            return _levelProcessTips;
        }

        set
        {
            _levelProcessTips = value;
        }
    }

    [HideInInspector]
    public FTaskAwardBox _specialAward;
    public FTaskAwardBox specialAward
    {
        get
        {
            AssurePanelInstantiated<FTaskAwardBox>(_specialAward);
            return _specialAward;
        }

        set
        {
            _specialAward = value;
        }
    }
    [HideInInspector]
    public FBossIntroInfoMenu _bossIntroInfoMenu;
    public FBossIntroInfoMenu bossIntroInfoMenu
    {
        get
        {
            AssurePanelInstantiated(_bossIntroInfoMenu);
            return _bossIntroInfoMenu;
        }
        set
        {
            _bossIntroInfoMenu = value;
        }
    }

    [HideInInspector]
    public FDropBoxEffect _dropBoxEffect;
    public FDropBoxEffect dropBoxEffect
    {
        get
        {
            AssurePanelInstantiated(_dropBoxEffect);
            return _dropBoxEffect;
        }

        set
        {
            _dropBoxEffect = value;
        }
    }
    [HideInInspector]
    public FWinExpedition _winExpedition;
    public FWinExpedition winExpedition
    {
        get
        {
            AssurePanelInstantiated<FWinExpedition>(_winExpedition);
            return _winExpedition;
        }
        set
        {
            _winExpedition = value;
        }
    }

    /// <summary>
    /// Cached scope state that SetSniperScopeVisible compares against. It starts false, so a first
    /// call with false is treated as no change and returns false.
    /// </summary>
    bool bSniperScopeVisible = false;

    protected FPawn ownerPawn;

    /// <summary>
    /// panel is a copy of the field's reference, so this method cannot set the field itself; it
    /// only asks uiLoader for the prefab of T when the reference is null and a loader exists.
    /// Because T is constrained to MonoBehaviour, == resolves to Unity's overload, so a destroyed
    /// panel also counts as null and triggers another request. Each getter read while the field is
    /// still null repeats the request.
    /// </summary>
    void AssurePanelInstantiated<T>(T panel) where T : UnityEngine.MonoBehaviour
    {
        if (null == panel && uiLoader != null)
        {
            uiLoader.LoadUIPrefab<T>();
        }
    }

    /// <summary>
    /// AttachEvent and DetachEvent both use this one list, so a key added here is subscribed in
    /// Awake and unsubscribed in OnDestroy. A key with no matching case in OnFireEvent is received
    /// and ignored.
    /// </summary>
    uint[] eventKeyArray = {
        FEventDefine.EVENT_ENTER_NEW_LEVEL,
        FEventDefine.EVENT_LANSQUENET_STATE_CHANGE,
        FEventDefine.EVENT_MULTI_PVE_CUT_SCENE_END,
        FEventDefine.EVENT_MULTI_PVE_ALL_LOGIN_SUCCED,
        FEventDefine.EVENT_MULTI_PVE_SELF_REBORN_NTF,
        FEventDefine.EVENT_MULTI_PVE_BOSS_APEAR,
        FEventDefine.EVENT_MULTI_PVE_BOSS_DIE,
        FEventDefine.EVENT_MULTI_PVE_PLAYER_DIED,
        FEventDefine.EVENT_MULTI_PVE_TEAMMATE_REBORN,
        FEventDefine.EVENT_MULTI_PVE_CUT_SCENE_START,
        FEventDefine.EVENT_ENABLEPLAYER_SHOW_UI,
        FEventDefine.EVENT_SHOW_MUTI_KILL,
        FEventDefine.EVENT_MULTI_PVE_KILL_SCORE,
        FEventDefine.EVENT_MULTI_PVE_REFRESH_TEAMMATE_INFO,
        FEventDefine.EVENT_MULTI_PVE_REFRESH_REVIVE_COIN,
        FEventDefine.EVENT_TEAM_PVE_FINISH
    };

    /// <summary>
    /// Registers this HUD once per key on the root dispatcher. Awake calls it, so the HUD listens
    /// from the moment the component wakes.
    /// </summary>
    public void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    /// <summary>
    /// Mirrors AttachEvent over the same keys, so every subscription made in Awake is removed when
    /// OnDestroy calls this.
    /// </summary>
    public void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    /// <summary>
    /// Every key gets the same priority, 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Sends each event to the matching panel. param1 and param2 are unboxed with direct casts such
    /// as (UInt16), (float), (bool), (int) and (Vector3), so the sender must box exactly those
    /// types or the cast throws InvalidCastException. Every path, including unknown keys, returns
    /// true.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.EVENT_ENTER_NEW_LEVEL:                
                // 进入新关卡
                FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
                // When the sublevel lookup fails the event only logs. Coins are shown only when
                // the level type is Award and the game is in standalone PVE mode.
                if (subLevel != null)
                {
                    ELevelType levelType = subLevel.levelType;
                    if (FGlobalMiscData.Instance.IsStandalonePVEMode() && levelType == ELevelType.Award)
                    {
                        //玩家和世界金币的界面排布和当Boss进入战胜结算画面时的情况一样
                        ShowCoins();
                    }
                }
                else
                {
                    FDebug.LogForDebug("subLevel is null, FGlobalMiscData.ProgressInfo.CurLevelID=" + FGlobalMiscData.ProgressInfo.CurLevelID);
                }                

                break;

            case FEventDefine.EVENT_LANSQUENET_STATE_CHANGE:
                FLansquenetPawn lansquenetPawn = param1 as FLansquenetPawn;
                // The as cast turns a null or non-lansquenet param1 into null, which
                // NotifyParalleAttrStateChange ignores.
                NotifyParalleAttrStateChange(lansquenetPawn);
                break;

            // The revive getter returns null outside team PVE mode. The implicit Unity bool test
            // below also treats a destroyed revive panel as absent.
            case FEventDefine.EVENT_MULTI_PVE_SELF_REBORN_NTF:
                // 玩家自己才显示，其它人不显示
                if(fightTeamPVERevive)
                {                    
                    fightTeamPVERevive.Hide();
                }
                break;

            case FEventDefine.EVENT_MULTI_PVE_ALL_LOGIN_SUCCED:
                // 多人PVE允许显示UI
                if(FGlobalMiscData.Instance.IsTeamPVEMode())
                {
                    // The share info reset is skipped when CheckIsAppleReviewOrGuest reports true,
                    // and when no share manager exists.
                    if (FShareManager.Instance != null && !FShareManager.Instance.CheckIsAppleReviewOrGuest())
                    {
                        FShareManager.Instance.ResetMultPVEInfo();
                    }
                    // Reading inGameTeamPVEPanel here can issue the panel's prefab load request,
                    // so teammate info is filled in as soon as a panel is present.
                    if (inGameTeamPVEPanel != null)
                    {
                        inGameTeamPVEPanel.InitTeammateInfo();
                    }
                }                
                else if(FGlobalMiscData.Instance.IsPVPMode() && null != FGameManager.Instance && FGameManager.Instance.PvpFestivalMgr.IsFestivalMode())
                {
                    // In PVP festival mode the team PVE branch is skipped and the current festival
                    // mode starts its own UI load instead.
                    FGameManager.Instance.PvpFestivalMgr.curFestivalMode.StartGameLoadUI();
                }
                break;

            case FEventDefine.EVENT_MULTI_PVE_BOSS_APEAR:
                if (inGameTeamPVEPanel != null)
                {
                    // param1 must be a boxed UInt16 and param2 a boxed float, or the unboxing
                    // throws before the panel is reached.
                    inGameTeamPVEPanel.ShowBossInfo((UInt16)param1, (float)param2);
                }                
                break;

            case FEventDefine.EVENT_MULTI_PVE_BOSS_DIE:
                if (inGameTeamPVEPanel != null)
                {
                    inGameTeamPVEPanel.HideBossInfo((UInt16)param1);
                }
                break;

            case FEventDefine.EVENT_MULTI_PVE_PLAYER_DIED:
                if (inGameTeamPVEPanel != null)
                {
                    inGameTeamPVEPanel.AddTeammateDiedTips((UInt16)param1);
                }
                break;

            case FEventDefine.EVENT_MULTI_PVE_TEAMMATE_REBORN:
                if (inGameTeamPVEPanel != null)
                {
                    // param2 is the UInt16 whose died tip is removed, then both UInt16 params go
                    // to ShowTeammateReborn. Removing the tip first clears it before the reborn
                    // display appears.
                    inGameTeamPVEPanel.RemoveTeammateDiedTips((UInt16)param2);
                    inGameTeamPVEPanel.ShowTeammateReborn((UInt16)param1, (UInt16)param2);
                }
                break;

            case FEventDefine.EVENT_MULTI_PVE_CUT_SCENE_START:
                // The revive panel is shown with the bool from param1. Then the current level's
                // self-dead sound is played through the team panel, and BytesToString converts the
                // table's byte field into the sound name.
                if (fightTeamPVERevive != null)
                {
                    fightTeamPVERevive.Show((bool)param1);
                }
                if (inGameTeamPVEPanel != null && null != FGameManager.Instance.TeamPVEBotMgr)
                {
                    tdrStruct.ResMultiPVELevelList item = FGameManager.Instance.TeamPVEBotMgr.GetCurMultiPVELevelTable();
                    if (null != item)
                    {
                        inGameTeamPVEPanel.PlaySound(FTableMgr.BytesToString(ref item.szSelfDeadSound), false);
                    }
                }

                break;

            case FEventDefine.EVENT_ENABLEPLAYER_SHOW_UI:
                {
                    PlayerShowUIEvent showUIEvent = param1 as PlayerShowUIEvent;
                    // A null or non-PlayerShowUIEvent param falls through to the show branch. Only
                    // an explicit showUI of false deactivates the panel's GameObject, while
                    // showing goes through Show(true).
                    if (null != showUIEvent && !(showUIEvent.showUI))
                    {
                        if (inGameTeamPVEPanel != null)
                        {
                            inGameTeamPVEPanel.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (inGameTeamPVEPanel != null)
                        {
                            inGameTeamPVEPanel.Show(true);
                        }
                    }
                }
                break;


            case FEventDefine.EVENT_SHOW_MUTI_KILL:
                if (mutiKillMenu != null)
                {
                    // This event and EVENT_MULTI_PVE_KILL_SCORE make the same menu call and differ
                    // only in the pop-message string. param1 must be a boxed int and param2 a
                    // boxed Vector3.
                    mutiKillMenu.CreateOneKillNumberObj(FTableMgr.Instance.GetPopMsgStr(341), (Vector3)param2, (int)param1);
                }

                break;
            case FEventDefine.EVENT_MULTI_PVE_KILL_SCORE:
                if (mutiKillMenu != null)
                {
                    mutiKillMenu.CreateOneKillNumberObj(FTableMgr.Instance.GetPopMsgStr(342), (Vector3)param2, (int)param1);
                }
                break;

            case FEventDefine.EVENT_MULTI_PVE_REFRESH_TEAMMATE_INFO:
                if (inGameTeamPVEPanel != null)
                {
                    inGameTeamPVEPanel.InitTeammateInfo();
                }
                break;

            case FEventDefine.EVENT_MULTI_PVE_REFRESH_REVIVE_COIN:
                                
                if (inGameTeamPVEPanel != null)
                {
                    inGameTeamPVEPanel.RefreshReviveCoin();
                }
                // Uses the backing field rather than the getter, so no load is requested; the
                // revive panel refreshes its coins only if it already exists.
                if(_fightTeamPVERevive != null)
                {
                    _fightTeamPVERevive.RefreshReviveCoin();
                }
                break;
            case FEventDefine.EVENT_MULTI_PVE_CUT_SCENE_END:

                // 创建总结算面板为了避免该结算面板先于其他面板关闭，所以先隐藏其他面板
                if (inGameTeamPVEPanel != null)
                {
                    // Show(false) keeps the panel object alive, unlike ShowTeamPVEResult, which
                    // destroys it.
                    inGameTeamPVEPanel.Show(false);
                }
                break;

            // 宠物PVE结束，分享到微信
            case FEventDefine.EVENT_TEAM_PVE_FINISH:
                // The rankUpMultUp getter is read last in this condition, so its prefab is
                // requested only after the share checks pass. The team result panel is hidden
                // before the rank-up panel is shown.
                if (FShareManager.Instance != null && FShareManager.Instance.CheckIsUpFriendForMultPVE() && !FShareManager.Instance.CheckIsAppleReviewOrGuest()
                    && rankUpMultUp != null)
                {
                    HideTeamPVEResult();
                    bool result = rankUpMultUp.Show((bool)param1);
                    if (!result)
                    {
                        // 如果分享界面没弹出，说明条件不对，直接退出游戏
                        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
                    }
                }
                break;
        }
        return true;
    }

    void Awake()
    {
        // Subscribing in Awake means events fired before Start already reach this HUD.
        AttachEvent();
    }

    // Use this for initialization
    void Start()
    {
        FGameRoot.GC();
    }

    void OnDestroy()
    {
        // Panel references are dropped first and the dispatcher subscriptions are removed last,
        // using the same key list as Awake.
        crosshairMgr = null;
        weaponIcon = null;
        ammoDisplay = null;

        sniperAimButton = null;

        prevBunkerButton = null;
        nextBunkerButton = null;
        mutiKillMenu = null;
        lockWarningMenu = null;
        damageDirection = null;
        debugDisplayer = null;
        gameTimeMenu = null;
        scoreMenu = null;
        lowHealthMenu = null;
        gameEndMenu = null;
        reloadIndicator = null;
        teamateMenu = null;
        levelWinMenu = null;
        levelFailMenu = null;
        beyondFriend = null;
        pickBuffTips = null;
        ownerPawn = null;
        fmScoreBox = null;
        resurrectionTips = null;
        operateSeletor = null;
        _gameHitScreenDynamic = null;
        _fightWin = null;
        _fightFail = null;
        _shootAward = null;
        _sniperScope = null;
        _gamePause = null;
        _fkVehicleLevelUI = null;
        _fkWinDetail = null;
        _winDetailChlg = null;
        _fkWinParade = null;
        _pvpMainPanel = null;
        _rankUpChlg = null;
        _countDown = null;
        _fightChlgRevive = null;
        _fightWinChlg = null;
        _fightFailChlg = null;
        _stageResult = null;
        _showCoin = null;
        _recharge = null;
        _awardTime = null;

        _shareInterface = null;
        _sharePVPWinOne = null;
        _sharePVPBounty = null;
        _shareCPTPVPWinOne = null;
        _sharePVPWinTwo = null;
        _sharePVPWinFour = null;
        _sharePVPWinFive = null;
        _shareWeekHighScore = null;
        _shareChlgUpFriend = null;
        _sharePVEUpFriend = null;
        _sharePVEWin = null;
        _shareChlgVSWinPanel = null;

        _fightFailChlgDetail = null;
        _fightFailChlgRewardItem = null;
        _inGameTeamPVEPanel = null;
        _fightTeamPVERevive = null;
        _teamPVEStageResultPanel = null;
        _teamPVEResultPanel = null;
        _itemTips = null;
        _festivalResult = null;

        _newChlgLevelResult = null;
        _bossIntroInfoMenu = null;
        _winExpedition = null;
        _winDetailChlg = null;
        _dropBoxEffect = null;
        DetachEvent();
    }

    // 开枪时准星会动
    public void OnFireAmmo(int curAmmoInCharge, int ammoPerCharge)
    {
        // The crosshair reacts to every shot, and the ammo counter shows the remaining count of
        // the current charge.
        if (crosshairMgr != null)
        {
            crosshairMgr.OnFireAmmo();
        }

        if (ammoDisplay != null)
        {
            ammoDisplay.SetAmmo(curAmmoInCharge, ammoPerCharge);
        }

        // The vehicle check comes first, so the fkVehicleLevelUI getter, which may request a
        // prefab load, is read only in vehicle levels.
        if (FSectionMgr.Instance.IsInVehicleLevel() && fkVehicleLevelUI != null)
        {
            fkVehicleLevelUI.SetAmmo(curAmmoInCharge, ammoPerCharge, true);
        }
    }

    public void OnRocketLancherAmmoChange(int curAmmoInCharge, int ammoPerCharge)
    {
        // There is no null check, so fkVehicleLevelUI must resolve to a panel or this throws
        // NullReferenceException. The third argument here is false, while the other ammo paths
        // pass true.
        fkVehicleLevelUI.SetAmmo(curAmmoInCharge, ammoPerCharge, false);
    }

    // 对其他角色造成伤害。限制时间频度的事情由调用的对象自行保证
    public void OnHitTarget(FPawn OwnerPawn, DamageType damageType, bool isHeadShoot)
    {
        if (crosshairMgr != null)
        {
            crosshairMgr.OnHitTarget(OwnerPawn, damageType, isHeadShoot);
        }
    }

    // 开始换子弹
    public void OnReloadWeaponStart(float ReloadTime)
    {
    }

    // 换子弹完成
    public void OnReloadWeaponEnd(int curAmmoInCharge, int ammoPerCharge)
    {
        // Both the regular counter and, in vehicle levels, the vehicle panel get the refilled
        // counts.
        if (ammoDisplay != null)
        {
            ammoDisplay.SetAmmo(curAmmoInCharge, ammoPerCharge);
        }
        if(FSectionMgr.Instance.IsInVehicleLevel() && fkVehicleLevelUI != null)
        {
            fkVehicleLevelUI.SetAmmo(curAmmoInCharge, ammoPerCharge,true);
        }
    }

    // bMain=True表示换枪
    // bSniper=True表示狙击枪
    public bool OnEquipWeapon(int weaponResID, int weaponAvatarResID, int curAmmoInCharge, int ammoPerCharge, bool bSniper, bool bMain)
    {
        // The flag starts true and either failing branch clears it. For example, a call with bMain
        // false returns false even though the icon loaded, while a missing texture only logs and
        // leaves the flag true.
        bSetWeaponIconSuccess = true;
        if (weaponIcon != null)
        {
            // 新界面： 武器栏的图片用皮肤图片
            string path = FWeaponUtil.Instance.GetWeapon2DIconPath2(weaponResID, weaponAvatarResID);

            Texture2D tex = FResourceMgr.Instance.LoadTexture(path) as Texture2D;
            if (tex != null)
            {
                weaponIcon.ImageLoad(tex, bMain);
            }
            else
            {
                FDebug.Log("failed to Load tex=" + path);
            }
        }
        else
        {
            // PVP萝卜蹲游戏场景切换时会调用这里
            bSetWeaponIconSuccess = false;
        }

        // Ammo is updated only for main equips. A call with bMain false changes the icon but
        // leaves the counters as they were.
        if (ammoDisplay != null && bMain)
        {
            ammoDisplay.SetAmmo(curAmmoInCharge, ammoPerCharge);
            if (FSectionMgr.Instance.IsInVehicleLevel() && fkVehicleLevelUI != null)
            {
                fkVehicleLevelUI.SetAmmo(curAmmoInCharge, ammoPerCharge, true);
            }
        }
        else
        {
            // PVP萝卜蹲游戏场景切换时会调用这里
            bSetWeaponIconSuccess = false;
        }

        return bSetWeaponIconSuccess;
    }

    // 自己造成伤害的信息。调用频度自己限制
    public void OnHitOther(int damage, FPawn other, Vector3 hitPostion)
    {
    }

    public void OnPlayerHit()
    {
    }

    void SetSniperButtonVisible(bool bShow)
    {
        // The sniper aim button follows the scope state through SetSniperScopeVisible below.
        if (sniperAimButton != null)
        {
            sniperAimButton.ShowSniperButton(bShow);
        }
    }

    public void SetFire2BtnVisible(bool bShow)
    {
        if (sniperAimButton != null)
        {
            sniperAimButton.SetFire2BtnVisible(bShow);
        }
    }

    public bool SetSniperScopeVisible(bool bShow)
    {
        // An unchanged request does nothing and returns false. For example, after
        // SetSniperScopeVisible(true), a second identical call returns false.
        if (bSniperScopeVisible == bShow)
        {
            return false;
        }

        // The flag is updated before the scope check, so without a scope the state still flips,
        // the button still follows and true is returned.
        bSniperScopeVisible = bShow;
        if (sniperScope != null)
        {
            sniperScope.SetScopeVisible(bShow);
        }
        else
        {
            FDebug.Log("sniperScope is null!");
        }

        SetSniperButtonVisible(bShow);

        return true;
    }


    // 玩家杀怪的multkill效果
    public void ShowMutiKill(int mutiKillLevel, bool bHeadShot, int mutiHeadShotLevel, DamageType damageType, bool bShowKillUI, bool bPlayKillSound)
    {
        // Because of this early return, bShowKillUI is true whenever it is passed on to the menu
        // below.
        if (!bShowKillUI)
        {
            // 多人PVE不显示杀人combo计数
            return;
        }

        if (mutiKillMenu != null)
        {
            // Impact damage is shown as bullet damage. The remap happens only when the menu
            // exists, and multiKillInfo receives no damage type.
            if (damageType == DamageType.DAMAGETYPE_IMPACT)
            {
                damageType = DamageType.DAMAGETYPE_BULLET;
            }

            if (!FGlobalMiscData.Instance.IsAwardLevel()) 
            {
                // 挑战模式战斗过程不显示Combo
                mutiKillMenu.ShowMutiKill(mutiKillLevel, bHeadShot, mutiHeadShotLevel, damageType, bShowKillUI, bPlayKillSound);
            }
        }

        if (multiKillInfo != null)
        {
            // The level is shifted by one, so a mutiKillLevel of 0 shows as 1. This runs in award
            // levels too, because it sits outside the award check.
            multiKillInfo.SetMultiKill(mutiKillLevel + 1);
        }
    }

    // 杀怪更多信息，比如提醒玩家去杀了别的怪物,触发玩家特效和字幕
    // killer和victim也有可能是世界Boss或队友
    public void ShowExtraKillInfo(FPawn killer, FPawn victim, DamageType damageType)
    {
        if (killInfoMgr != null)
        {
            killInfoMgr.SetKillInfo(killer, victim, damageType);
        }

        // 显示连续杀怪kill视觉效果
        if(mutiKillMenu!=null && FGlobalMiscData.Instance.IsPVPMode())
        {
            mutiKillMenu.ShowPVPKillInfo(killer, victim);
        }

        // The lansquenet HP bar changes only in standalone PVE. A killing lansquenet records the
        // kill and a killed one is marked dead, and both can apply to the same kill.
        if (killer is FLansquenetPawn && FGlobalMiscData.Instance.IsStandalonePVEMode() && lansquenethp != null)
        {
            FLansquenetPawn lansquenetPawn = killer as FLansquenetPawn;
            lansquenethp.SetKillinfo(lansquenetPawn, victim, damageType);
        }

        if (victim is FLansquenetPawn && FGlobalMiscData.Instance.IsStandalonePVEMode() && lansquenethp != null)
        {
            FLansquenetPawn lansquenetPawn = victim as FLansquenetPawn;
            lansquenethp.DeathLans(lansquenetPawn.lansquenetGID);
        }
    }

    // 玩家会超越好友的提示
    public void ShowWillBeyondFriend(FriendNewBaseInfo frdInfo)
    {
        if (beyondFriend != null)
        {
            beyondFriend.AppendWillBeyondFriendList(frdInfo);
        }
    }

    //是否显示金币框
    public void ShowCoins()
    {
        // Reading showCoin can request the coin panel's prefab on first use.
        if (showCoin != null)
        {
            showCoin.Show();       
        }        
    }

    // 调试用
    public void ShowDebugInfo(string msg)
    {
        if (debugDisplayer != null)
        {
            debugDisplayer.ShowDebugInfo(msg);
        }
    }

    public bool IsHudVisible()
    {
        return bHudVisible;
    }

    /// <summary>
    /// Flips the current flag, so two calls in a row restore the original visibility.
    /// </summary>
    public void ToggleHudVisbile()
    {
        // gui
        SetHUDVisible(!bHudVisible);
    }

    public void SetHUDVisible(bool bVisible)
    {
        bHudVisible = bVisible;

        // The camera on obleRoUIRoot is switched only when this HUD has a parent transform and the
        // root and its Camera exist. Otherwise only the flag changes.
        if(transform.parent != null && obleRoUIRoot != null )
        {
            Camera cameraUI = obleRoUIRoot.GetComponent<Camera>();
            if(cameraUI != null)
            {
                cameraUI.enabled = bVisible;
            }
        }
    }

    public void SwitchLevelUI()
    {
        bool bIsInVehicleLevel = FSectionMgr.Instance.IsInVehicleLevel();
        bool bIsInLand = (!bIsInVehicleLevel);
        // fkVehicleLevelUI and obleRoUIRoot are used without null checks, so this requires both to
        // be present.
        fkVehicleLevelUI.gameObject.SetActive(bIsInVehicleLevel);

        // The fire, crouch and weapon-info controls are active exactly when the level is not a
        // vehicle level.
        obleRoUIRoot.ButtonFire.gameObject.SetActive(bIsInLand);
        obleRoUIRoot.ButtonCrouchDown.gameObject.SetActive(bIsInLand);
        obleRoUIRoot.PanelWeaponInfo.SetActive(bIsInLand);
        // The bunker buttons are only ever hidden here. On a land level they keep whatever state
        // they already had.
        if (bIsInVehicleLevel)
        {
            obleRoUIRoot.ButtonPrevBunker.gameObject.SetActive(bIsInLand);
            obleRoUIRoot.ButtonNextBunker.gameObject.SetActive(bIsInLand);
        }
    }

    public static bool IsLocalPlayerFriend(int teamNum)
    {
        FPlayerController fpc = FPlayerController.Instance;
        // A controller teamNum of 255 never matches. For example, controller team 2 with teamNum 2
        // gives true, while controller 255 with teamNum 255 gives false.
        if (fpc != null && fpc.teamNum != 255 && fpc.teamNum == teamNum)
        {
            return true;
        }
        return false;
    }

    public void SetVehicleWeaponCDTime(float cdTime, bool mainWeapon)
    {
        // The main weapon's cooldown goes to reloadIndicator1 and the other weapon's to
        // reloadIndicator2. fkVehicleLevelUI is not null-checked here.
        if (mainWeapon)
        {
            fkVehicleLevelUI.reloadIndicator1.SetReloadDuration(cdTime);
        }
        else
        {
            fkVehicleLevelUI.reloadIndicator2.SetReloadDuration(cdTime);
        }
    }

    /// <summary>
    /// Hides every crosshair, while EndBlind restores only the default crosshair, so any other
    /// crosshair stays hidden after the blind ends.
    /// </summary>
    public void StartBlind()
    {
        if(null != crosshairMgr)
        {
            crosshairMgr.HideAllCrosshairs();
        }
        if(null != blindEffect)
        {
            blindEffect.ShowEffect();
        }
    }

    /// <summary>
    /// fadeOut is passed to the blind effect unchanged.
    /// </summary>
    public void EndBlind(float fadeOut)
    {
        if(null != crosshairMgr)
        {
            crosshairMgr.SetDefaultCrosshairVisible(true);
        }
        if (null != blindEffect)
        {
            blindEffect.EndEffect(fadeOut);
        }
    }
    
    /// <summary>
    /// 攻击提示效果
    /// </summary>
    /// <param name="pos">中毒前，后，上，下</param>
    /// <param name="hitType">攻击类型目前只用于区分中毒是烧伤还是普通伤害</param>
    /// <param name="duringTime">提示时间</param>
    public void ShowHitScreen(FUIHitScreen.HitScreenPosition pos, FUIHitScreen.HitType hitType, float duringTime)
    {
        // The hit screen is optional: with no gameHitScreen the call does nothing.
        if (gameHitScreen != null)
        {
            gameHitScreen.Show(pos,hitType,duringTime);
        }
    }

    public void HideDamageLayer()
    {
    }

    public void ShowRechargePanel(OnRecahrgeCallBack callBack = null)
    {
        // When payment is disabled, a tip is shown and the callback runs at once, so the caller's
        // flow continues without opening the panel.
        if (!GMSDK.Instance.cdnConfig.allowAndroidPayment)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, GMSDKLocalization.MSG_ANDROID_PAYMENT_CLOSED, 2.0f, 0.0f, 0.0f);
            if (null != callBack)
            {
                callBack();
            }
            return;
        }
        // If no recharge panel is available, the callback is never invoked and nothing is shown.
        if (recharge != null)
        {
            recharge.SetBtnOKCallBack(callBack);
            FGlobalMiscData.Instance.BeaconUploadOpenGemPanel();
            recharge.Show();
        }
    }

    public void LansquenetHpCHange(FLansquenetPawn pawn)
    {
        // Zero or negative health marks the lansquenet dead and skips the ratio.
        if (pawn.Health <= 0)
        {
            if (lansquenethp != null)
            {
                lansquenethp.DeathLans(pawn.lansquenetGID);
            }
            return;
        }
        // The ratio is computed in float, for example 30 of 120 gives 0.25. A maxHealth of 0 gives
        // infinity here instead of an exception, because health is positive at this point.
        float p = pawn.Health / (float)pawn.maxHealth;
        if (lansquenethp != null)
        {
            lansquenethp.SetHp(pawn.lansquenetGID, p);
        }
    }

	protected void NotifyParalleAttrStateChange(FLansquenetPawn pawn)
    {
        // Null pawns, dead pawns and a missing HP widget all end the call silently, so only live
        // lansquenets reach the widget.
        if (pawn == null)
        {  
            return;
        }

        if (pawn.Health <= 0)
        {
            return;
        }

        if (lansquenethp == null)
        {
            return;
        }

        lansquenethp.OnParallelAttrStateChange(pawn);
	}


    public void ShowTeamPVEStageResult(ref CSMultiPveSubLevelSettleNotify msg)
    {
        // The getter may request the stage result prefab first, and an error is logged if the
        // panel is still null.
        if (teamPVEStageResultPanel != null)
        {
            teamPVEStageResultPanel.Show(ref msg);
        }
        else
        {
            FDebug.LogError("ShowTeamPVEStageResult failed, gameobject is null!");
        }
    }

    public void HideTeamPVEStageResult()
    {
        if (teamPVEStageResultPanel != null)
        {
            teamPVEStageResultPanel.Hide();
        }
        else
        {
            FDebug.LogError("HideTeamPVEStageResult failed, gameobject is null!");
        }
    }

    public void ShowTeamPVEResult(ref CSMultiPveEndSettleNotify msg)
    {
        // msg is compared with null, so it is a reference. The comparison is logged before any
        // member is read.
        FFileLogger.Log("ShowTeamPVEResult: msg == null?" + (msg == null));
        // The teardown runs inside try, so any exception is logged and the pause and result panel
        // below still happen.
        try
        {
            if (lowHealthMenu != null)
            {
                // A chEndStatus of 0 counts as the win case here and in the music choice below.
                lowHealthMenu.OnGameEnd(msg.chEndStatus == 0);
            }

            // The player is put into cutscene state, the scope is closed through the controller's
            // HUD and LockCamera is called with false. Then the show-UI event with false is fired,
            // which OnFireEvent handles by deactivating the team PVE panel.
            FPlayerController.Instance.IsInCutscene = true;
            FPlayerController.Instance.MyHUD.SetSniperScopeVisible(false);
            FPlayerController.Instance.CameraController.LockCamera(false);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_ENABLEPLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
            FSenceMusicManager sceneMusicManager = Camera.main.GetComponent<FSenceMusicManager>();
            if (sceneMusicManager != null)
            {
                if (msg.chEndStatus == 0)
                {
                    sceneMusicManager.OnTeamPveVectory();
                }
                else
                {
                    sceneMusicManager.OnPlayerFail();
                }
            }
            // Inactive pooled objects are released before the panels are destroyed and before
            // UnloadUnusedAssets runs, so their assets can be freed in the same pass.
            FPoolUtils.ReleaseInactive();
            // The panels are destroyed through their backing fields, so no getter requests a load.
            // The fields still reference destroyed objects, which Unity equality treats as null,
            // so a later getter read would request a new load.
            if (_inGameTeamPVEPanel != null)
            {
                GameObject.DestroyImmediate(_inGameTeamPVEPanel.gameObject);
            }
            if (_teamPVEStageResultPanel != null)
            {
                GameObject.DestroyImmediate(_teamPVEStageResultPanel.gameObject);
            }
            if (_fightTeamPVERevive != null)
            {
                GameObject.DestroyImmediate(_fightTeamPVERevive.gameObject);
            }
            if (_levelTipsPanel != null)
            {
                GameObject.DestroyImmediate(_levelTipsPanel.gameObject);
            }
            Resources.UnloadUnusedAssets();
        }
        catch (Exception exception)
        {
            FFileLogger.Log("ShowTeamPVEResult exception:" + exception.Message);
        }
        // The game is paused with the team PVE over type before the result panel is shown, whether
        // or not the teardown above threw.
        FGameRoot.PauseGame(FPauseType.TEAMPVEOVER);
        if (teamPVEResultPanel != null)
        {
            teamPVEResultPanel.Show(ref msg);
        }
        else
        {
            FDebug.LogError("ShowTeamPVEResult failed, gameobject is null!");
        }
    }

    public void HideTeamPVEResult()
    {
        // Like the stage result version, this goes through the getter, which can request the
        // prefab, and it logs an error when the panel is still null.
        if (teamPVEResultPanel != null)
        {
            teamPVEResultPanel.Hide();
        }
        else
        {
            FDebug.LogError("HideTeamPVEResult failed, gameobject is null!");
        }
    }
}

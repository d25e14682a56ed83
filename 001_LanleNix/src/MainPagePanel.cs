using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;
using System.Text;

/// <summary>
/// Also an IEventListener, so the root dispatcher can call OnFireEvent and GetListenerPriority on
/// it. Awake stores the instance in FFrontEndHUD.mainPagePanel and OnDestroy clears it, so other
/// panels reach this page through the HUD.
/// </summary>
public class MainPagePanel : MonoBehaviour, IEventListener
{
    #region 引用对象
    [Tooltip("PK模式按钮")]
    public GameObject ButtonPK;

    /// <summary>
    /// The press effects of the four mode buttons follow one cycle. HideButtonEffect hides them,
    /// the matching On...Press handler restarts them, and the delayed click handler hides them
    /// again once it has run its checks.
    /// </summary>
    public GameObject ButtonPKEffect;
    [Tooltip("闯关模式")]
    public GameObject ButtonLevel;

    public GameObject ButtonLevelEffect;
    [Tooltip("挑战模式")]
    public GameObject ButtonChlg;

    public GameObject ButtonChlgEffect;
    [Tooltip("多人挑战模式")]
    public GameObject ButtonTeamChlg;

    public GameObject ButtonTeamChlgEffect;
    [Tooltip("PK模式按钮禁用")]
    public UISprite SpriteLockPK;
    [Tooltip("挑战模式禁用")]
    public UISprite SpriteLockChlg;
    [Tooltip("多人挑战模式禁用")]
    public UISprite SpriteLockTeamChlg;

    [Tooltip("PK模式按钮特效")]
    public GameObject EffectPK;
    [Tooltip("挑战模式特效")]
    public GameObject EffectChlg;
    [Tooltip("多人挑战模式特效")]
    public GameObject EffectTeamChlg;

    [Tooltip("主页按钮面板")]
    public UIWidget ToolPanel;

    /// <summary>
    /// Delay in seconds passed to every Invoke in this class, so a click only acts 0.1 seconds
    /// after the press effect restarts. ShowRoleInfoPanel also uses this value as the threshold
    /// below which the experience needed to level up counts as none.
    /// </summary>
    public const float UI_Trans_Delay_Time = 0.1f;
    #endregion


    #region 挑战闯关对象
    [Tooltip("挑战的IDIP活动积分加成")]
    public UILabel chlgIDIP;
    [Tooltip("挑战的IDIP活动金币加成")]
    public UILabel chlgAddGold;
    [Tooltip("闯关的IDIP活动金币加成")]
    public UILabel levelIDIP;
    [Tooltip("PVP的IDIP活动功勋点加成")]
    public UILabel pvpIDIP;
    [Tooltip("PVP的自由移动限时开启")]
    public GameObject pvpFreeMove;
    [Tooltip("PVP的IDIP活动参与有奖")]
    public GameObject pvpIDIPJoin;
    [Tooltip("闯关双倍经验")]
    public GameObject levelDoubleExp;
    [Tooltip("参与合作模式得奖励活动")]
    public GameObject multiPVEReward;
    /// <summary>
    /// _mTutorialHelp and _mTutorialNewHelp are instances created as children of ButtonLevel.
    /// ShowTutorialTips reactivates them while _mTutorialHelp is set, and DestroyTutorialTips
    /// destroys both and clears the fields.
    /// </summary>
    GameObject _mTutorialHelp = null;
    GameObject _mTutorialNewHelp = null;
    [Tooltip("参与赏金模式得奖励")]
    public GameObject chlgVSIDIP;
    [Tooltip("挑战特殊掉落")]
    public GameObject chlgSpecialDrop;
    [Tooltip("合作特殊掉落")]
    public GameObject multiPVESpecialDrop;
    [Tooltip("挑战的飞行宝箱活动")]
    public GameObject chlgDropBox;
    /// <summary>
    /// Instance created as a child of ButtonPK by CreateTutorialFreeMoveNewTips. The Show, Hide and
    /// Destroy methods for the free-move tip only act on this field.
    /// </summary>
    GameObject _mTutorialFreeMoveNewHelp = null;
    [Tooltip("挑战首战加成")]
    public GameObject chlgFirstAdd;
    /// <summary>
    /// Finger tip created as a child of ButtonTeamChlg. Its GameObject is destroyed 5 seconds after
    /// creation, after which the field compares equal to null under Unity's overloaded == and a new
    /// one is built on the next show.
    /// </summary>
    GameObject _mTutorialPVEHelp = null;
    [Tooltip("挑战的飞行宝箱活动描述")]
    public UILabel chlgDropBoxLabel;
    #endregion

    #region 角色信息对象
    [Tooltip("角色信息面板")]
    public GameObject ObjectRoleInfoPanel;
    [Tooltip("聊天主页框")]
    public GameObject ObjectChatFrame;

    [Tooltip("挑战模式按钮动画")]
    public TweenPosition ChlgTween;
    [Tooltip("多人挑战模式按钮动画")]
    public TweenPosition TeamChlgTween;
    [Tooltip("闯关模式按钮动画")]
    public TweenPosition LevelTween;
    [Tooltip("竞技模式按钮动画")]
    public TweenPosition PKTween;
    [Tooltip("角色信息框动画")]
    public TweenPosition RoleInfoTween;
    [Tooltip("聊天框动画")]
    public TweenPosition ChatFrameTween;
    [Tooltip("新兵特训动画")]
    public TweenPosition NewerTaskTween;
    [Tooltip("警报动画")]
    public TweenPosition AlarmTween;
    [Tooltip("突击特训动画")]
    public TweenPosition OlderTaskTween;
    [Tooltip("狂欢按钮动画")]
    public TweenPosition FestivalTweenPos;
    [Tooltip("联赛按钮动画")]
    public TweenPosition CompetitionTweenPos;
    [Tooltip("联赛按钮动画")]
    public TweenPosition OpenVipTweenPos;
    [Tooltip("周年庆动画")]
    public TweenPosition YearFestivalTween;
    [Tooltip("经验加成按钮动画")]
    public TweenPosition ExpAddBuffTween;
    [Tooltip("春节红包按钮动画")]
    public TweenPosition SpringFestivalTween;

    /// <summary>
    /// Delays and durations are read from each TweenPosition on the first ActionFadeIn. They are
    /// written back on every fade-in because ActionFadeOut replaces them with a delay of 0 and a
    /// duration of 0.3 seconds.
    /// </summary>
    float mChlgDelay, mChlgDuration;
    float mTeamChlgDelay, mTeamChlgDuration;
    float mLevelDelay, mLevelDuration;
    float mPKDelay, mPKDuration;
    float mRoleInfoDelay, mRoleInfoDuration;
    float mChatFrameDelay, mChatFrameDuration;
    float mNewerTaskDelay, mNewerTaskDuration;
    float mAlarmDelay, mAlarmDuration;
    float mOlderTaskDelay, mOlderTaskDuration;
    float mYearFestivalDelay, mYearFestivalDuration;
    float mExpAddBuffDelay, mExpAddBuffDuration;
    float mSpringFestivalDelay, mSpringFestivalDuration;
    float mFestivalDelay, mFestivalDuration;
    float mCompetitionDelay, mCompetitionDuration;
    float mOpenVipDelay, mOpenVipDuration;

    [Tooltip("游客帐号提示")]
    public UILabel LabelGuestTips;

    /// <summary>
    /// Cached position pairs for each animated element. To is the resting position read from the
    /// transform, and From is the tween's own start position. A fade-in plays From to To and a
    /// fade-out plays To back to From.
    /// </summary>
    Vector3 mChlgMoveFrom = Vector3.zero;
    Vector3 mChlgMoveTo = Vector3.zero;

    Vector3 mTeamChlgMoveFrom = Vector3.zero;
    Vector3 mTeamChlgMoveTo = Vector3.zero;

    Vector3 mLevelMoveFrom = Vector3.zero;
    Vector3 mLevelMoveTo = Vector3.zero;

    Vector3 mPKMoveFrom = Vector3.zero;
    Vector3 mPKMoveTo = Vector3.zero;

    Vector3 mRoleInfoFrom = Vector3.zero;
    Vector3 mRoleInfoTo = Vector3.zero;

    Vector3 mChatFrameFrom = Vector3.zero;
    Vector3 mChatFrameTo = Vector3.zero;

    Vector3 mNewerTaskFrom = Vector3.zero;
    Vector3 mNewerTaskTo = Vector3.zero;

    Vector3 mAlarmFrom = Vector3.zero;
    Vector3 mAlarmTo = Vector3.zero;

    Vector3 mOlderTaskFrom = Vector3.zero;
    Vector3 mOlderTaskTo = Vector3.zero;

    Vector3 mYearFestivalFrom = Vector3.zero;
    Vector3 mYearFestivalTo = Vector3.zero;

    Vector3 mExpAddBuffFrom = Vector3.zero;
    Vector3 mExpAddBuffTo = Vector3.zero;

    Vector3 mSpringFestivalFrom = Vector3.zero;
    Vector3 mSpringFestivalTo = Vector3.zero;

    Vector3 mFestivalFrom = Vector3.zero;
    Vector3 mFestivalTo = Vector3.zero;

    Vector3 mCompetitionFrom = Vector3.zero;
    Vector3 mCompetitionTo = Vector3.zero;

    Vector3 mOpenVipFrom = Vector3.zero;
    Vector3 mOpenVipTo = Vector3.zero;
    #endregion

    #region 排行榜对象
    /// <summary>
    /// True while the board shows friend rankings and false for area rankings. RefreshRankTab reads
    /// it to decide which remembered view type becomes current and which tab set is visible.
    /// </summary>
    bool mIsFriendRankView = true;
    /// <summary>
    /// mCurRankViewType is the list that is bound right now. The next two fields remember the last
    /// friend tab and the last area tab, so switching scope brings back the tab last chosen in that
    /// scope.
    /// </summary>
    ERankViewType mCurRankViewType = ERankViewType.RVT_FriendChalg;
    ERankViewType mCurFriendRankViewType = ERankViewType.RVT_FriendChalg;
    ERankViewType mCurAreaRankViewType = ERankViewType.RVT_AreaChalg;
    List<UInt64> normalList = null;
    /// <summary>
    /// Friend lists hold player gids only, and each row looks the friend up by gid. Area lists hold
    /// full rank records, with name bytes, score, vip and title fields. Every refresh replaces
    /// these fields with the lists FRankManager holds at that moment.
    /// </summary>
    List<UInt64> mListFriendChallenge = null;
    List<UInt64> friendPvpRankList = null;
    List<UInt64> friendFreePvpRankList = null;
    List<UInt64> friendMultPVERankList = null;
    List<CSSinglePlayerRankData> mListAreaChallenge = null;
    List<CSSinglePlayerRankData> mListAreaPVP = null;
    List<CSSinglePlayerRankData> mListAreaFreePVP = null;
    List<CSSinglePlayerRankData> mListAreaMultPVE = null;

    /// <summary>
    /// mCurExpand records whether the board is expanded. mRankMoving is set when a position tween
    /// starts and is cleared only after the following alpha tween ends, or at once for the
    /// off-screen slide. While it is set, every expand or collapse request returns without doing
    /// anything.
    /// </summary>
    bool mCurExpand = false;
    bool mRankMoving = false;

    /// <summary>
    /// Set once ActionFadeIn has cached the tween positions and timings. Later fade-ins reuse those
    /// first values instead of reading positions a fade-out may have left behind.
    /// </summary>
    bool mMoveFormInit = false;
    /// <summary>
    /// Collapsed panel position and expanded node position, both read in Start after the anchors
    /// are forced. The expanded target is built from the node's x and the panel's y.
    /// </summary>
    Vector3 mRankBeginPos = Vector3.zero;
    Vector3 mNewRankViewNodeBeginPos = Vector3.zero;

    [Tooltip("排行榜面板")]
    public UIWidget NewRankPanel;
    [Tooltip("排行榜列表")]
    public FScrollView NewRankView;
    [Tooltip("展开排行榜的节点")]
    public UIWidget NewExpandRankViewNode;

    [Tooltip("隐藏排行榜列表")]
    public FScrollView NewShrinkRankView;
    [Tooltip("隐藏排行榜列表节点")]
    public UIWidget NewShrinkRankViewNode;

    [Tooltip("好友挑战页签")]
    public GameObject NewFriendChalgTab;
    [Tooltip("好友竞技页签")]
    public GameObject NewFriendPVPTab;
    [Tooltip("好友自由竞技页签")]
    public GameObject NewFriendFreePVPTab;
    [Tooltip("好友多人PVE页签")]
    public GameObject NewFriendMultPVETab;
    [Tooltip("全区挑战页签")]
    public GameObject NewAreaChalgTab;
    [Tooltip("全区竞技页签")]
    public GameObject NewAreaPVPTab;
    [Tooltip("全区自由竞技页签")]
    public GameObject NewAreaFreePVPTab;
    [Tooltip("全区多人PVE页签")]
    public GameObject NewAreaMultPVETab;

    [Tooltip("排行榜展开按钮")]
    public GameObject NewExpandRankBtn;
    [Tooltip("好友排行榜切换按钮")]
    public GameObject FriendTabSwitch;
    [Tooltip("全区排行榜切换按钮")]
    public GameObject AreaRankTabSwitch;

    [Tooltip("好友挑战页签")]
    public GameObject NewFriendChalgTab02;
    [Tooltip("好友竞技页签")]
    public GameObject NewFriendPVPTab02;
    [Tooltip("全区挑战页签")]
    public GameObject NewAreaChalgTab02;
    [Tooltip("全区竞技页签")]
    public GameObject NewAreaPVPTab02;
    /// <summary>
    /// Two tab bars that RefreshRankTab swaps. tabNoPVE is shown while FRankManager.IsHidePVERank
    /// is set and holds only the ...02 challenge and PVP tabs. tabWithPVE holds all eight tabs.
    /// </summary>
    public GameObject tabWithPVE;
    public GameObject tabNoPVE;
    #endregion
    #region 角色信息
    [Tooltip("排行榜页签栏")]
    public GameObject NewRankTab;
    [Tooltip("排行榜隐藏的页签栏")]
    public GameObject NewRankShrinkTab;
    [Tooltip("排行结算剩余日期")]
    public UILabel LabelRankResetTime;

    [Tooltip("主角色的名称")]
    public UILabel LabelRoleName;
    [Tooltip("主角色的等级")]
    public UILabel LabelRoleLvL;
    [Tooltip("主角色的战斗力")]
    public UILabel LabelRoelPower;
    [Tooltip("主角色的头像")]
    public UITexture TextureRoleIcon;
    [Tooltip("主角色的经验进度")]
    public UIProgressBar ProgressRoleExp;
    [Tooltip("主角色的火力值")]
    public UILabel LabelRoleWeaponPower;
    [Tooltip("主角色的VIP等级")]
    public UILabel LabelRoleVIPLevel;

    [Tooltip("新兵特训任务按钮")]
    public GameObject btnNewerTask;
    [Tooltip("警报系统按钮")]
    public GameObject btnAlarm;
    [Tooltip("警报系统新")]
    public GameObject alarmNew;
    [Tooltip("新兵特训可领取红点")]
    public GameObject newerAwardPoint;
    [Tooltip("新兵特训未有任务完成")]
    public GameObject newerUnfinishPoint;
    [Tooltip("成就系统-个人详情按钮")]
    public GameObject btnRoleDetail;
    [Tooltip("主角最大等级时标识")]
    public GameObject maxLvFlag;

    public UISprite spPlatVip;
    #endregion

    [Tooltip("打开聊天界面按钮")]
    public GameObject btnChat;

    [Tooltip("联赛按钮")]
    public GameObject btnCompetition;
    [Tooltip("联赛锁定")]
    public GameObject competitionLock;
    [Tooltip("联赛新")]
    public GameObject competitionNew;

    [Tooltip("节日活动按钮")]
    public GameObject festivalBtn;
    public GameObject festivalBtnEffect;
    [Tooltip("节日活动精灵显示")]
    public UISprite festivalSpr;
    [Tooltip("节日活动倒计时显示")]
    public UILabel festivalTimeShow;
    [Tooltip("节日活动小红点")]
    public GameObject festivalDot;

    [Tooltip("主界面聊天内容")]
    public FChatText chatText;
    [Tooltip("多人PVE运营关闭")]
    public GameObject multiPVEClose;
    [Tooltip("私聊未读红点")]
    public GameObject newPrivatePoint;
    [Tooltip("有对战开始了")]
    public GameObject unStartChlgVS;

    public GameObject btnOpenPlatVip;
    [Tooltip("合作模式功能锁")]
    public GameObject pveTeamFuncLock;

    [Tooltip("挑战New")]
    public GameObject chlgNew;
    [Tooltip("PKNew")]
    public GameObject pkNew;

    #region 突击特训系统满级开启UI
    [Tooltip("突击特训按钮")]
    public GameObject btnOlderTask;
    [Tooltip("突击特训红点")]
    public GameObject olderTaskPoint;
    #endregion

    #region 周年庆活动
    [Tooltip("周年庆按钮")]
    public GameObject btnYearFestival;
    #endregion

    #region 经验加成活动
    [Tooltip("经验加成buff按钮")]
    public GameObject btnExpAddBuff;
    public GameObject expAddTipsGo;
    public UILabel expAddTitle;
    public UILabel expAddDesc;
    [Tooltip("周年庆按钮描述")]
    public UILabel yearFestivalDesc;

    [Tooltip("周年庆按钮锁")]
    public GameObject yearFestivalLockGo;
    #endregion

    #region 春节活动
    [Tooltip("春节红包按钮")]
    public GameObject btnSpringFestival;
    #endregion

    /// <summary>
    /// Title red points, set on each enable from FGlobalMiscData.TitleSystemNew and
    /// FTitleManager.IsHaveNewTips.
    /// </summary>
    public GameObject titleNewRedPoint;
    public GameObject titleGetNewRefpoint;

    /// <summary>
    /// Registers this panel on the HUD first, so code reached later can find it. Handlers are
    /// assigned to UIEventListener delegates with =, which replaces any handler set earlier on the
    /// same object. Every reference is null-checked, so an unassigned optional button simply leaves
    /// its feature unwired.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.mainPagePanel = this;

        #region 竞技模式的按钮
        if (ButtonPK)
        {
            UIEventListener.Get(ButtonPK).onPress = OnPKPress;
            UIEventListener.Get(ButtonPK).onClick = OnPKClick;
        }
        #endregion

        #region 闯关模式的按钮
        if (ButtonLevel)
        {
            UIEventListener.Get(ButtonLevel).onPress = OnLevelPress;
            UIEventListener.Get(ButtonLevel).onClick = OnLevelClick;
        }
        #endregion

        #region 挑战模式的按钮
        if (ButtonChlg)
        {
            UIEventListener.Get(ButtonChlg).onPress = OnChlgPress;
            UIEventListener.Get(ButtonChlg).onClick = OnChlgClick;
        }
        #endregion

        #region 多人挑战模式的按钮
        if (ButtonTeamChlg)
        {
            UIEventListener.Get(ButtonTeamChlg).onPress = OnTeamChlgPress;
            UIEventListener.Get(ButtonTeamChlg).onClick = OnTeamChlgClick;
        }
        #endregion

        #region 排行榜
        // The rank nodes are switched off here and switched on again further down with alpha 0.
        // Their end state is active but fully transparent, so the alpha tweens in
        // OnNewExpandRankFinished can fade them in from zero.
        if (NewExpandRankViewNode)
        {
            NewExpandRankViewNode.gameObject.SetActive(false);
        }

        if (NewShrinkRankViewNode)
        {
            NewShrinkRankViewNode.gameObject.SetActive(false);
        }

        if (NewExpandRankBtn)
        {
            UIEventListener.Get(NewExpandRankBtn).onClick = OnNewRankExpand;
        }
        if (NewFriendChalgTab)
        {
            UIEventListener.Get(NewFriendChalgTab).onClick = OnClickNewFriendChalgTab;
        }
        // The ...02 tabs share their handlers with the primary tabs, so clicking either tab bar
        // sets the same view type and remembered type.
        if (NewFriendChalgTab02)
        {
            UIEventListener.Get(NewFriendChalgTab02).onClick = OnClickNewFriendChalgTab;
        }
        if (NewFriendPVPTab)
        {
            UIEventListener.Get(NewFriendPVPTab).onClick = OnClickNewFriendPVPTab;
        }
        if (NewFriendFreePVPTab)
        {
            UIEventListener.Get(NewFriendFreePVPTab).onClick = OnClickNewFriendFreePVPTab;
        }
        if (NewFriendPVPTab02)
        {
            UIEventListener.Get(NewFriendPVPTab02).onClick = OnClickNewFriendPVPTab;
        }
        if (NewFriendMultPVETab)
        {
            UIEventListener.Get(NewFriendMultPVETab).onClick = OnClickNewFriendMultPVETab;
        }
        if (NewAreaChalgTab)
        {
            UIEventListener.Get(NewAreaChalgTab).onClick = OnClickNewAreaChalgTab;
        }
        if (NewAreaChalgTab02)
        {
            UIEventListener.Get(NewAreaChalgTab02).onClick = OnClickNewAreaChalgTab;
        }
        if (NewAreaPVPTab)
        {
            UIEventListener.Get(NewAreaPVPTab).onClick = OnClickNewAreaPVPTab;
        }
        if (NewAreaFreePVPTab)
        {
            UIEventListener.Get(NewAreaFreePVPTab).onClick = OnClickNewAreaFreePVPTab;
        }
        if (NewAreaPVPTab02)
        {
            UIEventListener.Get(NewAreaPVPTab02).onClick = OnClickNewAreaPVPTab;
        }
        if (NewAreaMultPVETab)
        {
            UIEventListener.Get(NewAreaMultPVETab).onClick = OnClickNewAreaMultPVETab;
        }
        if (FriendTabSwitch)
        {
            UIEventListener.Get(FriendTabSwitch).onClick = OnClickSwitchFriendRankView;
        }
        if (AreaRankTabSwitch)
        {
            UIEventListener.Get(AreaRankTabSwitch).onClick = OnClickSwitchAreaRankView;
        }
        #endregion

        #region 新兵特训
        if (btnNewerTask)
        {
            UIEventListener.Get(btnNewerTask).onClick = OnNewerTask;
        }
        #endregion

        #region 警报系统
        if (btnAlarm)
        {
            UIEventListener.Get(btnAlarm).onClick = OnAlarm;
        }
        #endregion

        #region 突击特训
        if (btnOlderTask)
        {
            UIEventListener.Get(btnOlderTask).onClick = OnOlderTask;
        }
        #endregion

        #region 周年庆活动

        if (btnYearFestival)
        {
            UIEventListener.Get(btnYearFestival).onClick = OnYearFestival;
        }

        #endregion

        #region 双倍经验活动
        // The buff tooltip stays hidden until OnBtnExpAddPress shows it for the length of a press.
        if (expAddTipsGo)
        {
            expAddTipsGo.SetActive(false);
        }
        if(btnExpAddBuff)
        {
            UIEventListener.Get(btnExpAddBuff).onPress = OnBtnExpAddPress;
        }
        #endregion

        #region 春节
        if(btnSpringFestival)
        {
            UIEventListener.Get(btnSpringFestival).onClick = OnSpringFestival;
        }
        #endregion

        #region 成就系统-详情
        if (btnRoleDetail)
        {
            UIEventListener.Get(btnRoleDetail).onClick = OnRoleDetail;
        }
        #endregion

        #region 聊天界面按钮
        if (btnChat)
        {
            UIEventListener.Get(btnChat).onClick = OnChat;
        }
        #endregion

        #region 节日活动按钮

        if (festivalBtn)
        {
            UIEventListener.Get(festivalBtn).onClick = OnClickFestivalBtn;
            UIEventListener.Get(festivalBtn).onPress = OnPressFestivalBtn;
        }

        #endregion

        #region 联赛

        if (btnCompetition)
        {
            UIEventListener.Get(btnCompetition).onClick = OnClickCompetitionBtn;
        }
        #endregion

        #region 开通PaltVip

        if (btnOpenPlatVip)
        {
            UIEventListener.Get(btnOpenPlatVip).onClick = OnBtnOpenPlatVipClicked;
        }
        #endregion

        #region 修复对象显示

        // The rank panel is forced active so Start can force its anchors and read its position.
        if (NewRankPanel)
        {
            NewRankPanel.gameObject.SetActive(true);
        }
        if (NewExpandRankViewNode)
        {
            NewExpandRankViewNode.alpha = 0;
            NewExpandRankViewNode.gameObject.SetActive(true);
        }
        if (NewShrinkRankViewNode)
        {
            NewShrinkRankViewNode.alpha = 0;
            NewShrinkRankViewNode.gameObject.SetActive(true);
        }

        // The chat dot, the free-move badge and the competition button start hidden. OnEnable,
        // ShowChat and the mail event decide when they appear.
        if (newPrivatePoint)
        {
            newPrivatePoint.SetActive(false);
        }
        if (pvpFreeMove)
        {
            pvpFreeMove.SetActive(false);
        }

        if (btnCompetition)
        {
            btnCompetition.SetActive(false);
        }

        if (competitionNew)
        {
            competitionNew.SetActive(false);
        }

        #endregion

        // Effects start hidden and AttachEvent runs last. The subscription lasts until OnDestroy,
        // so the panel keeps receiving events while disabled; this is why RefreshIDIP and the
        // avatar handler check activeSelf before touching the UI.
        HideButtonEffect();

        AttachEvent();
    }

    /// <summary>
    /// Hides the press effects of the four mode buttons and the festival button. It is called from
    /// Awake and at the start of every OnEnable, so an effect left running when the page closed
    /// does not show on return.
    /// </summary>
    private void HideButtonEffect()
    {
        if (ButtonLevelEffect)
        {
            ButtonLevelEffect.SetActive(false);
        }
        if (ButtonChlgEffect)
        {
            ButtonChlgEffect.SetActive(false);
        }
        if (ButtonTeamChlgEffect)
        {
            ButtonTeamChlgEffect.SetActive(false);
        }
        if (ButtonPKEffect)
        {
            ButtonPKEffect.SetActive(false);
        }
        if (festivalBtnEffect)
        {
            festivalBtnEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the whole page every time it is shown, in this order: rank tabs, buff button,
    /// slide-in animation, activity badges, button locks, side buttons, chat and festival button.
    /// The left-top panel is told it now sits under the main page, and OnDisable undoes this.
    /// </summary>
    void OnEnable()
    {
        HideButtonEffect();

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetMainPageType(true);
        }
        if (LabelGuestTips)
        {
            LabelGuestTips.gameObject.SetActive(false);
        }

        RefreshRankTab();

        // SetExpAddBuff runs before ActionFadeIn because the fade-in only animates btnExpAddBuff
        // when that button is already active.
        SetExpAddBuff();

        ActionFadeIn();

        RefreshIDIP();

        RefreshChlgVS();

        // Lock state is reset before it is applied. Every lock sprite is hidden, the three effects
        // are turned on and the four main entries are tinted white. Only then do the access checks
        // below grey out and mark what is disabled, so a lock from an earlier show never stays.
        if (SpriteLockChlg)
        {
            SpriteLockChlg.gameObject.SetActive(false);
        }
        if (SpriteLockPK)
        {
            SpriteLockPK.gameObject.SetActive(false);
        }
        if (SpriteLockTeamChlg)
        {
            SpriteLockTeamChlg.gameObject.SetActive(false);
        }

        #region 联赛系统
        if (competitionLock)
        {
            competitionLock.SetActive(false);
        }
        #endregion

        #region 多人PVE 功能屏蔽提示
        if (pveTeamFuncLock)
        {
            pveTeamFuncLock.SetActive(false);
        }
        #endregion

        #region 按钮特效
        if (EffectChlg)
        {
            EffectChlg.SetActive(true);
        }
        if (EffectPK)
        {
            EffectPK.SetActive(true);
        }
        if (EffectTeamChlg)
        {
            EffectTeamChlg.SetActive(true);
        }
        #endregion

        //解锁主界面按钮
        UnLockMainButton(ButtonChlg);
        UnLockMainButton(ButtonPK);
        UnLockMainButton(ButtonTeamChlg);
        UnLockMainButton(btnCompetition);

        //挑战功能禁用
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            if (SpriteLockChlg)
            {
                SpriteLockChlg.gameObject.SetActive(true);
            }
            if (EffectChlg)
            {
                EffectChlg.SetActive(false);
            }
            LockMainButton(ButtonChlg);
        }

        //PVP功能禁用
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            // Guests get no lock sprite on the PK button, but the button is still tinted grey and
            // its effect hidden. OnPKIn then stops a guest with its own message.
            if (SpriteLockPK)
            {
                if (FGlobalMiscData.Instance.IsGuestLogin)
                {
                    SpriteLockPK.gameObject.SetActive(false);
                }
                else
                {
                    SpriteLockPK.gameObject.SetActive(true);
                }
            }
            if (EffectPK)
            {
                EffectPK.SetActive(false);
            }
            LockMainButton(ButtonPK);

            #region 联赛系统
            // With PVP disabled, guests keep the competition button untinted and without a lock
            // icon, while other players get both. The button's visibility is decided again further
            // down, where guests never see it.
            if (competitionLock)
            {
                if (FGlobalMiscData.Instance.IsGuestLogin)
                {
                    competitionLock.gameObject.SetActive(false);
                    UnLockMainButton(btnCompetition);
                }
                else
                {
                    competitionLock.gameObject.SetActive(true);
                    LockMainButton(btnCompetition);
                }
            }
            #endregion
        }

        //界面屏蔽
        if (FGlobalMiscData.Instance.PVETeamLock)
        {
            // PVETeamLock takes priority over the operations access switch. RefreshTeamPveNew runs
            // only when neither of them locks team mode.
            if (pveTeamFuncLock)
            {
                pveTeamFuncLock.SetActive(true);
            }
            if (EffectTeamChlg)
            {
                EffectTeamChlg.SetActive(false);
            }
            LockMainButton(ButtonTeamChlg);
        }
        // 运营后台多人组队开关
        else if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PVE_UILock) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            // As with PK, a guest sees no lock sprite on team mode but the button is still greyed
            // and its effect turned off.
            if (SpriteLockTeamChlg)
            {
                if (FGlobalMiscData.Instance.IsGuestLogin)
                {
                    SpriteLockTeamChlg.gameObject.SetActive(false);
                }
                else
                {
                    SpriteLockTeamChlg.gameObject.SetActive(true);
                }
            }
            if (EffectTeamChlg)
            {
                EffectTeamChlg.SetActive(false);
            }
            LockMainButton(ButtonTeamChlg);
        }
        else
        {
            RefreshTeamPveNew();
        }

        //角色信息
        ShowRoleInfoPanel();

        //新兵特训系统
        SetNewerTask();

        //警报系统
        SetAlarmShow();

        //突击特训系统
        SetOlderTask();

        //周年庆
        SetYearFestival();

        //春节
        SetSpringFestival();

        //聊天信息
        ShowChat();

        //主界面的节日按钮
        RefreshFestivalBtnShow();
        RefreshFestivalDotShow();

        //隐藏多人PVE组队引导指向
        HidePVETutorialFingerTips();

        // The competition button is shown only when all of these hold: the login is not a guest,
        // Apple review is off, PVP access is not disabled, and function id 54 is neither forbidden
        // nor locked in FGlobalMiscData.
        if (btnCompetition)
        {
            btnCompetition.SetActive(!FGlobalMiscData.Instance.IsGuestLogin &&
            !FGlobalMiscData.Instance.isAppleReview &&
            FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) !=
            FSysAccessController.AccessState.FSAS_DISABLE
            && !FGlobalMiscData.Instance.CheckFuncForbid(54) && !FGlobalMiscData.Instance.CheckFuncLock(54));
        }

        if (competitionNew)
        {
            // The competition "new" mark mirrors FGlobalMiscData.BountyNew on every show.
            competitionNew.SetActive(FGlobalMiscData.Instance.BountyNew);
        }

        // Opens the year-festival panel by itself when FYearFestivalMgr asks for it, except while
        // a tutorial is running.
        if (FYearFestivalMgr.Instance.isNeedShowYearPanel && !FTutorialManager.Instance.IsIntutorial())
        {
            FYearFestivalMgr.Instance.OpenYearActPanel();
        }

        if (titleNewRedPoint)
        {
            titleNewRedPoint.SetActive(FGlobalMiscData.Instance.TitleSystemNew);
        }

        if (titleGetNewRefpoint)
        {
            titleGetNewRefpoint.SetActive(FTitleManager.Instance.IsHaveNewTips);
        }

        if (chlgNew)
        {
            chlgNew.SetActive(FGlobalMiscData.Instance.ExpedtionNew);
        }

        if (null != pkNew)
        {
            // The PK "new" mark needs three things: PVP access not disabled,
            // FGlobalMiscData.IsHappyModeNew set, and a true result from
            // FPVPManger.isUpFirstClass.
            pkNew.SetActive(FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) != FSysAccessController.AccessState.FSAS_DISABLE && FGlobalMiscData.Instance.IsHappyModeNew && FPVPManger.Instance.isUpFirstClass());
        }
    }

    void RefreshTeamPveNew()
    {
    }

    /// <summary>
    /// Teardown in reverse of Awake. It drops every event subscription, destroys the tutorial tip
    /// objects, clears the weapon-check callback and, if the HUD still exists, removes this panel
    /// from FFrontEndHUD.mainPagePanel.
    /// </summary>
    void OnDestroy()
    {
        DetachEvent();
        DestroyTutorialTips();
        callBackFun = null;

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.mainPagePanel = null;
        }
    }

    /// <summary>
    /// Mirror of the SetMainPageType(true) call in OnEnable. It is skipped when the HUD or its
    /// left-top panel field no longer exists.
    /// </summary>
    void OnDisable()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetMainPageType(false);
        }
    }

    /// <summary>
    /// Subscribes to each key that OnFireEvent handles. The key list must stay equal to the one in
    /// DetachEvent: a key attached here but missing there is never detached by this class.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FriendData);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.WFActivity);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.IDIPUpdate_Event);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NEW_ACHEVEMNET);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NEWER_AWARD);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.OLDER_AWARD);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.Private_Chat_Event);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.Plat_Chat_Event);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.Amount_Of_New_Mail);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ChlgVS_Show_Action);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.PAY_FOR_PACKAGE_EVENT);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.SYN_MAIN_PLAYER_AVATAR);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.MultiPVE_New);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.Get_Identity_OK);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.Amount_Of_HAPPY_WIN_CHANGE);
    }

    /// <summary>
    /// Called from OnDestroy. It removes the same fifteen keys that AttachEvent added.
    /// </summary>
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FriendData);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.WFActivity);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.IDIPUpdate_Event);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.NEW_ACHEVEMNET);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.NEWER_AWARD);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OLDER_AWARD);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Private_Chat_Event);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Plat_Chat_Event);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Amount_Of_New_Mail);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ChlgVS_Show_Action);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PAY_FOR_PACKAGE_EVENT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SYN_MAIN_PLAYER_AVATAR);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.MultiPVE_New);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Get_Identity_OK);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Amount_Of_HAPPY_WIN_CHANGE);
    }

    /// <summary>
    /// Routes each dispatcher key to the refresh for the part of the page it affects. It returns
    /// false for every key, including the ones it handles. WFActivity and PAY_FOR_PACKAGE_EVENT are
    /// subscribed but change nothing here.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FriendData:
                // FriendData with a parameter refreshes only the row of that gid. Without a
                // parameter, both the expanded and the collapsed lists are rebound. The unboxing
                // cast needs the boxed value to be exactly UInt64, or it throws.
                if (param1 != null)
                {
                    UInt64 gId = (UInt64)param1;
                    RefreshRankItemById(gId);
                }
                else
                {
                    RefreshNewRankView();
                    RefreshShrinkNewRankView();
                }
                break;
            case FEventDefine.IDIPUpdate_Event:
                RefreshIDIP();
                break;
            case FEventDefine.ChlgVS_Show_Action:
                RefreshChlgVS();
                break;
            case FEventDefine.NEW_ACHEVEMNET:
                // A new achievement expands the rank board. While a board tween is still moving,
                // the request is ignored.
                SetNewRankExpand(true);
                break;
            case FEventDefine.NEWER_AWARD:
                SetNewerTask();
                break;
            case FEventDefine.OLDER_AWARD:
                SetOlderTask();
                break;
            case FEventDefine.Private_Chat_Event:
            case FEventDefine.Plat_Chat_Event:
                ShowChat();
                break;
            case FEventDefine.Amount_Of_New_Mail:
                // The private-message dot is raised only when the chat panel does not exist or is
                // hidden. OnChat and ShowChat lower it again.
                if (FFrontEndHUD.Instance._chatPanel == null || !FFrontEndHUD.Instance._chatPanel.gameObject.activeSelf)
                {
                    newPrivatePoint.SetActive(true);
                }
                break;
            case FEventDefine.PAY_FOR_PACKAGE_EVENT:
                break;
            case FEventDefine.SYN_MAIN_PLAYER_AVATAR:
                // Redisplays the character model only while the page is active. It uses the
                // equipped skin's avatar id, or FGlobalPlayerData.DEFAULT_AVATAR_ID when no skin
                // is equipped.
                if (gameObject.activeSelf)
                {
                    SkinOne skin = StorageModule.Instance.GetEquipAvatarInfo();
                    if (skin != null)
                    {
                        FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Left, skin.iAvatarID);
                    }
                    else {
                        FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Left,FGlobalPlayerData.DEFAULT_AVATAR_ID);
                    }
                }
                break;
            case FEventDefine.MultiPVE_New:
                RefreshTeamPveNew();
                break;
            case FEventDefine.Get_Identity_OK:
                // A boxed int 1 refreshes row portraits, and only in the area view. Friend rows
                // are left alone.
                if (param1 != null && ((int)param1) == 1 && !mIsFriendRankView)
                {
                    RefreshOpenItemTexture();
                    RefreshShrinkItemTexture();
                }
                break;
            case FEventDefine.Amount_Of_HAPPY_WIN_CHANGE: //功勋点加成加入 刷新IDIP信息
                RefreshIDIP();
                break;

            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// All keys are heard at the same priority, 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    // Use this for initialization
    void Start()
    {
        // If the object starts active, Unity calls OnEnable before Start. Here the anchors are
        // forced so that localPosition already reflects the layout when it is stored in
        // mRankBeginPos and mNewRankViewNodeBeginPos.
        if (NewRankPanel)
        {
            ForceUpdateAnchor(NewRankPanel);

            mRankBeginPos = NewRankPanel.transform.localPosition;
        }

        if (NewExpandRankViewNode)
        {
            ForceUpdateAnchor(NewExpandRankViewNode);
            mNewRankViewNodeBeginPos = NewExpandRankViewNode.transform.localPosition;
        }

        // Collapses the board with no finish callback and clears mRankMoving. This also clears a
        // flag that a tween started by an earlier OnEnable may have left set.
        SetNewRankExpandNoAction(false);

        // The page hides itself after setup. The HUD shows it later, and that triggers OnEnable
        // again.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Exposes mRankMoving so other code can tell that the rank board is mid-animation.
    /// </summary>
    public bool RankMoveing
    {
        get { return mRankMoving; }
    }

    /// <summary>
    /// Forwards the player click to the left-bottom panel's OnTeam when that panel exists.
    /// </summary>
    public void OnPlayerClick()
    {
        if (FFrontEndHUD.Instance.leftBottomPanel != null)
        {
            FFrontEndHUD.Instance.leftBottomPanel.OnTeam();
        }
    }

    /// <summary>
    /// When the shop system is disabled, shows tip 400024 for 2 seconds and stays on the page.
    /// Otherwise it reports the shop tutorial click and replaces the state with the shop.
    /// </summary>
    public void OnBtnShopClick()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) ==
            FSysAccessController.AccessState.FSAS_DISABLE)
        {
            var tempStr = FTableMgr.Instance.GetPopMsgStr(400024);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, tempStr, 2.0f, 0f, 0f);
            return;
        }

        // The tutorial event is fired synchronously before the state change, so tutorial listeners
        // run while this page is still current.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Tutorial_Click, TutorialClick.BUTTON_MAIN_SHOP);
        FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), null);
    }

    #region 主界面按钮 鼠标操作

    #region 闯关模式按钮
    /// <summary>
    /// Turning the effect off and on again makes Unity re-enable it, so it restarts on each press.
    /// Releasing the button (isPress false) changes nothing.
    /// </summary>
    public void OnLevelPress(GameObject btn, bool isPress)
    {
        if (isPress && ButtonLevelEffect)
        {
            ButtonLevelEffect.SetActive(false);
            ButtonLevelEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Invoke finds the method by name, so renaming OnLevel breaks this call without a compile
    /// error.
    /// </summary>
    public void OnLevelClick(GameObject btn)
    {
        Invoke("OnLevel", UI_Trans_Delay_Time);
    }

    /// <summary>
    /// Checks run in order: emulator permission for the mission mode, then the zero-income
    /// punishment popup, then the weapon check. The first check that fails ends the call.
    /// </summary>
    void OnLevel()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.MISSION))
        {
            GMSDKLocalization.showEmulatorForbidden();
            return;
        }
        // ShowPunishPopMsg returns true when it has shown a punishment message for this play mode;
        // entry then stops.
        if (FZeroIncomeMgr.Instance.ShowPunishPopMsg((int)PlayMode.PlayModeLevel))
        {
            return;
        }

        //检查武器装备信息
        if (OnTipWeaponEquipInfo(OnLevelIn))
        {
            // OnTipWeaponEquipInfo returns true when no warning is needed. Otherwise it has
            // already shown a dialog whose confirm goes to the team screen, and level selection is
            // not entered from here.
            OnLevelIn();
        }
        // The press effect is hidden on every path that gets past the first two checks, whether
        // entry happened or not.
        if (ButtonLevelEffect)
        {
            ButtonLevelEffect.SetActive(false);
        }
    }
    /// <summary>
    /// Reports the level-button tutorial click, changes state to level select and slides the page
    /// out.
    /// </summary>
    void OnLevelIn()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Tutorial_Click, TutorialClick.BUTTON_MAIN_LEVEL);
        // The stage curtain gives a faded transition. Without it, the state is replaced directly.
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFELevelSelectState), null);
        }
        else
        {
            //进入关卡选择 要用渐出渐出
            FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), null);
        }

        PanelFadeOutScene();
    }

    #endregion

    #region 挑战模式按钮
    public void OnChlgPress(GameObject btn, bool isPress)
    {
        if (isPress && ButtonChlgEffect)
        {
            ButtonChlgEffect.SetActive(false);
            ButtonChlgEffect.SetActive(true);
        }
    }

    public void OnChlgClick(GameObject btn)
    {
        Invoke("OnChlg", UI_Trans_Delay_Time);
    }

    /// <summary>
    /// Entry is blocked only when both the classic and the bounty challenge modes are disallowed;
    /// one allowed mode is enough to continue. The punishment check uses the PVE play mode.
    /// </summary>
    void OnChlg()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.CHALLENGE_CLASSIC) && !GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.CHALLENGE_BOUNTY))
        {
            GMSDKLocalization.showEmulatorForbidden();
            return;
        }
        if (FZeroIncomeMgr.Instance.ShowPunishPopMsg((int)PlayMode.PlayModePVE))
        {
            return;
        }
        //检查武器装备信息
        if (OnTipWeaponEquipInfo(OnChlgIn))
        {
            OnChlgIn();
        }
        else
        {
            // Tutorial_Click is fired with false when the weapon dialog blocks entry, and with
            // true from OnChlgIn, so listeners can tell the two cases apart.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Tutorial_Click, TutorialClick.BUTTON_MAIN_CHALLENG, false);
        }

        if (ButtonChlgEffect)
        {
            ButtonChlgEffect.SetActive(false);
        }
    }
    /// <summary>
    /// Re-checks challenge access because OnChlg runs after a delay or from the weapon dialog path.
    /// If access is disabled, it shows tip 400027 and stays on the page.
    /// </summary>
    void OnChlgIn()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            string tempStr = FTableMgr.Instance.GetPopMsgStr(400027);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, tempStr, 2.0f, 0f, 0f);
            return;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Tutorial_Click, TutorialClick.BUTTON_MAIN_CHALLENG, true);

        // State choice. The default is FFEChlgMainState. If the endless challenge is locked or
        // forbidden, the V2 checks decide. For example, endless locked and V2 open gives
        // FFEChallengeNewState, while both locked gives FFEChallengeState.
        System.Type targetStateType = typeof(FFEChlgMainState);
        if (FGlobalMiscData.Instance.CheckFuncLock((int)ESystemAccessType.TYPE_EndlessChallenge)
            || FGlobalMiscData.Instance.CheckFuncForbid((int)ESystemAccessType.TYPE_EndlessChallenge))
        {
            if (FGlobalMiscData.Instance.CheckFuncLock((int)ESystemAccessType.TYPE_EndlessChallengeV2)
            || FGlobalMiscData.Instance.CheckFuncForbid((int)ESystemAccessType.TYPE_EndlessChallengeV2))
            {
                targetStateType = typeof(FFEChallengeState);
            }
            else
            {
                targetStateType = typeof(FFEChallengeNewState);
            }
        }
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(targetStateType, null);
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(targetStateType, null);
        }

        PanelFadeOutScene();
    }

    #endregion

    #region 多人挑战模式按钮
    public void OnTeamChlgPress(GameObject btn, bool isPress)
    {
        if (isPress && ButtonTeamChlgEffect)
        {
            ButtonTeamChlgEffect.SetActive(false);
            ButtonTeamChlgEffect.SetActive(true);
        }
    }

    public void OnTeamChlgClick(GameObject btn)
    {
        // The close check runs before the delay, so the tip appears at once and OnTeamChlg is
        // never scheduled while co-op is closed.
        if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(474), 2.0f, 0f, 0f);
            return;
        }
        Invoke("OnTeamChlg", UI_Trans_Delay_Time);
    }
    
    /// <summary>
    /// Needs the CO_OP mode allowed and no PVE punishment. Unlike OnChlg, no false tutorial event
    /// is fired when the weapon dialog blocks entry.
    /// </summary>
    private void OnTeamChlg()
    {
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.CO_OP))
        {
            GMSDKLocalization.showEmulatorForbidden();
            return;
        }
        if (FZeroIncomeMgr.Instance.ShowPunishPopMsg((int)PlayMode.PlayModePVE))
        {
            return;
        }

        //检查武器装备信息
        if (OnTipWeaponEquipInfo(OnTeamChlgIn))
        {
            OnTeamChlgIn();
        }
        if (ButtonTeamChlgEffect)
        {
            ButtonTeamChlgEffect.SetActive(false);
        }
    }
    /// <summary>
    /// Three guards run before entering team mode: guest login gives an OK dialog, PVETeamLock
    /// gives tip 700232, and the operations UI lock gives tip 401003. They match the three lock
    /// states OnEnable draws on the button.
    /// </summary>
    void OnTeamChlgIn()
    {
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_MULTPVEMODE_TIPS), POPMSG_TYPE.OK);
            return;
        }
        // PVETeamLock is checked before the access controller, matching the priority OnEnable uses
        // when greying the button.
        if (FGlobalMiscData.Instance.PVETeamLock)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2.0f, 0f, 0f);
            return;
        }

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PVE_UILock) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            string tempStr = FTableMgr.Instance.GetPopMsgStr(401003);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, tempStr, 2.0f, 0f, 0f);
            return;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Tutorial_Click, TutorialClick.BUTTON_MAIN_PVE);
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FPVETeamEntrancePanelState), null);
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FPVETeamEntrancePanelState), null);
        }

        PanelFadeOutScene();
    }
    #endregion

    #region 竞技模式按钮
    public void OnPKPress(GameObject btn, bool isPress)
    {
        if (isPress && ButtonPKEffect)
        {
            ButtonPKEffect.SetActive(false);
            ButtonPKEffect.SetActive(true);
        }
    }

    public void OnPKClick(GameObject btn)
    {
        Invoke("OnPK", UI_Trans_Delay_Time);
    }

    void OnPK()
    {
        // Blocked only when neither the NvN nor the free PVP mode is allowed.
        if (!GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_NVN)
            && !GMSDKLocalization.getIsAllowed(GMSDKLocalization.mode_type.PVP_FREE))
        {
            GMSDKLocalization.showEmulatorForbidden();
            return;
        }
        if (FZeroIncomeMgr.Instance.ShowPunishPopMsg((int)PlayMode.PlayModePVP))
        {
            return;
        }

        //检查武器装备信息
        if (OnTipWeaponEquipInfo(OnPKIn))
        {
            OnPKIn();
        }
        else
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Tutorial_Click, TutorialClick.BUTTON_MAIN_PK, false);
        }

        if (ButtonPKEffect)
        {
            ButtonPKEffect.SetActive(false);
        }
    }
    /// <summary>
    /// Guests get an OK dialog and players with PVP disabled get tip 400028. Only after both checks
    /// does the true tutorial click fire and the PVP entrance state open.
    /// </summary>
    void OnPKIn()
    {
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_PVPMODE_TIPS), POPMSG_TYPE.OK);
            return;
        }

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            string tempStr = FTableMgr.Instance.GetPopMsgStr(400028);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, tempStr, 2.0f, 0f, 0f);
            return;
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Tutorial_Click, TutorialClick.BUTTON_MAIN_PK, true);
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEPVPEntranceState), null);
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEPVPEntranceState), null);
        }
        PanelFadeOutScene();
    }


    #endregion

    #region 主界面按钮动画

    /// <summary>
    /// Stores the caller's entry method in callBackFun, then reads the main role's weapon equip
    /// info. It returns true to let the caller continue, or false after showing an OK/NO dialog.
    /// </summary>
    bool OnTipWeaponEquipInfo(CALLBACK_FUN fun)
    {
        callBackFun = fun;

        int gid = StorageModule.Instance.GetMainRoleGID();
        int weaponEquipInfo = FUIActorUtil.Instance.GetActorWeaponEquipInfo(gid);
        // Info values 1 and 2 raise the warning, built from message 50029 formatted with message
        // 114. Any other value, including 0, lets the caller continue at once.
        if (weaponEquipInfo == 1 || weaponEquipInfo == 2)
        {
            string tempStr = FTableMgr.Instance.GetPopMsgStr(50029);
            tempStr = string.Format(tempStr, FTableMgr.Instance.GetPopMsgStr(114));
            FPopMsgMgr.Instance.Show(tempStr, POPMSG_TYPE.OK_NO, string.Empty, OnUserChoiceProcess);
            return false;
        }

        return true;
    }
    /// <summary>
    /// Signature of the entry methods passed to OnTipWeaponEquipInfo, such as OnLevelIn and OnPKIn.
    /// </summary>
    protected delegate void CALLBACK_FUN();

    /// <summary>
    /// Confirming the weapon dialog opens the team state. Declining leaves the page as it is, and
    /// the mode is not entered.
    /// </summary>
    private void OnUserChoiceProcess(bool confirm)
    {
        if (confirm)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFETeamState), null);
        }
    }
    /// <summary>
    /// Holds the entry method of the last mode that went through the weapon check. OnDestroy clears
    /// it.
    /// </summary>
    CALLBACK_FUN callBackFun;
    #endregion
    #endregion


    #region 排行榜

    /// <summary>
    /// Row filler for the friend challenge list. The scroll view passes a row transform and a list
    /// index, and the row loads the friend by gid. The index is used unchecked, so it must be below
    /// mListFriendChallenge.Count.
    /// </summary>
    void UpdateEndLessItemByIndex(Transform tran, int index)
    {
        FRankingItem item = tran.GetComponent<FRankingItem>();
        if (item != null)
        {
            // The view type and the rank type passed together tell the row which score to show for
            // the friend.
            item.UpdateByFriendGid(mListFriendChallenge[index], index, ERankViewType.RVT_FriendChalg, UIFriendRankType.Rank_Endless);
        }
    }

    void UpdateFriendPVPItemByIndex(Transform tran, int index)
    {
        FRankingItem item = tran.GetComponent<FRankingItem>();
        if (item != null)
        {
            item.UpdateByFriendGid(friendPvpRankList[index], index, ERankViewType.RVT_FriendPVP, UIFriendRankType.Rank_PVP);
        }
    }

    void UpdateFriendFreePVPItemByIndex(Transform tran, int index)
    {
        FRankingItem item = tran.GetComponent<FRankingItem>();
        if (item != null)
        {
            item.UpdateByFriendGid(friendFreePvpRankList[index], index, ERankViewType.RVT_FriendFreePVP, UIFriendRankType.Rank_FreePVP);
        }
    }

    void UpdateFriendMultPVEItemByIndex(Transform tran, int index)
    {
        FRankingItem item = tran.GetComponent<FRankingItem>();
        if (item != null)
        {
            item.UpdateByFriendGid(friendMultPVERankList[index], index, ERankViewType.RVT_FriendMultPVE, UIFriendRankType.Rank_MultPVE);
        }
    }

    /// <summary>
    /// Row filler for the area challenge list. An index at or past Count leaves the row unchanged.
    /// The nickname is decoded from the record's UTF-8 name bytes, and score, vip flags, login
    /// platform and title go to the row as they are.
    /// </summary>
    void UpdateAreaChallengeItemByIndex(Transform tran, int index)
    {
        FRankingItem item = tran.GetComponent<FRankingItem>();
        if (item != null && index < mListAreaChallenge.Count)
        {
            // Encoding.UTF8.GetString decodes the whole byte array, so trailing zero bytes in
            // szName become '\0' characters in the string.
            string nickName = Encoding.UTF8.GetString(mListAreaChallenge[index].szName);
            int nPlatVip = mListAreaChallenge[index].bPlatVip;
            int nPlatLogin = mListAreaChallenge[index].chPlatLogin;
            int nTitleId = mListAreaChallenge[index].iTitleId;
            item.UpdateByAreaPlayerGid(index, mListAreaChallenge[index].ullPlayerID, nickName, mListAreaChallenge[index].dwPlayerScore, ERankViewType.RVT_AreaChalg, UIFriendRankType.Rank_Endless, mListAreaChallenge[index].bGameVip, nPlatVip, nPlatLogin, nTitleId);
        }
    }

    void UpdateAreaPVPItemByIndex(Transform tran, int index)
    {
        FRankingItem item = tran.GetComponent<FRankingItem>();
        if (item != null && index < mListAreaPVP.Count)
        {
            string nickName = Encoding.UTF8.GetString(mListAreaPVP[index].szName);
            int nTitleId = mListAreaPVP[index].iTitleId;
            item.UpdateByAreaPlayerGid(index, mListAreaPVP[index].ullPlayerID, nickName, mListAreaPVP[index].dwPlayerScore, ERankViewType.RVT_AreaPVP, UIFriendRankType.Rank_PVP, mListAreaPVP[index].bGameVip, mListAreaPVP[index].bPlatVip, mListAreaPVP[index].chPlatLogin, nTitleId);
        }
    }

    void UpdateAreaFreePVPItemByIndex(Transform tran, int index)
    {
        FRankingItem item = tran.GetComponent<FRankingItem>();
        if (item != null && index < mListAreaFreePVP.Count)
        {
            string nickName = Encoding.UTF8.GetString(mListAreaFreePVP[index].szName);
            int nTitleId = mListAreaFreePVP[index].iTitleId;
            item.UpdateByAreaPlayerGid(index, mListAreaFreePVP[index].ullPlayerID, nickName, mListAreaFreePVP[index].dwPlayerScore, ERankViewType.RVT_AreaFreePVP, UIFriendRankType.Rank_FreePVP, mListAreaFreePVP[index].bGameVip, mListAreaFreePVP[index].bPlatVip, mListAreaFreePVP[index].chPlatLogin, nTitleId);
        }
    }

    void UpdateAreaMultPVEItemByIndex(Transform tran, int index)
    {
        FRankingItem item = tran.GetComponent<FRankingItem>();
        if (item != null && index < mListAreaMultPVE.Count)
        {
            string nickName = Encoding.UTF8.GetString(mListAreaMultPVE[index].szName);
            int nTitleId = mListAreaMultPVE[index].iTitleId;
            item.UpdateByAreaPlayerGid(index, mListAreaMultPVE[index].ullPlayerID, nickName, mListAreaMultPVE[index].dwPlayerScore, ERankViewType.RVT_AreaMultPVE, UIFriendRankType.Rank_MultPVE, mListAreaMultPVE[index].bGameVip, mListAreaMultPVE[index].bPlatVip, mListAreaMultPVE[index].chPlatLogin, nTitleId);
        }
    }

    #region 界面动画
    /// <summary>
    /// Slides out this page and, when present, the left-bottom panel. Each mode entry calls it
    /// after requesting its state change.
    /// </summary>
    void PanelFadeOutScene()
    {
        ActionFadeOut();

        if (FFrontEndHUD.Instance.leftBottomPanel != null)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }
    }

    /// <summary>
    /// Slides the page in. The first call caches each element's resting position, its tween start
    /// and its timings. Every call then snaps elements to the start and replays forward. It
    /// finishes by setting the rank board's expand state.
    /// </summary>
    void ActionFadeIn()
    {
        if (!mMoveFormInit)
        {
            // Caching reads the transforms directly, so on the first call every button, panel and
            // tween listed here must be assigned and must sit at its resting position.
            mChlgMoveTo = ButtonChlg.transform.localPosition;
            mChlgMoveFrom = ChlgTween.from;
            mChlgDuration = ChlgTween.duration;
            mChlgDelay = ChlgTween.delay;

            mTeamChlgMoveTo = ButtonTeamChlg.transform.localPosition;
            mTeamChlgMoveFrom = TeamChlgTween.from;
            mTeamChlgDuration = TeamChlgTween.duration;
            mTeamChlgDelay = TeamChlgTween.delay;

            mLevelMoveTo = ButtonLevel.transform.localPosition;
            mLevelMoveFrom = LevelTween.from;
            mLevelDuration = LevelTween.duration;
            mLevelDelay = LevelTween.delay;

            mPKMoveTo = ButtonPK.transform.localPosition;
            mPKMoveFrom = PKTween.from;
            mPKDuration = PKTween.duration;
            mPKDelay = PKTween.delay;

            mRoleInfoTo = ObjectRoleInfoPanel.transform.localPosition;
            mRoleInfoFrom = RoleInfoTween.from;
            mRoleInfoDuration = RoleInfoTween.duration;
            mRoleInfoDelay = RoleInfoTween.delay;

            mChatFrameTo = ObjectChatFrame.transform.localPosition;
            mChatFrameFrom = ChatFrameTween.from;
            mChatFrameDuration = ChatFrameTween.duration;
            mChatFrameDelay = ChatFrameTween.delay;

            mNewerTaskTo = btnNewerTask.transform.localPosition;
            mNewerTaskFrom = NewerTaskTween.from;
            mNewerTaskDuration = NewerTaskTween.duration;
            mNewerTaskDelay = NewerTaskTween.delay;

            mAlarmTo = btnAlarm.transform.localPosition;
            mAlarmFrom = AlarmTween.from;
            mAlarmDuration = AlarmTween.duration;
            mAlarmDelay = AlarmTween.delay;

            mOlderTaskTo = btnOlderTask.transform.localPosition;
            mOlderTaskFrom = OlderTaskTween.from;
            mOlderTaskDuration = OlderTaskTween.duration;
            mOlderTaskDelay = OlderTaskTween.delay;

            mYearFestivalTo = btnYearFestival.transform.localPosition;
            mYearFestivalFrom = YearFestivalTween.from;
            mYearFestivalDuration = YearFestivalTween.duration;
            mYearFestivalDelay = YearFestivalTween.delay;

            mExpAddBuffTo = btnExpAddBuff.transform.localPosition;
            mExpAddBuffFrom = ExpAddBuffTween.from;
            mExpAddBuffDuration = ExpAddBuffTween.duration;
            mExpAddBuffDelay = ExpAddBuffTween.delay;


            mSpringFestivalTo = btnSpringFestival.transform.localPosition;
            mSpringFestivalFrom = SpringFestivalTween.from;
            mSpringFestivalDuration = SpringFestivalTween.duration;
            mSpringFestivalDelay = SpringFestivalTween.delay;

            mFestivalTo = festivalBtn.transform.localPosition;
            mFestivalFrom = FestivalTweenPos.from;
            mFestivalDuration = FestivalTweenPos.duration;
            mFestivalDelay = FestivalTweenPos.delay;

            mCompetitionTo = btnCompetition.transform.localPosition;
            mCompetitionFrom = CompetitionTweenPos.from;
            mCompetitionDuration = CompetitionTweenPos.duration;
            mCompetitionDelay = CompetitionTweenPos.delay;

            mOpenVipTo = btnOpenPlatVip.transform.localPosition;
            mOpenVipFrom = OpenVipTweenPos.from;
            mOpenVipDuration = OpenVipTweenPos.duration;
            mOpenVipDelay = OpenVipTweenPos.delay;

            mMoveFormInit = true;
        }

        // Each always-present element is snapped to From before its tween restarts, so the slide
        // starts off-screen. The cached delay and duration are written back because ActionFadeOut
        // replaced them.
        if (ChlgTween)
        {
            ButtonChlg.transform.localPosition = mChlgMoveFrom;
            ChlgTween.enabled = true;
            ChlgTween.from = mChlgMoveFrom;
            ChlgTween.to = mChlgMoveTo;
            ChlgTween.delay = mChlgDelay;
            ChlgTween.duration = mChlgDuration;
            ChlgTween.ResetToBeginning();
            ChlgTween.PlayForward();
        }

        if (TeamChlgTween)
        {
            ButtonTeamChlg.transform.localPosition = mTeamChlgMoveFrom;
            TeamChlgTween.enabled = true;
            TeamChlgTween.from = mTeamChlgMoveFrom;
            TeamChlgTween.to = mTeamChlgMoveTo;
            TeamChlgTween.delay = mTeamChlgDelay;
            TeamChlgTween.duration = mTeamChlgDuration;
            TeamChlgTween.ResetToBeginning();
            TeamChlgTween.PlayForward();
        }

        if (LevelTween)
        {
            ButtonLevel.transform.localPosition = mLevelMoveFrom;
            LevelTween.enabled = true;
            LevelTween.from = mLevelMoveFrom;
            LevelTween.to = mLevelMoveTo;
            LevelTween.delay = mLevelDelay;
            LevelTween.duration = mLevelDuration;
            LevelTween.ResetToBeginning();
            LevelTween.PlayForward();
        }

        if (PKTween)
        {
            ButtonPK.transform.localPosition = mPKMoveFrom;
            PKTween.enabled = true;
            PKTween.from = mPKMoveFrom;
            PKTween.to = mPKMoveTo;
            PKTween.delay = mPKDelay;
            PKTween.duration = mPKDuration;
            PKTween.ResetToBeginning();
            PKTween.PlayForward();
        }

        if (RoleInfoTween)
        {
            ObjectRoleInfoPanel.transform.localPosition = mRoleInfoFrom;
            RoleInfoTween.enabled = true;
            RoleInfoTween.from = mRoleInfoFrom;
            RoleInfoTween.to = mRoleInfoTo;
            RoleInfoTween.delay = mRoleInfoDelay;
            RoleInfoTween.duration = mRoleInfoDuration;
            RoleInfoTween.ResetToBeginning();
            RoleInfoTween.PlayForward();
        }

        if (ChatFrameTween)
        {
            ObjectChatFrame.transform.localPosition = mChatFrameFrom;
            ChatFrameTween.enabled = true;
            ChatFrameTween.from = mChatFrameFrom;
            ChatFrameTween.to = mChatFrameTo;
            ChatFrameTween.delay = mChatFrameDelay;
            ChatFrameTween.duration = mChatFrameDuration;
            ChatFrameTween.ResetToBeginning();
            ChatFrameTween.PlayForward();
        }

        // Optional side buttons animate only while active. An inactive button keeps whatever
        // position and tween settings the last fade-out left.
        if (NewerTaskTween && btnNewerTask.activeSelf)
        {
            btnNewerTask.transform.localPosition = mNewerTaskFrom;
            NewerTaskTween.enabled = true;
            NewerTaskTween.from = mNewerTaskFrom;
            NewerTaskTween.to = mNewerTaskTo;
            NewerTaskTween.delay = mNewerTaskDelay;
            NewerTaskTween.duration = mNewerTaskDuration;
            NewerTaskTween.ResetToBeginning();
            NewerTaskTween.PlayForward();
        }

        if (AlarmTween && btnAlarm.activeSelf)
        {
            btnAlarm.transform.localPosition = mAlarmFrom;
            AlarmTween.enabled = true;
            AlarmTween.from = mAlarmFrom;
            AlarmTween.to = mAlarmTo;
            AlarmTween.delay = mAlarmDelay;
            AlarmTween.duration = mAlarmDuration;
            AlarmTween.ResetToBeginning();
            AlarmTween.PlayForward();
        }

        if (OlderTaskTween && btnOlderTask.activeSelf)
        {
            btnOlderTask.transform.localPosition = mOlderTaskFrom;
            OlderTaskTween.enabled = true;
            OlderTaskTween.from = mOlderTaskFrom;
            OlderTaskTween.to = mOlderTaskTo;
            OlderTaskTween.delay = mOlderTaskDelay;
            OlderTaskTween.duration = mOlderTaskDuration;
            OlderTaskTween.ResetToBeginning();
            OlderTaskTween.PlayForward();
        }

        if (YearFestivalTween && btnYearFestival.activeSelf)
        {
            btnYearFestival.transform.localPosition = mYearFestivalFrom;
            YearFestivalTween.enabled = true;
            YearFestivalTween.from = mYearFestivalFrom;
            YearFestivalTween.to = mYearFestivalTo;
            YearFestivalTween.delay = mYearFestivalDelay;
            YearFestivalTween.duration = mYearFestivalDuration;
            YearFestivalTween.ResetToBeginning();
            YearFestivalTween.PlayForward();
        }

        if (ExpAddBuffTween && btnExpAddBuff.activeSelf)
        {
            btnExpAddBuff.transform.localPosition = mExpAddBuffFrom;
            ExpAddBuffTween.enabled = true;
            ExpAddBuffTween.from = mExpAddBuffFrom;
            ExpAddBuffTween.to = mExpAddBuffTo;
            ExpAddBuffTween.delay = mExpAddBuffDelay;
            ExpAddBuffTween.duration = mExpAddBuffDuration;
            ExpAddBuffTween.ResetToBeginning();
            ExpAddBuffTween.PlayForward();
        }

        if (SpringFestivalTween && btnSpringFestival.activeSelf)
        {
            btnSpringFestival.transform.localPosition = mSpringFestivalFrom;
            SpringFestivalTween.enabled = true;
            SpringFestivalTween.from = mSpringFestivalFrom;
            SpringFestivalTween.to = mSpringFestivalTo;
            SpringFestivalTween.delay = mSpringFestivalDelay;
            SpringFestivalTween.duration = mSpringFestivalDuration;
            SpringFestivalTween.ResetToBeginning();
            SpringFestivalTween.PlayForward();
        }

        if (FestivalTweenPos && festivalBtn.activeSelf)
        {
            festivalBtn.transform.localPosition = mFestivalFrom;
            FestivalTweenPos.enabled = true;
            FestivalTweenPos.from = mFestivalFrom;
            FestivalTweenPos.to = mFestivalTo;
            FestivalTweenPos.delay = mFestivalDelay;
            FestivalTweenPos.duration = mFestivalDuration;
            FestivalTweenPos.ResetToBeginning();
            FestivalTweenPos.PlayForward();
        }

        if (CompetitionTweenPos && btnCompetition.activeSelf)
        {
            btnCompetition.transform.localPosition = mCompetitionFrom;
            CompetitionTweenPos.enabled = true;
            CompetitionTweenPos.from = mCompetitionFrom;
            CompetitionTweenPos.to = mCompetitionTo;
            CompetitionTweenPos.delay = mCompetitionDelay;
            CompetitionTweenPos.duration = mCompetitionDuration;
            CompetitionTweenPos.ResetToBeginning();
            CompetitionTweenPos.PlayForward();
        }

        if (OpenVipTweenPos && btnOpenPlatVip.activeSelf)
        {
            btnOpenPlatVip.transform.localPosition = mOpenVipFrom;
            OpenVipTweenPos.enabled = true;
            OpenVipTweenPos.from = mOpenVipFrom;
            OpenVipTweenPos.to = mOpenVipTo;
            OpenVipTweenPos.delay = mOpenVipDelay;
            OpenVipTweenPos.duration = mOpenVipDuration;
            OpenVipTweenPos.ResetToBeginning();
            OpenVipTweenPos.PlayForward();
        }

        // Expands the board when FRankManager reports the page was reached from the rank screen.
        // The flag is then cleared so this happens once.
        SetNewRankExpand(FRankManager.Instance.isEnterFromRank);

        FRankManager.Instance.isEnterFromRank = false;
    }

    /// <summary>
    /// Reverses every slide: each tween runs from its resting position back to its start with no
    /// delay and a fixed 0.3 seconds. It then pushes the rank board off-screen.
    /// </summary>
    public void ActionFadeOut()
    {
        // These writes overwrite the inspector timing on the shared tween components, which is why
        // ActionFadeIn keeps its own cached copies.
        if (ChlgTween)
        {
            ChlgTween.enabled = true;
            ChlgTween.from = mChlgMoveTo;
            ChlgTween.to = mChlgMoveFrom;
            ChlgTween.delay = 0;
            ChlgTween.duration = 0.3f;
            ChlgTween.ResetToBeginning();
            ChlgTween.PlayForward();
        }

        if (TeamChlgTween)
        {
            TeamChlgTween.enabled = true;
            TeamChlgTween.from = mTeamChlgMoveTo;
            TeamChlgTween.to = mTeamChlgMoveFrom;
            TeamChlgTween.delay = 0;
            TeamChlgTween.duration = 0.3f;
            TeamChlgTween.ResetToBeginning();
            TeamChlgTween.PlayForward();
        }

        if (LevelTween)
        {
            LevelTween.enabled = true;
            LevelTween.from = mLevelMoveTo;
            LevelTween.to = mLevelMoveFrom;
            LevelTween.delay = 0;
            LevelTween.duration = 0.3f;
            LevelTween.ResetToBeginning();
            LevelTween.PlayForward();
        }

        if (PKTween)
        {
            PKTween.enabled = true;
            PKTween.from = mPKMoveTo;
            PKTween.to = mPKMoveFrom;
            PKTween.delay = 0;
            PKTween.duration = 0.3f;
            PKTween.ResetToBeginning();
            PKTween.PlayForward();
        }

        if (RoleInfoTween)
        {
            RoleInfoTween.enabled = true;
            RoleInfoTween.from = mRoleInfoTo;
            RoleInfoTween.to = mRoleInfoFrom;
            RoleInfoTween.delay = 0;
            RoleInfoTween.duration = 0.3f;
            RoleInfoTween.ResetToBeginning();
            RoleInfoTween.PlayForward();
        }

        if (ChatFrameTween)
        {
            ChatFrameTween.enabled = true;
            ChatFrameTween.from = mChatFrameTo;
            ChatFrameTween.to = mChatFrameFrom;
            ChatFrameTween.delay = 0;
            ChatFrameTween.duration = 0.3f;
            ChatFrameTween.ResetToBeginning();
            ChatFrameTween.PlayForward();
        }

        if (OlderTaskTween && btnOlderTask.activeSelf)
        {
            OlderTaskTween.enabled = true;
            OlderTaskTween.from = mOlderTaskTo;
            OlderTaskTween.to = mOlderTaskFrom;
            OlderTaskTween.delay = 0;
            OlderTaskTween.duration = 0.3f;
            OlderTaskTween.ResetToBeginning();
            OlderTaskTween.PlayForward();
        }

        if (YearFestivalTween && btnYearFestival.activeSelf)
        {
            YearFestivalTween.enabled = true;
            YearFestivalTween.from = mYearFestivalTo;
            YearFestivalTween.to = mYearFestivalFrom;
            YearFestivalTween.delay = 0;
            YearFestivalTween.duration = 0.3f;
            YearFestivalTween.ResetToBeginning();
            YearFestivalTween.PlayForward();
        }

        if (ExpAddBuffTween && btnExpAddBuff.activeSelf)
        {
            ExpAddBuffTween.enabled = true;
            ExpAddBuffTween.from = mExpAddBuffTo;
            ExpAddBuffTween.to = mExpAddBuffFrom;
            ExpAddBuffTween.delay = 0;
            ExpAddBuffTween.duration = 0.3f;
            ExpAddBuffTween.ResetToBeginning();
            ExpAddBuffTween.PlayForward();
        }

        if (SpringFestivalTween && btnSpringFestival.activeSelf)
        {
            SpringFestivalTween.enabled = true;
            SpringFestivalTween.from = mSpringFestivalTo;
            SpringFestivalTween.to = mSpringFestivalFrom;
            SpringFestivalTween.delay = 0;
            SpringFestivalTween.duration = 0.3f;
            SpringFestivalTween.ResetToBeginning();
            SpringFestivalTween.PlayForward();
        }

        if (NewerTaskTween && btnNewerTask.activeSelf)
        {
            NewerTaskTween.enabled = true;
            NewerTaskTween.from = mNewerTaskTo;
            NewerTaskTween.to = mNewerTaskFrom;
            NewerTaskTween.delay = 0;
            NewerTaskTween.duration = 0.3f;
            NewerTaskTween.ResetToBeginning();
            NewerTaskTween.PlayForward();
        }

        if (AlarmTween && btnAlarm.activeSelf)
        {
            AlarmTween.enabled = true;
            AlarmTween.from = mAlarmTo;
            AlarmTween.to = mAlarmFrom;
            AlarmTween.delay = 0;
            AlarmTween.duration = 0.3f;
            AlarmTween.ResetToBeginning();
            AlarmTween.PlayForward();
        }

        if (FestivalTweenPos && festivalBtn.activeSelf)
        {
            // The festival, competition and VIP buttons are first snapped to From, but
            // ResetToBeginning samples the tween at its start, so each slide-out still begins at
            // the resting position.
            festivalBtn.transform.localPosition = mFestivalFrom;
            FestivalTweenPos.enabled = true;
            FestivalTweenPos.from = mFestivalTo;
            FestivalTweenPos.to = mFestivalFrom;
            FestivalTweenPos.delay = 0;
            FestivalTweenPos.duration = 0.3f;
            FestivalTweenPos.ResetToBeginning();
            FestivalTweenPos.PlayForward();
        }

        if (CompetitionTweenPos && btnCompetition.activeSelf)
        {
            btnCompetition.transform.localPosition = mCompetitionFrom;
            CompetitionTweenPos.enabled = true;
            CompetitionTweenPos.from = mCompetitionTo;
            CompetitionTweenPos.to = mCompetitionFrom;
            CompetitionTweenPos.delay = 0;
            CompetitionTweenPos.duration = 0.3f;
            CompetitionTweenPos.ResetToBeginning();
            CompetitionTweenPos.PlayForward();
        }

        if (OpenVipTweenPos && btnOpenPlatVip.activeSelf)
        {
            btnOpenPlatVip.transform.localPosition = mOpenVipFrom;
            OpenVipTweenPos.enabled = true;
            OpenVipTweenPos.from = mOpenVipTo;
            OpenVipTweenPos.to = mOpenVipFrom;
            OpenVipTweenPos.delay = 0;
            OpenVipTweenPos.duration = 0.3f;
            OpenVipTweenPos.ResetToBeginning();
            OpenVipTweenPos.PlayForward();
        }

        // isOutScreen moves the board 130 units further left and skips the finish callback, so no
        // list refresh or alpha tween follows.
        SetNewRankExpand(false, true);
    }
    #endregion

    /// <summary>
    /// Makes a widget's anchors take effect at once, so a localPosition read right afterwards
    /// reflects the layout.
    /// </summary>
    void ForceUpdateAnchor(UIWidget widget)
    {
        // Each anchored side's target rect is updated first, so the widget anchors against
        // up-to-date parents. UpdateAnchors runs only when at least one side has a target.
        widget.ResetAnchors();
        bool anchor = false;

        if (widget.leftAnchor.target)
        {
            anchor = true;

            if (widget.leftAnchor.rect != null)
            {
                widget.leftAnchor.rect.Update();
            }
        }

        if (widget.bottomAnchor.target)
        {
            anchor = true;

            if (widget.bottomAnchor.rect != null)
            {
                widget.bottomAnchor.rect.Update();
            }
        }

        if (widget.rightAnchor.target)
        {
            anchor = true;

            if (widget.rightAnchor.rect != null)
            {
                widget.rightAnchor.rect.Update();
            }
        }

        if (widget.topAnchor.target)
        {
            anchor = true;

            if (widget.topAnchor.rect != null)
            {
                widget.topAnchor.rect.Update();
            }
        }

        // A widget with no anchor targets is left where it is.
        if (anchor)
        {
            widget.UpdateAnchors();
        }
    }

    /// <summary>
    /// Rebuilds the activity badges on the challenge, level, PVP and co-op buttons. It is called on
    /// enable and on IDIP and happy-win events, and does nothing while the page is hidden.
    /// </summary>
    void RefreshIDIP()
    {
        // The event subscription outlives OnDisable, so this guard keeps a hidden page from
        // rebuilding its badges.
        if (!gameObject.activeSelf)
        {
            return;
        }

        // These four references are used without null checks, so each must be assigned. All
        // challenge badges are hidden first, so at most one from the chain below stays visible.
        chlgIDIP.transform.parent.gameObject.SetActive(false);
        chlgAddGold.transform.parent.gameObject.SetActive(false);
        chlgVSIDIP.SetActive(false);
        chlgSpecialDrop.SetActive(false);

        if (chlgDropBox)
        {
            chlgDropBox.SetActive(false);
        }
        if (chlgFirstAdd)
        {
            chlgFirstAdd.SetActive(false);
        }

        //优先级     ：挑战积分加成  >  挑战金币加成 > 参与赏金模式  > 挑战特殊掉落  > 飞行宝箱  > 首战加成
        //IDIP有信息：挑战积分加成  >  挑战金币加成 > 参与赏金模式  > 挑战特殊掉落  > 飞行宝箱
        //无IDIP信息：挑战积分加成  >  挑战金币加成 > 参与赏金模式  > 挑战特殊掉落  > 飞行宝箱  > 首战加成
        //挑战IDIP
        if (FGameRoot.Instance.idipActiveMgr.CheckChlgScoreAddState())
        {
            int percent = FGameRoot.Instance.idipActiveMgr.GetChlgAddScorePercent();
            chlgIDIP.text = percent.ToString() + "%";
            chlgIDIP.transform.parent.gameObject.SetActive(true);
        }
        else if (FGameRoot.Instance.idipActiveMgr.CheckNormalGoldAddState((int)EDropItemType.ChalllengeDropItem))
        {
            int percent = FGameRoot.Instance.idipActiveMgr.GetNormalAddGoldPercent((int)EDropItemType.ChalllengeDropItem);
            chlgAddGold.text = percent.ToString() + "%";
            chlgAddGold.transform.parent.gameObject.SetActive(true);
        }
        else if (FGameRoot.Instance.idipActiveMgr.CheckJoinChlgVSState())
        {
            chlgVSIDIP.SetActive(true);
        }
        else if (FGameRoot.Instance.idipActiveMgr.CheckSpecialDropState((int)DropItem_Ty.DropItemChallenge))
        {
            chlgSpecialDrop.SetActive(true);
        }
        else if (FGameRoot.Instance.idipActiveMgr.CheckDropBoxState())
        {
            if (chlgDropBox)
            {
                chlgDropBox.SetActive(true);
            }
            SetChlgDropBoxLabel();
        }
        else if (!FGlobalMiscData.Instance.CheckFuncLock((int)ESystemAccessType.TYPE_EndlessChallengeV2) &&
            !FGlobalMiscData.Instance.CheckFuncForbid((int)ESystemAccessType.TYPE_EndlessChallengeV2) && FGlobalMiscData.Instance.IsTodayDnaChlg)
        {
            chlgFirstAdd.SetActive(true);
        }

        // The unstarted-match marker is refreshed together with the badges.
        RefreshChlgVS();
        //闯关IDIP
        if (FGameRoot.Instance.idipActiveMgr.CheckNormalGoldAddState((int)EDropItemType.LevelDropItem))
        {
            int percent = FGameRoot.Instance.idipActiveMgr.GetNormalAddGoldPercent((int)EDropItemType.LevelDropItem);
            levelIDIP.text = percent.ToString() + "%";
            levelIDIP.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            levelIDIP.transform.parent.gameObject.SetActive(false);
        }
        // The double-experience badge does not depend on the gold badge above, so both can show at
        // once.
        levelDoubleExp.SetActive(FGameRoot.Instance.idipActiveMgr.CheckLevelDoubleExpState());

        //PVP参与或胜者
        if (FGameRoot.Instance.idipActiveMgr.CheckPVPJoinState() || FGameRoot.Instance.idipActiveMgr.CheckPVPWinState())
        {
            pvpIDIPJoin.SetActive(true);
        }
        else
        {
            pvpIDIPJoin.SetActive(false);
        }

        //PVP积分增加，优先级比参与加成活动低
        pvpIDIP.transform.parent.gameObject.SetActive(false);
        // The PVP score badge is filled in but shown only while the join badge is hidden. For
        // example, with a join event and a 20% score bonus both running, only the join badge
        // appears.
        if (FGameRoot.Instance.idipActiveMgr.CheckPVPScoreAddState())
        {
            int percent = FGameRoot.Instance.idipActiveMgr.GetPVPAddScorePercent();
            pvpIDIP.text = percent.ToString() + "%";
            pvpIDIP.transform.parent.gameObject.SetActive(!pvpIDIPJoin.activeSelf);
        }

        //PVE运营关闭
        multiPVEClose.SetActive(FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState());

        //组队PVE，优先级低于运营关闭改为间歇开放
        multiPVESpecialDrop.SetActive(!multiPVEClose.activeSelf && FGameRoot.Instance.idipActiveMgr.CheckSpecialDropState((int)DropItem_Ty.DropItemCO_OP));
        // At most one co-op badge shows: closed beats special drop, and special drop beats the
        // pass reward. The pass state is queried with the arguments 0 and 0.
        multiPVEReward.SetActive(!multiPVEClose.activeSelf && !multiPVESpecialDrop.activeSelf && FGameRoot.Instance.idipActiveMgr.CheckTeamPVEPassState(0, 0));
    }

    /// <summary>
    /// 设置挑战掉落宝箱飞行按钮标签显示
    /// </summary>
    public void SetChlgDropBoxLabel()
    {
        if (null == chlgDropBoxLabel)
        {
            return;
        }

        // Reads the first argument of the first listing of the drop-treasure activity. A missing
        // or empty level anywhere in that chain leaves the label text as it was.
        FIDIPActiveBase activeBase = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.WEEX_MISSION_ACT_DROP_TRESURE);
        if (activeBase == null ||
            activeBase.listAct == null ||
            activeBase.listAct.Count <= 0 ||
            activeBase.listAct[0].args == null ||
            activeBase.listAct[0].args.Count <= 0)
        {
            return;
        }
        ActivityArgInfo actArg = activeBase.listAct[0].args[0];

        // iCon1 picks the label: 0 gives gold and gem, 1 gives gold, 2 gives gem. Any other value
        // leaves the previous text.
        switch (actArg.iCon1)
        {
            case 0:
                chlgDropBoxLabel.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Chlg_Drop_Box_Gold_And_Gem);
                break;
            case 1:
                chlgDropBoxLabel.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Chlg_Drop_Box_Gold);
                break;
            case 2:
                chlgDropBoxLabel.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Chlg_Drop_Box_Gem);
                break;
            default: break;
        }
    }

    void RefreshChlgVS()
    {
        // The marker shows while the gamble manager reports an unstarted session. unStartChlgVS
        // must be assigned.
        unStartChlgVS.SetActive(FGameRoot.Instance.gamebleMgr.CheckHasUnStartSession());
    }

    /// <summary>
    /// 禁用主界面入口 - 临时提示
    /// </summary>
    public void LockMainButton(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        // Only colors change: every active FUISpriteHelper on the object and its children is
        // tinted 0.4 grey. Click handlers stay wired, so the actual blocking happens in the access
        // checks of the entry methods.
        FUISpriteHelper[] sprites = go.GetComponentsInChildren<FUISpriteHelper>();
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i] != null)
            {
                sprites[i].SetColor(new Color(0.4f, 0.4f, 0.4f));
            }
        }

    }
    /// <summary>
    /// 启用主界面入口 - 临时提示
    /// </summary>
    public void UnLockMainButton(GameObject go)
    {
        if (null == go)
        {
            return;
        }

        // Restores the tint that LockMainButton darkened, using white for every sprite helper
        // found.
        FUISpriteHelper[] sprites = go.GetComponentsInChildren<FUISpriteHelper>();
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i] != null)
            {
                sprites[i].SetColor(Color.white);
            }
        }

    }

    void UnSelectToggleBtn(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        // optionCanBeNone is turned on for the moment of clearing, so a toggle in a group can be
        // switched off with no other option selected. It is then turned back off.
        UIToggle tog = go.GetComponent<UIToggle>();
        if (tog)
        {
            tog.optionCanBeNone = true;
            tog.value = false;
            tog.optionCanBeNone = false;
        }
    }
    void SelectToggleBtn(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        // Setting value to true on a grouped toggle also switches off the other toggles in its
        // group.
        UIToggle tog = go.GetComponent<UIToggle>();
        if (tog)
        {
            tog.value = true;
        }
    }

    /// <summary>
    /// Toggles the board between expanded and collapsed. It is ignored while a board tween is
    /// running.
    /// </summary>
    void OnNewRankExpand(GameObject btn)
    {
        if (NewRankPanel == null)
        {
            return;
        }
        // Returning here leaves mCurExpand unchanged, so a rejected click does not get the flag
        // out of step with the board.
        if (mRankMoving)
        {
            return;
        }

        mCurExpand = !mCurExpand;
        SetNewRankExpand(mCurExpand);

        FGameRoot.UnloadUnusedAssets();
    }

    /// <summary>
    /// Starts a 0.2 second position tween on the rank panel and sets mRankMoving. Unless
    /// isOutScreen is set, OnNewExpandRankFinished runs when the tween ends, rebinds the list and
    /// fades the matching node in.
    /// </summary>
    public void SetNewRankExpand(bool isExpand, bool isOutScreen = false)
    {
        if (NewRankPanel == null)
        {
            return;
        }
        if (mRankMoving)
        {
            return;
        }

        if (LabelGuestTips)
        {
            LabelGuestTips.gameObject.SetActive(false);
        }

        // The callback is found by name through eventReceiver, so renaming OnNewExpandRankFinished
        // breaks it without a compile error.
        TweenPosition tween = UITweener.Begin<TweenPosition>(NewRankPanel.gameObject, 0.2f);
        tween.eventReceiver = this.gameObject;
        if (!isOutScreen)
        {
            tween.callWhenFinished = "OnNewExpandRankFinished";
        }

        // Set before the target is chosen. The expand path keeps it set until
        // OnNewExpandAlphaFinished, and only the off-screen slide clears it right away.
        mRankMoving = true;
        if (isExpand)
        {
            tween.from = NewRankPanel.transform.localPosition;
            // For example, with mNewRankViewNodeBeginPos (-300, 50) and mRankBeginPos (-500, 40),
            // the panel slides to (-300, 40, 0).
            tween.to = new Vector3(mNewRankViewNodeBeginPos.x, mRankBeginPos.y, 0f);

            mCurExpand = true;

            if (NewShrinkRankViewNode)
            {
                TweenAlpha alpha = NewShrinkRankViewNode.GetComponent<TweenAlpha>();
                if (alpha)
                {
                    alpha.enabled = false;
                }

                NewShrinkRankViewNode.alpha = 0f;
            }

            if (NewRankShrinkTab)
            {
                NewRankShrinkTab.SetActive(false);
            }
            if (NewRankTab)
            {
                NewRankTab.SetActive(true);
            }

            // Guests get the expanded board with scrolling switched off. Other players get
            // scrolling on. The guest tip label stays hidden on both paths.
            if (FGlobalMiscData.Instance.IsGuestLogin)
            {
                if (LabelGuestTips)
                {
                    LabelGuestTips.gameObject.SetActive(false); // 游客账号不再显示游客提示
                }

                if (NewRankView && NewRankView.scrollView)
                {
                    NewRankView.scrollView.enabled = false;
                }
            }
            else
            {
                if (LabelGuestTips)
                {
                    LabelGuestTips.gameObject.SetActive(false);
                }

                if (NewRankView && NewRankView.scrollView)
                {
                    NewRankView.scrollView.enabled = true;
                }
            }
        }
        else
        {
            // The collapsed node is not faded here. It fades in after the tween, in
            // OnNewExpandRankFinished, while the expanded node is cleared to alpha 0 at once.
            tween.from = NewRankPanel.transform.localPosition;
            tween.to = mRankBeginPos;

            if (isOutScreen)
            {
                // The board is moved 130 units left of its resting x. mRankMoving is cleared at
                // once because no finish callback was set to clear it.
                tween.to.x -= 130f;

                if (NewShrinkRankViewNode)
                {
                    TweenAlpha alpha = NewShrinkRankViewNode.GetComponent<TweenAlpha>();
                    if (alpha)
                    {
                        alpha.enabled = false;
                    }

                    NewShrinkRankViewNode.alpha = 0f;
                }

                mRankMoving = false;
            }
            mCurExpand = false;

            if (NewExpandRankViewNode)
            {
                TweenAlpha alpha = NewExpandRankViewNode.GetComponent<TweenAlpha>();
                if (alpha)
                {
                    alpha.enabled = false;
                }

                NewExpandRankViewNode.alpha = 0f;
            }

            if (NewRankShrinkTab)
            {
                NewRankShrinkTab.SetActive(true);
            }
            if (NewRankTab)
            {
                NewRankTab.SetActive(false);
            }
        }
    }

    public void SetNewRankExpandNoAction(bool isExpand)
    {
        // Puts the board into a state without the alpha fade. It clears mRankMoving first, so it
        // also recovers from an interrupted tween.
        mRankMoving = false;

        if (isExpand)
        {
            mCurExpand = true;

            NewRankPanel.transform.localPosition = new Vector3(mNewRankViewNodeBeginPos.x, mRankBeginPos.y, 0f);

            if (NewShrinkRankViewNode)
            {
                NewShrinkRankViewNode.alpha = 0f;
            }

            if (NewExpandRankViewNode)
            {
                NewExpandRankViewNode.alpha = 1f;
            }

            if (NewRankShrinkTab)
            {
                NewRankShrinkTab.SetActive(false);
            }
            if (NewRankTab)
            {
                NewRankTab.SetActive(true);
            }
        }
        else
        {
            mCurExpand = false;

            // Even this path starts a 0.2 second tween back to mRankBeginPos, without a callback.
            // The position is set directly only when Begin returns no tween.
            TweenPosition tween = UITweener.Begin<TweenPosition>(NewRankPanel.gameObject, 0.2f);
            if (tween)
            {
                tween.from = NewRankPanel.transform.localPosition;
                tween.to = mRankBeginPos;
            }
            else
            {
                NewRankPanel.transform.localPosition = mRankBeginPos;
            }

            if (NewExpandRankViewNode)
            {
                NewExpandRankViewNode.alpha = 0f;
            }

            if (NewShrinkRankViewNode)
            {
                NewShrinkRankViewNode.alpha = 1f;
            }

            if (NewRankShrinkTab)
            {
                NewRankShrinkTab.SetActive(true);
            }
            if (NewRankTab)
            {
                NewRankTab.SetActive(false);
            }

            // The collapsed list is rebound here because no finish callback will do it on this
            // path.
            RefreshShrinkNewRankView();
        }
    }

    /// <summary>
    /// Runs when the position tween ends. It rebinds the list for the new state, then fades the
    /// matching node from its current alpha to 1 over 0.4 seconds.
    /// </summary>
    void OnNewExpandRankFinished()
    {
        if (mCurExpand)
        {
            RefreshNewRankView();

            if (NewExpandRankViewNode)
            {
                // When no alpha tween can be started, the node is shown at once and mRankMoving is
                // cleared here instead of in OnNewExpandAlphaFinished.
                TweenAlpha alpha = UITweener.Begin<TweenAlpha>(NewExpandRankViewNode.gameObject, 0.4f);
                if (alpha)
                {
                    alpha.eventReceiver = this.gameObject;
                    alpha.callWhenFinished = "OnNewExpandAlphaFinished";
                    alpha.from = NewExpandRankViewNode.alpha;
                    alpha.to = 1f;
                }
                else
                {
                    mRankMoving = false;
                    NewExpandRankViewNode.alpha = 1f;
                }
            }
        }
        else
        {
            RefreshShrinkNewRankView();

            if (NewShrinkRankViewNode)
            {
                TweenAlpha alpha = UITweener.Begin<TweenAlpha>(NewShrinkRankViewNode.gameObject, 0.4f);
                if (alpha)
                {
                    alpha.eventReceiver = gameObject;
                    alpha.callWhenFinished = "OnNewExpandAlphaFinished";
                    alpha.from = NewShrinkRankViewNode.alpha;
                    alpha.to = 1f;
                }
                else
                {
                    mRankMoving = false;
                    NewShrinkRankViewNode.alpha = 1f;
                }
            }
        }
    }

    /// <summary>
    /// Last step of an expand or collapse; from here on the board accepts new toggles.
    /// </summary>
    void OnNewExpandAlphaFinished()
    {
        mRankMoving = false;
    }

    void RefreshOpenItemTexture()
    {
        // Reloads the portrait of every expanded row. It returns when the list has no rows yet.
        List<Transform> tranList = NewRankView.GetItemList();
        if (tranList == null || tranList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < tranList.Count; i++)
        {
            FRankingItem item = tranList[i].GetComponent<FRankingItem>();
            if (null != item)
            {
                item.RefreshTexture();
            }
        }
    }

    void RefreshShrinkItemTexture()
    {
        List<Transform> tranList = NewShrinkRankView.GetItemList();
        if (tranList == null || tranList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < tranList.Count; i++)
        {
            FRankingItemSimple item = tranList[i].GetComponent<FRankingItemSimple>();
            if (null != item)
            {
                item.RefreshTexture();
            }
        }
    }

    void RefreshRankItemById(UInt64 gId)
    {
        // A single-row refresh only applies to the four friend views, because only friend rows are
        // looked up by gid. Area views ignore it.
        switch (mCurRankViewType)
        {
            case ERankViewType.RVT_FriendChalg:
            case ERankViewType.RVT_FriendPVP:
            case ERankViewType.RVT_FriendFreePVP:
            case ERankViewType.RVT_FriendMultPVE:
                RefreshItemOneByType(gId);
                break;
            default:
                break;
        }
    }

    void RefreshItemOneByType(UInt64 gId)
    {
        List<Transform> tranList = NewRankView.GetItemList();
        if (tranList == null || tranList.Count == 0)
        {
            return;
        }
        // Stops at the first row whose NowGid matches. A gid not on screen changes nothing.
        for (int i = 0; i < tranList.Count; i++)
        {
            FRankingItem item = tranList[i].GetComponent<FRankingItem>();
            if (null != item && item.NowGid == gId)
                {
                item.RefreshSelf();
                    return;
                }
            }
        }


    void RefreshNewRankView()
    {
        // GetShowIndex gives the position the scroll view starts at for this view type.
        int index = FRankManager.Instance.GetShowIndex(mCurRankViewType);

        switch (mCurRankViewType)
        {
            case ERankViewType.RVT_FriendChalg:
                {
                    FRankManager.Instance.SortFriendRankForChalg();
                    FRankManager.Instance.calculateRankResetTime();
                    mListFriendChallenge = FRankManager.Instance.FriendChgleRankList;
                    // Binds the row count and the filler for this view. The filler reads the field
                    // assigned on the line before, so both must stay in this order.
                    NewRankView.BindDataSource(mListFriendChallenge.Count, UpdateEndLessItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_FriendPVP:
                {
                    FRankManager.Instance.SortFriendRankForPVP();
                    FRankManager.Instance.calculateAreaPVPRankResetTime();
                    friendPvpRankList = FRankManager.Instance.FriendPVPRankList;
                    NewRankView.BindDataSource(friendPvpRankList.Count, UpdateFriendPVPItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_FriendFreePVP:
                {
                    FRankManager.Instance.SortFriendRankForFreePVP();
                    FRankManager.Instance.calculateAreaPVPRankResetTime();
                    friendFreePvpRankList = FRankManager.Instance.FriendFreePVPRankList;
                    NewRankView.BindDataSource(friendFreePvpRankList.Count, UpdateFriendFreePVPItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_FriendMultPVE:
                {
                    FRankManager.Instance.SortFriendRankForMultPVE();
                    FRankManager.Instance.calculateAreaMultPVERankResetTime();
                    friendMultPVERankList = FRankManager.Instance.FriendMultPVERankList;
                    NewRankView.BindDataSource(friendMultPVERankList.Count, UpdateFriendMultPVEItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_AreaChalg:
                {
                    FRankManager.Instance.SortAreaRankForChalg();
                    FRankManager.Instance.calculateAreaChgleRankResetTime();
                    mListAreaChallenge = FRankManager.Instance.AreaChgleRankList;
                    NewRankView.BindDataSource(mListAreaChallenge.Count, UpdateAreaChallengeItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_AreaPVP:
                {
                    FRankManager.Instance.SortAreaRankForPVP();
                    FRankManager.Instance.calculateAreaPVPRankResetTime();
                    mListAreaPVP = FRankManager.Instance.AreaPVPRankList;
                    NewRankView.BindDataSource(mListAreaPVP.Count, UpdateAreaPVPItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_AreaFreePVP:
                {
                    FRankManager.Instance.SortAreaRankForFreePVP();
                    FRankManager.Instance.calculateAreaPVPRankResetTime();
                    mListAreaFreePVP = FRankManager.Instance.AreaFreePVPRankList;
                    NewRankView.BindDataSource(mListAreaFreePVP.Count, UpdateAreaFreePVPItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_AreaMultPVE:
                {
                    FRankManager.Instance.SortAreaRankForMultPVE();
                    FRankManager.Instance.calculateAreaMultPVERankResetTime();
                    mListAreaMultPVE = FRankManager.Instance.AreaMultPVERankList;
                    NewRankView.BindDataSource(mListAreaMultPVE.Count, UpdateAreaMultPVEItemByIndex, index);
                }
                break;
        }

        // The reset-time label is rewritten after every rebind of the expanded list.
        ShowRankTipsInfo(mCurRankViewType);
    }

    void RefreshShrinkNewRankView()
    {
        // Same sorting and list choice as RefreshNewRankView, but with the compact fillers and
        // without recalculating reset times.
        int index = FRankManager.Instance.GetShowIndex(mCurRankViewType);

        switch (mCurRankViewType)
        {
            case ERankViewType.RVT_FriendChalg:
                {
                    FRankManager.Instance.SortFriendRankForChalg();
                    mListFriendChallenge = FRankManager.Instance.FriendChgleRankList;
                    // The collapsed list shares its list fields with the expanded one, so both
                    // always show the same sorted data.
                    NewShrinkRankView.BindDataSource(mListFriendChallenge.Count, UpdateChgleShrinkNewRankItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_FriendPVP:
                {
                    FRankManager.Instance.SortFriendRankForPVP();
                    friendPvpRankList = FRankManager.Instance.FriendPVPRankList;
                    NewShrinkRankView.BindDataSource(friendPvpRankList.Count, UpdatePVPShrinkNewRankItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_FriendFreePVP:
                {
                    FRankManager.Instance.SortFriendRankForFreePVP();
                    friendFreePvpRankList = FRankManager.Instance.FriendFreePVPRankList;
                    NewShrinkRankView.BindDataSource(friendFreePvpRankList.Count, UpdateFreePVPShrinkNewRankItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_FriendMultPVE:
                {
                    FRankManager.Instance.SortFriendRankForMultPVE();
                    friendMultPVERankList = FRankManager.Instance.FriendMultPVERankList;
                    NewShrinkRankView.BindDataSource(friendMultPVERankList.Count, UpdateMultPVEShrinkNewRankItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_AreaChalg:
                {
                    FRankManager.Instance.SortAreaRankForChalg();
                    mListAreaChallenge = FRankManager.Instance.AreaChgleRankList;
                    NewShrinkRankView.BindDataSource(mListAreaChallenge.Count, UpdateAreaChgleShrinkNewRankItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_AreaPVP:
                {
                    FRankManager.Instance.SortAreaRankForPVP();
                    mListAreaPVP = FRankManager.Instance.AreaPVPRankList;
                    NewShrinkRankView.BindDataSource(mListAreaPVP.Count, UpdateAreaPVPShrinkNewRankItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_AreaFreePVP:
                {
                    FRankManager.Instance.SortAreaRankForFreePVP();
                    mListAreaFreePVP = FRankManager.Instance.AreaFreePVPRankList;
                    NewShrinkRankView.BindDataSource(mListAreaFreePVP.Count, UpdateAreaFreePVPShrinkNewRankItemByIndex, index);
                }
                break;
            case ERankViewType.RVT_AreaMultPVE:
                {
                    FRankManager.Instance.SortAreaRankForMultPVE();
                    mListAreaMultPVE = FRankManager.Instance.AreaMultPVERankList;
                    NewShrinkRankView.BindDataSource(mListAreaMultPVE.Count, UpdateAreaMultPVEShrinkNewRankItemByIndex, index);
                }
                break;
        }
    }

    void RefreshRankTab()
    {
        // Every tab is cleared first, so exactly one tab ends up selected, chosen from the current
        // view type.
        UnSelectToggleBtn(NewFriendChalgTab);
        UnSelectToggleBtn(NewFriendPVPTab);
        UnSelectToggleBtn(NewFriendFreePVPTab);
        UnSelectToggleBtn(NewFriendMultPVETab);
        UnSelectToggleBtn(NewAreaChalgTab);
        UnSelectToggleBtn(NewAreaPVPTab);
        UnSelectToggleBtn(NewAreaFreePVPTab);
        UnSelectToggleBtn(NewAreaMultPVETab);
        if (NewFriendChalgTab02)
        {
            UnSelectToggleBtn(NewFriendChalgTab02);
        }
        if (NewFriendPVPTab02)
        {
            UnSelectToggleBtn(NewFriendPVPTab02);
        }
        if (NewAreaChalgTab02)
        {
            UnSelectToggleBtn(NewAreaChalgTab02);
        }
        if (NewAreaPVPTab02)
        {
            UnSelectToggleBtn(NewAreaPVPTab02);
        }
        // The friend scope shows the friend tabs and the switch to area, and the area scope does
        // the reverse. The current type comes from the remembered type of the chosen scope.
        if (mIsFriendRankView)
        {
            mCurRankViewType = mCurFriendRankViewType;

            if (NewAreaChalgTab)
            {
                NewAreaChalgTab.SetActive(false);
            }
            if (NewAreaPVPTab)
            {
                NewAreaPVPTab.SetActive(false);
            }
            if (NewAreaFreePVPTab)
            {
                NewAreaFreePVPTab.SetActive(false);
            }
            if (NewAreaMultPVETab)
            {
                NewAreaMultPVETab.SetActive(false);
            }
            if (NewFriendChalgTab)
            {
                NewFriendChalgTab.SetActive(true);
            }
            if (NewFriendPVPTab)
            {
                NewFriendPVPTab.SetActive(true);
            }
            if (NewFriendFreePVPTab)
            {
                NewFriendFreePVPTab.SetActive(true);
            }
            if (NewFriendMultPVETab)
            {
                NewFriendMultPVETab.SetActive(true);
            }
            if (FriendTabSwitch)
            {
                FriendTabSwitch.SetActive(false);
            }
            if (AreaRankTabSwitch)
            {
                AreaRankTabSwitch.SetActive(true);
            }
            if (NewAreaChalgTab02)
            {
                NewAreaChalgTab02.SetActive(false);
            }
            if (NewAreaPVPTab02)
            {
                NewAreaPVPTab02.SetActive(false);
            }
            if (NewFriendChalgTab02)
            {
                NewFriendChalgTab02.SetActive(true);
            }
            if (NewFriendPVPTab02)
            {
                NewFriendPVPTab02.SetActive(true);
            }

        }
        else
        {
            // Restores the last area tab, which is RVT_AreaChalg until an area tab is clicked.
            mCurRankViewType = mCurAreaRankViewType;

            if (NewAreaChalgTab)
            {
                NewAreaChalgTab.SetActive(true);
            }
            if (NewAreaPVPTab)
            {
                NewAreaPVPTab.SetActive(true);
            }
            if (NewAreaFreePVPTab)
            {
                NewAreaFreePVPTab.SetActive(true);
            }
            if (NewAreaMultPVETab)
            {
                NewAreaMultPVETab.SetActive(true);
            }
            if (NewFriendChalgTab)
            {
                NewFriendChalgTab.SetActive(false);
            }
            if (NewFriendPVPTab)
            {
                NewFriendPVPTab.SetActive(false);
            }
            if (NewFriendFreePVPTab)
            {
                NewFriendFreePVPTab.SetActive(false);
            }
            if (NewFriendMultPVETab)
            {
                NewFriendMultPVETab.SetActive(false);
            }
            if (FriendTabSwitch)
            {
                FriendTabSwitch.SetActive(true);
            }
            if (AreaRankTabSwitch)
            {
                AreaRankTabSwitch.SetActive(false);
            }
            if (NewAreaChalgTab02)
            {
                NewAreaChalgTab02.SetActive(true);
            }
            if (NewAreaPVPTab02)
            {
                NewAreaPVPTab02.SetActive(true);
            }
            if (NewFriendChalgTab02)
            {
                NewFriendChalgTab02.SetActive(false);
            }
            if (NewFriendPVPTab02)
            {
                NewFriendPVPTab02.SetActive(false);
            }
        }

        //////////////////////////////////////////

        if (FRankManager.Instance.IsHidePVERank)
        {
            // With PVE ranks hidden, the tabNoPVE bar replaces tabWithPVE.
            if (tabWithPVE)
            {
                tabWithPVE.SetActive(false);
            }

            if (tabNoPVE)
            {
                tabNoPVE.SetActive(true);
            }
        }
        else
        {
            if (tabWithPVE)
            {
                tabWithPVE.SetActive(true);
            }

            if (tabNoPVE)
            {
                tabNoPVE.SetActive(false);
            }
        }

        if (FRankManager.Instance.IsHidePVERank)
        {
            switch (mCurRankViewType)
            {
                // In this mode only the four ...02 tabs exist, so a current type of FreePVP or
                // MultPVE selects no tab.
                case ERankViewType.RVT_FriendChalg:
                    SelectToggleBtn(NewFriendChalgTab02);
                    break;
                case ERankViewType.RVT_FriendPVP:
                    SelectToggleBtn(NewFriendPVPTab02);
                    break;
                case ERankViewType.RVT_AreaChalg:
                    SelectToggleBtn(NewAreaChalgTab02);
                    break;
                case ERankViewType.RVT_AreaPVP:
                    SelectToggleBtn(NewAreaPVPTab02);
                    break;
                default:
                    break;
            }
        }
        else
        {
            // With PVE ranks shown, each of the eight view types selects its primary tab.
            switch (mCurRankViewType)
            {
                case ERankViewType.RVT_FriendChalg:
                    SelectToggleBtn(NewFriendChalgTab);
                    break;
                case ERankViewType.RVT_FriendPVP:
                    SelectToggleBtn(NewFriendPVPTab);
                    break;
                case ERankViewType.RVT_FriendFreePVP:
                    SelectToggleBtn(NewFriendFreePVPTab);
                    break;
                case ERankViewType.RVT_FriendMultPVE:
                    SelectToggleBtn(NewFriendMultPVETab);
                    break;
                case ERankViewType.RVT_AreaChalg:
                    SelectToggleBtn(NewAreaChalgTab);
                    break;
                case ERankViewType.RVT_AreaPVP:
                    SelectToggleBtn(NewAreaPVPTab);
                    break;
                case ERankViewType.RVT_AreaFreePVP:
                    SelectToggleBtn(NewAreaFreePVPTab);
                    break;
                case ERankViewType.RVT_AreaMultPVE:
                    SelectToggleBtn(NewAreaMultPVETab);
                    break;
            }
        }
    }

    void UpdateChgleShrinkNewRankItemByIndex(Transform tran, int index)
    {
        // Compact row filler for friend challenge. Like the expanded friend fillers, it uses the
        // index unchecked.
        FRankingItemSimple item = tran.GetComponent<FRankingItemSimple>();
        if (item != null)
        {
            item.UpdateByFriendGid(mListFriendChallenge[index], index);
        }
    }

    void UpdatePVPShrinkNewRankItemByIndex(Transform tran, int index)
    {
        FRankingItemSimple item = tran.GetComponent<FRankingItemSimple>();
        if (item != null)
        {
            item.UpdateByFriendGid(friendPvpRankList[index], index);
        }
    }

    void UpdateFreePVPShrinkNewRankItemByIndex(Transform tran, int index)
    {
        FRankingItemSimple item = tran.GetComponent<FRankingItemSimple>();
        if (item != null)
        {
            item.UpdateByFriendGid(friendFreePvpRankList[index], index);
        }
    }

    void UpdateMultPVEShrinkNewRankItemByIndex(Transform tran, int index)
    {
        FRankingItemSimple item = tran.GetComponent<FRankingItemSimple>();
        if (item != null)
        {
            item.UpdateByFriendGid(friendMultPVERankList[index], index);
        }
    }

    void UpdateAreaChgleShrinkNewRankItemByIndex(Transform tran, int index)
    {
        FRankingItemSimple item = tran.GetComponent<FRankingItemSimple>();
        // Compact area rows get only the gid and the vip and login fields; name and score come
        // only on the expanded rows.
        if (item != null && index < mListAreaChallenge.Count)
        {
            item.UpdateByAreaPlayerGid(index, mListAreaChallenge[index].ullPlayerID, mListAreaChallenge[index].bGameVip, mListAreaChallenge[index].bPlatVip, mListAreaChallenge[index].chPlatLogin);
        }
    }

    void UpdateAreaPVPShrinkNewRankItemByIndex(Transform tran, int index)
    {
        FRankingItemSimple item = tran.GetComponent<FRankingItemSimple>();
        if (item != null && index < mListAreaPVP.Count)
        {
            item.UpdateByAreaPlayerGid(index, mListAreaPVP[index].ullPlayerID, mListAreaPVP[index].bGameVip, mListAreaPVP[index].bPlatVip, mListAreaPVP[index].chPlatLogin);
        }
    }

    void UpdateAreaFreePVPShrinkNewRankItemByIndex(Transform tran, int index)
    {
        FRankingItemSimple item = tran.GetComponent<FRankingItemSimple>();
        if (item != null && index < mListAreaFreePVP.Count)
        {
            item.UpdateByAreaPlayerGid(index, mListAreaFreePVP[index].ullPlayerID, mListAreaFreePVP[index].bGameVip, mListAreaFreePVP[index].bPlatVip, mListAreaFreePVP[index].chPlatLogin);
        }
    }

    void UpdateAreaMultPVEShrinkNewRankItemByIndex(Transform tran, int index)
    {
        FRankingItemSimple item = tran.GetComponent<FRankingItemSimple>();
        if (item != null && index < mListAreaMultPVE.Count)
        {
            item.UpdateByAreaPlayerGid(index, mListAreaMultPVE[index].ullPlayerID, mListAreaMultPVE[index].bGameVip, mListAreaMultPVE[index].bPlatVip, mListAreaMultPVE[index].chPlatLogin);
        }
    }

    void OnClickNewFriendChalgTab(GameObject go)
    {
        // Each tab click sets both the current type and the remembered type of its scope, then
        // rebinds only the expanded list.
        FGameRoot.UnloadUnusedAssets();

        mCurRankViewType = ERankViewType.RVT_FriendChalg;
        mCurFriendRankViewType = ERankViewType.RVT_FriendChalg;

        RefreshNewRankView();
    }

    void OnClickNewFriendPVPTab(GameObject go)
    {
        FGameRoot.UnloadUnusedAssets();

        mCurRankViewType = ERankViewType.RVT_FriendPVP;
        mCurFriendRankViewType = ERankViewType.RVT_FriendPVP;

        RefreshNewRankView();
    }

    void OnClickNewFriendFreePVPTab(GameObject go)
    {
        FGameRoot.UnloadUnusedAssets();

        mCurRankViewType = ERankViewType.RVT_FriendFreePVP;
        mCurFriendRankViewType = ERankViewType.RVT_FriendFreePVP;

        RefreshNewRankView();
    }

    void OnClickNewFriendMultPVETab(GameObject go)
    {
        FGameRoot.UnloadUnusedAssets();

        mCurRankViewType = ERankViewType.RVT_FriendMultPVE;
        mCurFriendRankViewType = ERankViewType.RVT_FriendMultPVE;

        RefreshNewRankView();
    }

    void OnClickNewAreaChalgTab(GameObject go)
    {
        FGameRoot.UnloadUnusedAssets();

        mCurRankViewType = ERankViewType.RVT_AreaChalg;
        mCurAreaRankViewType = ERankViewType.RVT_AreaChalg;

        RefreshNewRankView();
    }

    void OnClickNewAreaPVPTab(GameObject go)
    {
        FGameRoot.UnloadUnusedAssets();

        mCurRankViewType = ERankViewType.RVT_AreaPVP;
        mCurAreaRankViewType = ERankViewType.RVT_AreaPVP;

        RefreshNewRankView();
    }

    void OnClickNewAreaFreePVPTab(GameObject go)
    {
        FGameRoot.UnloadUnusedAssets();

        mCurRankViewType = ERankViewType.RVT_AreaFreePVP;
        mCurAreaRankViewType = ERankViewType.RVT_AreaFreePVP;

        RefreshNewRankView();
    }

    void OnClickNewAreaMultPVETab(GameObject go)
    {
        FGameRoot.UnloadUnusedAssets();

        mCurRankViewType = ERankViewType.RVT_AreaMultPVE;
        mCurAreaRankViewType = ERankViewType.RVT_AreaMultPVE;

        RefreshNewRankView();
    }

    void OnClickSwitchFriendRankView(GameObject go)
    {
        // Switching scope rebuilds the tab bar, which also picks the remembered type, and then
        // rebinds the expanded list.
        mIsFriendRankView = true;
        RefreshRankTab();
        RefreshNewRankView();
    }

    void OnClickSwitchAreaRankView(GameObject go)
    {
        mIsFriendRankView = false;
        RefreshRankTab();
        RefreshNewRankView();
    }
    #endregion

    #region 新兵特训
    void OnNewerTask(GameObject go)
    {
        // Uses the stage curtain without a null check. FFrontEndHUD.mainPagePanel is this
        // instance, set in Awake, so the ActionFadeOut below slides this page out.
        FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFENewerGoalState), null);

        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }

        if (FFrontEndHUD.Instance.mainPagePanel)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
    }

    void SetNewerTask()
    {
        // The button shows outside Apple review whenever FTaskSysMgr has a newer-goal dictionary,
        // even an empty one.
        if (btnNewerTask)
        {
            if (!FGlobalMiscData.Instance.isAppleReview
                && FTaskSysMgr.Instance.dicNewerGoal != null
                )
            {
                btnNewerTask.SetActive(true);

                if (newerAwardPoint)
                {
                    if (newerUnfinishPoint)
                    {
                        newerUnfinishPoint.SetActive(false);
                    }

                    if (FTaskSysMgr.Instance.CheckNewerAwardTask())
                    {
                        newerAwardPoint.SetActive(true);
                    }
                    else
                    {
                        newerAwardPoint.SetActive(false);

                        if (FTaskSysMgr.Instance.CheckNewerUnfinishTask() && newerUnfinishPoint)
                        {
                            newerUnfinishPoint.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                btnNewerTask.SetActive(false);
            }
        }
    }
    #endregion

    #region 警报系统

    void OnAlarm(GameObject go)
    {
        // Clears the persisted "new" flag on any click, including clicks outside the alarm window.
        if (alarmNew)
        {
            FGlobalMiscData.Instance.AlarmSysNew = false;
            alarmNew.SetActive(false);
        }

        // 若不在开启时间, 则刷新按钮显示
        if (!FAlarmMgr.Instance.isInAlarmTime())
        {
            // Outside the alarm window, the button display is rebuilt (which may hide it) and no
            // state change happens.
            SetAlarmShow();
            return;
        }

        FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEAlarmTaskState), null);

        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }

        if (FFrontEndHUD.Instance.mainPagePanel)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
    }

    public void SetAlarmShow()
    {
        // Hidden first, then shown only when FAlarmMgr exists and reports the icon should show.
        if (btnAlarm)
        {
            btnAlarm.SetActive(false);

            if (FAlarmMgr.Instance != null)
            {
                btnAlarm.SetActive(FAlarmMgr.Instance.IsShowAlarmIcon());
            }
        }
        if (alarmNew)
        {
            alarmNew.SetActive(false);

            // alarmNew reads btnAlarm.activeSelf, so btnAlarm must be assigned whenever alarmNew
            // is.
            if (btnAlarm.activeSelf && FGlobalMiscData.Instance != null)
            {
                alarmNew.SetActive(FGlobalMiscData.Instance.AlarmSysNew);
            }
        }
    }

    #endregion
    #region 突击特训系统

    void OnOlderTask(GameObject go)
    {
        FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEOlderGoalState), null);

        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }

        if (FFrontEndHUD.Instance.mainPagePanel)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
    }

    void SetOlderTask()
    {
        // Guest logins leave the button as it is. For others it shows outside Apple review when
        // older goals exist and neither the year festival nor the spring festival is running.
        if (btnOlderTask && !FGlobalMiscData.Instance.IsGuestLogin)
        {
            if (!FGlobalMiscData.Instance.isAppleReview && FTaskSysMgr.Instance.dicOlderGoal != null &&
                FYearFestivalMgr.Instance.GetYearFestivalStage() == FestivalStage.None &&
                !FSpringFestivalMgr.Instance.IsSpringFestivalOpen())
            {
                btnOlderTask.SetActive(true);

                if (olderTaskPoint)
                {
                    olderTaskPoint.SetActive(FTaskSysMgr.Instance.CheckIsOlderGoalAward() || FTaskSysMgr.Instance.CheckIsNewStartOlderGoal());
                }
            }
            else
            {
                btnOlderTask.SetActive(false);
            }
        }
    }

    #endregion

    #region 成就系统-详情
    void OnRoleDetail(GameObject go)
    {
        // Nothing happens when the achievement function is disabled.
        if (FAchievementMgr.Instance.IsFuncDisable())
        {
            return;
        }

        // Opens the achievements screen on the player's own detail page: show type 2 with isFriend
        // false. Both the curtain and the panel must exist.
        if (FFrontEndHUD.Instance.uiStageCurtain != null && null != FFrontEndHUD.Instance.achievementPanel)
        {
            FFrontEndHUD.Instance.achievementPanel.curShowType = 2;
            FFrontEndHUD.Instance.achievementPanel.isFriend = false;
            FFEStateManager.Instance.ReplaceState(typeof(FFEAchievementState), null);
        }
    }
    #endregion

    #region 角色信息左下角的领袖信息

    void ShowRoleInfoPanel()
    {
        // The level cap defaults to FGlobalMiscData.MAX_LEVEL and is replaced by the iValue of
        // global config record 50011 when that record exists.
        int maxLv = FGlobalMiscData.MAX_LEVEL;
        var globalCfg = FTableMgr.Instance.globalCfg.FindRecord(50011);
        if (globalCfg != null)
        {
            maxLv = globalCfg.iValue;
        }

        if (LabelRoleName && FGlobalPlayerData.Instance.AccountInfo != null)
        {
            // The account name is converted from its byte field through FTableMgr.BytesToString.
            string tempBytes = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);

            LabelRoleName.text = tempBytes;
        }

        // The portrait is requested only while the texture is empty, so it is fetched once per
        // texture.
        if (TextureRoleIcon && TextureRoleIcon.mainTexture == null)
        {
            MSDKUserMgr.Instance.GetSelfIcon(ref TextureRoleIcon);
        }

        // Level, power and the experience bar all come from the active role. When no role is found
        // they show "Lv.0", "0" and an empty bar.
        int gid = FRoleManager.Instance.GetActiveRoleGID();
        FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(gid);

        if (LabelRoleLvL)
        {
            if (roleData != null)
            {
                LabelRoleLvL.text = roleData.level.ToString();

                if (maxLvFlag)
                {
                    // The max-level flag shows once the level reaches the cap. For example, with a
                    // cap of 60, levels 60 and above show it.
                    maxLvFlag.SetActive(roleData.level >= maxLv);
                }
            }
            else
            {
                LabelRoleLvL.text = "Lv.0";

                if (maxLvFlag)
                {
                    maxLvFlag.SetActive(false);
                }
            }
        }

        if (LabelRoelPower)
        {
            if (roleData != null)
            {
                LabelRoelPower.text = roleData.attrCalculator.BattlePower.ToString();
            }
            else
            {
                LabelRoelPower.text = "0";
            }
        }

        if (LabelRoleWeaponPower)
        {
            PlayListDetail playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
            if (null == playerWeaponInfo)
            {
                LabelRoleWeaponPower.text = "0";
            }
            else
            {
                FWeaponProp weaponInfo = StorageModule.Instance.GetWeaponInfo(playerWeaponInfo.iMainHandID);
                if (null != weaponInfo)
                {
                    LabelRoleWeaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(weaponInfo.weaponDetail, true).ToString();
                }
                else
                {
                    LabelRoleWeaponPower.text = "0";
                }
            }
        }

        //GameVip
        if (LabelRoleVIPLevel)
        {
            // The game VIP badge (the label's parent) hides when the level is 0 or less or when
            // FGlobalPlayerData.IsShowGameVip is off.
            if (FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)
            {
                LabelRoleVIPLevel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                LabelRoleVIPLevel.gameObject.transform.parent.gameObject.SetActive(true);
                LabelRoleVIPLevel.text = FGlobalPlayerData.Instance.VipLevel.ToString();
            }
        }

        //Plat Vip
        if (spPlatVip != null)
        {
            string vipSprName = string.Empty;
            // The platform VIP sprite shows only when FGlobalMiscData.IsShowPlatVip and
            // GetPlatVipDesc both return true.
            bool isSpName = FRoleManager.Instance.GetPlatVipDesc(FGlobalPlayerData.Instance.PlatformLevel, FGlobalPlayerData.Instance.GameCenterLogin, out vipSprName);

            if (FGlobalMiscData.Instance.IsShowPlatVip() && isSpName)
            {
                spPlatVip.spriteName = vipSprName;
                spPlatVip.gameObject.SetActive(true);
            }
            else
            {
                spPlatVip.gameObject.SetActive(false);
            }
        }
        // UpdatePlatVipInfo sets the sprite name again from GetPlatVipDesc and hides the open-VIP
        // button.
        UpdatePlatVipInfo();

        if (ProgressRoleExp)
        {
            if (roleData != null)
            {
                // Progress within the current level is curExp minus GetLevelTotalExp(level - 1),
                // divided by GetLeveUpNeedExp(level - 1). For example, a total of 1000, curExp
                // 1300 and a need of 600 give 300 / 600 = 0.5.
                float curExp = roleData.curExp - roleData.GetLevelTotalExp(roleData.level - 1);
                float LvUpExp = roleData.GetLeveUpNeedExp(roleData.level - 1);

                // A need of 0.1 or less shows an empty bar, so the division below never runs with
                // a zero or near-zero divisor.
                if (LvUpExp - UI_Trans_Delay_Time <= 0)
                {
                    ProgressRoleExp.value = 0f;
                }
                else
                {
                    ProgressRoleExp.value = curExp / LvUpExp;
                }

                //Hide the progress bar when reached max level.
                ProgressRoleExp.gameObject.SetActive(roleData.level < maxLv);
            }
            else
            {
                ProgressRoleExp.value = 0f;
            }
        }
    }

    #endregion


    void ShowRankTipsInfo(ERankViewType type)
    {
        // Writes the reset countdown for the current view type. It does nothing when the label or
        // FRankManager is missing.
        if (LabelRankResetTime == null)
        {
            return;
        }
        if (FRankManager.Instance == null)
        {
            return;
        }
        switch (mCurRankViewType)
        {
            case ERankViewType.RVT_FriendChalg:
                {
                    // Friend challenge time is in hours. Below HOURS_PER_DAY it shows hours as
                    // they are; otherwise days as RankResetTime / HOURS_PER_DAY + 1. With 24 hours
                    // per day, a value of 30 shows 2.
                    if (FRankManager.Instance.RankResetTime < FRankManager.HOURS_PER_DAY)
                    {
                        LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_FRIEND_CHGLE_HOUR), FRankManager.Instance.RankResetTime);
                    }
                    else
                    {
                        LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_FRIEND_CHGLE_DAY), FRankManager.Instance.RankResetTime / FRankManager.HOURS_PER_DAY + 1);
                    }
                }
                break;
            case ERankViewType.RVT_AreaChalg:
                {
                    // While area challenge settlement is running, the start countdown is shown, in
                    // minutes below MINUTES_PER_HOUR and in whole hours plus one above it.
                    if (FRankManager.Instance.AreaChgleClearing && FRankManager.Instance.AreaChgleStartTime > 0)
                    {
                        if (FRankManager.Instance.AreaChgleStartTime < FRankManager.MINUTES_PER_HOUR)
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_AREA_CHGLE_DOWN_MIN), FRankManager.Instance.AreaChgleStartTime);
                        }
                        else
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_AREA_CHGLE_DOWN_HOURS), FRankManager.Instance.AreaChgleStartTime / FRankManager.MINUTES_PER_HOUR + 1);
                        }
                    }
                    else if (FRankManager.Instance.AreaChgleResetTime > 0)
                    {
                        // Before the reset, the value is shown in minutes, then hours, then days.
                        // The larger units are divided down and have 1 added. When no time is
                        // left, message 200009 is shown.
                        if (FRankManager.Instance.AreaChgleResetTime < FRankManager.MINUTES_PER_HOUR)
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_AREA_CHGLE_OPEN_MIN), FRankManager.Instance.AreaChgleResetTime);
                        }
                        else if (FRankManager.Instance.AreaChgleResetTime < FRankManager.MINUTES_PER_DAY)
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_AREA_CHGLE_OPEN_HOURS), FRankManager.Instance.AreaChgleResetTime / FRankManager.MINUTES_PER_HOUR + 1);
                        }
                        else
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_AREA_CHGLE_OPEN_DAY), FRankManager.Instance.AreaChgleResetTime / FRankManager.MINUTES_PER_DAY + 1);
                        }
                    }
                    else
                    {
                        LabelRankResetTime.text = FTableMgr.Instance.GetPopMsgStr(200009);
                    }
                }
                break;
            case ERankViewType.RVT_FriendPVP:
            case ERankViewType.RVT_FriendFreePVP:
            case ERankViewType.RVT_AreaPVP:
            case ERankViewType.RVT_AreaFreePVP:
                {
                    // All four PVP views share one countdown. During settlement, a player placed
                    // on the area PVP rank sees the place next to the time.
                    if (FRankManager.Instance.PVPRankClearing && FRankManager.Instance.PVPRankStartTime > 0)
                    {
                        if (FRankManager.Instance.PVPRankStartTime < FRankManager.MINUTES_PER_HOUR)
                        {
                            if (FRankManager.Instance.PlaceOnAreaPVPRank > 0)
                            {
                                LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_AREA_PVP_ON_MIN), FRankManager.Instance.PlaceOnAreaPVPRank, FRankManager.Instance.PVPRankStartTime);
                            }
                            else
                            {
                                LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_AREA_PVP_DOWN_MIN), FRankManager.Instance.PVPRankStartTime);
                            }
                        }
                        else
                        {
                            if (FRankManager.Instance.PlaceOnAreaPVPRank > 0)
                            {
                                // Only this branch shows plain hours (PVPRankStartTime /
                                // MINUTES_PER_HOUR) without adding 1.
                                LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_AREA_PVP_ON_HOURS), FRankManager.Instance.PlaceOnAreaPVPRank, FRankManager.Instance.PVPRankStartTime / FRankManager.MINUTES_PER_HOUR);
                            }
                            else
                            {
                                LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_AREA_PVP_DOWN_HOURS), FRankManager.Instance.PVPRankStartTime / FRankManager.MINUTES_PER_HOUR + 1);
                            }
                        }
                    }
                    else if (FRankManager.Instance.PVPRankResetTime > 0)
                    {
                        if (FRankManager.Instance.PVPRankResetTime < FRankManager.MINUTES_PER_HOUR)
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_FRIEND_PVP_OPEN_MIN), FRankManager.Instance.PVPRankResetTime);
                        }
                        else if (FRankManager.Instance.PVPRankResetTime < FRankManager.MINUTES_PER_DAY)
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_FRIEND_PVP_OPEN_HOURS), FRankManager.Instance.PVPRankResetTime / FRankManager.MINUTES_PER_HOUR + 1);
                        }
                        else
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_FRIEND_PVP_OPEN_DAY), FRankManager.Instance.PVPRankResetTime / FRankManager.MINUTES_PER_DAY + 1);
                        }
                    }
                    else
                    {
                        LabelRankResetTime.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.RANK_FRIEND_PVP_CLOSE);
                    }
                }
                break;
            case ERankViewType.RVT_FriendMultPVE:
            case ERankViewType.RVT_AreaMultPVE:
                {
                    // Co-op settlement and reset follow the area challenge pattern, with their own
                    // message ids.
                    if (FRankManager.Instance.AreaMultPVEClearing && FRankManager.Instance.AreaMultPVEStartTime > 0)
                    {
                        if (FRankManager.Instance.AreaMultPVEStartTime < FRankManager.MINUTES_PER_HOUR)
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(200035), FRankManager.Instance.AreaMultPVEStartTime);
                        }
                        else
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(200033), FRankManager.Instance.AreaMultPVEStartTime / FRankManager.MINUTES_PER_HOUR + 1);
                        }
                    }
                    else if (FRankManager.Instance.AreaMultPVEResetTime > 0)
                    {
                        if (FRankManager.Instance.AreaMultPVEResetTime < FRankManager.MINUTES_PER_HOUR)
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(200038), FRankManager.Instance.AreaMultPVEResetTime);
                        }
                        else if (FRankManager.Instance.AreaMultPVEResetTime < FRankManager.MINUTES_PER_DAY)
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(200037), FRankManager.Instance.AreaMultPVEResetTime / FRankManager.MINUTES_PER_HOUR + 1);
                        }
                        else
                        {
                            LabelRankResetTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(200036), FRankManager.Instance.AreaMultPVEResetTime / FRankManager.MINUTES_PER_DAY + 1);
                        }
                    }
                    else
                    {
                        LabelRankResetTime.text = FTableMgr.Instance.GetPopMsgStr(200009);
                    }
                }
                break;
            default:
                break;
        }
    }

    #region 周年庆活动

    void OnYearFestival(GameObject go)
    {
        FYearFestivalMgr.Instance.OpenYearActPanel();
    }

    private void SetYearFestival()
    {
        // The button shows for any festival stage other than None.
        var stage = FYearFestivalMgr.Instance.GetYearFestivalStage();

        if (btnYearFestival)
        {
            btnYearFestival.SetActive(stage != FestivalStage.None);
        }

        // 屏蔽功能判断
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            // With the shop system disabled, the year-festival button gets a lock icon and a grey
            // tint but stays clickable.
            if (yearFestivalLockGo)
            {
                yearFestivalLockGo.SetActive(true);
            }
            LockMainButton(btnYearFestival);
        }
        else
        {
            if (yearFestivalLockGo)
            {
                yearFestivalLockGo.SetActive(false);
            }
            UnLockMainButton(btnYearFestival);
        }

        // Stage One to Three map to the labels Year1 to Year3. Stage None leaves the label empty.
        string str = string.Empty;
        switch (stage)
        {
            case FestivalStage.One:
                str = "Year1";
                break;
            case FestivalStage.Two:
                str = "Year2";
                break;
            case FestivalStage.Three:
                str = "Year3";
                break;
        }
        if (yearFestivalDesc)
        {
            yearFestivalDesc.text = str;
        }
    }

    #endregion

    #region 经验加成活动
    private void SetExpAddBuff()
    {
        // Without a main role, hasExpAdd stays false and the buff button is hidden.
        var roleInfo = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        bool hasExpAdd = false;
        string buffTitle = string.Empty;
        string buffDesc = string.Empty;
        if (roleInfo != null)
        {
            // CheckHasExpAdd fills the flag, the title and the description through ref, based on
            // the role's level.
            FGlobalMiscData.Instance.CheckHasExpAdd(roleInfo.level, ref hasExpAdd, ref buffTitle, ref buffDesc);
        }

        if (btnExpAddBuff)
        {
            btnExpAddBuff.SetActive(hasExpAdd);
        }

        if (hasExpAdd)
        {
            if(expAddTitle)
            {
                expAddTitle.text = buffTitle;
            }
            if(expAddDesc)
            {
                expAddDesc.text = buffDesc;
            }
        }
    }
    #endregion

    #region 春节红包活动
    void OnSpringFestival(GameObject go)
    {
        // When the event has closed since the button was shown, tip 700639 appears and the button
        // is refreshed, which hides it.
        if (!FSpringFestivalMgr.Instance.IsSpringFestivalOpen())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700639), 2.0f, 0f, 0f);
            SetSpringFestival();
            return;
        }
        FSpringFestivalMgr.Instance.ShowSpringPanel();
    }
    private void SetSpringFestival()
    {
        // The spring-festival button is visible exactly while the event is open.
        if (btnSpringFestival)
        {
            btnSpringFestival.SetActive(FSpringFestivalMgr.Instance.IsSpringFestivalOpen());
        }
    }
    #endregion

    #region 显示指引特效

    public void ShowTutorialTips()
    {
        // ButtonLevel is the parent of both tips, so nothing is shown without it.
        if (ButtonLevel == null)
        {
            return;
        }
        // Reuse depends only on the finger tip. Once it exists, the new tip is reactivated too if
        // it exists, and neither is rebuilt.
        if (_mTutorialHelp != null)
        {
            _mTutorialHelp.SetActive(true);
            if (_mTutorialNewHelp)
            {
                _mTutorialNewHelp.SetActive(true);
            }

            return;
        }

        CreateTutorialFingerTips();
        CreateTutorialNewTips();
    }

    public void HideTutoiralTips()
    {
        if (_mTutorialHelp != null)
        {
            _mTutorialHelp.SetActive(false);
        }

        if (_mTutorialNewHelp != null)
        {
            _mTutorialNewHelp.SetActive(false);
        }
    }

    public void DestroyTutorialTips()
    {
        // Destroys both tip objects and clears the fields, so the next ShowTutorialTips builds
        // them again.
        if (_mTutorialHelp)
        {
            DestroyObject(_mTutorialHelp.gameObject);
            _mTutorialHelp = null;
        }

        if (_mTutorialNewHelp)
        {
            DestroyObject(_mTutorialNewHelp);
            _mTutorialNewHelp = null;
        }
    }

    void CreateTutorialFingerTips()
    {
        // The prefab path comes from FDefaultValues. An empty path or a failed load leaves
        // _mTutorialHelp null, so a later show tries again.
        string fingerPath = FDefaultValues.Instance.GetString("UITutorialFingerClick");
        if (string.IsNullOrEmpty(fingerPath))
        {
            return;
        }
        // The load is synchronous: the asset is read right after Load returns.
        FLoadReq loadInfo = FResourceMgr.CreateLoadReq(fingerPath, ELoadResType.UI_InGame);
        FResourceMgr.Instance.Load(loadInfo);
        if (loadInfo == null || loadInfo.asset == null)
        {
            return;
        }

        // NGUITools.AddChild instantiates the prefab under ButtonLevel. The finger is then tilted
        // -45 degrees around z.
        _mTutorialHelp = NGUITools.AddChild(ButtonLevel, loadInfo.asset as GameObject);

        if (_mTutorialHelp)
        {
            _mTutorialHelp.transform.localEulerAngles = new Vector3(0f, 0f, -45f);
        }
    }
    void CreateTutorialNewTips()
    {
        string fingerPath = FDefaultValues.Instance.GetString("UITutorialNewTips");
        if (string.IsNullOrEmpty(fingerPath))
        {
            return;
        }

        FLoadReq loadInfo = FResourceMgr.CreateLoadReq(fingerPath, ELoadResType.UI_InGame);
        FResourceMgr.Instance.Load(loadInfo);

        if (loadInfo == null || loadInfo.asset == null)
        {
            return;
        }

        _mTutorialNewHelp = NGUITools.AddChild(ButtonLevel, loadInfo.asset as GameObject);

        if (_mTutorialNewHelp)
        {
            _mTutorialNewHelp.transform.localPosition = new Vector3(55f, 55f, 0f);
            _mTutorialNewHelp.transform.localEulerAngles = new Vector3(0f, 0f, -45f);
        }
    }
    #endregion

    #region 显示PVP自由移动New标识Icon
    public void ShowTutorialFreeMoveNewTips()
    {
        // Without ButtonPK there is no parent, so nothing is shown.
        if (ButtonPK == null)
        {
            return;
        }
        if (_mTutorialFreeMoveNewHelp != null)
        {
            _mTutorialFreeMoveNewHelp.SetActive(true);
            return;
        }

        CreateTutorialFreeMoveNewTips();
    }

    public void DestroyTutorialFreeMoveNewTips()
    {
        if (_mTutorialFreeMoveNewHelp)
        {
            DestroyObject(_mTutorialFreeMoveNewHelp);
            _mTutorialFreeMoveNewHelp = null;
        }
    }

    public void HideTutorialFreeMoveNewTips()
    {
        if (_mTutorialFreeMoveNewHelp)
        {
            _mTutorialFreeMoveNewHelp.SetActive(false);
        }
    }

    void CreateTutorialFreeMoveNewTips()
    {
        // Same loading pattern as the level tips. The result is placed at (166, 7) under ButtonPK,
        // tilted -45 degrees around z and reset to unit scale.
        string fingerPath = FDefaultValues.Instance.GetString("UITutorialFreeMoveNewTips");
        if (string.IsNullOrEmpty(fingerPath))
        {
            return;
        }
        FLoadReq loadInfo = FResourceMgr.CreateLoadReq(fingerPath, ELoadResType.UI_InGame);
        FResourceMgr.Instance.Load(loadInfo);
        if (loadInfo == null || loadInfo.asset == null)
        {
            return;
        }

        _mTutorialFreeMoveNewHelp = NGUITools.AddChild(ButtonPK, loadInfo.asset as GameObject);

        if (_mTutorialFreeMoveNewHelp)
        {
            _mTutorialFreeMoveNewHelp.transform.localPosition = new Vector3(166f, 7f, 0f);
            _mTutorialFreeMoveNewHelp.transform.localEulerAngles = new Vector3(0f, 0f, -45f);
            _mTutorialFreeMoveNewHelp.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    #endregion  

    #region 主界面排行榜倒计时刷新

    public void RefreshRankFriendHealthTime()
    {
        // Refreshes the timers on the expanded friend rows. It only runs while the page is
        // visible, the board is expanded and the view is friend challenge or friend PVP.
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (!mCurExpand)
        {
            return;
        }
        if (mCurRankViewType != ERankViewType.RVT_FriendChalg && mCurRankViewType != ERankViewType.RVT_FriendPVP)
        {
            return;
        }

        if (NewRankView == null)
        {
            return;
        }

        // Rows without an FRankingItem, or null entries, are skipped.
        List<Transform> itemList = NewRankView.GetItemList();

        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] != null)
            {
                FRankingItem item = itemList[i].GetComponent<FRankingItem>();
                if (item != null)
                {
                    item.UpdateHealthTime();
                }
            }
        }
    }
    #endregion  

    #region 聊天界面
    void OnChat(GameObject go)
    {
        //聊天功能锁判断
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_Chat_Lock) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            // With chat locked, tip 400048 shows for 2 seconds and the chat panel stays closed.
            string tempStr = FTableMgr.Instance.GetPopMsgStr(400048);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, tempStr, 2.0f, 0f, 0f);
            return;
        }

        // Opens chat on the All channel for both parameters with empty text, then lowers the
        // private-message dot.
        FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.All, EChatChn.All, string.Empty);

        if (newPrivatePoint)
        {
            newPrivatePoint.SetActive(false);
        }
    }

    void ShowChat()
    {
        // The preview container follows chatMgr.chatSwitch. It binds the MainPanel channel only
        // when chat is switched on and that channel has entries.
        if (chatText != null && chatText.transform.parent != null)
        {
            chatText.transform.parent.gameObject.SetActive(FGameRoot.Instance.chatMgr.chatSwitch);
            if (FGameRoot.Instance.chatMgr.chatSwitch && FGameRoot.Instance.chatMgr.dicExternalChats.ContainsKey(EChatChn.MainPanel))
            {
                chatText.BindDataSource(FGameRoot.Instance.chatMgr.dicExternalChats[EChatChn.MainPanel]);
            }

            // The private dot reflects the unread count of the Private record. The dictionary must
            // hold that key, and newPrivatePoint must be assigned.
            if (FFrontEndHUD.Instance._chatPanel == null || !FFrontEndHUD.Instance._chatPanel.gameObject.activeSelf)
            {
                newPrivatePoint.SetActive(FGameRoot.Instance.chatMgr.dicChatRecord[EChatChn.Private].unreadCnt > 0);
            }
        }
    }

    #endregion

    #region 多人PVE组队指定下的显示处理
    //显示多人PVE组队引导指向
    public void ShowPVETutorialFingerTips()
    {
        // The finger tip is built once per lifetime of its object. While it exists, later calls
        // only reactivate it.
        if (_mTutorialPVEHelp == null)
        {
            string fingerPath = FDefaultValues.Instance.GetString("UITutorialFingerClick");
            if (string.IsNullOrEmpty(fingerPath))
            {
                return;
            }
            FLoadReq loadInfo = FResourceMgr.CreateLoadReq(fingerPath, ELoadResType.UI_InGame);
            if (loadInfo != null)
                FResourceMgr.Instance.Load(loadInfo);

            // A missing ButtonTeamChlg is checked only after the load, so the asset is loaded but
            // not placed.
            if (loadInfo == null || loadInfo.asset == null || ButtonTeamChlg == null)
            {
                return;
            }

            _mTutorialPVEHelp = NGUITools.AddChild(ButtonTeamChlg, loadInfo.asset as GameObject);

            if (_mTutorialPVEHelp)
            {
                _mTutorialPVEHelp.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }

            // Destroy with a 5 second delay. After that, the field compares equal to null and the
            // next call builds a new tip.
            Destroy(_mTutorialPVEHelp, 5f);
        }
        else
        {
            _mTutorialPVEHelp.SetActive(true);
        }
    }

    //隐藏多人PVE组队引导指向
    void HidePVETutorialFingerTips()
    {
        if (_mTutorialPVEHelp != null)
        {
            _mTutorialPVEHelp.SetActive(false);
        }
    }
    #endregion  

    #region 节日活动按钮

    void OnPressFestivalBtn(GameObject btn, bool isPress)
    {
        // Restarts the festival effect on each press, in the same way as the mode buttons.
        if (isPress && festivalBtnEffect)
        {
            festivalBtnEffect.SetActive(false);
            festivalBtnEffect.SetActive(true);
        }
    }

    void OnClickFestivalBtn(GameObject btn)
    {
        // Invoke finds OnClickFestivalIn by name after 0.1 seconds.
        Invoke("OnClickFestivalIn", UI_Trans_Delay_Time);
    }

    void OnClickFestivalIn()
    {
        //检查武器装备信息
        if (OnTipWeaponEquipInfo(OnLevelIn))
        {
            // The entry runs only when the weapon check passes and festivals are not disabled. A
            // battle festival takes priority over a treasure chest.
            if (FGlobalMiscData.Instance.IsDisableFestival)
            {
                return;
            }
            if (FFestivalManager.Instance.IsFestivalBattle)
            {
                FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEFestivalBattleNewState), null);
            }
            else if (FFestivalManager.Instance.IsTreasureChest)
            {
                FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEFestivalChestState), null);
            }
            else
            {
                // With neither a battle nor a chest running, the button is refreshed (which hides
                // it) and the page does not slide out.
                RefreshFestivalBtnShow();
                return;
            }

            if (FFrontEndHUD.Instance.leftBottomPanel)
            {
                FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
            }

            if (FFrontEndHUD.Instance.mainPagePanel)
            {
                FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
            }
        }
        if (festivalBtnEffect)
        {
            festivalBtnEffect.SetActive(false);
        }
    }

    //刷新节日活动按钮显示
    public void RefreshFestivalBtnShow()
    {
        // Visible only while festivals are enabled and a battle or chest is running. The battle
        // shows icon 01, and the chest shows icon 02 and defers to IsShowTreasure.
        if (FFestivalManager.Instance != null && festivalBtn != null)
        {
            if (!FGlobalMiscData.Instance.IsDisableFestival)
            {
                if (FFestivalManager.Instance.IsFestivalBattle || FFestivalManager.Instance.IsTreasureChest)
                {
                    festivalBtn.SetActive(true);
                    if (FFestivalManager.Instance.IsFestivalBattle)
                    {
                        if (festivalSpr)
                        {
                            festivalSpr.spriteName = "T_Icon_huodong_01";
                        }
                        if (festivalTimeShow)
                        {
                            // The battle's time range is shown only when start and end fall on the
                            // same day; otherwise the label is hidden.
                            if (!IsSameDay(FFestivalManager.Instance.GetStartTime(), FFestivalManager.Instance.GetEndTime()))
                            {
                                festivalTimeShow.gameObject.SetActive(false);
                            }
                            else
                            {
                                festivalTimeShow.gameObject.SetActive(true);
                                festivalTimeShow.text = ConvertTimeTohourMinuteStr(FFestivalManager.Instance.GetStartTime()) + "-" + ConvertTimeTohourMinuteStr(FFestivalManager.Instance.GetEndTime());
                            }
                        }
                    }
                    else if (FFestivalManager.Instance.IsTreasureChest)
                    {
                        if (festivalSpr)
                        {
                            festivalSpr.spriteName = "T_Icon_huodong_02";
                        }
                        if (festivalTimeShow)
                        {
                            festivalTimeShow.gameObject.SetActive(false);
                        }
                        // For a chest, the button visibility set above is overridden by
                        // FFestivalManager.IsShowTreasure.
                        festivalBtn.SetActive(FFestivalManager.Instance.IsShowTreasure());
                    }
                }
                else
                {
                    festivalBtn.SetActive(false);
                }
            }
            else
            {
                festivalBtn.SetActive(false);
            }
        }
    }

    //刷新节日活动小红点显示
    public void RefreshFestivalDotShow()
    {
        if (FFestivalManager.Instance != null && festivalDot != null)
        {
            // The dot shows while a chest can be opened for free.
            if (FFestivalManager.Instance.CheckCanFreeOpenChest())
            {
                festivalDot.SetActive(true);
            }
            else
            {
                festivalDot.SetActive(false);
            }
        }
    }

    //判断某天是否为同一天
    public bool IsSameDay(uint time01, uint time02)
    {
        // Both times zero counts as not the same day, so an unset range hides the time label.
        if (time01 == 0 && time02 == 0)
        {
            return false;
        }
        DateTime dt1 = DateTime.MinValue;
        DateTime dt2 = DateTime.MinValue;
        // Times are seconds added to the epoch after ToLocalTime, and calendar dates are compared.
        // For example, 36000 and 43200 seconds land on the same date and return true.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        dt1 = dtStart.AddSeconds(time01);
        dt2 = dtStart.AddSeconds(time02);
        if (dt1.Year == dt2.Year && dt1.Month == dt2.Month && dt1.Day == dt2.Day)
        {
            return true;
        }
        return false;
    }

    //根据时间戳获取时分字符串
    public string ConvertTimeTohourMinuteStr(uint timeLong)
    {
        // A uint is never below zero, so only 0 reaches this branch and returns "0".
        if (timeLong <= 0)
        {
            return "0";
        }
        DateTime dt1 = DateTime.MinValue;
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        dt1 = dtStart.AddSeconds(timeLong);
        // Formats hours and minutes in 24-hour form. For example, 45000 seconds after the adjusted
        // epoch gives 12:30.
        return dt1.ToString("HH:mm");
    }
    #endregion

    #region 开通qqvip， 充值平台币
    public void OnBtnOpenPlatVipClicked(GameObject go)
    {
        FDebug.Log("[FRoleDetailView]::OnBtnOpenPlatVipClicked");
        PlatformType platform = MSDK.Instance.loginRetInfo.platform;
        // The QQ, Weixin and Guest platform types all open the VIP dialog when the popup panel
        // exists. Any other platform does nothing.
        if (platform == PlatformType.QQ)
        {
            if(FFrontEndHUD.Instance.popPlatformVipPanel)
            {
                FFrontEndHUD.Instance.popPlatformVipPanel.ShowPlatVipDlg();
            }
        }
        else if (platform == PlatformType.Weixin || platform == PlatformType.Guest)
        {
            if (FFrontEndHUD.Instance.popPlatformVipPanel)
            {
                FFrontEndHUD.Instance.popPlatformVipPanel.ShowPlatVipDlg();
            }
        }
    }


    void UpdatePlatVipInfo()
    {
        string vipSprName = string.Empty;
        PlatformType platform = MSDK.Instance.loginRetInfo.platform;
        bool isPlatVipInfo = true;
        if (isPlatVipInfo)
        {
            if (spPlatVip)
            {
                // The sprite name is set from GetPlatVipDesc even when it returns false.
                // Visibility stays as ShowRoleInfoPanel set it.
                FRoleManager.Instance.GetPlatVipDesc(FGlobalPlayerData.Instance.PlatformLevel, FGlobalPlayerData.Instance.GameCenterLogin, out vipSprName);
                spPlatVip.spriteName = vipSprName;
            }
            // The open-VIP button is hidden on every refresh, and btnOpenPlatVip must be assigned.
            btnOpenPlatVip.gameObject.SetActive(false);
        }
    }
    #endregion

    #region PVP狂欢节
    public void OnClickPVPFestival()
    {
        // Invoke finds EnterPVPFestival by name after 0.1 seconds.
        Invoke("EnterPVPFestival", UI_Trans_Delay_Time);
    }

    public void EnterPVPFestival()
    {
        // Opens the PVP festival entrance, faded when the curtain exists and directly otherwise.
        // Unlike the mode entries, it does not slide the page out.
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEPVPFestivalEntranceState), null);
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEPVPFestivalEntranceState), null);
        }
    }
    #endregion

    #region 联赛

    void OnClickCompetitionBtn(GameObject go)
    {
        //竞技场功能锁判断
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            // The competition uses the PVP access state: when PVP is disabled, tip 400028 shows
            // and nothing opens.
            string tempStr = FTableMgr.Instance.GetPopMsgStr(400028);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, tempStr, 2.0f, 0f, 0f);
            return;
        }
        // Uses the stage curtain without a null check. The mainPagePanel fade-out below slides
        // this page out.
        FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFECompetitionTotalState), null);

        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }

        if (FFrontEndHUD.Instance.mainPagePanel)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
    }


    #endregion

    #region 双倍经验活动
    public void OnBtnExpAddPress(GameObject go, bool isPress)
    {
        // The tooltip follows the press state: shown while held and hidden on release.
        if (null == expAddTipsGo)
        {
            return;
        }
        expAddTipsGo.SetActive(isPress);
    }
    #endregion
}

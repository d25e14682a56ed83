/*
 * Draws and moves a floating panel above one pawn, showing its name, level or property text, HP
 * bar, optional title, overhead icons and one buff icon at a time. Awake picks the per-mode
 * delegates that decide visibility and screen bounds, caches the layout children and subscribes to
 * buff events. SetOwner binds a pawn, builds its coloured name and property strings, and lets
 * InitLayout choose the icon or no-icon detail layout before InitAnchor fits the background to the
 * widest text. Each LateUpdate asks IsNeedShow which layout to show, switches layouts through
 * ShowLayout and HideLayout, projects the head point through the main and UI cameras to move the
 * panel, and outside PVP ticks buff countdowns. OnDespawned returns the state to NotInit, and the
 * Refresh methods do nothing until SetOwner runs again.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
/// <summary>
/// Implements IEventListener so the root dispatcher can hand buff events to OnFireEvent; the
/// listener is attached in Awake and detached in OnDestroy, so it stays subscribed while the object
/// is reused for other owners.
/// </summary>
public class FUIBlood : MonoBehaviour, IEventListener
{
    /// <summary> 三个布局，只会显示一个 </summary>
    [Tooltip("有icon的布局")]
    public Transform WithIconLayout;
    /// <summary> 有Icon布局上的BuffSprite </summary>
    [Tooltip("有icon的布局 BuffSprite")]
    public UISprite WithIconLayoutBuffSprite;
    /// <summary> 有Icon布局上的BuffTimeSprite </summary>
    [Tooltip("有icon的布局 BuffTimeSprite")]
    public UISprite WithIconLayoutBuffTimeSprite;
    /// <summary> 有Icon布局上的掉落Icon </summary>
    [Tooltip("是否掉落东西的提示")]
    public UISprite WithIconLayoutDropIconSprite;

    /// <summary>
    /// Awake finds Bg, HP/HpBar, Name and Props under this transform; InitLayout uses this layout
    /// when the pawn has no overhead icon path, or is a lansquenet.
    /// </summary>
    [Tooltip("没有icon的布局")]
    public Transform NoIconLayout;
    /// <summary> 没有Icon布局上的BuffSprite </summary>
    [Tooltip("没有icon的布局 BuffSprite")]
    public UISprite NoIconLayoutBuffSprite;
    /// <summary> 没有Icon布局上的BuffTimeSprite </summary>
    [Tooltip("没有icon的布局 BuffTimeSprite")]
    public UISprite NoIconLayoutBuffTimeSprite;
    /// <summary> 没有Icon布局上的掉落Icon </summary>
    [Tooltip("是否掉落东西的提示")]
    public UISprite NoIconLayoutDropIconSprite;

    /// <summary>
    /// Shown only when _showSimpleLayout is set, which InitLayout does for friends of the local
    /// player in free-move or team games; Awake expects Name, Bg and HP/HpBar children under it.
    /// </summary>
    [Tooltip("只有名字和血条的简单布局")]
    public Transform SimpleLayout;

    /// <summary> 击杀者Icon </summary>
    [Tooltip("击杀者Icon")]
    public UISprite KillerIcon;
    /// <summary> 单个头像 </summary>
    [Tooltip("头部Icon")]
    public Transform OneHeadIcon;
    /// <summary> 单个头像背景 </summary>
    [Tooltip("头部Icon背景")]
    public Transform OneHeadIconBg;
    /// <summary> 是否可能掉落东西的提示 </summary>
    [Tooltip("是否掉落东西的提示")]
    public UISprite DropIconSprite;
    
    /// <summary>
    /// Filled by FTitleManager in RefreshTitle; when it ends up active, it takes the place of the
    /// properties label in the no-icon detail layout.
    /// </summary>
    [Tooltip("称号名称")]
    public UILabel titleName;
    /// <summary>
    /// Title label of the simple layout, filled in InitSimpleLayout_Name and hidden there when
    /// titles are turned off for the game.
    /// </summary>
    public UILabel SimpleTitleName;
    /// <summary>
    /// One entry of the buff rotation kept in _buffIDList; AddBuff creates it from the buff config,
    /// and UpdateBuff counts it down and removes it once it expires.
    /// </summary>
    public class BuffItem
    {
        public int BuffID;
        public tdrStruct.ResBuffCfg BuffCfg;
        /// <summary>
        /// True when the config iType is not 1; only these entries count down, drive the fill
        /// sprite and expire by themselves.
        /// </summary>
        public bool IsCountDown;
        /// <summary>
        /// Seconds left, lowered by Time.deltaTime in UpdateBuff; the fill shown is (Total - Last)
        /// / Total, so 5 s total with 3 s left gives 0.4.
        /// </summary>
        public float LastCountDownTime;
        public float TotalCountDownTime;
    }
    /// <summary>
    /// Either WithIconLayout or NoIconLayout, chosen in InitLayout; it stays null before SetOwner
    /// and after OnDespawned, so every use checks for null.
    /// </summary>
    private Transform _CurDetailLayout;
    /// <summary>
    /// Set to OneHeadIcon when the pawn has overhead icons or can drop items; HeadIconVisiable
    /// toggles its parent, not the icon itself.
    /// </summary>
    private Transform _CurHeadIcon;
    /// <summary>
    /// Detail and simple HP sliders found by InitHPBar; SetHpRatio writes to whichever of them
    /// exists.
    /// </summary>
    private UISlider _detailHPSlider;
    private UISlider _simpleHPSlider;

    /// <summary>
    /// Pawn this panel follows; LateUpdate does nothing while it is null, and SetOwner clears it
    /// again when no head anchor can be found.
    /// </summary>
    private FPawn _owner;
    /// <summary>
    /// Child named OverheadIcon under the owner, found or created in SetOwner; its world position
    /// is the point projected to the screen.
    /// </summary>
    private Transform _pawnHead;
    private FHealthBar _healthBar;
    /// <summary>
    /// Set once per owner from its team; it picks the HP bar colour, and the TeamPVE and FreeMove
    /// selectors branch on it.
    /// </summary>
    private bool _isLocalPlayerFriend;
    private bool _isLansquenet;
    private bool _hasHeadIcon;
    /// <summary>
    /// Count of non-empty overhead icon paths, 0 to 2; InitAnchor uses the value 1 to decide what
    /// the icon background's top edge follows.
    /// </summary>
    private int _overHeadIconCount;
    /// <summary>
    /// Decided in InitLayout; HideLayout and ShowLayout swap the simple layout in and out only
    /// while this is set and there is no head icon or arrow.
    /// </summary>
    private bool _showSimpleLayout;
    /// <summary>
    /// Result of CheckAsBoss, cached in SetOwner; IsNeedShow_Default always shows the detail layout
    /// for a boss.
    /// </summary>
    private bool _isBoss;
    /// <summary>
    /// Name text with a leading NGUI colour tag, e.g. "[ff0000]Name"; the Refresh methods compare
    /// new strings with it and touch the label only on a change.
    /// </summary>
    private string _pawnNameStr;
    /// <summary>
    /// Property or ladder text; an empty value hides the properties label and anchors the
    /// background to the name label instead.
    /// </summary>
    private string _pawnPropsStr;
    private UILabel _nameLabel;
    private UILabel _propsLabel;
    /// <summary>
    /// Raw colour from the owner; RefreshName compares it with the owner's current value to tell a
    /// full refresh from a name-only refresh.
    /// </summary>
    private string _pawnNameColor;
    private string _defaultTextColor = "[ffffff]";
    private string _endColorStr = "[-]";
    /// <summary>
    /// Colour tag built from _pawnNameColor, or white when the pawn has none; it prefixes both the
    /// name and the PVP property strings.
    /// </summary>
    private string _textColor;
    private Camera _mainCamera;
    private Camera _uiCamera;
    /// <summary>
    /// Last position written to the transform; UpdatePos skips moves smaller than 0.01 so the panel
    /// doesn't jitter.
    /// </summary>
    private Vector3 _lastPosInScreen;
    /// <summary>
    /// Latest HP ratio, kept so a layout shown later can be filled with the current value.
    /// </summary>
    private float _hpRadio;
    /// <summary>
    /// Whether the previous UpdatePos found the head off-screen; two off-screen frames in a row
    /// leave the panel where it is.
    /// </summary>
    private bool _outOfScreen;
    /// <summary>
    /// Set through ShowKillerIcon; while set, the FixPVP and FreeMove selectors keep the detail
    /// layout up.
    /// </summary>
    private bool _isInShowKiller;
    /// <summary> 战斗结果界面时，击杀者图标的偏移 </summary>
    private float _killerIconOffset;
    /// <summary> 击杀者图标初始位置 </summary>
    private float _killerIconStartPos;
    /// <summary>
    /// Set by RefreshTitle when the title label is active; ShowLayout then shows the title instead
    /// of the properties label.
    /// </summary>
    private bool _isHaveTitle;
    /// <summary>
    /// Set in InitLayout for an icon-less pawn that can drop items, so the head icon holder (with
    /// icon and background hidden) is treated like a head icon by HideLayout and ShowLayout.
    /// </summary>
    private bool _showArrow;

    /// <summary> 根据情况锚点给底图的类型 </summary>
    private enum LayoutAnchorType
    {
        /// <summary>
        /// Records which widget the background's side anchors follow, so InitAnchor and
        /// RefreshTitle can skip a branch whose target is already in place.
        /// </summary>
        None,
        /// <summary>
        /// ByName follows the name label and ByLevel the properties label, whatever text that label
        /// holds.
        /// </summary>
        ByName,
        ByLevel,
        /// <summary>
        /// ByHP follows the HP bar sprite with 15 units of margin on each side, used when both
        /// labels are narrow.
        /// </summary>
        ByHP,
        /// <summary>
        /// Set only in RefreshTitle, when the title is wider than the name, the properties and the
        /// HP bar.
        /// </summary>
        ByTitle,
    }
	
	/// <summary> 显示的类型 </summary>
	private enum ShowType
	{
		/// <summary>
		/// NotInit holds until SetOwner sets Init; RefreshLevel, RefreshName and RefreshTitle
		/// return early while it holds.
		/// </summary>
		NotInit,
		Init,
		NotShow, //不需要显示当前显示的层级
		/// <summary>
		/// UpdateShowType schedules HideLayout one second later; ShowLayout cancels it if the
		/// detail layout is wanted again first.
		/// </summary>
		DelayNotShow, //不需要显示，延迟一段时间
		/// <summary>
		/// Written by HeadIconVisiable and ShowSimpleLayout, not returned by any IsNeedShow
		/// selector, so the next selector result always counts as a change.
		/// </summary>
		ShowHeadIcon,
		ShowSimpleLayout,
		ShowDetailLayout,
	}
	
	/// <summary>
	/// Last applied display state; HideLayout, HeadIconVisiable and ShowSimpleLayout also overwrite
	/// it, so it can differ from what IsNeedShow returned and the switch in UpdateShowType then
	/// runs again on a later frame.
	/// </summary>
	private ShowType _curShowType = ShowType.NotInit;
	/// <summary>
	/// Chosen in Awake from the game mode; it decides each frame which layout the owner should get.
	/// </summary>
	private Func<ShowType> IsNeedShow;
    /// <summary>
    /// Also chosen in Awake; it takes the main-camera screen point and says whether the head counts
    /// as on screen.
    /// </summary>
    private Func<Vector3, bool> IsInScreen;
    /// <summary>
    /// Current side-anchor target of the no-icon background; the starting value means InitAnchor's
    /// first ByName branch is skipped until another type has been set.
    /// </summary>
    private LayoutAnchorType _NoIconAnchorType = LayoutAnchorType.ByName;
    private LayoutAnchorType _WithIconAnchorType = LayoutAnchorType.ByName;    
	/// <summary>
	/// Buffs in display order, created lazily in AddBuff with room for two; cleared, not released,
	/// by ClearBuff.
	/// </summary>
	private List<BuffItem> _buffIDList;
	/// <summary>
	/// Index of the buff whose icon is shown, or -1 when none is shown; AddBuff shows the first
	/// buff only when this is -1.
	/// </summary>
	private int _curShowBuffIndex = -1;
	/// <summary>
	/// Seconds since the last switch; it keeps growing while only one buff is listed, so when a
	/// second one arrives the switch can happen on the next frame.
	/// </summary>
	private float _curShowBuffTime;
	/// <summary>
	/// Fill sprite of the shown buff, set only when that buff counts down; UpdateBuff updates its
	/// fill only for the shown index.
	/// </summary>
	private UISprite _curShowCountDownSprite;
    /// <summary>
    /// Seconds each buff icon stays before UpdateBuff moves on to the next one, wrapping to the
    /// first at the end.
    /// </summary>
    public float OneBuffShowTime = 2.0f;
    public float SwitchBuffAnimTime = 0.5f;
    public Vector3 BuffSpriteDefaultPosition;

    /// <summary>
    /// Cached in Awake from the layout children; each group stays null when its layout transform
    /// isn't assigned in the Inspector.
    /// </summary>
    private UISprite _withIcon_iconSprite;
    private UISprite _withIcon_bgSprite;
    private UISprite _withIcon_iconSprite_2;
    private UILabel _withIcon_nameLabel;
    private UILabel _withIcon_propsLabel;
    private UISprite _noIcon_bgSprite;
    private UISprite _noIcon_hpSprite;
    private UILabel _noIcon_nameLabel;
    private UILabel _noIcon_propsLabel;
    private UILabel _simleLayout_nameLabel;
    private UISprite _simleLayout_bgSprite;
    private UISprite _simleLayout_hpSprite;
    private UISprite _headIconSprite;

    /// <summary>
    /// Icon tints picked by StrengthTag in InitLayout, written as 0–255 values divided by 255, so
    /// 119/255 is about 0.467.
    /// </summary>
    private static Color _jingYingIconColor = new Color(255f / 255f, 119f / 255f, 28f / 255f);
    private static Color _toumuIconColor = new Color(223f / 255f, 44f / 255f, 1f);
    /// <summary>
    /// HP bar colours applied in InitHPBar, one for friends of the local player and one for
    /// everyone else.
    /// </summary>
    private static Color _friendColor = new Color(0.35f, 0.74f, 0f);
    private static Color _enemyColor = new Color(0.74f, 0f, 0f);

    /// <summary>
    /// Wires the mode-specific delegates, caches cameras and layout children, and subscribes to
    /// buff events; it runs before SetOwner, so nothing here depends on the owner.
    /// </summary>
    void Awake()
    {
        // Default set first so IsInScreen is never null, even when no mode branch below assigns
        // it.
        IsInScreen = IsInScreen_Default;

        FGlobalMiscData GlobalMiscDataRef = FGlobalMiscData.Instance;
        // Checked in order, so a game reported as both TeamPVE and PVP gets the TeamPVE delegates.
        if (GlobalMiscDataRef.IsTeamPVEMode())
        {
            IsNeedShow = IsNeedShow_TeamPVE;
            IsInScreen = IsInScreen_Default;
        }
        else if (GlobalMiscDataRef.IsFixPVP())
        {
            IsNeedShow = IsNeedShow_FixPVP;
            IsInScreen = IsInScreen_FixPVP;
        }
        else if (GlobalMiscDataRef.IsFreeMovePVP())
        {
            IsNeedShow = IsNeedShow_FreeMove;
            IsInScreen = IsInScreen_FreeMovePVP;
        }
		else
		{
			IsNeedShow = IsNeedShow_Default;
            IsInScreen = IsInScreen_Default;
		}
        // Both cameras are needed to convert the head position; LateUpdate fetches them again if
        // either is lost later.
        _mainCamera = FPlayerController.Instance.CameraObject.GetComponent<Camera>();
        _uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();

        if (null != KillerIcon)
        {
            // Only the starting Y is stored, as the reference point for killer icon positioning.
            _killerIconStartPos = KillerIcon.transform.localPosition.y;
        }

        AttachEvent();

        //初始化
        if (null != WithIconLayout)
        {
            // Finds by relative path; a prefab without these exact child names would make
            // GetComponent run on a null transform.
            _withIcon_iconSprite = WithIconLayout.Find("Icon/Sprite").GetComponent<UISprite>();
            _withIcon_bgSprite = WithIconLayout.Find("Bg").GetComponent<UISprite>();
            _withIcon_iconSprite_2 = WithIconLayout.Find("Icon_2/Sprite").GetComponent<UISprite>();
            _withIcon_nameLabel = WithIconLayout.Find("Name").GetComponent<UILabel>();
            _withIcon_propsLabel = WithIconLayout.Find("Props").GetComponent<UILabel>();            
        }
        if (null != NoIconLayout)
        {
            _noIcon_bgSprite = NoIconLayout.Find("Bg").GetComponent<UISprite>();
            _noIcon_hpSprite = NoIconLayout.Find("HP/HpBar").GetComponent<UISprite>();
            _noIcon_nameLabel = NoIconLayout.Find("Name").GetComponent<UILabel>();
            _noIcon_propsLabel = NoIconLayout.Find("Props").GetComponent<UILabel>();
        }
        if (null != SimpleLayout)
        {
            _simleLayout_nameLabel = SimpleLayout.Find("Name").GetComponent<UILabel>();
            _simleLayout_bgSprite = SimpleLayout.Find("Bg").GetComponent<UISprite>();
            _simleLayout_hpSprite = SimpleLayout.Find("HP/HpBar").GetComponent<UISprite>();
        }
        if (null != OneHeadIcon)
        {
            _headIconSprite = OneHeadIcon.GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Detaches from the dispatcher and drops the delegates so no events or selector calls reach a
    /// destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        DetachEvent();
        IsNeedShow = null;
        IsInScreen = null;
    }

    /// <summary>
    /// Runs after the pawns have moved this frame, so the projected head position matches the
    /// rendered pose.
    /// </summary>
    void LateUpdate()
    {
        if (null == _owner)
        {
            return;
        }

        if (null == _mainCamera)
        {
            _mainCamera = FPlayerController.Instance.CameraObject.GetComponent<Camera>();
        }
        if (null == _uiCamera)
        {
            _uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        }
        // The state is updated before the position because UpdatePos skips the move when the state
        // is NotShow.
        UpdateShowType();
        UpdatePos();
        // Buff icons only rotate and count down outside PVP; in PVP the list still fills but is
        // never ticked.
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            UpdateBuff();
        }
    }

    /// <summary>
    /// Resets every per-owner field so the same panel can be handed a new pawn; the anchor type
    /// fields and _isHaveTitle keep their values from the previous owner.
    /// </summary>
    void OnDespawned()
    {
        // Stops a pending delayed HideLayout so it can't fire on the next owner.
        CancelInvoke();
        if (null != _CurDetailLayout)
        {
            _CurDetailLayout.gameObject.SetActive(false);
        }
        if (_showSimpleLayout)
        {
            ShowSimpleLayout(false);
        }
        HeadIconVisiable(false);
        ShowKillerIcon(false);
        ClearBuff();
        // Back to NotInit so the Refresh methods return early until SetOwner is called again.
        _curShowType = ShowType.NotInit;
        _lastPosInScreen = Vector3.zero;
        _pawnNameColor = string.Empty;
        _pawnPropsStr = string.Empty;
        _pawnNameStr = string.Empty;
        _CurDetailLayout = null;
        _detailHPSlider = null;
        _simpleHPSlider = null;
        _propsLabel = null;
        _nameLabel = null;
        _outOfScreen = false;
        _isBoss = false;
        _hasHeadIcon = false;
        _isInShowKiller = false;
        _isLansquenet = false;
        _isLocalPlayerFriend = false;
        _showSimpleLayout = false;
        _hpRadio = 0.0f;
        _overHeadIconCount = 0;
        _owner = null;
        _pawnHead = null;
        _healthBar = null;
        _showArrow = false;
    }

    public void OnGameEnd()
    {
    }

    /// <summary>
    /// Stores the ratio even before the sliders exist, so InitLayout, ShowLayout and
    /// ShowSimpleLayout can apply it later; e.g. 30 of 120 health gives 0.25.
    /// </summary>
    public void SetHpRatio(float ratio)
    {
        _hpRadio = ratio;
        if (null != _detailHPSlider)
        {
            _detailHPSlider.value = ratio;
        }
        if (null != _simpleHPSlider)
        {
            _simpleHPSlider.value = ratio;
        }
    }

    /// <summary>
    /// 为头部的widget加脚本
    /// </summary>
    public void DealHeadUpdate()
    { 
        // Attaches or reuses an FHeadPostionDeal on the head anchor and passes it the pawn's head
        // transform and the health bar's minimum and maximum distances; it needs _owner and
        // _healthBar already set.
        if(_pawnHead == null)
        {
            return;
        }

        GameObject owner = _pawnHead.gameObject;
        FHeadPostionDeal headpostiondeal = owner.GetComponent<FHeadPostionDeal>();
        if (null == headpostiondeal)
        {
            owner.AddComponent<FHeadPostionDeal>();
        }
        // Fetched again because the branch above only adds the component and doesn't keep its
        // reference.
        headpostiondeal = owner.GetComponent<FHeadPostionDeal>();
        headpostiondeal.ActorTransform = _owner.GetHeadTransform();
        headpostiondeal.headtransform = _pawnHead;
        //如有其他参数需要调整，在此文件属性面板上面调整，不要放到代码里面
        headpostiondeal.m_Miny = _healthBar.m_minDis;
        headpostiondeal.m_Maxy = _healthBar.m_maxDis;
    }

    public void ShowKillerIcon(bool isShow)
    {
        // While the flag is set, the FixPVP and FreeMove selectors return ShowDetailLayout on
        // every frame.
        _isInShowKiller = isShow;
        if (null != KillerIcon)
        {
            KillerIcon.gameObject.SetActive(isShow);
        }
        // Turning the killer display off forces NotShow and hides the detail layout at once; the
        // next LateUpdate picks the state again from IsNeedShow.
        if (!_isInShowKiller)
        {
            _curShowType = ShowType.NotShow;
            if (null != _CurDetailLayout)
            {
                _CurDetailLayout.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Deactivating the GameObject also stops LateUpdate, so the state is set to NotShow first and
    /// the next activation recomputes the layout on its first frame.
    /// </summary>
    public void SetVisiable(bool visiable)
    {
        if (!visiable)
        {
            _curShowType = ShowType.NotShow;
            if (null != _CurDetailLayout)
            {
                _CurDetailLayout.gameObject.SetActive(false);
            }
        }
        gameObject.SetActive(visiable);
    }


    /// <summary>
    /// Rebuilds only the name line; outside PVP it is "&lt;colour&gt;&lt;name&gt; &lt;table string
    /// 153&gt;&lt;level&gt;", and the label and anchors change only when the text differs.
    /// </summary>
    public void RefreshLevel()
    {
		if(_curShowType == ShowType.NotInit)
		{
			return;
		}

        string tempname = string.Empty;
        if (FGlobalMiscData.Instance.IsPVPMode())        {
            tempname = string.Format("{0}{1}", _textColor, _owner.pawnName);
        }
        else
        { 
            tempname = string.Format("{0}{1} {2}{3}", _textColor, _owner.pawnName, FTableMgr.Instance.GetPopMsgStr(153), _owner.level);     
        }

        if (!tempname.Equals(_pawnNameStr))
        {
            _pawnNameStr = tempname;
            _nameLabel.text = _pawnNameStr;
            _nameLabel.MakePixelPerfect();
            InitAnchor();
        }
    }

    /// <summary>
    /// Refreshes name and property text after the owner changes them, treating a changed name
    /// colour as a sign that the properties may have changed too.
    /// </summary>
    public void RefreshName()
    {
		if(_curShowType == ShowType.NotInit)
		{
			return;
		}

        if (null == _owner)
            return;        

        bool needRefresh = false;
        // Same colour: only the name is rebuilt, and it carries no level here even outside PVP.
        if (_pawnNameColor == _owner.pawnNameColor)
        {//颜色没改变过,说明名字没改变过,属性可能改变过
            string tempname = string.Empty;
            tempname = string.Format("{0}{1}", _textColor, _owner.pawnName);     
            if (!tempname.Equals(_pawnNameStr))
            {
                _pawnNameStr = tempname;
                _nameLabel.text = _pawnNameStr;
                _nameLabel.MakePixelPerfect();
                needRefresh = true;
            }   
        }
        else
        {//颜色变化,说明名字和属性一起变了
            // The tag is rebuilt from the new colour, e.g. "00ff00" becomes "[00ff00]"; an empty
            // colour falls back to white.
            _pawnNameColor = _owner.pawnNameColor;
            _textColor = !string.IsNullOrEmpty(_pawnNameColor) ? string.Format("[{0}]", _pawnNameColor) : _defaultTextColor;

            string tempname = string.Empty;
            string tempProps = string.Empty;
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                tempname = string.Format("{0}{1}", _textColor, _owner.pawnName);     
            }
            else
            {
                tempname = string.Format("{0}{1} {2}{3}", _textColor, _owner.pawnName, FTableMgr.Instance.GetPopMsgStr(153), _owner.level);
            }

            // In PVP a refinable pawn shows its ladder string, or nothing at ladder level 0; other
            // pawns show the level with table string 153.
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                FRefinablePawn pawnIns = _owner as FRefinablePawn;
                if (pawnIns != null)
                {
                    if (pawnIns.PVPLadderLevel == 0)
                    {
                        tempProps = string.Empty;
                    }
                    else
                    {
                        tempProps = string.Format("{0}{1}", _textColor, FPVPResultManger.GetLadderString(pawnIns.PVPLadderLevel));
                    }
                }
                else
                {
                    tempProps = string.Format("{0}{1}{2}", _textColor, FTableMgr.Instance.GetPopMsgStr(153), _owner.level);
                }
            }
            else if (null != _owner.SoldierProps && 0 != _owner.SoldierProps.Length)
            {
                StringBuilder propStr = new StringBuilder();
                for (int i = 0; i < _owner.SoldierProps.Length; ++i)
                {
                    tdrStruct.SoldierProp tempProp = _owner.SoldierProps[i];
                    string propName = FTableMgr.BytesToString(ref tempProp.szPropName);
                    if (string.IsNullOrEmpty(propName))
                    {
                        continue;
                    }
                    propStr.AppendFormat("[{0}]{1}{2}", FTableMgr.BytesToString(ref tempProp.szPropColor), propName, _endColorStr);
                }
                tempProps = propStr.ToString();
            }
            else
            {
                _pawnPropsStr = string.Empty;
            }

            if (!tempname.Equals(_pawnNameStr))
            {
                _pawnNameStr = tempname;
                _nameLabel.text = _pawnNameStr;
                _nameLabel.MakePixelPerfect();
                needRefresh = true;
            }
            if (!tempProps.Equals(_pawnPropsStr))
            {
                _pawnPropsStr = tempProps;
                _propsLabel.text = _pawnPropsStr;
                _propsLabel.MakePixelPerfect();
                needRefresh = true;
            }            
        }

        // Anchors are refitted only after a text change, because a new label width can change
        // which widget the background follows.
        if (needRefresh)
        {
            InitAnchor();
            InitSimpleLayout_Name();
        }
    }

    /// <summary>
    /// Shows the owner's title in the no-icon layout when titles are on and the title label becomes
    /// active, re-anchoring the background around it; otherwise hides the title and restores the
    /// name or properties anchoring.
    /// </summary>
    public void RefreshTitle()
    {
		if(_curShowType == ShowType.NotInit)
		{
			return;
		}
	
        // Panels with an overhead icon use the icon layout, which has no title handling here.
        if (_hasHeadIcon)
        {
            return;
        }
        if (null != _owner && FGlobalMiscData.IsAtGameShowTitle )
        {
            FTitleManager.Instance.SetUITitleInfo(_owner.pawnTitleID, titleName, null, null);
            if (titleName && titleName.gameObject.activeSelf)
            {
                if (_propsLabel)
                {
                    _propsLabel.gameObject.SetActive(false);
                }
                // The 8 units added to the HP bar width match the threshold used in InitAnchor,
                // e.g. a 100-wide bar makes 108 the width the title has to beat.
                int tempWidth = _noIcon_hpSprite.width + 8;
                if (_nameLabel.width < titleName.width && _propsLabel.width < titleName.width && tempWidth < titleName.width && _NoIconAnchorType != LayoutAnchorType.ByTitle)
                {
                    _noIcon_bgSprite.leftAnchor.target = titleName.transform;
                    _noIcon_bgSprite.rightAnchor.target = titleName.transform;
                    _noIcon_bgSprite.leftAnchor.absolute = 0;
                    _noIcon_bgSprite.rightAnchor.absolute = 0;
                    _NoIconAnchorType = LayoutAnchorType.ByTitle;
                    // The background is toggled off and on after its anchor targets change, so it
                    // is re-enabled with the new targets.
                    _noIcon_bgSprite.gameObject.SetActive(false);
                    _noIcon_bgSprite.gameObject.SetActive(true);
                }
                // With no properties text, the background's top edge follows the title label, 7
                // units above it.
                if (_pawnPropsStr.Equals(string.Empty))
                {
                    _noIcon_bgSprite.topAnchor.target = titleName.transform;
                    _noIcon_bgSprite.topAnchor.absolute = 7;
                    _noIcon_bgSprite.gameObject.SetActive(false);
                    _noIcon_bgSprite.gameObject.SetActive(true);
                }

                // Returns here so the restore steps below only run when no title is shown.
                _isHaveTitle = true;
                return;
            }            
        }
        if (titleName)
        {
            titleName.gameObject.SetActive(false);
        }
        if (_propsLabel)
        {
            //老兵层级蛮特殊，没有加称号，又要有属性显示，所以隐藏底板
            if (_pawnPropsStr.Equals(string.Empty))
            {
                // The target is reassigned only when it differs, and the offset is always 7 above
                // the chosen label.
                if (_noIcon_bgSprite.topAnchor.target != _nameLabel.transform)
                {
                    _noIcon_bgSprite.topAnchor.target = _nameLabel.transform;
                    _noIcon_bgSprite.topAnchor.absolute = 7;
                }
                _propsLabel.gameObject.SetActive(false);
            }
            else
            {
                if (_noIcon_bgSprite.topAnchor.target != _propsLabel.transform)
                {
                    _noIcon_bgSprite.topAnchor.target = _propsLabel.transform;
                    _noIcon_bgSprite.topAnchor.absolute = 7;
                }
                _propsLabel.gameObject.SetActive(true);
            }
            _noIcon_bgSprite.gameObject.SetActive(false);
            _noIcon_bgSprite.gameObject.SetActive(true);
        }
        // A background still sized by the title has to be re-anchored; InitAnchor's guards don't
        // block while the type is ByTitle, so it picks ByHP, ByName or ByLevel again.
        if (_NoIconAnchorType == LayoutAnchorType.ByTitle)
        {
            InitAnchor();
            _noIcon_bgSprite.gameObject.SetActive(false);
            _noIcon_bgSprite.gameObject.SetActive(true);
        }

        _isHaveTitle = false;
    }

    /// <summary>
    /// Counts down timed buffs, removes the expired ones and rotates the shown icon every
    /// OneBuffShowTime seconds.
    /// </summary>
    void UpdateBuff()
    {
        if (null == _buffIDList || 0 == _buffIDList.Count)
        {
            return;
        }
        for (int i = 0, length = _buffIDList.Count; i < length; ++i)
        {
            BuffItem buffItem = _buffIDList[i];
            if (buffItem.IsCountDown)
            {
                buffItem.LastCountDownTime -= Time.deltaTime;                
                if (_curShowBuffIndex == i && null != _curShowCountDownSprite)
                {
                    // The fill runs from 0 up to 1 as the buff runs out, e.g. 10 s total with 2.5
                    // s left gives 0.75.
                    _curShowCountDownSprite.fillAmount = (buffItem.TotalCountDownTime - buffItem.LastCountDownTime) / buffItem.TotalCountDownTime;
                }
                if (buffItem.LastCountDownTime <= 0)
                {
                    RemoveBuff(buffItem);
                    // RemoveBuff may leave the item in the list when the index guard fails, so the
                    // loop steps back only when the item is really gone, keeping the next entry
                    // from being skipped.
                    if (!_buffIDList.Contains(buffItem))
                    {
                        --i;
                        --length;
                    }
                }
            }
        }
        _curShowBuffTime += Time.deltaTime;
        // With zero or one buff there is nothing to rotate; the timer still grows.
        if (_buffIDList.Count <= 1)
        {
            return;
        }

        if (_curShowBuffTime > OneBuffShowTime)
        {
            int buffIndex = _curShowBuffIndex + 1;
            // Wraps to the first buff, e.g. with 3 buffs index 2 goes back to 0.
            buffIndex = buffIndex >= _buffIDList.Count ? 0 : buffIndex;
            ShowBuff(true, _buffIDList[buffIndex]);
            _curShowBuffTime = 0f;
            _curShowBuffIndex = buffIndex;
        }

    }

    /// <summary>
    /// 设置owner
    /// </summary>
    public void SetOwner(FPawn owner, FHealthBar bar)
    {        
        // Binds the panel to a pawn; a null pawn is ignored and the previous state stays.
        if (null == owner)
        {
            return;
        }
        _owner = owner;
        // Reuses an existing OverheadIcon child, so binding the same pawn twice doesn't create a
        // second anchor.
        _pawnHead = _owner.transform.FindChild("OverheadIcon");
        if (null == _pawnHead)
        {
            GameObject headObj = new GameObject("OverheadIcon");
            headObj.transform.parent = _owner.transform;
            headObj.transform.localPosition = Vector3.zero;
            headObj.transform.localEulerAngles = Vector3.zero;
            headObj.transform.localScale = new Vector3(1, 1, 1);
            // The new anchor is placed 0.3 units above the pawn's head transform; without a head
            // transform _pawnHead stays null and the bind is abandoned below, while the created
            // object remains under the pawn.
            if (_owner.GetHeadTransform() != null)
            {
                Vector3 tempPos = _owner.GetHeadTransform().position;
                tempPos.y = tempPos.y + 0.3f;
                headObj.transform.position = tempPos;
                _pawnHead = headObj.transform;
            }
        }
        if (null == _pawnHead)
        {
            FDebug.Trace("jdoe", Color.red, "null == _pawnHead");
            _owner = null;
            return;
        }

        _healthBar = bar;
        _isLocalPlayerFriend = FHUD.IsLocalPlayerFriend(_owner.teamNum);
        _isLansquenet = _owner is FLansquenetPawn;
        _pawnNameColor = _owner.pawnNameColor;
        // Colour tag for all text built below, e.g. "[ff8800]", or white when the pawn has no
        // colour.
        _textColor = !string.IsNullOrEmpty(_pawnNameColor) ? string.Format("[{0}]", _pawnNameColor) : _defaultTextColor;

        // PVP names carry no level; otherwise the level is appended after table string 153.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            _pawnNameStr = string.Format("{0}{1}", _textColor, _owner.pawnName);     
        }
        else
        {
            _pawnNameStr = string.Format("{0}{1} {2}{3}", _textColor, _owner.pawnName, FTableMgr.Instance.GetPopMsgStr(153), _owner.level);
        }

        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            FRefinablePawn pawnIns = _owner as FRefinablePawn;
            if (pawnIns != null)
            {
                if (pawnIns.PVPLadderLevel == 0)
                {
                    _pawnPropsStr = string.Empty;
                }
                else
                {
                    _pawnPropsStr = string.Format("{0}{1}", _textColor, FPVPResultManger.GetLadderString(pawnIns.PVPLadderLevel));
                }
            }
            else
            {
                _pawnPropsStr = string.Format("{0}{1}{2}", _textColor, FTableMgr.Instance.GetPopMsgStr(153), _owner.level);
            }
        }
        else if (null != _owner.SoldierProps && 0 != _owner.SoldierProps.Length)
        {
            StringBuilder propStr = new StringBuilder();
            for (int i = 0; i < _owner.SoldierProps.Length; ++i)
            {
                tdrStruct.SoldierProp tempProp = _owner.SoldierProps[i];
                string propName = FTableMgr.BytesToString(ref tempProp.szPropName);
                if (string.IsNullOrEmpty(propName))
                {
                    continue;
                }
                propStr.AppendFormat("[{0}]{1}{2}", FTableMgr.BytesToString(ref tempProp.szPropColor), propName, _endColorStr);
            }
            _pawnPropsStr = propStr.ToString();
        }
        else
        {
            _pawnPropsStr = string.Empty;
        }

        // Checked once per bind, because the boss state is cached and only IsNeedShow_Default
        // reads it.
        _isBoss = CheckAsBoss();

        // Init must be set before RefreshTitle runs, since it returns early while the state is
        // NotInit.
        _curShowType = ShowType.Init;
        DealHeadUpdate();
        InitLayout();
        // HideLayout leaves the panel in NotShow, or shows the head icon or simple layout, until
        // LateUpdate's first UpdateShowType picks the real state.
        HideLayout();
        RefreshTitle();

        // Buffs already on the pawn are loaded through AddBuff, so duplicates and hidden buffs are
        // filtered the same way as for events.
        List<FBuffBase> buffList = FBuffMgr.Instance.GetBuffListOnTarget(_owner);
        if (buffList.Count > 0)
        {
            for (int i = 0, length = buffList.Count; i < length; ++i)
            {
                FBuffBase temp = buffList[i];
                if (null == temp)
                {
                    continue;
                }
                AddBuff(temp.buffID);
            }
        }
    }

    /// <summary> 布局状态更新 </summary>
    void UpdateShowType()
    {
        // Acts only on a change of state; ShowHeadIcon, Init and NotInit fall through the switch
        // without any action.
        ShowType tempType = IsNeedShow();
        if (tempType != _curShowType)
        {
            _curShowType = tempType;
            switch (tempType)
            {
                case ShowType.DelayNotShow:
                    // Invoke goes by method name, so renaming HideLayout would make this call
                    // silently do nothing.
                    Invoke("HideLayout", 1f);
                    break;
                case ShowType.NotShow:
                    HideLayout();
                    break;
                case ShowType.ShowSimpleLayout:
                    // Switching to the simple layout goes through HideLayout, which hides the
                    // detail layout and shows the simple one when _showSimpleLayout is set and
                    // there is no head icon or arrow.
                    HideLayout();
                    break;
                case ShowType.ShowDetailLayout:
                    ShowLayout();
                    break;
            }
        }
    }

    /// <summary> 显示avatar </summary>
    void HeadIconVisiable(bool visiable)
    {
        // Showing also sets the state, which tells UpdatePos to keep moving the panel while only
        // the head icon is visible.
        if (visiable)
        {
            _curShowType =ShowType.ShowHeadIcon;
        }
        if (null != _CurHeadIcon)
        {
            // The parent is toggled because the icon and its background sit together under one
            // holder.
            _CurHeadIcon.parent.gameObject.SetActive(visiable);
        }
    }

    /// <summary> 显示简单布局 </summary>
    void ShowSimpleLayout(bool visiable)
    {
        // Showing also sets the state and pushes the cached HP ratio into the simple slider.
        if (visiable)
        {
            _curShowType =ShowType.ShowSimpleLayout;
            SetHpRatio(_hpRadio);
        }
        SimpleLayout.gameObject.SetActive(visiable);
    }

    /// <summary> 隐藏布局 </summary>
    void HideLayout()
    {
        // Shows the compact view in place of the detail layout: head icon or drop arrow first,
        // else the simple layout, else nothing and the state stays NotShow.
        _curShowType = ShowType.NotShow;
        if (_hasHeadIcon || _showArrow)
        {
            HeadIconVisiable(true);
        }
        else if (_showSimpleLayout)
        {
            ShowSimpleLayout(true);
        }
        if (titleName)
        {
            titleName.gameObject.SetActive(false);
        }

        if (null != _CurDetailLayout)
        {
            _CurDetailLayout.gameObject.SetActive(false);
        }
    }

    /// <summary> 显示详细布局 </summary>
    void ShowLayout()
    {
        // A pending delayed hide is cancelled first so it can't close the layout that is about to
        // open.
        CancelInvoke("HideLayout");
        if (_hasHeadIcon || _showArrow)
        {
            HeadIconVisiable(false);
        }
        else if (_showSimpleLayout)
        {
            ShowSimpleLayout(false);
        }
        // The cached ratio is reapplied because the slider may not have been updated while hidden.
        SetHpRatio(_hpRadio);
        if (null != _CurDetailLayout)
        {
            _CurDetailLayout.gameObject.SetActive(true);
        }
        // Title and properties label share one slot: a shown title wins, otherwise the properties
        // label shows only when it has text.
        if (_isHaveTitle && titleName)
        {
            titleName.gameObject.SetActive(true);
        }
        else if (_propsLabel)
        {
            if (_pawnPropsStr.Equals(string.Empty))
            {
                _propsLabel.gameObject.SetActive(false);
            }
            else
            {
                _propsLabel.gameObject.SetActive(true);
            }
        }
    }

    /// <summary> 更新位置 </summary>
    void UpdatePos()
    {
        // Moves the panel to the projected head point; the projection is skipped entirely while
        // the state is NotShow.
        if (_curShowType == ShowType.NotShow)
        {
            return;
        }
        bool isOutOfScreen = false;
        Vector3 posInScreen = UpdateScreenPos(out isOutOfScreen);

        // Once off-screen the panel stays where it was left (shifted 100 units down) until the
        // head comes back on screen.
        if (isOutOfScreen && _outOfScreen)
        {            
            return;
        }
        _outOfScreen = isOutOfScreen;
        float dis = Vector3.Distance(_lastPosInScreen, posInScreen);

        // 0.01 is measured in UI world units between the new and the last written position.
        if (dis > 0.01f)//像素太小的话象素抖动会明显
        {
            transform.position = posInScreen;
            _lastPosInScreen = posInScreen;
        }
    }

    /// <summary> 初始化锚点 </summary>
    void InitAnchor()
    {
        // Fits the detail background to its content: the top edge goes 7 units above the highest
        // line, and the sides follow the widest widget.
        if (_hasHeadIcon)
        {
            if (_pawnPropsStr.Equals(string.Empty))
            {
                // With one icon and no properties, the name is the highest line; with two icons
                // the second icon sits above it.
                if (_overHeadIconCount == 1)
                {
                    _withIcon_bgSprite.topAnchor.target = _nameLabel.transform;
                }
                else
                {
                    _withIcon_bgSprite.topAnchor.target = _withIcon_iconSprite_2.transform;
                }
                
                _withIcon_bgSprite.topAnchor.absolute = 7;
            }
            else
            {
                _withIcon_bgSprite.topAnchor.target = _propsLabel.transform;
                _withIcon_bgSprite.topAnchor.absolute = 7;
            }
            // The icon and the background's right edge follow the wider of the two labels; equal
            // widths go to the properties label.
            if (_nameLabel.width > _propsLabel.width && _WithIconAnchorType != LayoutAnchorType.ByName)
            {
                _withIcon_iconSprite.leftAnchor.target = _nameLabel.transform;
                _withIcon_iconSprite.rightAnchor.target = _nameLabel.transform;
                _withIcon_bgSprite.rightAnchor.target = _nameLabel.transform;
                _WithIconAnchorType = LayoutAnchorType.ByName;
            }
            else if (_nameLabel.width <= _propsLabel.width && _WithIconAnchorType != LayoutAnchorType.ByLevel)
            {
                _withIcon_iconSprite.leftAnchor.target = _propsLabel.transform;
                _withIcon_iconSprite.rightAnchor.target = _propsLabel.transform;
                _withIcon_bgSprite.rightAnchor.target = _propsLabel.transform;
                _WithIconAnchorType = LayoutAnchorType.ByLevel;
            }
        }
        else
        {
            if (_pawnPropsStr.Equals(string.Empty))
            {
                _noIcon_bgSprite.topAnchor.target = _nameLabel.transform;
                _noIcon_bgSprite.topAnchor.absolute = 7;
            }
            else
            {
                _noIcon_bgSprite.topAnchor.target = _propsLabel.transform;
                _noIcon_bgSprite.topAnchor.absolute = 7;
            }
            // Both labels narrower than the HP bar plus 8 means the background follows the bar,
            // e.g. a 100-wide bar with a 90-wide name and an empty properties label gives ByHP.
            int tempWidth = _noIcon_hpSprite.width + 8;
            if (_nameLabel.width < tempWidth && _propsLabel.width < tempWidth && _NoIconAnchorType != LayoutAnchorType.ByHP)
            {
                _noIcon_bgSprite.leftAnchor.target = _noIcon_hpSprite.transform;
                _noIcon_bgSprite.leftAnchor.absolute = -15;
                _noIcon_bgSprite.rightAnchor.target = _noIcon_hpSprite.transform;
                _noIcon_bgSprite.rightAnchor.absolute = 15;
                _NoIconAnchorType = LayoutAnchorType.ByHP;
            }
            else if (_nameLabel.width > _propsLabel.width && _NoIconAnchorType != LayoutAnchorType.ByName)
            {
                _noIcon_bgSprite.leftAnchor.target = _nameLabel.transform;
                _noIcon_bgSprite.rightAnchor.target = _nameLabel.transform;
                _noIcon_bgSprite.leftAnchor.absolute = -7;
                _noIcon_bgSprite.rightAnchor.absolute = 7;
                _NoIconAnchorType = LayoutAnchorType.ByName;
            }
            else if (_nameLabel.width <= _propsLabel.width && _NoIconAnchorType != LayoutAnchorType.ByLevel)
            {
                _noIcon_bgSprite.leftAnchor.target = _propsLabel.transform;
                _noIcon_bgSprite.rightAnchor.target = _propsLabel.transform;
                _noIcon_bgSprite.leftAnchor.absolute = -7;
                _noIcon_bgSprite.rightAnchor.absolute = 7;
                _NoIconAnchorType = LayoutAnchorType.ByLevel;
            }
            _noIcon_bgSprite.MakePixelPerfect();
        }
    }

    /// <summary> 初始化布局，获取需要的组件，初始化默认锚点 </summary>
    void InitLayout()
    {
        // Chooses the detail layout and fills it for the current owner; SetOwner calls it after
        // the name, property strings and _isLocalPlayerFriend are set.
        if (null != WithIconLayout)
        {
            WithIconLayout.gameObject.SetActive(false);
        }
        if (null != NoIconLayout)
        {
            NoIconLayout.gameObject.SetActive(false);
        }
        if (null != OneHeadIcon)
        {
            OneHeadIcon.parent.gameObject.SetActive(false);
        }
        // Starts the panel at the projected head point shifted 100 units down, the same offset
        // UpdateScreenPos uses for off-screen heads.
        if (null != _mainCamera && null != _uiCamera)
        {
            Vector3 tempScreenPos = _mainCamera.WorldToScreenPoint(_pawnHead.position);
            Vector3 posInScreen = _uiCamera.ScreenToWorldPoint(tempScreenPos);
            Vector3 uiPos = transform.position;
            uiPos.x = posInScreen.x;
            uiPos.y = posInScreen.y;
            uiPos.y -= 100;
            transform.position = uiPos;
        }
        _overHeadIconCount = 0;
        string overHeadIconPath = string.Empty;
        string overHeadSkillIconPath = string.Empty;
        // Lansquenet pawns never get overhead icons, so they always use the no-icon layout.
        if (!_isLansquenet)
        {
            if (_owner.overHeadIconPath.Length > 0)
            {
                overHeadIconPath = _owner.overHeadIconPath;
                _overHeadIconCount += 1;
            }

            if (_owner.overHeadSkillIconPath.Length > 0)
            {
                overHeadSkillIconPath = _owner.overHeadSkillIconPath;
                _overHeadIconCount += 1;
            }
        }
        // Zero paths selects the no-icon layout; one or two select the icon layout.
        _hasHeadIcon = _overHeadIconCount != 0;
        if (_hasHeadIcon)
        {
            Color iconColor = Color.white;
            switch (_owner.StrengthTag)
            {
                case tdrStruct.SoliderStrengthTag.emTag_JingYing:
                    iconColor = _jingYingIconColor;
                    break;
                case tdrStruct.SoliderStrengthTag.emTag_ToumuJuntuan:
                    iconColor = _toumuIconColor;
                    break;
                default:
                    break;
            }
            // The main icon prefers the normal overhead path and falls back to the skill path; the
            // single head icon below prefers the skill path instead.
            _withIcon_iconSprite.spriteName = string.IsNullOrEmpty(overHeadIconPath) ? overHeadSkillIconPath : overHeadIconPath;
            _withIcon_iconSprite.color = iconColor;
            // The second slot is used only when both paths are present, and it always shows the
            // skill icon.
            if (_overHeadIconCount > 1)
            {
                _withIcon_iconSprite_2.spriteName = overHeadSkillIconPath;
                _withIcon_iconSprite_2.gameObject.SetActive(true);
                _withIcon_iconSprite_2.color = iconColor;
            }
            else
            {
                _withIcon_iconSprite_2.gameObject.SetActive(false);
            }
            _nameLabel = _withIcon_nameLabel;
            _nameLabel.text = _pawnNameStr;
            _nameLabel.MakePixelPerfect();
            _propsLabel = _withIcon_propsLabel;
            _propsLabel.text = _pawnPropsStr;
            _propsLabel.MakePixelPerfect();
            _CurDetailLayout = WithIconLayout;
            _CurHeadIcon = OneHeadIcon;

			_headIconSprite.spriteName = string.IsNullOrEmpty(overHeadSkillIconPath) ? overHeadIconPath : overHeadSkillIconPath;
            _headIconSprite.color = iconColor;
            if (null != OneHeadIcon)
            {
                OneHeadIcon.gameObject.SetActive(true);
            }
            if (null != OneHeadIconBg)
            {
                OneHeadIconBg.gameObject.SetActive(true);
            }
            if (null != WithIconLayoutDropIconSprite)
            {
                WithIconLayoutDropIconSprite.gameObject.SetActive(_owner.CanDropProp);
            }
            if (null != DropIconSprite)
            {
                DropIconSprite.gameObject.SetActive(_owner.CanDropProp);
            }
        }
        else
        {
            _nameLabel = _noIcon_nameLabel;
            _nameLabel.text = _pawnNameStr;
            _nameLabel.MakePixelPerfect();
            _propsLabel = _noIcon_propsLabel;
            _propsLabel.text = _pawnPropsStr;
            _propsLabel.MakePixelPerfect();
            _CurDetailLayout = NoIconLayout;
            // An icon-less pawn that can drop items still gets the head icon holder, with its icon
            // and background hidden, so the holder's other children stay visible in the compact
            // view.
            if (_owner.CanDropProp)
            {
                _CurHeadIcon = OneHeadIcon;
                _showArrow = true;
                if (null != OneHeadIcon)
                {
                    OneHeadIcon.gameObject.SetActive(false);
                }
                if (null != OneHeadIconBg)
                {
                    OneHeadIconBg.gameObject.SetActive(false);
                }
            }

            if (null != NoIconLayoutDropIconSprite)
            {
                NoIconLayoutDropIconSprite.gameObject.SetActive(_owner.CanDropProp);
            }
            if (null != DropIconSprite)
            {
                DropIconSprite.gameObject.SetActive(_owner.CanDropProp);
            }
        }
        // Properties label visibility follows the text, so an empty properties string hides the
        // line entirely.
        if (_pawnPropsStr.Equals(string.Empty))
        {
            _propsLabel.gameObject.SetActive(false);
        }
        else
        {
            _propsLabel.gameObject.SetActive(true);
        }

        // Anchors are fitted after the labels are filled and MakePixelPerfect has set their
        // widths.
        InitAnchor();
        
        _detailHPSlider = InitHPBar(_CurDetailLayout);
        _showSimpleLayout = _isLocalPlayerFriend && (FGlobalMiscData.Instance.isFreeMoveMode || FGlobalMiscData.Instance.IsTeamGame());
        if (_showSimpleLayout)
        {
            InitSimpleLayout();
        }
        
        // Converted to float before dividing so integer health values give a fraction, e.g. 45 of
        // 60 gives 0.75.
        SetHpRatio(_owner.Health / ((float)_owner.maxHealth));
    }

    /// <summary>
    /// Finds the HP slider at HP/HpBar in the given layout and tints its sprite with the friend or
    /// enemy colour.
    /// </summary>
    private UISlider InitHPBar(Transform layout)
    {
        UISlider slider = layout.Find("HP/HpBar").GetComponent<UISlider>();
        UISprite sprite = slider.gameObject.GetComponent<UISprite>();
        if (null != sprite)
        {
            if (_isLocalPlayerFriend)
            {
                sprite.color = _friendColor;
            }
            else
            {
                sprite.color = _enemyColor;
            }
        }
        return slider;
    }

    /// <summary>
    /// Fills the simple layout's name and sizes its background with the same HP-plus-8 rule as
    /// InitAnchor, then sets its title.
    /// </summary>
    private void InitSimpleLayout_Name()
    {
        _simleLayout_nameLabel.text = _pawnNameStr;
        _simleLayout_nameLabel.MakePixelPerfect();
        // Narrow names make the background follow the HP bar with a 15-unit margin on each side;
        // otherwise only the margins change to 7 and the anchor targets stay as they were.
        if (_simleLayout_nameLabel.width < _simleLayout_hpSprite.width + 8)
        {
            _simleLayout_bgSprite.leftAnchor.target = _simleLayout_hpSprite.transform;
            _simleLayout_bgSprite.leftAnchor.absolute = -15;
            _simleLayout_bgSprite.rightAnchor.target = _simleLayout_hpSprite.transform;
            _simleLayout_bgSprite.rightAnchor.absolute = 15;
        }
        else
        {
            _simleLayout_bgSprite.leftAnchor.absolute = -7;
            _simleLayout_bgSprite.rightAnchor.absolute = 7;
        }
        _simleLayout_bgSprite.MakePixelPerfect();

        if (null != _owner)
        {
            FTitleManager.Instance.SetUITitleInfo(_owner.pawnTitleID, SimpleTitleName, null, null);
        }
        // The title is filled first and then hidden when titles are off for the game.
        if (!FGlobalMiscData.IsAtGameShowTitle)
        {
            if (SimpleTitleName)
            {
                SimpleTitleName.gameObject.SetActive(false);
            }
        }
    }

	/**
	 * _simleLayout_nameLabel 名字的label
	 * _simleLayout_bgSprite 背景图
	 **/
    private void InitSimpleLayout()
    {
        // The name comes first; the HP slider is found second and gets its value later through
        // SetHpRatio.
        InitSimpleLayout_Name();
        _simpleHPSlider = InitHPBar(SimpleLayout);
    }

	/// <summary>
    /// 检查自己是否是boss
    /// </summary>
    bool CheckAsBoss()
    {
        // Treats the owner as a boss when a winning kill-target task names its soldier tag with
        // iParam2 equal to 1, otherwise defers to the pawn's own IsBoss.
        if (null == _owner)
        {
            return false;
        }
        FTableMgr tableMgrRef = FTableMgr.Instance;
        if (null == tableMgrRef)
        {
            return false;
        }
        List<FTask> taskList = FTaskResult.Tasks;
        if (null == taskList)
        {
            return false;
        }
        for (int i = 0, end = taskList.Count; i < end; i++)
        {
            FTask task = taskList[i];
            if (!(task is TaskKillTarget))
            {
                continue;
            }
            if (!task.AsWinCond)
            {
                continue;
            }
            if (null == task.conf)
            {
                continue;
            }

            // The owner's record is looked up for each matching task, and a missing record ends
            // the check with false without reaching IsBoss.
            tdrStruct.ResSoldierBase soldierInfo = tableMgrRef.soldierBaseTable.FindRecord(_owner.npcResId);
			if (null == soldierInfo)
			{
				return false;
			}
            if (soldierInfo.iTag == task.conf.iParam1 && task.conf.iParam2 == 1)
            {
                return true;
            }
        }
        return _owner.IsBoss();
    }

    /// <summary> 更新头顶位置，并返回是否在屏幕外 </summary>
    Vector3 UpdateScreenPos(out bool outOfScreen)
    {
        // Starts as off-screen so that missing cameras or a missing head anchor count as
        // off-screen.
        outOfScreen = true;
        if (null == _mainCamera || null == _uiCamera)
        {
            return Vector3.zero;
        }

        if (null == _pawnHead)
        {
            return Vector3.zero;
        }

        Vector3 tempScreenPos = _mainCamera.WorldToScreenPoint(_pawnHead.position);
        // The screen point from the main camera is turned into UI camera world space; z keeps the
        // panel's own depth.
        Vector3 posInScreen = _uiCamera.ScreenToWorldPoint(tempScreenPos);
        Vector3 uiPos = transform.position;
        uiPos.x = posInScreen.x;
        uiPos.y = posInScreen.y;

        bool isInScreen = IsInScreen(tempScreenPos);
        if (!isInScreen)
        {
            // Off-screen positions are pushed 100 units down.
            uiPos.y -= 100;
        }
        else
        {
            outOfScreen = false;
        }
        return uiPos;
    }

    /// <summary> 获取瞄准距离 </summary>
    float GetAimedDistance()
    {
        // Distance from the head anchor to the camera's forward ray; 0 means the camera aims
        // straight through the head.
        if (null == _mainCamera)
        {
            return 0f;
        }
        Vector3 cameraForward = _mainCamera.transform.forward;
        Vector3 cameraPos = _mainCamera.transform.position;
        return FMathTools.DistanceToRay(_pawnHead.position, cameraPos, cameraForward);
    }

    /// <summary> 固定摄像头PVP下头顶布局显示判断 </summary>
    ShowType IsNeedShow_FixPVP()
    {
        // Detail stays up while the killer icon is shown, for the locked target, and when aim
        // passes within 1 unit of the head; otherwise it hides after a delay.
        if (_isInShowKiller)
        {
            return ShowType.ShowDetailLayout;
        }
        FPawn targetPawn = FPlayerController.Instance.targetPawn;
        if (null != targetPawn && targetPawn == _owner)
        {
            return ShowType.ShowDetailLayout;
        }
        if (GetAimedDistance() >= 1)
        {
            return ShowType.DelayNotShow;
        }
        return ShowType.ShowDetailLayout;
    }

    /// <summary> TeamPVE下头顶布局显示判断 </summary>
    ShowType IsNeedShow_TeamPVE()
    {
        // Friends always get the simple layout; enemies follow the same target and aim rules as
        // fixed-camera PVP.
        if (_isLocalPlayerFriend)
        {
            return ShowType.ShowSimpleLayout;
        }
        FPawn targetPawn = FPlayerController.Instance.targetPawn;
        if (null != targetPawn && targetPawn == _owner)
        {
            return ShowType.ShowDetailLayout;
        }
        if (GetAimedDistance() >= 1)
        {
            return ShowType.DelayNotShow;
        }
        return ShowType.ShowDetailLayout;
    }

    /// <summary> 自由摄像头PVP下头顶布局显示判断 </summary>
    ShowType IsNeedShow_FreeMove()
    {
        // Enemies that aren't the target hide after a delay regardless of aim; friends switch
        // between simple and detail by aim distance.
        if (_isInShowKiller)
        {
            return ShowType.ShowDetailLayout;
        }
        FPawn targetPawn = FPlayerController.Instance.targetPawn;
        bool isTargetPawn = (null != targetPawn && targetPawn == _owner);
        if (isTargetPawn)
        {
            return ShowType.ShowDetailLayout;
        }
        if (_isLocalPlayerFriend)
        {
            return 	GetAimedDistance() >= 1?ShowType.ShowSimpleLayout:ShowType.ShowDetailLayout;
        }
        return ShowType.DelayNotShow;
    }

    /// <summary> 其他情况头顶布局显示判断 </summary>
    ShowType IsNeedShow_Default()
    {
        // Bosses always show detail; a lansquenet hides while the player is path-moving and shows
        // otherwise.
        if (_isBoss)
        {
            return ShowType.ShowDetailLayout;
        }
        if (_isLansquenet)
        {
            FPlayerController playerController = FPlayerController.Instance;
            if (playerController != null)
            {
                return playerController.GetMoveType() == FMoveState.EMoveType.EMoveType_PathMove ? ShowType.NotShow : ShowType.ShowDetailLayout;
            }
        }
       
        // Untargeted pawns hide above half health, e.g. 60 of 100 gives 0.6 and hides after a
        // delay, while 40 of 100 gives 0.4 and stays shown.
        FPawn targetPawn = FPlayerController.Instance.targetPawn;
        if (null == targetPawn || targetPawn != _owner)
        {
            if (_owner.Health >= _owner.maxHealth)
            {
                return ShowType.DelayNotShow;
            }
            else if (((float)_owner.Health) / _owner.maxHealth > 0.5f)
            {
                return ShowType.DelayNotShow;
            }
        }
        else
        {
            return ShowType.ShowDetailLayout;
        }
        return ShowType.ShowDetailLayout;
    }

    /// <summary> 默认判断是否在屏幕内 </summary>
    bool IsInScreen_Default(Vector3 screenPos)
    {
        // Negative z means the point is behind the camera; the screen edges themselves count as
        // outside.
        if (screenPos.z < 0 || screenPos.x <= 0 || screenPos.x >= Screen.width || screenPos.y <= 0 || screenPos.y >= Screen.height)
        {
            return false;
        }
        return true;
    }

    /// <summary> 自由摄像头PVP下判断屏幕内 </summary>
    bool IsInScreen_FreeMovePVP(Vector3 screenPos)
    {
        // The bounds work out to 0 and the full width and height, so this gives the same result as
        // the default check.
        int widht = Screen.width;
        int height = Screen.height;
        if (screenPos.z < 0 || screenPos.x <= 0 * widht/5 || screenPos.x >= 5 * widht/5 || screenPos.y <= 0 * height/5 || screenPos.y >= 5 * height/5)
        {
            return false;
        }
        return true;
    }
    /// <summary> 固定摄像头PVP下判断屏幕内 </summary>
    bool IsInScreen_FixPVP(Vector3 screenPos)
    {
        // Only the central three-fifths count as on screen, with integer division; on 1920x1080, x
        // must lie in (384, 1536) and y in (216, 864).
        int widht = Screen.width;
        int height = Screen.height;
        if (screenPos.z < 0 || screenPos.x <= widht / 5 || screenPos.x >= widht*4/5 || screenPos.y <= height/5 || screenPos.y >= height*4/5)
        {
            return false;
        }
        return true;
    }

    /// <summary> 事件回调 </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Applies a buff message only when this owner's ID appears in its target list; the method
        // returns false on every path.
        if (null == _owner)
        {
            return false;
        }
        BuffDataMsg tempMsg = param1 as BuffDataMsg;
        if (null == tempMsg)
        {
            return false;
        }
		bool isTarget = false;
        // Pawns are matched by GetID, and entries that aren't pawns are skipped.
        for (int i = 0, length = tempMsg.targetList.Count; i < length; i++)
        {
            FPawn pawn = tempMsg.targetList[i] as FPawn;
            if (null == pawn)
            {
                continue;
            }
            if (_owner.GetID() == pawn.GetID())
            {
                isTarget = true;
                break;
            }
        }
        if (!isTarget)
        {
            return false;
        }

        switch (key)
        {
            case GameLogicEventDefs.BUFF_ADD_EVENT:
                {
                    AddBuff(tempMsg.buffID);
                }
                break;
            case GameLogicEventDefs.BUFF_REMOVE_EVENT:
                {
                    RemoveBuff(tempMsg.buffID);
                }
                break;
            case GameLogicEventDefs.BUFF_CLEAN_EVENT:
                {
                    ClearBuff();
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// The same priority, 0, is returned for every event key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Subscribes to buff add and remove events only.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_ADD_EVENT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_REMOVE_EVENT); 
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_ADD_EVENT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_REMOVE_EVENT);
    }

    /// <summary>
    /// 添加buff
    /// </summary>
    void AddBuff(int buffID)
    {
        // Adds a buff once per ID; an ID already listed changes nothing, so its countdown isn't
        // restarted.
        if (null == _buffIDList)
        {
            _buffIDList = new List<BuffItem>(2);
        }
        BuffItem buffItem = null;
        for (int i = 0, length = _buffIDList.Count; i < length; i++)
        {
            if (_buffIDList[i].BuffID == buffID)
            {
                buffItem = _buffIDList[i];
                break;
            }
        }
        if (null == buffItem)
        {
            tdrStruct.ResBuffCfg tempBuffCfg = FTableMgr.Instance.buffCfgTable.FindRecord(buffID);
            if (null == tempBuffCfg)
            {
                FFileLogger.LogError(string.Format("FUIBlood::AddBuff\tnull == buffItem, buffID:{0}", buffID));
                return;
            }
            // Buffs whose config has nIsShow of zero or less are never listed.
            if (tempBuffCfg.nIsShow <= 0)
            {
                return;
            }
            buffItem = new BuffItem()
            {
                BuffID = buffID,
                BuffCfg = tempBuffCfg,
                IsCountDown = tempBuffCfg.iType != 1
            };
            if (buffItem.IsCountDown)
            {
                // iCDTime is in milliseconds, so 5000 becomes a 5-second countdown.
                buffItem.TotalCountDownTime = tempBuffCfg.iCDTime / 1000f;
                buffItem.LastCountDownTime = buffItem.TotalCountDownTime;
            }
            _buffIDList.Add(buffItem);
            if (_curShowBuffIndex == -1)
            {
                _curShowBuffIndex = 0;
                ShowBuff(true, buffItem);
            }
        }
    }

    /// <summary>
    /// 移除buff
    /// </summary>
    void RemoveBuff(BuffItem buffItem)
    {
        // Removes an entry and keeps the shown icon pointing at a listed buff; a null item does
        // nothing.
        if (null != buffItem)
        {
            // With one entry left, the item is removed, the icon is hidden and the index goes back
            // to -1.
            if (_buffIDList.Count == 1)
            {
                _buffIDList.Remove(buffItem);
                ShowBuff(false);
                _curShowBuffIndex = -1;
            }
            else if (-1 < _curShowBuffIndex && _curShowBuffIndex < _buffIDList.Count)
            {
                BuffItem showItem = _buffIDList[_curShowBuffIndex];
                if (showItem == buffItem)
                {
                    _buffIDList.Remove(buffItem);
                    // The next index is taken after the removal, e.g. showing A in [A,B,C] and
                    // removing A leaves [B,C] with index 1, so C is shown.
                    int buffIndex = _curShowBuffIndex + 1;
                    _curShowBuffIndex = buffIndex >= _buffIDList.Count ? 0 : buffIndex;
                    ShowBuff(true, _buffIDList[_curShowBuffIndex]);
                }
                else
                {
                    _buffIDList.Remove(buffItem);
                }

            }
        }
    }
    /// <summary>
    /// 移除buff
    /// </summary>
    void RemoveBuff(int buffID)
    {
        // Looks the ID up and removes the first match; an unknown ID ends as a null item, which
        // RemoveBuff ignores.
        if (null == _buffIDList)
        {
            return;
        }
        BuffItem buffItem = null;
        for (int i = 0, length = _buffIDList.Count; i < length; ++i)
        {
            if (_buffIDList[i].BuffID == buffID)
            {
                buffItem = _buffIDList[i];
                break;
            }
        }
        RemoveBuff(buffItem);
    }

    /// <summary>
    /// 显示buff
    /// </summary>
    void ShowBuff(bool isShow, BuffItem buffItem = null)
    {
        // Hides the buff sprites, or shows the given buff in the sprite of the active layout,
        // using _hasHeadIcon to pick the icon or no-icon sprites.
        if (!isShow)
        {
            if (_hasHeadIcon)
            {
                if (null != WithIconLayoutBuffSprite)
                {
                    WithIconLayoutBuffSprite.transform.gameObject.SetActive(false);
                }
            }
            else
            {
                if (null != NoIconLayoutBuffSprite)
                {
                    NoIconLayoutBuffSprite.transform.gameObject.SetActive(false);
                }
            }
            if (null != _curShowCountDownSprite)
            {
                _curShowCountDownSprite.transform.gameObject.SetActive(false);
                _curShowCountDownSprite = null;
            }
        }
        else
        {
            if (null == buffItem)
            {
                FFileLogger.LogError("FUIBlood::ShowBuff\tnull == buffItem");
                return;
            }
            if (null == buffItem.BuffCfg)
            {
                FFileLogger.LogError(string.Format("FUIBlood::ShowBuff\tnull == buffItem.BuffCfg, buffID:{0}", buffItem.BuffID));
                return;
            }

            UISprite _curShowBuffSprite = null;
            if (_hasHeadIcon)
            {
                if (null != WithIconLayoutBuffSprite)
                {
                    WithIconLayoutBuffSprite.transform.gameObject.SetActive(true);
                    _curShowBuffSprite = WithIconLayoutBuffSprite;
                }
                // Cleared before the choice so a buff without a countdown leaves no fill sprite
                // for UpdateBuff to drive.
                _curShowCountDownSprite = null;
                if (null != WithIconLayoutBuffTimeSprite)
                {
                    WithIconLayoutBuffTimeSprite.transform.gameObject.SetActive(buffItem.IsCountDown);
                    if (buffItem.IsCountDown)
                    {
                        _curShowCountDownSprite = WithIconLayoutBuffTimeSprite;
                        _curShowCountDownSprite.fillAmount = (buffItem.TotalCountDownTime - buffItem.LastCountDownTime) / buffItem.TotalCountDownTime;
                    }
                }
            }
            else
            {
                if (null != NoIconLayoutBuffSprite)
                {
                    NoIconLayoutBuffSprite.transform.gameObject.SetActive(true);
                    _curShowBuffSprite = NoIconLayoutBuffSprite;
                }
                _curShowCountDownSprite = null;
                if (null != NoIconLayoutBuffTimeSprite)
                {
                    NoIconLayoutBuffTimeSprite.transform.gameObject.SetActive(buffItem.IsCountDown);
                    if (buffItem.IsCountDown)
                    {
                        _curShowCountDownSprite = NoIconLayoutBuffTimeSprite;
                        _curShowCountDownSprite.fillAmount = (buffItem.TotalCountDownTime - buffItem.LastCountDownTime) / buffItem.TotalCountDownTime;
                    }
                }
            }
            if (null != _curShowBuffSprite)
            {
                _curShowBuffSprite.spriteName = FTableMgr.BytesToString(ref buffItem.BuffCfg.szIconName);
            }
        }
    }

    /// <summary>
    /// 清楚buff
    /// </summary>
    void ClearBuff()
    {
        // Hides the icon only when one was shown, then resets the list, index, timer and fill
        // sprite.
        if (_curShowBuffIndex != -1)
        {
            ShowBuff(false);
        }
        _curShowBuffIndex = -1;
        if (null != _buffIDList)
        {
            _buffIDList.Clear();
        }
        _curShowBuffTime = 0f;
        _curShowCountDownSprite = null;
    }

    #region 调试相关

    /// <summary>
    /// Runs from the Inspector context menu and logs the owner, head anchor and health bar
    /// references.
    /// </summary>
    [ContextMenu("输出调试数据")]
    public void PrintDebugInfo()
    {
        FDebug.LogForDebug("owner=" + _owner);
        FDebug.LogForDebug("_pawnHead=" + _pawnHead);        
        FDebug.LogForDebug("_healthBar=" + _healthBar);
    }

    /// <summary>
    /// Also a context menu action: it writes a fixed name into the owner and calls RefreshName, so
    /// it needs an owner bound by SetOwner first.
    /// </summary>
    [ContextMenu("测试换名字")]
    public void TestChangeName()
    {
        _owner.pawnName = "没初始化不需调用";
        RefreshName();
    }

    #endregion

}

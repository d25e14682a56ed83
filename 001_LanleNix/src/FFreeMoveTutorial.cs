/*
 * Runs a timed, step-by-step hint sequence over the touch HUD that teaches moving, sprinting,
 * aiming, firing, crouching, jumping, the minimap and the pause button. Each frame, Update first
 * counts down any playing voice clip, then lets CheckInit lazily find the HUD and control schemes
 * and build the hint widgets. Once the current phase's time runs out, it picks one of three phase
 * chains by the scheme index. Every phase method sets its own duration, start time and phase
 * value, moves and shows widgets on the HUD, and calls ShowTips, which fills the top banner and
 * may play a voice clip found by the same text id. After the sensitivity phase, PhaseEnd stops the
 * sequence and destroys the widgets.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Values are cast from curOperIdx in Update and pick which UpdateOperNPhase chain runs: 0, 1 or 2.
/// Any other index matches no case, so no phase ever advances.
/// </summary>
public enum FreeMoveOpe
{
    Right_Move = 0,
    Left_Move1,
    Left_Move2,
}

/// <summary>
/// The current value is the whole tutorial state. Declaration order is not the play order: each
/// UpdateOperNPhase maps the phase just finished to the next one. PHASE_END makes Update stop
/// advancing.
/// </summary>
public enum EFreeMovePhase
{
	PHASE_NONE = 0,
	PHASE_SIMPLEMOVE,		// 操作重温：roll动使用mEightArrow
	PHASE_ROTATEMOVE,		// 操作重温：roll动修改方向的使用mFourArrow
	PHASE_RUSH,				// 设计教程：冲刺
	PHASE_AIM,				// 设计教程：瞄准
	PHASE_FIRE,				// 设计教程：瞄准开火
	PHASE_FIREMOVE,			// 设计教程：瞄准开火动
	PHASE_CROUCHDOWN,		// 设计教程：瞄准开火动蹲下
	PHASE_JUMP,				// 设计教程：跳跃
	PHASE_MAP,				// 设计教程：地图简介
	PHASE_SENSITIVITY,		// 设计教程：灵敏度设置
	PHASE_END
}

public class FFreeMoveTutorial : MonoBehaviour
{
	/// <summary>
	/// Together with mPhaseDuration this decides when the next phase starts: Update advances once
	/// Time.time is strictly greater than their sum. Both start as 0 and 5, so the first phase
	/// begins once Time.time passes 5 seconds.
	/// </summary>
	private float mPhaseStartTime;
	private float mPhaseDuration = 5.0f;
	/// <summary>
	/// Stays PHASE_END, so Update does nothing, until Start sets PHASE_NONE.
	/// </summary>
	private EFreeMovePhase mCurrentPhase = EFreeMovePhase.PHASE_END;

	private FGameUICtrl mGameUICtrl;

	/// <summary>
	/// Text ids passed to ShowTips by the first scheme's chain; the Oper2 and Oper3 groups below
	/// serve the other two chains. ShowTips also uses each id, as a string, as the key for the
	/// voice clip name, so constants that share a value share both text and voice.
	/// </summary>
	private const int mOper1SimpleMoveTipStrId		= 400057;
	private const int mOper1RotateMoveTipStrId		= 400057;
	private const int mOper1RushTipStrId			= 400059;
	private const int mOper1AimFireTipStrId   		= 400060;
	private const int mOper1FireMoveTipStrId		= 400061;
	private const int mOper1DownTipStrId			= 400062;
	private const int mOper1JumpTipStrId			= 401021;
	private const int mOper1MapTipStrId				= 401022;
	private const int mOper1SensitivityTipStrId		= 400056;

	private const int mOper2SimpleMoveTipStrId		= 400049;
	private const int mOper2RotateMoveTipStrId		= 400050;
	private const int mOper2RushTipStrId      		= 400051;
	private const int mOper2AimTipStrId           	= 400052;
	private const int mOper2FireTipStrId      		= 400053;
	private const int mOper2FireMoveTipStrId  		= 400054;
	private const int mOper2DownTipStrId      		= 400055;
	private const int mOper2JumpTipStrId			= 401021;
	private const int mOper2MapTipStrId				= 401022;
	private const int mOper2SensitivityTipStrId		= 400056;

	private const int mOper3SimpleMoveTipStrId		= 400049;
	private const int mOper3RotateMoveTipStrId		= 400050;
	private const int mOper3RushTipStrId			= 400051;
	private const int mOper3AimTipStrId				= 400063;
	private const int mOper3FireTipStrId			= 400053;
	private const int mOper3FireMoveTipStrId		= 400054;
	private const int mOper3DownTipStrId      		= 400055;
	private const int mOper3JumpTipStrId			= 401021;
	private const int mOper3MapTipStrId				= 401022;
	private const int mOper3SensitivityTipStrId		= 400056;

	/// <summary>
	/// Top banner that shows the tip text and a line to a target. It is created once in CheckInit,
	/// and ShowTips does nothing while it is null.
	/// </summary>
	FUITutorialTopTips mTopTips = null;

    /// <summary>
    /// One pointing-finger widget reused by many phases. Show(target) points it at a HUD object and
    /// Hide removes it between phases.
    /// </summary>
    FTutorialUIArrow mUIFingerClick = null;

    /// <summary>
    /// Finger-drag hints for the left and right side. mFingerMoveChild and mFingerMoveLinePoint are
    /// cached from the right one's first child and that child's "point" child, for the second
    /// scheme's aim and crouch phases.
    /// </summary>
    GameObject mFingerMoveLeft = null;
	GameObject mFingerMoveRight = null;
	Transform mFingerMoveLinePoint = null;
    Transform mFingerMoveChild = null;
	
	/// <summary>
	/// Arrow, joystick and drag hints. Each phase re-parents and repositions them, so their place
	/// depends on which phase last set them up.
	/// </summary>
	GameObject mEightArrow = null;
	GameObject mFourArrow = null;
	GameObject mLeftArrow = null;
	GameObject mRotateArrow = null;
	GameObject mJoystick = null;

    GameObject mFireFocus = null;

	GameObject mDragMoveFire = null;

    /// <summary>
    /// Read from this GameObject in CheckInit and used to play the voice clips.
    /// </summary>
    AudioSource mAudioSource = null;

    /// <summary>
    /// The AudioSource on the scene's AudioListener object. It is lowered to 0.1 while a voice clip
    /// plays and raised to 0.7 when the clip ends.
    /// </summary>
    AudioSource mBackgroundAC = null;

    /// <summary>
    /// Name of the last voice clip requested. A request with the same name again is ignored, so
    /// consecutive tips with the same clip do not restart it.
    /// </summary>
    string mCurrentPlayACName = null;

    /// <summary>
    /// Seconds left of the current voice clip, counted down each frame in UpdateACPlay while
    /// mIsACPlaying is true.
    /// </summary>
    float mPlayACDelayTime;
    bool mIsACPlaying;
    StartVoiceEvent mACStartEventParam;
    StopVoiceEvent mACStopEventParam;

	/// <summary>
	/// The clip now playing. It is unloaded when a new clip replaces it or when the countdown ends.
	/// </summary>
	AudioClip mCurPlayingAc = null;

    private FPSOperateSelector mOperateSelector = null;
	private FPSTouchOperate_One mOperOne = null;
	private FPSTouchOperate_Two mOperTwo = null;
	private FPSTouchOperate_Three mOperThree = null;

	/// <summary>
	/// Scheme index copied from the selector on the CheckInit pass that reaches it. Once both HUD
	/// references are held, CheckInit returns early, so later changes to the selector's index are
	/// not read here.
	/// </summary>
	int curOperIdx = 0;

	/// <summary>
	/// Screen size in UI units, computed in CheckInit and used to place widgets relative to the
	/// screen centre.
	/// </summary>
	float nguiWidth = 0.0f;
	float nguiHeight = 0.0f;

    /// <summary>
    /// UI units per VirtualScreen unit, used to turn a button's ButtonRect into a local position
    /// under the UI controller.
    /// </summary>
    float xRatio = 1.0f;
    float yRatio = 1.0f;

    /// <summary>
    /// Sets up the voice event parameters, arms the sequence at PHASE_NONE, tries a first init, and
    /// raises the global tutorial flags.
    /// </summary>
    void Start()
    {
        mPlayACDelayTime = 0.0f;
        mIsACPlaying = false;
        // These two event objects are built once and passed each time the start and stop voice
        // events fire. The start event carries volume 0.3 and the stop event volume 1.0.
        mACStartEventParam = new StartVoiceEvent(1.0f, 0.5f);
        mACStartEventParam.volume = 0.3f;
        mACStopEventParam = new StopVoiceEvent(1.0f, 0.5f);
        mACStopEventParam.volume = 1.0f;

		mCurrentPhase = EFreeMovePhase.PHASE_NONE;

        // This may fail if the HUD does not exist yet. Update calls CheckInit again every frame
        // until it succeeds.
        CheckInit();

        // Only isFreeMoveTutorial is cleared again in OnDestroy. isShowFreeMovePauseEffect is left
        // set.
        FGlobalMiscData.Instance.isFreeMoveTutorial = true;
        FGlobalMiscData.Instance.isShowFreeMovePauseEffect = true;
	}

    void OnDestroy()
    {
		FGlobalMiscData.Instance.isFreeMoveTutorial = false;
        Destroy();
    }

	/// <summary>
	/// Destroys each widget this component created and nulls its reference, so the null checks in
	/// the phase methods skip it afterwards. PhaseEnd calls it when the sequence finishes, and
	/// OnDestroy calls it as well.
	/// </summary>
	void Destroy()
	{
		mGameUICtrl = null;

        if (mTopTips)
        {
			// Destroys the whole banner GameObject, not only the FUITutorialTopTips component.
			GameObject.DestroyObject(mTopTips.gameObject);
			mTopTips = null;
        }

        if (mUIFingerClick)
        {
			GameObject.DestroyObject(mUIFingerClick.gameObject);
			mUIFingerClick = null;
        }

		if (mFingerMoveRight)
		{
			GameObject.DestroyObject(mFingerMoveRight);
			mFingerMoveRight = null;
		}

        if (mFireFocus)
        {
			GameObject.DestroyObject(mFireFocus);
			mFireFocus = null;
        }

		if (mJoystick)
		{
			GameObject.DestroyObject(mJoystick);
			mJoystick = null;
		}

		if (mEightArrow)
		{
			GameObject.DestroyObject(mEightArrow);
			mEightArrow = null;
		}

		if (mFourArrow)
		{
			GameObject.DestroyObject(mFourArrow);
			mFourArrow = null;
		}

		if (mLeftArrow)
		{
			GameObject.DestroyObject(mLeftArrow);
			mLeftArrow = null;
		}

		if (mRotateArrow)
		{
			GameObject.DestroyObject(mRotateArrow);
			mRotateArrow = null;
		}

		if (mDragMoveFire)
		{
			GameObject.DestroyObject(mDragMoveFire);
			mDragMoveFire = null;
		}

		// Only the reference is dropped, because this transform lived under mFingerMoveRight,
		// which was destroyed above.
		mFingerMoveChild = null;

        // The listener's source belongs to another object, so only the reference is dropped and
        // the object is not destroyed.
        mBackgroundAC = null;
	}

	/// <summary>
	/// Returns true once the UI controller and the three scheme components are resolved. On that
	/// first full pass it builds each hint widget, hidden, under the UI controller, computes the UI
	/// screen size and ratios, and records the tutorial as passed. Update skips phase logic while
	/// this returns false.
	/// </summary>
	bool CheckInit()
	{
		// Fast path: after the first success every frame returns here, so the widget and ratio
		// setup below runs only until both references are held.
		if(mGameUICtrl != null && mOperateSelector != null)
			return true;

		if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			mGameUICtrl = FPlayerController.Instance.myHUD.obleRoUIRoot;
			mOperateSelector = FPlayerController.Instance.myHUD.operateSeletor;
		}

		// Without the UI controller there is no parent for the widgets, so setup stops and Update
		// retries next frame.
		if( mGameUICtrl == null)
		{
			return false;
		}

		// Indices 0 to 2 are read below, so at least three schemes are required. Each scheme's
		// component is fetched by its own type.
		if (mOperateSelector != null && mOperateSelector.operatings.Length >= 3)
		{
			mOperOne = mOperateSelector.operatings[0].GetComponent<FPSTouchOperate_One>();
			mOperTwo = mOperateSelector.operatings[1].GetComponent<FPSTouchOperate_Two>();
			mOperThree = mOperateSelector.operatings[2].GetComponent<FPSTouchOperate_Three>();

			curOperIdx = mOperateSelector.curOperIdx;
		}
		else
		{
			return false;
		}

        // This may be null. The string overload of OnPlayAudioClip checks for that and logs an
        // error before anything plays.
        mAudioSource = gameObject.GetComponent<AudioSource>();

        // The banner is created without a parent by CreateTutorialTopTips, so it is moved to the
        // HUD root's local position and hidden until the first ShowTips.
        if (mTopTips == null)
        {
            CreateTutorialTopTips();

            if (mTopTips)
            {
                if(FPlayerController.Instance != null)
                {
					if (FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.uiRoot != null)
					{
						mTopTips.transform.localPosition = FPlayerController.Instance.myHUD.uiRoot.transform.localPosition;

						mTopTips.gameObject.SetActive(false);
					}
                }
            }
        }

        if (mUIFingerClick == null)
        {
            // Prefab paths are looked up by key in FDefaultValues. If a lookup or load gives no
            // prefab, the field stays null and every phase that needs that widget skips it.
            GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialFingerClick"));
            if (prefab != null)
            {
                // The finger widget is placed at the origin with identity rotation and unit scale
                // under the UI controller, then hidden until a phase calls Show.
                GameObject fingerClickObj = AddWidgetToUI(mGameUICtrl.gameObject, prefab, Vector3.zero, Quaternion.identity, Vector3.one);
                if (fingerClickObj)
                {
                    mUIFingerClick = fingerClickObj.GetComponent<FTutorialUIArrow>();
                    if(mUIFingerClick)
                        mUIFingerClick.Hide();
                }
            }
        }

		if (mFingerMoveLeft == null)
		{
			GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialFingerMove"));
			if (prefab)
			{
				mFingerMoveLeft = NGUITools.AddChild(mGameUICtrl.gameObject, prefab);
				mFingerMoveLeft.SetActive(false);
			}
		}
		if (mFingerMoveRight == null)
		{
			GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialFingerMoveRight"));
			if (prefab)
			{
				mFingerMoveRight = NGUITools.AddChild(mGameUICtrl.gameObject, prefab);
				mFingerMoveRight.SetActive(false);

				// The first child and its "point" child are cached here: the second scheme's aim
				// tip draws its line to the point, and its crouch phase hides the child.
				mFingerMoveChild = mFingerMoveRight.transform.GetChild(0);
				mFingerMoveLinePoint = mFingerMoveChild.transform.FindChild("point");
			}
		}

		if (mEightArrow == null)
		{
			GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UIEightArrow"));
			if (prefab)
			{
				mEightArrow = NGUITools.AddChild(mGameUICtrl.gameObject, prefab);
				mEightArrow.SetActive(false);
			}
		}

		if (mFourArrow == null)
		{
			GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UIFourArrow"));
			if (prefab)
			{
				mFourArrow = NGUITools.AddChild(mGameUICtrl.gameObject, prefab);
				mFourArrow.SetActive(false);
			}
		}

		if (mLeftArrow == null)
		{
			GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UILeftArrow"));
			if (prefab)
			{
				mLeftArrow = NGUITools.AddChild(mGameUICtrl.gameObject, prefab);
				mLeftArrow.SetActive(false);
			}
		}

		if (mRotateArrow == null)
		{
			GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UIRotateArrow"));
			if (prefab)
			{
				mRotateArrow = NGUITools.AddChild(mGameUICtrl.gameObject, prefab);
				mRotateArrow.SetActive(false);
			}
		}

		if (mJoystick == null)
		{
			GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UIJoystick"));
			if (prefab)
			{
				mJoystick = NGUITools.AddChild(mGameUICtrl.gameObject, prefab);
				mJoystick.SetActive(false);
			}
		}

        if (mFireFocus == null)
        {
            GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UIFireFocus"));
            if (prefab)
            {
                mFireFocus = NGUITools.AddChild(mGameUICtrl.gameObject, prefab);
                mFireFocus.SetActive(false);
            }
        }

		if (mDragMoveFire == null)
		{
			GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UIDragMoveFire"));
			if (prefab)
			{
				mDragMoveFire = NGUITools.AddChild(mGameUICtrl.gameObject, prefab);
				mDragMoveFire.SetActive(false);
			}
		}

		// nguiHeight is the screen height scaled by the larger of the two manual-to-screen ratios.
		// For example, with manual sizes 960 by 640 on a 1920 by 1080 screen, the ratios are 0.5
		// and about 0.593, which gives 0.593 * 1080 = 640.
		nguiWidth = UIRoot.GetAjustWidth();
		nguiHeight = Mathf.Max(UIRoot.manualHeight / (float)Screen.height, UIRoot.manualWidth / (float)Screen.width) * Screen.height;

        // These ratios turn virtual-screen coordinates into UI units. For example, nguiWidth 1138
        // over VirtualScreen.width 1024 gives xRatio of about 1.11.
        xRatio = nguiWidth / VirtualScreen.width;
        yRatio = nguiHeight / VirtualScreen.height;

        // The passed flag is set, and the switch request is sent, on the first successful init
        // rather than when the sequence finishes. The flag check keeps the request to at most once
        // per set of global data.
        if (!FGlobalMiscData.Instance.IsFreeMoveTutorialPassed)
        {
            FGlobalMiscData.Instance.IsFreeMoveTutorialPassed = true;
            FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((ulong)EPlayerSwitches.EPS_PassTranningFreeMove, true);
        }

		return true;
	}

    // Update is called once per frame
    void Update()
    {
        // The voice countdown runs before the init check, so a finished clip still fires the stop
        // event and restores the background volume even when the HUD is missing.
        UpdateACPlay();

		if (!CheckInit())
			return;

		if (mCurrentPhase == EFreeMovePhase.PHASE_END)
			return;

		// This is the only place phases advance. Each phase method resets the start time and
		// duration, so exactly one step is taken per timeout.
		if (Time.time > mPhaseStartTime + mPhaseDuration)
		{
			switch ((FreeMoveOpe)curOperIdx)
			{
				case FreeMoveOpe.Right_Move:
					UpdateOper1Phase();
					break;
				case FreeMoveOpe.Left_Move1:
					UpdateOper2Phase();
					break;
				case FreeMoveOpe.Left_Move2:
					UpdateOper3Phase();
					break;
			}
		}
    }

	/// <summary>
	/// First scheme's chain: NONE, SIMPLEMOVE, RUSH, AIM, FIRE, FIREMOVE, CROUCHDOWN, JUMP, MAP,
	/// SENSITIVITY, then PhaseEnd. Any phase not listed here, such as ROTATEMOVE, falls to the
	/// default, which sets PHASE_END directly without PhaseEnd's widget cleanup.
	/// </summary>
	void UpdateOper1Phase()
	{
		switch(mCurrentPhase)
		{
			case EFreeMovePhase.PHASE_NONE:
				Oper1PhaseSimpleMove();
				break;
			case EFreeMovePhase.PHASE_SIMPLEMOVE:
				Oper1PhaseRush();
				break;
			case EFreeMovePhase.PHASE_RUSH:
				Oper1PhaseAim();
				break;
			case EFreeMovePhase.PHASE_AIM:
				Oper1PhaseFire();
				break;
			case EFreeMovePhase.PHASE_FIRE:
				Oper1PhaseFireMove();
				break;
			case EFreeMovePhase.PHASE_FIREMOVE:
				Oper1PhaseCrouchDown();
				break;
			case EFreeMovePhase.PHASE_CROUCHDOWN:
				Oper1PhaseJump();
				break;
			case EFreeMovePhase.PHASE_JUMP:
				Oper1PhaseMap();
				break;
			case EFreeMovePhase.PHASE_MAP:
				Oper1PhaseSensitivity();
				break;
			case EFreeMovePhase.PHASE_SENSITIVITY:
				PhaseEnd();
				break;
			default:
				mCurrentPhase = EFreeMovePhase.PHASE_END;
				break;
		}
	}

	/// <summary>
	/// Seven-second phase. The eight-way arrow is attached at the first scheme's base point with
	/// that object's scale, and the four-way arrow is nested under it, so hiding the eight-way
	/// arrow hides both.
	/// </summary>
	void Oper1PhaseSimpleMove()
	{
		mPhaseDuration = 7f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_SIMPLEMOVE;

		if (mEightArrow != null && mOperOne != null && mOperOne.BasePointObj != null)
		{
			mEightArrow.transform.parent = mOperOne.BasePointObj.transform;
			mEightArrow.transform.localPosition = Vector3.zero;
			mEightArrow.transform.localRotation = Quaternion.identity;
			mEightArrow.transform.localScale = mOperOne.BasePointObj.transform.localScale;
			mEightArrow.SetActive(true);
		}
		if (mFourArrow != null && mEightArrow != null)
		{
			mFourArrow.transform.parent = mEightArrow.transform;
			mFourArrow.transform.localPosition = Vector3.zero;
			mFourArrow.transform.localRotation = Quaternion.identity;
			mFourArrow.transform.localScale = mEightArrow.transform.localScale;
			mFourArrow.SetActive(true);
		}

		ShowTips(mOper1SimpleMoveTipStrId, mEightArrow);
	}

	/// <summary>
	/// The rotate arrow goes under the first scheme's base point, 110 UI units above it, using the
	/// eight-way arrow's scale.
	/// </summary>
	void Oper1PhaseRotateMove()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_ROTATEMOVE;
		if (mEightArrow != null)
		{
			mEightArrow.SetActive(false);
		}
		if (mFourArrow != null)
		{
			mFourArrow.SetActive(false);
		}
		if (mRotateArrow != null && mEightArrow != null && mOperOne != null)
		{
			mRotateArrow.transform.parent = mOperOne.BasePointObj.transform;
			mRotateArrow.transform.localPosition = new Vector3(0f, 110f);
			mRotateArrow.transform.localRotation = Quaternion.identity;
			mRotateArrow.transform.localScale = mEightArrow.transform.localScale;
			mRotateArrow.SetActive(true);
		}

		ShowTips(mOper1RotateMoveTipStrId, mRotateArrow);
	}

	/// <summary>
	/// Five-second phase. The movement arrows are hidden and the finger points at the first
	/// scheme's up button. The banner line goes to the finger itself.
	/// </summary>
	void Oper1PhaseRush()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_RUSH;
		if (mEightArrow != null)
		{
			mEightArrow.SetActive(false);
		}
		if (mFourArrow != null)
		{
			mFourArrow.SetActive(false);
		}

		if (mUIFingerClick != null && mOperOne != null && mOperOne.m_upBtn != null)
		{
			mUIFingerClick.Show(mOperOne.m_upBtn);
		}

        if (mUIFingerClick != null)
        {
			ShowTips(mOper1RushTipStrId, mUIFingerClick.gameObject);
        }
	}

	/// <summary>
	/// Two-second phase. The finger is hidden and the left drag hint is shown. The tip line goes to
	/// the drag hint's "point" grandchild, or to no target if that child is absent.
	/// </summary>
	void Oper1PhaseAim()
	{
		mPhaseDuration = 2f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_AIM;

        if (mUIFingerClick != null)
        {
			mUIFingerClick.Hide();
        }

		Transform curTouchPos = null;
		if(mFingerMoveLeft != null)
		{
			mFingerMoveLeft.SetActive(true);
			curTouchPos = mFingerMoveLeft.transform.GetChild(0).FindChild("point");
		}

		if(curTouchPos != null)
			ShowTips(mOper1AimFireTipStrId, curTouchPos.gameObject);
		else
			ShowTips(mOper1AimFireTipStrId, null);
	}

	/// <summary>
	/// Four-second phase. The focus ring is placed on the fire button anchor at unit scale. The aim
	/// text id is shown again with playAudio false, so the banner updates without a voice clip.
	/// </summary>
	void Oper1PhaseFire()
	{
		mPhaseDuration = 4f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_FIRE;
		if (mFireFocus != null && mOperOne != null && mOperOne.m_fireBtnAnchorObj != null)
		{
			mFireFocus.transform.parent = mOperOne.m_fireBtnAnchorObj.transform;
			mFireFocus.transform.localPosition = Vector3.zero;
			mFireFocus.transform.localRotation = Quaternion.identity;
			mFireFocus.transform.localScale = Vector3.one;
			mFireFocus.SetActive(true);
		}

		ShowTips(mOper1AimFireTipStrId, mFireFocus, false);
	}

	/// <summary>
	/// The left drag hint is hidden. If all references exist, the focus ring and the left arrow are
	/// both placed at the fire button anchor with unit scale. The tip still targets the ring even
	/// when the block is skipped.
	/// </summary>
	void Oper1PhaseFireMove()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_FIREMOVE;

		if (mFingerMoveLeft != null)
		{
			mFingerMoveLeft.SetActive(false);
		}

		if (mFireFocus != null)
		{
			mFireFocus.SetActive(false);
		}

		if (mLeftArrow != null && mFireFocus != null && mOperOne != null && mOperOne.m_fireBtnAnchorObj != null)
		{
			mFireFocus.transform.parent = mOperOne.m_fireBtnAnchorObj.transform;
			mFireFocus.transform.localPosition = Vector3.zero;
			mFireFocus.transform.localRotation = Quaternion.identity;
			mFireFocus.transform.localScale = Vector3.one;
			mFireFocus.SetActive(true);

			mLeftArrow.transform.parent = mOperOne.m_fireBtnAnchorObj.transform;
			mLeftArrow.transform.localPosition = Vector3.zero;
			mLeftArrow.transform.localRotation = Quaternion.identity;
			mLeftArrow.transform.localScale = Vector3.one;
			mLeftArrow.SetActive(true);
		}

		ShowTips(mOper1FireMoveTipStrId, mFireFocus);
	}

	/// <summary>
	/// Seven-second phase. The ring and left arrow are hidden, and the finger points at the first
	/// scheme's down button.
	/// </summary>
	void Oper1PhaseCrouchDown()
	{
		mPhaseDuration = 7f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_CROUCHDOWN;
		if (mFireFocus != null)
		{
			mFireFocus.SetActive(false);
		}
		if (mLeftArrow != null)
		{
			mLeftArrow.SetActive(false);
		}

		if (mUIFingerClick != null && mOperOne != null && mOperOne.down_btn != null)
		{
			mUIFingerClick.Show(mOperOne.down_btn);
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper1DownTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// Looks for a direct child named "BtnJump" under the scheme object. If it is missing, Show is
	/// not called and the finger stays on the down button from the previous phase, although the
	/// jump text still shows.
	/// </summary>
	void Oper1PhaseJump()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_JUMP;

		if (mUIFingerClick != null && mOperOne != null)
		{
			Transform tmpJumpTransform = mOperOne.transform.FindChild("BtnJump");
			if (tmpJumpTransform != null)
			{
				mUIFingerClick.Show(tmpJumpTransform.gameObject);
			}
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper1JumpTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// The finger is hidden, and the tip line goes to the first FRadarMiniMap found under the HUD
	/// root. If the map or the finger is missing, ShowTips is not called and the banner keeps the
	/// jump text.
	/// </summary>
	void Oper1PhaseMap()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_MAP;

        if (mUIFingerClick != null && FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null
            && FPlayerController.Instance.myHUD.uiRoot != null)
        {
            mUIFingerClick.Hide();

			FRadarMiniMap radarMiniMap = FPlayerController.Instance.myHUD.uiRoot.GetComponentInChildren<FRadarMiniMap>();
			if (radarMiniMap != null)
			{
				ShowTips(mOper1MapTipStrId, radarMiniMap.gameObject);
			}
        }
	}

	/// <summary>
	/// The finger points at the HUD's pause object. This is the last phase: the next timeout calls
	/// PhaseEnd.
	/// </summary>
	void Oper1PhaseSensitivity()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_SENSITIVITY;

		if (mUIFingerClick != null && FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null
			&& FPlayerController.Instance.myHUD.uiRoot != null && FPlayerController.Instance.myHUD.uiRoot.pauseObject != null)
		{
            mUIFingerClick.Show(FPlayerController.Instance.myHUD.uiRoot.pauseObject);
		}

		if (mUIFingerClick!= null)
		{
			ShowTips(mOper1SensitivityTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// Second scheme's chain, which unlike the first one includes ROTATEMOVE between SIMPLEMOVE and
	/// RUSH. Each call advances one step; an unlisted phase sets PHASE_END directly.
	/// </summary>
	void UpdateOper2Phase()
	{
		switch(mCurrentPhase)
		{
			case EFreeMovePhase.PHASE_NONE:
				Oper2PhaseSimpleMove();
				break;
			case EFreeMovePhase.PHASE_SIMPLEMOVE:
				Oper2PhaseRotateMove();
				break;
			case EFreeMovePhase.PHASE_ROTATEMOVE:
				Oper2PhaseRush();
				break;
			case EFreeMovePhase.PHASE_RUSH:
				Oper2PhaseAim();
				break;
			case EFreeMovePhase.PHASE_AIM:
				Oper2PhaseFire();
				break;
			case EFreeMovePhase.PHASE_FIRE:
				Oper2PhaseFireMove();
				break;
			case EFreeMovePhase.PHASE_FIREMOVE:
				Oper2PhaseCrouchDown();
				break;
			case EFreeMovePhase.PHASE_CROUCHDOWN:
				Oper2PhaseJump();
				break;
			case EFreeMovePhase.PHASE_JUMP:
				Oper2PhaseMap();
				break;
			case EFreeMovePhase.PHASE_MAP:
				Oper2PhaseSensitivity();
				break;
			case EFreeMovePhase.PHASE_SENSITIVITY:
				PhaseEnd();
				break;
			default:
				mCurrentPhase = EFreeMovePhase.PHASE_END;
				break;
		}
	}

	/// <summary>
	/// The eight-way arrow goes under the UI controller at x = -0.3 of the adjusted width, y = -40.
	/// For example, a width of 1136 puts it at x = -340.8. The joystick hint is nested under it at
	/// its centre.
	/// </summary>
	void Oper2PhaseSimpleMove()
	{
		mPhaseDuration = 7f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_SIMPLEMOVE;

		if (mEightArrow != null && mGameUICtrl != null)
		{
			mEightArrow.transform.parent = mGameUICtrl.transform;
			float tmpWidth = UIRoot.GetAjustWidth();
			mEightArrow.transform.localPosition = new Vector3(-tmpWidth * 0.3f, -40f);
			mEightArrow.transform.localRotation = Quaternion.identity;
			mEightArrow.transform.localScale = mGameUICtrl.transform.localScale;
			mEightArrow.SetActive(true);
		}
		if (mJoystick != null && mEightArrow != null)
		{
			mJoystick.transform.parent = mEightArrow.transform;
			mJoystick.transform.localPosition = Vector3.zero;
			mJoystick.transform.localScale = mEightArrow.transform.localScale;
			mJoystick.SetActive(true);
		}

		ShowTips(mOper2SimpleMoveTipStrId, mEightArrow);
	}

	/// <summary>
	/// The four-way arrow is put under the UI controller at the eight-way arrow's position, not
	/// nested in it, so it stays visible while the eight-way arrow is hidden. The joystick moves
	/// under the four-way arrow.
	/// </summary>
	void Oper2PhaseRotateMove()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_ROTATEMOVE;
		if (mEightArrow != null)
		{
			mEightArrow.SetActive(false);
		}
		if (mFourArrow != null && mGameUICtrl != null && mEightArrow != null)
		{
			mFourArrow.transform.parent = mGameUICtrl.transform;
			mFourArrow.transform.localPosition = mEightArrow.transform.localPosition;
			mFourArrow.transform.localRotation = Quaternion.identity;
			mFourArrow.transform.localScale = mEightArrow.transform.localScale;
			mFourArrow.SetActive(true);
		}
		if (mJoystick != null && mFourArrow != null)
		{
			mJoystick.transform.parent = mFourArrow.transform;
			mJoystick.transform.localPosition = Vector3.zero;
			mJoystick.transform.localScale = mFourArrow.transform.localScale;
			mJoystick.SetActive(true);
		}
		ShowTips(mOper2RotateMoveTipStrId, mFourArrow);
	}

	/// <summary>
	/// Arrows and joystick are hidden. The finger is placed at the eight-way arrow's local
	/// position, which is still set although that arrow is inactive. Show(null) displays it there
	/// with no button target.
	/// </summary>
	void Oper2PhaseRush()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_RUSH;
		if (mFourArrow != null)
		{
			mFourArrow.SetActive(false);
		}
		if (mJoystick != null)
		{
			mJoystick.SetActive(false);
		}

		if (mUIFingerClick != null && mGameUICtrl != null)
		{
			mUIFingerClick.transform.parent = mGameUICtrl.transform;
			mUIFingerClick.transform.localPosition = mEightArrow.transform.localPosition;
			mUIFingerClick.transform.localRotation = Quaternion.identity;
			mUIFingerClick.transform.localScale = mEightArrow.transform.localScale;
			mUIFingerClick.Show(null);
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper2RushTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// The finger is hidden and the right drag hint is shown. The tip line goes to the cached
	/// "point" transform, or to no target when that was not found in CheckInit.
	/// </summary>
	void Oper2PhaseAim()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_AIM;

		if (mUIFingerClick != null)
		{
			mUIFingerClick.Hide();
		}

		if(mFingerMoveRight != null)
		{
			mFingerMoveRight.SetActive(true);
		}

		if(mFingerMoveLinePoint != null)
			ShowTips(mOper2AimTipStrId, mFingerMoveLinePoint.gameObject);
		else
			ShowTips(mOper2AimTipStrId, null);
	}

	/// <summary>
	/// The right drag hint is hidden, and the focus ring is put on the centre of the second
	/// scheme's fire button. The button rect's centre is scaled into UI units and shifted so that
	/// the screen centre is the origin.
	/// </summary>
	void Oper2PhaseFire()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_FIRE;
		if (mFingerMoveRight != null)
		{
			mFingerMoveRight.SetActive(false);
		}

        if (mFireFocus != null && mGameUICtrl != null && mOperTwo != null && mOperTwo.fire_button != null)
        {
			mFireFocus.transform.parent = mGameUICtrl.transform;
			
			Rect rect = mOperTwo.fire_button.ButtonRect;
			Vector3 pos = Vector3.zero;
			pos.z = 0f;
			// The y formula subtracts from half the height, so rect y grows downward while UI y
			// grows upward. Example: rect (800, 500, 100, 100), both ratios 1, UI size 1136 by 640
			// gives x = 850 - 568 = 282 and y = 320 - 550 = -230.
			pos.x = (rect.x + rect.width * 0.5f) * xRatio - nguiWidth * 0.5f;
			pos.y = nguiHeight * 0.5f - (rect.y + rect.height * 0.5f) * yRatio;

            mFireFocus.transform.localPosition = pos;
			mFireFocus.transform.localScale = Vector3.one;
			mFireFocus.SetActive(true);
        }

		ShowTips(mOper2FireTipStrId, mFireFocus);
	}

	/// <summary>
	/// The ring and the left arrow are both placed at the fire button centre, computed as in the
	/// fire phase.
	/// </summary>
	void Oper2PhaseFireMove()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_FIREMOVE;
		if (mFireFocus != null)
		{
			mFireFocus.SetActive(false);
		}

        if (mFireFocus != null && mLeftArrow != null && mGameUICtrl != null && mOperTwo != null 
			&& mOperTwo.fire_button != null)
        {
            mFireFocus.transform.parent = mGameUICtrl.transform;

            Rect rect = mOperTwo.fire_button.ButtonRect;
            Vector3 pos = Vector3.zero;
            pos.z = 0f;
            pos.x = (rect.x + rect.width * 0.5f) * xRatio - nguiWidth * 0.5f;
            pos.y = nguiHeight * 0.5f - (rect.y + rect.height * 0.5f) * yRatio;

            mFireFocus.transform.localPosition = pos;
            mFireFocus.transform.localScale = Vector3.one;
            mFireFocus.SetActive(true);

            mLeftArrow.transform.parent = mGameUICtrl.transform;
            mLeftArrow.transform.localPosition = pos;
            mLeftArrow.transform.localScale = Vector3.one;
            mLeftArrow.SetActive(true);
        }

        ShowTips(mOper2FireMoveTipStrId, mFireFocus);
	}

	/// <summary>
	/// Hides the ring, the left arrow and the right drag hint's first child; the drag hint itself
	/// was already hidden in the fire phase. The finger then points at the second scheme's down
	/// button.
	/// </summary>
	void Oper2PhaseCrouchDown()
	{
		mPhaseDuration = 7f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_CROUCHDOWN;
		if (mFireFocus != null)
		{
			mFireFocus.SetActive(false);
		}
		if (mLeftArrow != null)
		{
			mLeftArrow.SetActive(false);
		}
		if(mFingerMoveChild != null)
		{
			mFingerMoveChild.gameObject.SetActive(false);
		}

		if (mUIFingerClick != null && mOperTwo != null && mOperTwo.down_btn != null)
		{
			mUIFingerClick.Show(mOperTwo.down_btn);
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper2DownTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// Same as the first scheme's jump phase, but looks up "BtnJump" under the second scheme. If it
	/// is missing, the finger stays on the down button.
	/// </summary>
	void Oper2PhaseJump()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_JUMP;

		if (mUIFingerClick != null && mOperTwo != null)
		{
			Transform tmpJumpTransform = mOperTwo.transform.FindChild("BtnJump");
			if (tmpJumpTransform != null)
			{
				mUIFingerClick.Show(tmpJumpTransform.gameObject);
			}
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper2JumpTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// The finger is hidden, and the tip targets the minimap found under the HUD root. If the
	/// minimap is missing, no new tip is shown.
	/// </summary>
	void Oper2PhaseMap()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_MAP;

		if (mUIFingerClick != null && FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null
			&& FPlayerController.Instance.myHUD.uiRoot != null)
		{
            mUIFingerClick.Hide();

			FRadarMiniMap radarMiniMap = FPlayerController.Instance.myHUD.uiRoot.GetComponentInChildren<FRadarMiniMap>();
			if (radarMiniMap != null)
			{
				ShowTips(mOper2MapTipStrId, radarMiniMap.gameObject);
			}
		}
	}

	/// <summary>
	/// The finger points at the pause object. The next timeout calls PhaseEnd.
	/// </summary>
	void Oper2PhaseSensitivity()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_SENSITIVITY;

		if (mUIFingerClick != null && FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null
			&& FPlayerController.Instance.myHUD.uiRoot != null && FPlayerController.Instance.myHUD.uiRoot.pauseObject != null)
		{
			mUIFingerClick.Show(FPlayerController.Instance.myHUD.uiRoot.pauseObject);
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper2SensitivityTipStrId, mUIFingerClick.gameObject);
		}
	}
	
	/// <summary>
	/// Third scheme's chain, with the same order as the second scheme's. Only the aim, fire and
	/// fire-move steps use widgets specific to this scheme.
	/// </summary>
	void UpdateOper3Phase()
	{
		switch(mCurrentPhase)
		{
			case EFreeMovePhase.PHASE_NONE:
				Oper3PhaseSimpleMove();
				break;
			case EFreeMovePhase.PHASE_SIMPLEMOVE:
				Oper3PhaseRotateMove();
				break;
			case EFreeMovePhase.PHASE_ROTATEMOVE:
				Oper3PhaseRush();
				break;
			case EFreeMovePhase.PHASE_RUSH:
				Oper3PhaseAim();
				break;
			case EFreeMovePhase.PHASE_AIM:
				Oper3PhaseFire();
				break;
			case EFreeMovePhase.PHASE_FIRE:
				Oper3PhaseFireMove();
				break;
			case EFreeMovePhase.PHASE_FIREMOVE:
				Oper3PhaseCrouchDown();
				break;
			case EFreeMovePhase.PHASE_CROUCHDOWN:
				Oper3PhaseJump();
				break;
			case EFreeMovePhase.PHASE_JUMP:
				Oper3PhaseMap();
				break;
			case EFreeMovePhase.PHASE_MAP:
				Oper3PhaseSensitivity();
				break;
			case EFreeMovePhase.PHASE_SENSITIVITY:
				PhaseEnd();
				break;
			default:
				mCurrentPhase = EFreeMovePhase.PHASE_END;
				break;
		}
	}

	/// <summary>
	/// Same layout as the second scheme: the eight-way arrow at -0.3 of the adjusted width, y =
	/// -40, with the joystick nested at its centre.
	/// </summary>
	void Oper3PhaseSimpleMove()
	{
		mPhaseDuration = 7f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_SIMPLEMOVE;

		if (mEightArrow != null && mGameUICtrl != null)
		{
			mEightArrow.transform.parent = mGameUICtrl.transform;
			float tmpWidth = UIRoot.GetAjustWidth();
			mEightArrow.transform.localPosition = new Vector3(-tmpWidth * 0.3f, -40f);
			mEightArrow.transform.localRotation = Quaternion.identity;
			mEightArrow.transform.localScale = mGameUICtrl.transform.localScale;
			mEightArrow.SetActive(true);
		}
		if (mJoystick != null && mEightArrow != null)
		{
			mJoystick.transform.parent = mEightArrow.transform;
			mJoystick.transform.localPosition = Vector3.zero;
			mJoystick.transform.localScale = mEightArrow.transform.localScale;
			mJoystick.SetActive(true);
		}

		ShowTips(mOper3SimpleMoveTipStrId, mEightArrow);
	}

	/// <summary>
	/// The four-way arrow takes over the eight-way arrow's position, and the joystick moves under
	/// it.
	/// </summary>
	void Oper3PhaseRotateMove()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_ROTATEMOVE;
		if (mEightArrow != null)
		{
			mEightArrow.SetActive(false);
		}
		if (mFourArrow != null && mGameUICtrl != null && mEightArrow != null)
		{
			mFourArrow.transform.parent = mGameUICtrl.transform;
			mFourArrow.transform.localPosition = mEightArrow.transform.localPosition;
			mFourArrow.transform.localRotation = Quaternion.identity;
			mFourArrow.transform.localScale = mEightArrow.transform.localScale;
			mFourArrow.SetActive(true);
		}
		if (mJoystick != null && mFourArrow != null)
		{
			mJoystick.transform.parent = mFourArrow.transform;
			mJoystick.transform.localPosition = Vector3.zero;
			mJoystick.transform.localScale = mFourArrow.transform.localScale;
			mJoystick.SetActive(true);
		}
		ShowTips(mOper3RotateMoveTipStrId, mFourArrow);
	}

	/// <summary>
	/// The finger appears at the eight-way arrow's stored position with no button target.
	/// </summary>
	void Oper3PhaseRush()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_RUSH;
		if (mFourArrow != null)
		{
			mFourArrow.SetActive(false);
		}
		if (mJoystick != null)
		{
			mJoystick.SetActive(false);
		}

		if (mUIFingerClick != null && mGameUICtrl != null)
		{
			mUIFingerClick.transform.parent = mGameUICtrl.transform;
			mUIFingerClick.transform.localPosition = mEightArrow.transform.localPosition;
			mUIFingerClick.transform.localRotation = Quaternion.identity;
			mUIFingerClick.transform.localScale = mEightArrow.transform.localScale;
			mUIFingerClick.Show(null);
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper3RushTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// Six-second phase. The drag-and-fire hint is placed at x = 0.3 of nguiWidth, y = 10,
	/// mirroring the movement arrows on the left, at unit scale.
	/// </summary>
	void Oper3PhaseAim()
	{
		mPhaseDuration = 6f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_AIM;

		if (mUIFingerClick != null)
		{
			mUIFingerClick.Hide();
		}

		if(mDragMoveFire != null && mGameUICtrl != null)
		{
			mDragMoveFire.transform.parent = mGameUICtrl.transform;
			mDragMoveFire.transform.localPosition = new Vector3(nguiWidth * 0.3f, 10f);
			mDragMoveFire.transform.localScale = Vector3.one;
			mDragMoveFire.SetActive(true);
		}

		ShowTips(mOper3AimTipStrId, mDragMoveFire);
	}

	/// <summary>
	/// The drag hint is hidden, and the focus ring goes on the centre of the third scheme's
	/// easyButton, using the same rect-to-UI conversion as the second scheme's fire phase.
	/// </summary>
	void Oper3PhaseFire()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_FIRE;

		if (mDragMoveFire != null)
		{
			mDragMoveFire.SetActive(false);
		}

        if (mFireFocus != null && mGameUICtrl != null && mOperThree != null && mOperThree.easyButton != null)
        {
            mFireFocus.transform.parent = mGameUICtrl.transform;
			
			Rect rect = mOperThree.easyButton.ButtonRect;
			Vector3 pos = Vector3.zero;
			pos.z = 0f;
			pos.x = (rect.x + rect.width * 0.5f) * xRatio - nguiWidth * 0.5f;
			pos.y = nguiHeight * 0.5f - (rect.y + rect.height * 0.5f) * yRatio;

            mFireFocus.transform.localPosition = pos;
            mFireFocus.transform.localRotation = Quaternion.identity;
            mFireFocus.transform.localScale = Vector3.one;
            mFireFocus.SetActive(true);
        }

        ShowTips(mOper3FireTipStrId, mFireFocus);
	}


	/// <summary>
	/// The ring and the left arrow are both placed at the easyButton centre, recomputed here from
	/// its current ButtonRect.
	/// </summary>
	void Oper3PhaseFireMove()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_FIREMOVE;

        if (mFireFocus != null)
        {
            mFireFocus.SetActive(false);
        }

        if (mLeftArrow != null && mGameUICtrl != null && mOperThree != null && mOperThree.easyButton != null && mFireFocus != null)
        {
            mFireFocus.transform.parent = mGameUICtrl.transform;

            Rect rect = mOperThree.easyButton.ButtonRect;
            Vector3 pos = Vector3.zero;
            pos.z = 0f;
            pos.x = (rect.x + rect.width * 0.5f) * xRatio - nguiWidth * 0.5f;
            pos.y = nguiHeight * 0.5f - (rect.y + rect.height * 0.5f) * yRatio;

            mFireFocus.transform.localPosition = pos;
            mFireFocus.transform.localRotation = Quaternion.identity;
            mFireFocus.transform.localScale = Vector3.one;
            mFireFocus.SetActive(true);

            mLeftArrow.transform.parent = mGameUICtrl.transform;
            mLeftArrow.transform.localPosition = pos;
            mLeftArrow.transform.localRotation = Quaternion.identity;
            mLeftArrow.transform.localScale = Vector3.one;
            mLeftArrow.SetActive(true);
        }

        ShowTips(mOper3FireMoveTipStrId, mFireFocus);
	}

	/// <summary>
	/// Also hides the rotate arrow, and then the finger points at the third scheme's down button.
	/// </summary>
	void Oper3PhaseCrouchDown()
	{
		mPhaseDuration = 7f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_CROUCHDOWN;
		if (mRotateArrow != null)
		{
			mRotateArrow.SetActive(false);
		}
		if (mFireFocus != null)
		{
			mFireFocus.SetActive(false);
		}
		if (mLeftArrow != null)
		{
			mLeftArrow.SetActive(false);
		}

		if (mUIFingerClick != null && mOperThree != null && mOperThree.down_btn != null)
		{
			mUIFingerClick.Show(mOperThree.down_btn);
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper3DownTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// Looks up "BtnJump" under the third scheme's object. If it is missing, the finger keeps its
	/// previous target.
	/// </summary>
	void Oper3PhaseJump()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_JUMP;

		if (mUIFingerClick != null && mOperThree != null)
		{
			Transform tmpJumpTransform = mOperThree.transform.FindChild("BtnJump");
			if (tmpJumpTransform != null)
			{
				mUIFingerClick.Show(tmpJumpTransform.gameObject);
			}
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper3JumpTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// The finger is hidden, and the tip line goes to the HUD's minimap if one is found.
	/// </summary>
	void Oper3PhaseMap()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_MAP;

        if (mUIFingerClick != null && FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null
            && FPlayerController.Instance.myHUD.uiRoot != null)
        {
            mUIFingerClick.Hide();

			FRadarMiniMap radarMiniMap = FPlayerController.Instance.myHUD.uiRoot.GetComponentInChildren<FRadarMiniMap>();
			if (radarMiniMap != null)
			{
                ShowTips(mOper3MapTipStrId, radarMiniMap.gameObject);
			}
        }
	}

	/// <summary>
	/// Last phase of the third chain: the finger points at the pause object, and the next timeout
	/// calls PhaseEnd.
	/// </summary>
	void Oper3PhaseSensitivity()
	{
		mPhaseDuration = 5f;
		mPhaseStartTime = Time.time;
		mCurrentPhase = EFreeMovePhase.PHASE_SENSITIVITY;

		if (mUIFingerClick != null && FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null
			&& FPlayerController.Instance.myHUD.uiRoot != null && FPlayerController.Instance.myHUD.uiRoot.pauseObject != null)
		{
			mUIFingerClick.Show(FPlayerController.Instance.myHUD.uiRoot.pauseObject);
		}

		if (mUIFingerClick != null)
		{
			ShowTips(mOper3SensitivityTipStrId, mUIFingerClick.gameObject);
		}
	}

	/// <summary>
	/// The phase is set first, so later Update calls stop before reaching any phase logic. Then the
	/// widgets are destroyed.
	/// </summary>
	void PhaseEnd()
	{
		mCurrentPhase = EFreeMovePhase.PHASE_END;

		Destroy();
	}


	/// <summary>
	/// The guard keeps a second call from creating another banner. The banner is created with a
	/// null parent, and CheckInit positions it afterwards.
	/// </summary>
	void CreateTutorialTopTips()
	{
		if (mTopTips != null)
			return;

		GameObject prefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTopTips"));
		if(prefab != null)
		{
			GameObject topTipsObj = AddWidgetToUI(null, prefab, Vector3.zero, Quaternion.identity, Vector3.one);
			if(topTipsObj)
				mTopTips = topTipsObj.GetComponent<FUITutorialTopTips>();
		}
	}

	/// <summary>
	/// Returns null for a null or empty path. Otherwise the asset is read right after Load returns,
	/// so only an asset available at that point is returned as a GameObject; anything else gives
	/// null.
	/// </summary>
	protected GameObject LoadPrefabResource(string prefab)
	{
        if (string.IsNullOrEmpty(prefab)) return null;

		FLoadReq req = FResourceMgr.CreateLoadReq(prefab, ELoadResType.UI_InGame);
		FResourceMgr.Instance.Load(req);
		if( req != null && req.asset != null )
		{
			return req.asset as GameObject;
		}
		
		return null;
	}

	/// <summary>
	/// Creates the instance under target, names it after the prefab, and sets its local position,
	/// rotation and scale. It logs an error and returns null when the prefab is null or the
	/// instance cannot be created.
	/// </summary>
	private GameObject AddWidgetToUI(GameObject target, GameObject prefab, Vector3 pos, Quaternion rot, Vector3 scale)
	{
		if ( prefab == null )
		{
			FDebug.LogError("[FTutorialPhase]:AddWidgetToUI prefab is null.");
			return null;
		}
						
		GameObject widgetInstance = NGUITools.AddChild( target, prefab );
		if ( widgetInstance == null ) 
		{
			FDebug.LogError("[FTutorialPhase]:AddWidgetToUI instance is null, create failed.");
			return null;
		}

		widgetInstance.name = prefab.name;
		widgetInstance.transform.localPosition = pos;
		widgetInstance.transform.localRotation = rot;
		widgetInstance.transform.localScale = scale;

		return widgetInstance;
	}

    /// <summary>
    /// Shows the text id in the banner and moves its line to tipsTarget. Only then, if playAudio is
    /// true, it looks up a clip name under the id's decimal string, for example key "400049" for id
    /// 400049. An empty lookup plays nothing.
    /// </summary>
    public void ShowTips(int contextID, GameObject tipsTarget = null, bool playAudio = true)
    {
        if (mTopTips)
        {
            mTopTips.ShowTips(contextID);
            mTopTips.AttachTargetLine(tipsTarget);
            if (!playAudio)
                return;

            string audioName = FDefaultValues.Instance.GetString(contextID.ToString());
            if (!string.IsNullOrEmpty(audioName))
                OnPlayAudioClip(audioName);
        }
    }

    /// <summary>
    /// Plays a loaded clip as the tutorial voice. It fires the start-voice event, lowers the
    /// background source, stops and unloads the previous clip, then plays this one and sets the
    /// countdown to its length. Nothing happens when sound is globally off or the clip is null.
    /// </summary>
    public void OnPlayAudioClip(AudioClip ac)
    {
        if (!FGlobalMiscData.IsPlaySound)
            return;
		
		if (ac == null)
			return;

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.StartPlayPVEVoice, mACStartEventParam);

		if (mBackgroundAC == null)
		{
			// The listener's source is looked up once and kept. If no listener or source is found,
			// the ducking steps are skipped.
			AudioListener listener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
			if(listener)
				mBackgroundAC = listener.audio;
		}

        if (mBackgroundAC)
        mBackgroundAC.volume = 0.1f;

		// mAudioSource is used here without a null check. The string overload is the one that
		// checks it before calling this method.
		mAudioSource.Stop();

		if(mCurPlayingAc)
		{
			Resources.UnloadAsset(mCurPlayingAc);
			mCurPlayingAc = null;
		}

        mAudioSource.pitch = 1.0f;
        mAudioSource.PlayOneShot(ac, 1.0f);   

        mIsACPlaying = true;
        mPlayACDelayTime = ac.length;

		mCurPlayingAc = ac;
    }

    /// <summary>
    /// Loads a clip by name and plays it. Because a name equal to the last requested one returns
    /// early and the stored name is never cleared, the same clip does not play twice in a row, even
    /// after it has ended.
    /// </summary>
    public void OnPlayAudioClip(string szAudioName)
    {
        if (!FGlobalMiscData.IsPlaySound)
            return;
		
		if (string.IsNullOrEmpty( szAudioName ))
        {
			return;
		}
		
		if (mCurrentPlayACName == szAudioName)
			return;
		else 
			mCurrentPlayACName = szAudioName;

		if (mAudioSource == null)
		{
			FDebug.LogError("FFreeMoveTutorial OnPlayAudioClip tutorial is null.");
			return;
		}
			
		FLoadReq req = FResourceMgr.CreateLoadReq(szAudioName);
		FResourceMgr.Instance.Load(req);
		if( req != null && req.asset != null )
		{
			OnPlayAudioClip(req.asset as AudioClip);
		}
    }

    /// <summary>
    /// Counts the clip length down by frame time. For example, a 3.2-second clip at 60 fps ends
    /// after about 192 frames. At zero it fires the stop event, raises the background source to
    /// 0.7, unloads the clip and stops the source.
    /// </summary>
    void UpdateACPlay()
    {
        if (mIsACPlaying)
        {
            mPlayACDelayTime -= Time.deltaTime;
            if (mPlayACDelayTime <= 0.0f)
            {
                mPlayACDelayTime = 0.0f;
                mIsACPlaying = false;
				FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.StopPlayPVEVoice, mACStopEventParam);
				if (mBackgroundAC)
				{
					mBackgroundAC.volume = 0.7f;
				}

				if (mCurPlayingAc)
				{
					Resources.UnloadAsset(mCurPlayingAc);
					mCurPlayingAc = null;
				}

				mAudioSource.Stop();
            }
        }
    }
}

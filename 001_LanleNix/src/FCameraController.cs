/*
 * Turns touch or mouse deltas into camera yaw and pitch, places the camera around the player, and
 * blends field of view, offsets, recoil shake, vibration and aim-assist steering on top. Input
 * flows through DoCameraMove and HandleCameraMoveEvent into SetBaseCameraRotation, which wraps and
 * limits the accumulated baseCameraRotation and refreshes curCameraRotation from it. Update
 * advances the offset, FOV, shake and vibrate blends and picks an assist target. LateUpdate then
 * applies one pose per frame, in priority order: a scripted interpolation, an offset blend,
 * observer playback, or the normal state-dependent rotation followed by assist steering and
 * rotation recording. Start must run InitCameraController before LateUpdate, which reads
 * PlayerController without a null check; dispatcher events lock, hide or re-enable the controller.
 */
using UnityEngine;

/// <summary>
/// Implements IEventListener so the root dispatcher delivers the keys in eventKeyArray to
/// OnFireEvent between Start and OnDestroy.
/// </summary>
public class FCameraController : MonoBehaviour, IEventListener
{
    [HideInInspector]
    public FPlayerController PlayerController;
    [HideInInspector]
    public GameObject CameraNode;
    [HideInInspector]
    public GameObject CameraObject;
    [HideInInspector]
    public Camera mainCamera;
    /// <summary>
    /// When false, both Update and LateUpdate return at once, freezing every blend and every camera
    /// placement.
    /// </summary>
    public bool IsControlling = true;

    //FOV arguments
    public float DefaultSensitivityX = 10f;
    public float DefaultSensitivityY = 10f;
    public float DefaultFOV = 60.0f;

    public float StandUpSensitivityX = 10f;
    public float StandUpSensitivityY = 10f;
    /// <summary>
    /// Used by GetStandUpFov on screens at least 1.4 wide per unit of height; PadStandUpFOV is used
    /// on narrower screens.
    /// </summary>
    public float StandUpFOV = 20f;
    public float PadStandUpFOV = 20f;

    public float AimSensitivityX = 10f;
    public float AimSensitivityY = 10f;
    public float AimFOV = 10f;

    /// <summary>
    /// Seconds over which a non-manual ChangeFOV blends; for example 60 to 20 over 0.3 gives a step
    /// of -133.3 degrees per second.
    /// </summary>
    public float FOVBlendDuration = 0.3f;

    /// <summary>
    /// Multiplier applied inside the sensitivity setters in free-move PVP, so setting 10 stores 12.
    /// </summary>
    public float freeMoveModeSensitiveFactor = 1.2f;

    float sensitiveX = 10f;
    float sensitiveY = 10f;

    /// <summary>
    /// The factor is applied when the value is assigned, so a value read back can differ from the
    /// value set, and a later change of mode does not rescale what is already stored.
    /// </summary>
    [HideInInspector] public float SensitivityX { get { return this.sensitiveX; } set { if (FGlobalMiscData.Instance.IsFreeMovePVP()){ this.sensitiveX = this.freeMoveModeSensitiveFactor * value; } else { this.sensitiveX = value; } } }
    [HideInInspector] public float SensitivityY { get { return this.sensitiveY; } set { if (FGlobalMiscData.Instance.IsFreeMovePVP()){ this.sensitiveY = this.freeMoveModeSensitiveFactor * value; } else { this.sensitiveY = value; } } }

    private float CurFOV = 0f;
    /// <summary>
    /// Target of the FOV blend; ChangeFOV and SetFOVParams compare new requests against it and
    /// ignore ones within 0.001.
    /// </summary>
    private float desiredFOV = 0f;
    [HideInInspector]
    public float fOVStep = 0f;

    //Camera arguments
    private float PlayerYaw = 0f;
    /// <summary>
    /// Reference yaw around which SetBaseCameraRotation wraps and limits the input yaw; ApplyBunker
    /// copies it from the bunker.
    /// </summary>
    private float CameraYaw = 0f;
    [HideInInspector]
    public float HorizontalOffset = 0f;
    [HideInInspector]
    public float VerticalOffset = 0f;
    [HideInInspector]
    public float DistanceOffset = 0f;


    [HideInInspector]
    public float StandUpPitchOffset = 0f;
    [HideInInspector]
    public float StandUpYawOffset = 0f;



    [HideInInspector]
    public bool lockCamera = false;
    /// <summary>
    /// Set only through LockCamera(true); it also makes CalcCamera return before touching the
    /// transform.
    /// </summary>
    bool forceLockCamera = false;
    /// <summary>
    /// Only MouseXAndY lets LateUpdate reach RotateCamera.
    /// </summary>
    RotationAxes axes = RotationAxes.MouseXAndY;
    public Vector2 CurCameraRotation { get { return this.curCameraRotation; } }
    /// <summary>
    /// Accumulated input rotation: x is yaw, y is pitch with positive looking up, the reverse of
    /// Unity's eulerAngles.x.
    /// </summary>
    Vector2 baseCameraRotation = new Vector2(0.0f, 0.0f);
    [HideInInspector]
    Vector2 curCameraRotation = new Vector2(0.0f, 0.0f);
    [HideInInspector]
    public float minimumX = -180F;
    [HideInInspector]
    public float maximumX = 180F;
    [HideInInspector]
    public float minimumY = -60F;
    [HideInInspector]
    public float maximumY = 60F;
    /// <summary>
    /// Running pitch and yaw of a scripted interpolation, advanced by UpdateRotation.
    /// </summary>
    float NowYaw = 0.0f;
    float NowPitch = 0.0f;
    /// <summary>
    /// One-shot deltas from WaggleCamera; UpdateCurCameraRotation adds them once and then zeroes
    /// them.
    /// </summary>
    float waggleDeltaX = 0f;
    float waggleDeltaY = 0f;
    [HideInInspector]
    public float CurHorizontalOffset = 0f;
    [HideInInspector]
    public float CurVerticalOffset = 0f;
    [HideInInspector]
    public float CurDistanceOffset = 0f;
    /// <summary>
    /// Units per second computed by SetCameraOffset so each offset reaches its target within
    /// PlayerController.standUpNeedTime.
    /// </summary>
    float HorizontalOffsetStep = 0f;
    float VerticalOffsetStep = 0f;
    float DistanceOffsetStep = 0f;

    //Shake arguments
    [HideInInspector]
    public float StartShakeTime = 0f;
    [HideInInspector]
    public float BaseShakePitchOffset = 0f;
    [HideInInspector]
    public float CurShakePitchOffset = 0f;
    [HideInInspector]
    public bool ShakeUpside = false;
    float maxShakeAmplitude = 0f;
    float ShakeAmplitude = 0f;
    float ShakeFrequency = 0f;
    float ShakePitchRecoverRate = 0f;

    //Rotation arguments
    [HideInInspector]
    public bool cameraDirty = false;
    /// <summary>
    /// End point of the position interpolation, written by CalcFinalParams and seeded from the
    /// camera in InitCameraController.
    /// </summary>
    public Vector3 desirePosition = new Vector3();
    Vector3 positionStep = new Vector3();
    /// <summary>
    /// True while UpdateRotation still has to move the camera toward desirePosition.
    /// </summary>
    bool positionDirty = false;
    /// <summary>
    /// Start point of the position interpolation; UpdateRotation measures progress as distance from
    /// here.
    /// </summary>
    Vector3 oldPosition = new Vector3();
    [HideInInspector]
    public float desiredPitch = 0f;
    [HideInInspector]
    public float desiredYaw = 0f;
    /// <summary>
    /// Degrees per second; a magnitude above 0.001 on either, or positionDirty, makes
    /// IsCameraRotationDirty true and blocks input.
    /// </summary>
    float pitchStep = 0f;
    float yawStep = 0f;

    //Player euler arguments
    Vector3 curLocalEulerAngles = new Vector3();

    //Vibrate
    float MaxVibratePitch = 3f;
    float MinVibratePitch = 0.5f;
    int VibrateFrequency = 6;
    float VibrateFadeFactor = 0.5f;
    float CurVibratePitchOffset = 0f;
    float CurMaxVibratePitch = 3f;
    float CurPeriodBaseTime = 0f;

    /// <summary>
    /// While true, ChangeFOV ignores requests; SetFOVParams sets it, and either ClearFOVParams or
    /// UpdateFOV reaching its target clears it.
    /// </summary>
    bool bFOVDirty = false;
    /// <summary>
    /// Set by DisableFOVChange; while true, ChangeFOV does nothing.
    /// </summary>
    bool bFOVDisable = false;

    //cs shake camera
    private Vector3 playerEulerAngles = new Vector3();
    /// <summary>
    /// Recoil angles added, scaled by punchShakeFactor, to the camera and player euler angles;
    /// DecayPunchAngle springs them back toward zero.
    /// </summary>
    private Vector3 weaponPunchAngle;
    private Vector3 weaponPunchAngleRecoverSpeed;
    private float punchShakeFactor = 1.0f;

    //----------------ai assist start----------------
    public MoveMethod CameraController;
    /// <summary>
    /// Chosen by FindAssistTarget and steered toward by DealAssistEurgles.
    /// </summary>
    [HideInInspector] public FPawn assistTarget;
    /// <summary>
    /// Per-second angular step for assist steering; DealAssistEurgles multiplies it by
    /// Time.deltaTime.
    /// </summary>
    [HideInInspector] public float assistSacle = 10f;
    [HideInInspector] public bool isOpenAssistAnim = true;
    /// <summary>
    /// Angle in degrees between the view ray and the target within which assist steering does
    /// nothing.
    /// </summary>
    [HideInInspector] public float assistRadius = 5f;
    /// <summary>
    /// Seconds between assist sphere casts.
    /// </summary>
    [HideInInspector] public float oneassistTestSpace = 0.1f;
    /// <summary>
    /// Radius of the assist sphere cast.
    /// </summary>
    [HideInInspector] public float assistCastRadius = 0.9f;
    [HideInInspector] public float assistscaleinSide = 10f;
    [HideInInspector] public float assistscaleinSideRadius = 10f;
    /// <summary>
    /// Layers hit by both the assist sphere cast and the visibility raycast.
    /// </summary>
    public LayerMask hitLayer;
    [HideInInspector] public float assistTestTime = 0;
    /// <summary>
    /// True between the grenade start and end events; FindAssistTarget clears the target while it
    /// is set.
    /// </summary>
    [HideInInspector] public bool IsInThrowGrenada;
    /// <summary>
    /// Distance along the screen-centre ray at which the assist sphere cast begins.
    /// </summary>
    private float fuzhudis = 2f;
    //----------------ai assist end------------------

    private uint[] eventKeyArray =
    {
        FEventDefine.FE_SET_PLAYER_CONTROLLER, //set player controller
        FEventDefine.FE_SET_WEAPON_INFO, //set weapon info
        GameLogicEventDefs.CAMERA_MOVE_EVENT,
        FEventDefine.FE_BUTTON_UP_CENTRAL_AIM, //reset camera
        GameLogicEventDefs.EVENT_MAINPLAYER_THROWGRENADE_END,
        GameLogicEventDefs.EVENT_MAINPLAYER_THROWGRENADE_START,
        GameLogicEventDefs.FESTIVAL_LEVEL_BULEET_TIME_START,
        GameLogicEventDefs.FESTIVAL_LEVEL_BULEET_TIME_MOVE_END,
        FEventDefine.FE_SWITCH_WEAPON, // main weapon switch to ...
        GameLogicEventDefs.EVENT_CUTSCENE_CAMERA_START,
        GameLogicEventDefs.EVENT_CUTSCENE_CAMERA_END,
    };

    /// <summary>
    /// Sensitivities go through the properties so the free-move factor applies; the FOV is applied
    /// at once rather than blended.
    /// </summary>
    private void Awake()
    {
        SensitivityX = DefaultSensitivityX;
        SensitivityY = DefaultSensitivityY;
        desiredFOV = DefaultFOV;
        // Start fetches the camera again if none is tagged as main yet.
        mainCamera = Camera.main;
        mainCamera.fieldOfView = desiredFOV;
        IsInThrowGrenada = false;
        isShoudRecord = false;

        // 观战模式
        if (FPVPManger.Instance.IsObMode()) {
            // Decided once here; in observer mode DoCameraMove ignores input and LateUpdate uses
            // RotateCameraInOb.
            isInObMode = true;
        } else {
            isInObMode = false;
        }
        printTime = 0f;
    }

    /// <summary>
    /// Finds the camera objects by tag and seeds desirePosition and the base rotation from the
    /// camera's current transform, so the first frame starts from where the camera already is.
    /// </summary>
    void InitCameraController()
    {
        PlayerController = FPlayerController.Instance;
        CameraNode = GameObject.FindGameObjectWithTag("CameraNode");
        CameraObject = GameObject.FindGameObjectWithTag("MainCamera");

        desirePosition.Set(CameraObject.transform.position.x, CameraObject.transform.position.y, CameraObject.transform.position.z);

        SetBaseCameraRotation(CameraObject.transform.eulerAngles.y, CameraObject.transform.eulerAngles.x);

        // Clears any lock, including a forced one.
        UnlockCamera();

        // Assist tuning comes from FDefaultValues only in free-move PVP with auto-aim switched on;
        // otherwise the serialized defaults stay.
        if (FGlobalMiscData.Instance.IsFreeMovePVP() && IsOPenAssitAnim())
        {
            this.assistCastRadius = FDefaultValues.Instance.GetFloat("AssistAnimRadius");
            this.assistSacle = FDefaultValues.Instance.GetFloat("AssistAnimMoveSpeed");
            this.assistRadius = FDefaultValues.Instance.GetFloat("AssistAnimShakeRadius");
            this.oneassistTestSpace = FDefaultValues.Instance.GetFloat("AssistAnimCastInterval");

            this.assistscaleinSide = FDefaultValues.Instance.GetFloat("AssistinSideAnimMoveSpeed");
            this.assistscaleinSideRadius = FDefaultValues.Instance.GetFloat("AssistinSideRadius");
        }
    }

	/// <summary>
	/// Loads the assist steering speeds for the current weapon's bullet data; a missing weapon,
	/// missing bullet data, or a speed of 0.001 or less falls back to the FDefaultValues entries.
	/// </summary>
	void MainSwitchWeapon()
	{
		FWeaponCSBase lCurWeapon = FPlayerController.Instance.MyWeaponManager.currentWeapon as FWeaponCSBase;
		if (lCurWeapon == null)
		{
			//强制设个初值
			this.assistSacle = FDefaultValues.Instance.GetFloat("AssistAnimMoveSpeed");
			this.assistscaleinSide = FDefaultValues.Instance.GetFloat("AssistinSideAnimMoveSpeed");
			return;
		}
		tdrStruct.ResWeaponCSBullet lCsBullet = lCurWeapon.GetWeaponCsBullet();
		if (lCsBullet == null)
		{
			//强制设个初值
			this.assistSacle = FDefaultValues.Instance.GetFloat("AssistAnimMoveSpeed");
			this.assistscaleinSide = FDefaultValues.Instance.GetFloat("AssistinSideAnimMoveSpeed");
			return;
		}
		
		if (lCsBullet.fAssitAnimSpeed <= 0.001)
		{
			this.assistSacle = FDefaultValues.Instance.GetFloat("AssistAnimMoveSpeed");
		}
		else
		{
			this.assistSacle = lCsBullet.fAssitAnimSpeed;
		}
		
		if (lCsBullet.fAssitAnimSpeedInside <= 0.001)
		{
			this.assistscaleinSide = FDefaultValues.Instance.GetFloat("AssistinSideAnimMoveSpeed");
		}
		else
		{
			this.assistscaleinSide = lCsBullet.fAssitAnimSpeedInside;
		}
	}
	
    /// <summary>
    /// Drops the cached references on destroy; any later frame that reaches them would dereference
    /// null.
    /// </summary>
    void ClearCameraController()
    {
        PlayerController = null;
        CameraNode = null;
        CameraObject = null;
    }

	#region IEventListener implementation
	/// Attach to the dispatcher and listen for certain events
	public virtual void AttachEvent()
	{
		// Each key is registered at once; DetachEvent removes the same keys, so the two lists stay
		// in step through eventKeyArray.
		for (int i = 0; i < eventKeyArray.Length; ++ i)
		{
			FGameRoot.rootEventDispatcher.AttachListenerNow(this, eventKeyArray[i]);
		}
	}
	
	/// Detach from the dispatcher and stop listening for events
	public virtual void DetachEvent()
	{
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
	#endregion

    /// <summary>
    /// InitCameraController runs before AttachEvent, so events that arrive already find
    /// PlayerController and the camera objects set.
    /// </summary>
    void Start()
    {
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
        InitCameraController();
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
        ClearCameraController();
    }

	/// <summary>
	/// Returns false on every path, handled or not.
	/// </summary>
	public virtual bool OnFireEvent(uint key, object param1, object param2)
	{
		switch (key)
		{
		case FEventDefine.FE_SET_PLAYER_CONTROLLER:
			{
				// A new player controller cancels any running scripted interpolation.
				if (param1 is FPlayerController)
				{
                    StopRotation();
		    	}
			}
			break;
		case FEventDefine.FE_SET_WEAPON_INFO:
			break;
        case FEventDefine.FE_BUTTON_UP_CENTRAL_AIM:
            ResetCamera();
            break;
        case GameLogicEventDefs.EVENT_MAINPLAYER_THROWGRENADE_START:
			IsInThrowGrenada = true;
            break;
		case GameLogicEventDefs.EVENT_MAINPLAYER_THROWGRENADE_END:
			IsInThrowGrenada = false;	
			break;
		case GameLogicEventDefs.FESTIVAL_LEVEL_BULEET_TIME_START:
			{
				// Deactivating the GameObject stops Update and LateUpdate; the lock stays until
				// the move-end event reactivates and unlocks.
				this.gameObject.SetActive(false);
				LockCamera();
			}
			break;
        case GameLogicEventDefs.FESTIVAL_LEVEL_BULEET_TIME_MOVE_END:
            {
				this.gameObject.SetActive(true);
                UnlockCamera();
            }
            break;
        case GameLogicEventDefs.EVENT_CUTSCENE_CAMERA_START:
            // HideCamera disables this component and any Camera on the same object; the lock keeps
            // input out until the cutscene ends.
            HideCamera();
            LockCamera();
            break;
        case GameLogicEventDefs.EVENT_CUTSCENE_CAMERA_END:
            ShowCamera();
            UnlockCamera();
            break;
        case FEventDefine.FE_SWITCH_WEAPON:
            FPawn pawn = (FPawn)param1;
            // Only a switch by the local player's pawn reloads the assist speeds.
            if (pawn != null && pawn.controller is FPlayerController)
            {
                MainSwitchWeapon();
            }
            break;
		default:
			return false;
		}

		return false;
	}

    //WARNNING:主机，观战，pvp都使用主机，此处相机使用有相机本地的输入
    public void DoCameraMove(float deltaX, float deltaY)
    {
        // Observers ignore local input; their view comes from RotateCameraInOb.
        if (isInObMode) {
            return;
        } else {
            HandleCameraMoveEvent(deltaX, deltaY);
        }
    }

	public virtual int GetListenerPriority(uint eventKey) { return 0; }

    /// <summary>
    /// Pairs with GetCameraDirtyFalg: read the flag, then reset it once the change has been
    /// consumed.
    /// </summary>
    public void ResetCameraDirtyFlag()
    {
        cameraDirty = false;
    }

    public bool GetCameraDirtyFalg()
    {
        return cameraDirty;
    }

    public bool IsLockCamera()
    {
        return lockCamera;
    }

    /// <summary>
    /// A plain lock stops input and LateUpdate; forceLock also makes CalcCamera return before it
    /// touches the transform.
    /// </summary>
    public void LockCamera(bool forceLock = false)
    {
        lockCamera = true;
        forceLockCamera = forceLock;
    }

    public void UnlockCamera()
    {
        lockCamera = false;
        forceLockCamera = false;
    }

    /// <summary>
    /// Runs UpdateVibrate when no player controller is set or while the controller's vibrate flag
    /// is raised.
    /// </summary>
    void UpdateCameraVibrate()
    {
        if (PlayerController != null && !PlayerController.IsCameraVibrateDirty)
        {
            return;
        }

        UpdateVibrate();
    }

    /// <summary>
    /// Advances every blend before LateUpdate applies the pose. UpdateCurCameraRotation(true) acts
    /// only when a waggle is pending.
    /// </summary>
    void Update()
    {
        if (!IsControlling)
        {
            return;
        }

        UpdateCurCameraRotation(true);
        UpdateOffset();
        UpdateFOV();
        UpdateShake();
        UpdateCameraVibrate();

        //Assit inside side pvp online
        FindAssistTarget();
    }

    /// <summary>
    /// Runs after all Update calls so the player has moved before the camera follows; the branch
    /// order gives a scripted interpolation priority over an offset blend, and both over normal
    /// rotation.
    /// </summary>
    void LateUpdate()
    {
        if (!IsControlling)
        {
            return;
        }

        // Relies on InitCameraController having set PlayerController in Start.
        if (PlayerController.gameEnd == true)
        {
            return;
        }

        if (IsLockCamera())
        {
            return;
        }

        if (IsCameraRotationDirty())
        {
            UpdateRotation();
        }else if (IsCameraOffsetDirty())
        {
            // While an offset blend runs, CalcCamera places the camera each frame, so the stand
            // path, assist steering and recording are skipped.
            CalcCamera(curCameraRotation.x, curCameraRotation.y);
        }
        else if (isInObMode) {
            RotateCameraInOb();
        }
        else if(this.axes == RotationAxes.MouseXAndY)
        {
            // Normal frame: apply the input pose, let assist add its own small turn, then report
            // the resulting rotation if recording.
            RotateCamera(curCameraRotation.x, curCameraRotation.y);
            DealAssistEurgles();
            RecordNowFace();
        }else
        {
            FDebug.Log("unknown camera state!");
        }
    }

    
    /// <summary>
    /// Ignores input while locked or during a scripted interpolation so the two do not fight;
    /// otherwise the delta times sensitivity is added to the base. For example, deltaX 0.5 at
    /// sensitivity 10 adds 5 degrees of yaw, or 6 with the free-move factor.
    /// </summary>
    private void HandleCameraMoveEvent(float deltaX, float deltaY)
    {
        if (PlayerController == null)
        {
            return;
        }

        if (IsLockCamera())
        {
            return;
        }
        //各种冲突状态判断
        if (IsCameraRotationDirty())
        {
            return;
        }

        // DesertStar is told about the raw deltas before sensitivity is applied.
        FGameManager.Instance.DesertStar.OnPlayerMoveCamera(deltaX, deltaY);

        //各种状态全转换以前，有相机读取到的值不准确
        //在这里把相机各种状态总结汇总：
        //1.相机整体位置、朝向 用:cameraDirty（touch）； positionDirty（system 转身） ； CalcIpolationParams（system插值修改固定值）（问题是插值之后依然可以移动）
        //2.相机偏转 pitch yaw 用： UpdateRotation(); SetBaseCameraRotation(curCameraRotation.x, curCameraRotation.y); CalcIpolationParams ();其中pc 用 bException来保证 以前停下来的时候的相机值，或停下来改变的相机值
        //3.射击防止跳动 baseShakePitchOffset.


        float devX = deltaX*SensitivityX;
        float devY = deltaY*SensitivityY;
        SetBaseCameraRotation(baseCameraRotation.x + devX, baseCameraRotation.y + devY);

        //更新角色小地图视野半径
        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            // Passes the absolute yaw change in degrees for this input.
            FGameManager.Instance.DesertStar.UpdateFreeMoveRoleCircle(Mathf.Abs(devX));
        }
    }

    /// <summary>
    /// 改变baseCameraRotation的值。
    /// </summary>
    /// <param name="baseYaw"></param>
    /// <param name="basePitch"></param>
    public void SetBaseCameraRotation(float baseYaw, float basePitch)
    {
        float curYaw = this.CameraYaw;
        // While driving, limits are measured from the vehicle's heading instead of the bunker yaw.
        if (PlayerController != null && PlayerController.IsDriving())
        {
            curYaw = PlayerController.DrivenVehicle.transform.eulerAngles.y;
        }

        while (baseYaw < curYaw - 180)
        {
            baseYaw += 360;
        }
        while (baseYaw >= curYaw + 180)
        {
            baseYaw -= 360;
        }

        // Cutscenes skip the yaw limits, and the limits also need a player controller.
        if (PlayerController != null && !PlayerController.IsInCutscene)
        {
            float delta1 = baseYaw - (curYaw + this.minimumX);
            float delta2 = baseYaw - (curYaw + this.maximumX);
            // Both deltas having the same sign means the yaw lies outside the allowed arc.
            if (delta1 < 0 && delta2 < 0 || delta1 > 0 && delta2 > 0)
            {
                float cosVal1 = Mathf.Cos((delta1 * Mathf.PI) / 180f);
                float cosVal2 = Mathf.Cos((delta2 * Mathf.PI) / 180f);

                // Cosines compare closeness on the circle, so the nearer limit wins even across
                // the 180-degree seam.
                if (cosVal2 >= cosVal1)
                {
                    baseYaw = curYaw + this.maximumX;
                }
                else
                {
                    baseYaw = curYaw + this.minimumX;
                }
            }
        }

        basePitch = Mathf.Clamp(basePitch, this.minimumY, this.maximumY);

        baseCameraRotation.Set(baseYaw, basePitch);

        //最终摆正值
        UpdateCurCameraRotation(false);
    }
    
    /// <summary>
    /// With CheckWaggle true this returns early when no waggle is pending. Only pitch is clamped
    /// here; yaw is taken as the base already wrapped it.
    /// </summary>
    private void UpdateCurCameraRotation(bool CheckWaggle)
    {
		if(CheckWaggle && Mathf.Abs(waggleDeltaX) < 0.0001f && Mathf.Abs (waggleDeltaY) < 0.0001f)
		{
			return;
		}
		float curYaw = this.baseCameraRotation.x+waggleDeltaX;
		float curPitch = this.baseCameraRotation.y+waggleDeltaY;
		
		curPitch = Mathf.Clamp(curPitch, this.minimumY, this.maximumY);
		
		curCameraRotation.Set(curYaw,curPitch);
		
		waggleDeltaX = 0f; 
		waggleDeltaY = 0f;
    }

    /// <summary>
    /// Converts yaw and pitch into euler angles for the player: x is the negated pitch plus shake,
    /// vibrate and scaled punch offsets, wrapped above 180. For example, pitch 20 with no offsets
    /// gives x of -20, a look upward.
    /// </summary>
    public void PreUpdateStandPlayer(float Yaw, float Pitch,bool isFreeMove)
    {
        if (PlayerController.gameEnd == true)
        {
            return;
        }

        //相机的参数调整以后，效果要和以前的保持一致，而不是仅仅取CurPitch的值。
        Vector3 tempEulerAngles = new Vector3(-Pitch + BaseShakePitchOffset + this.CurShakePitchOffset + this.CurVibratePitchOffset, Yaw, 0);
        tempEulerAngles += this.weaponPunchAngle * this.punchShakeFactor;
        if (tempEulerAngles.x > 180f)
        {
            tempEulerAngles.x -= 360f;
        }

        playerEulerAngles.Set(tempEulerAngles.x, tempEulerAngles.y, 0f);

        // Free-move pawns take the angles through SetEulerAngle; in a vehicle the player is
        // rotated locally, otherwise in world space.
        if (isFreeMove && PlayerController.MyPawn != null )
        {
            PlayerController.MyPawn.SetEulerAngle(this.playerEulerAngles);
        }
        else if (PlayerController.isInVehicle)
        {
            PlayerController.transform.localEulerAngles = this.playerEulerAngles;// Pawn local 会乱旋转.
        }
        else
        {
            PlayerController.transform.eulerAngles = this.playerEulerAngles;//Pawn local 会乱旋转.
        }
    }

    /// <summary>
    /// Must follow PreUpdateStandPlayer in the same frame, since UpdateCameraPosition copies the
    /// playerEulerAngles that it computed.
    /// </summary>
    public void UpdateStandCamera()
    {
        
        if (PlayerController.gameEnd == true)
        {
            return;
        }

        this.UpdateCameraPosition(true);
    }

    /// <summary>
    /// Turns the player toward a point 7 units ahead of the camera, lowered by 1.5 units (or 1 in
    /// free-move PVP when not standing), so the player's facing follows the camera's pitch.
    /// </summary>
    public void PostUpdateStandPlayer(bool isFreeMove)
    {
        if (PlayerController.gameEnd == true)
        {
            return;
        }

        if (isFreeMove)
        {
            return;
        }

        //旋转角色上半身的骨骼以对应相机的pitch。
        Vector3 focusCamera = mainCamera.transform.position + mainCamera.transform.forward * 7;
        Vector3 direction = focusCamera - PlayerController.transform.position;
        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            if (PlayerController.IsStand() || PlayerController.IsStanding())
            {
                direction.y -= 1.5f;
            }
            else
            {
                direction.y -= 1f;
            }
        }
        else
        {
            direction.y -= 1.5f;
        }
        
        // Guards Quaternion.LookRotation against a zero direction.
        if (direction != Vector3.zero)
        {
            Quaternion lookRotation = Quaternion.LookRotation(direction);
            if (PlayerController.isInVehicle)
            {
                // In a vehicle the player copies the camera's world angles instead of the look
                // rotation.
                PlayerController.transform.eulerAngles = CameraObject.transform.eulerAngles;
            }
            else
            {
                PlayerController.gameObject.transform.eulerAngles = lookRotation.eulerAngles;
            }
        }
    }

    /// <summary>
    /// Chooses the pose path by player state: free-move and live standing players run the three
    /// stand steps, dead or crouching players orbit through CalcCamera, and players moving,
    /// standing up or crouching down leave the camera as it is.
    /// </summary>
    public void RotateCamera(float Yaw, float Pitch)
    {
        if (FGlobalMiscData.Instance.IsFreeMovePVP()){
            PreUpdateStandPlayer(Yaw, Pitch, true);
            UpdateStandCamera();
            PostUpdateStandPlayer(true);
        }else if (PlayerController.IsStand())
        {
            if (PlayerController.MyPawn.isDead)
            {
                CalcCamera(Yaw, Pitch);
            }
            else
            {
                PreUpdateStandPlayer(Yaw, Pitch, false);
                UpdateStandCamera();
                PostUpdateStandPlayer(false);
            }
        }else if (PlayerController.IsCrouchState())
        {
            CalcCamera(Yaw, Pitch);
        }else
        {
            if (PlayerController.IsMove())
            {
                return;
            }

            if (PlayerController.IsStanding())
            {
                return;
            }

            if (PlayerController.IsCrouching())
            {
                return;
            }
        }
    }

    /// <summary>
    /// Builds the same euler angles as PreUpdateStandPlayer but applies them to the camera, then
    /// places the camera from the player using the camera's own axes, so the offsets orbit with the
    /// view. Any rotation or movement above 0.00001 sets cameraDirty.
    /// </summary>
    public void CalcCamera(float Yaw, float Pitch)
    {
        // Forced locks and observer mode leave the transform to other code.
        if (forceLockCamera || FPVPManger.Instance.IsObMode()) {
            return;
        }

		bool isInVehicle = FPlayerController.Instance.isInVehicle;

		// The previous angles, read in the same space that is written below, are kept only for the
		// change test.
		Vector3 oldSrcEulerAngles = isInVehicle ? 
                                    CameraObject.transform.localEulerAngles : CameraObject.transform.eulerAngles;
		
		if (oldSrcEulerAngles.x > 180f)
		{
			oldSrcEulerAngles.x -= 360f;
		}

        Vector3 tempEulerAngles = new Vector3(-Pitch + BaseShakePitchOffset + this.CurShakePitchOffset + this.CurVibratePitchOffset, Yaw, 0);

        tempEulerAngles += this.weaponPunchAngle * this.punchShakeFactor;
        if (tempEulerAngles.x > 180f)
        {
            tempEulerAngles.x -= 360f;
        }

        if (FPlayerController.Instance.isInVehicle)
        {
			CameraObject.transform.localEulerAngles = tempEulerAngles;
		}
		else
		{
			CameraObject.transform.eulerAngles = tempEulerAngles;
		}

		// Compares all three angles, not just pitch.
		float deltaPitch = (oldSrcEulerAngles - tempEulerAngles).magnitude;
		if (deltaPitch > 0.00001f)
		{
			this.cameraDirty = true;
		}
		
		Vector3 oldPos = CameraObject.transform.position;
		if (FGlobalMiscData.Instance.IsFreeMovePVP() && PlayerController.MyPawn != null)
		{
			CameraObject.transform.position = PlayerController.MyPawn.GetEyePosition();
		}
		else
		{
			CameraObject.transform.position = PlayerController.transform.position;
			// Rotation is written first so forward, up and right below already reflect the new
			// view.
			CameraObject.transform.position -= CameraObject.transform.forward * this.CurDistanceOffset;
			CameraObject.transform.position += CameraObject.transform.up * this.CurVerticalOffset;
			CameraObject.transform.position += CameraObject.transform.right * this.CurHorizontalOffset;
		}
		
		float cameraOffsetMag = (oldPos - CameraObject.transform.position).magnitude;
		if (cameraOffsetMag > 0.00001f)
		{
			this.cameraDirty = true;
		}
		
  		// Lets the player controller react after every camera placement.
  		PlayerController.OnPostCalcCamera();      
     }
     
     /// <summary>
     /// Places the camera at the free-move eye position, or behind the player using the player's
     /// axes, and optionally copies playerEulerAngles onto the camera; cameraDirty is set on any
     /// movement above 0.00001.
     /// </summary>
     private void UpdateCameraPosition(bool isSetCameraEulerAngle)
     {
        Vector3 oldPos = CameraObject.transform.position;
        if ((FGlobalMiscData.Instance.IsFreeMovePVP()) && (CameraController != null))
        {
            if (FGlobalMiscData.Instance.IsFreeMovePVP())
            {
                CameraObject.transform.position = PlayerController.MyPawn.GetEyePosition();
            }
        }
        else if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            CameraObject.transform.position = PlayerController.MyPawn.GetEyePosition();
        }
        else
        {
            CameraObject.transform.position = PlayerController.transform.position;
            CameraObject.transform.position -= PlayerController.transform.forward * this.CurDistanceOffset;
            CameraObject.transform.position += PlayerController.transform.up * this.CurVerticalOffset;
            CameraObject.transform.position += PlayerController.transform.right * this.CurHorizontalOffset;
        }

        float cameraOffsetMag = (oldPos - CameraObject.transform.position).magnitude;
        if (cameraOffsetMag > 0.00001f)
        {
            this.cameraDirty = true;
        }

        if (isSetCameraEulerAngle)
        {
            if (FPlayerController.Instance.isInVehicle)
            {
                CameraObject.transform.localEulerAngles = this.playerEulerAngles;
            }
            else
            {
                CameraObject.transform.eulerAngles = this.playerEulerAngles;
            }
        }

        PlayerController.OnPostCalcCamera();
    }

    /// <summary>
    /// Snaps the camera to a neutral start: node at the player, zero rotation, offsets applied at
    /// once, default FOV, then the base rotation aligned with the current bunker if there is one.
    /// </summary>
    public void InitCamera()
    {
        //暂时设置相机初始值
        Transform OriTransform = PlayerController.transform;
        CameraNode.transform.position = OriTransform.position;

        CameraObject.transform.eulerAngles = Vector3.zero;

        SetBaseCameraRotation(CameraObject.transform.eulerAngles.y, CameraObject.transform.eulerAngles.x);

        SetCameraOffset(true, DistanceOffset, HorizontalOffset, VerticalOffset);

        mainCamera.fieldOfView = DefaultFOV;
        //Player 和 Camera 的方向同步
        if (null != PlayerController.CurBunker)
        {
            RotatePlayer(new Vector3(0, PlayerController.CurBunker.PlayerYaw, 0));
            // The player faces the bunker's player yaw while the camera takes the bunker's camera
            // yaw at level pitch.
            SetBaseCameraRotation(PlayerController.CurBunker.CameraYaw, 0);
        }
    }

    /// <summary>
    /// Re-derives the base rotation from the camera's current orientation and reapplies it. An
    /// eulerAngles.x of 350 becomes -10 and then pitch 10, a look upward.
    /// </summary>
    public void ResetCamera()
    {
        if (this.PlayerController == null)
        {
            return;
        }

        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            CameraObject.transform.position = PlayerController.MyPawn.GetEyePosition();
        }
        else
        {
            CameraObject.transform.position = PlayerController.transform.position;
            CameraObject.transform.position -= CameraObject.transform.forward * this.CurDistanceOffset;
            CameraObject.transform.position += CameraObject.transform.up * this.CurVerticalOffset;
            CameraObject.transform.position += CameraObject.transform.right * this.CurHorizontalOffset;
        }

        float PlayerPitch = CameraObject.transform.eulerAngles.x;
        if (PlayerPitch > 180)
        {
            PlayerPitch = PlayerPitch - 360;
        }
        float PlayerYaw = CameraObject.transform.eulerAngles.y;
        SetBaseCameraRotation(PlayerYaw, -1 * PlayerPitch);

        CalcCamera(curCameraRotation.x, curCameraRotation.y);
    }

    /// <summary>
    /// Same as ResetCamera but takes position axes and orientation from the player's transform.
    /// </summary>
    public void ReCalcCamera()
    {
        if (this.PlayerController == null)
        {
            return;
        }

        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            CameraObject.transform.position = PlayerController.MyPawn.GetEyePosition();
        }
        else
        {
            CameraObject.transform.position = PlayerController.transform.position;
            CameraObject.transform.position -= PlayerController.transform.forward * this.CurDistanceOffset;
            CameraObject.transform.position += PlayerController.transform.up * this.CurVerticalOffset;
            CameraObject.transform.position += PlayerController.transform.right * this.CurHorizontalOffset;
        }

        float PlayerPitch = PlayerController.transform.eulerAngles.x;
        if (PlayerPitch > 180)
        {
            PlayerPitch = PlayerPitch - 360;
        }
        float PlayerYaw = PlayerController.transform.eulerAngles.y;
        SetBaseCameraRotation(PlayerYaw, -1 * PlayerPitch);

        CalcCamera(curCameraRotation.x, curCameraRotation.y);
    }

    /// <summary>
    /// Returns the angle unchanged.
    /// </summary>
    public float NormalAngle(float angle)
    {
        return angle;
    }

    /// <summary>
    /// Starts a blend from the current field of view to a new target. It is ignored when disabled,
    /// during a SetFOVParams hold, or when the target is within 0.001 of the current one.
    /// manualTime is used only when mannul is set and it exceeds 0.01 seconds.
    /// </summary>
    public void ChangeFOV(float NewDesiredFOV, bool mannul = false, float manualTime = 1f)
    {
        if (this.bFOVDisable)
        {
            return;
        }
        if (!this.bFOVDirty && Mathf.Abs(NewDesiredFOV - desiredFOV) > 0.001)
        {
            desiredFOV = NewDesiredFOV;
            if (mannul && manualTime > 0.01f)
            {
                fOVStep = (desiredFOV - mainCamera.fieldOfView) / manualTime;
            }
            else
            {
                fOVStep = (desiredFOV - mainCamera.fieldOfView) / this.FOVBlendDuration;
            }
        }
    }

    /// <summary>
    /// Re-enables changes and at once requests the FOV for the player's state: stand-up while
    /// standing, default otherwise.
    /// </summary>
    public void EnableFOVChange()
    {
        bFOVDisable = false;

        if (PlayerController && PlayerController.CameraController)
        {
            if (PlayerController.IsStand())
            {
                PlayerController.CameraController.ChangeStandUpFOV();
            }
            else
            {
                PlayerController.CameraController.ChangeDefaultFOV();
            }
        }
    }

    public void DisableFOVChange()
    {
        bFOVDisable = true;
    }

    /// <summary>
    /// Each preset sets the matching sensitivities before requesting its FOV, so sensitivity
    /// changes even when the FOV request is ignored.
    /// </summary>
    public void ChangeDefaultFOV()
    {
        SensitivityX = DefaultSensitivityX;
        SensitivityY = DefaultSensitivityY;

        ChangeFOV(DefaultFOV, false, 1f);
    }

    public void ChangeAimingFOV()
    {
        SensitivityX = AimSensitivityX;
        SensitivityY = AimSensitivityY;

        ChangeFOV(AimFOV, false, 1f);
    }

    public void ChangeStandUpFOV()
    {
        SensitivityX = StandUpSensitivityX;
        SensitivityY = StandUpSensitivityY;

        ChangeFOV(GetStandUpFov(), false, 1f);
    }

    /// <summary>
    /// Moves fieldOfView by fOVStep per second and snaps to the target on overshoot. Reaching the
    /// target also clears bFOVDirty, so ChangeFOV accepts requests again before ClearFOVParams
    /// runs.
    /// </summary>
    public void UpdateFOV()
    {
        if (Mathf.Abs(fOVStep) < 0.001)
        {
            return;
        }
        if (fOVStep > 0)   //Enlarge
        {
            mainCamera.fieldOfView += fOVStep * Time.deltaTime;
            if (mainCamera.fieldOfView > desiredFOV)
            {
                mainCamera.fieldOfView = desiredFOV;
                fOVStep = 0f;
                bFOVDirty = false;
            }
        }
        else if (fOVStep < 0)  //Reduce
        {
            mainCamera.fieldOfView += fOVStep * Time.deltaTime;
            if (mainCamera.fieldOfView < desiredFOV)
            {
                mainCamera.fieldOfView = desiredFOV;
                fOVStep = 0f;
                bFOVDirty = false;
            }
        }
    }

    /// CameraOffset ///
    public bool IsCameraOffsetDirty()
    {
        if (Mathf.Abs(CurDistanceOffset - DistanceOffset) > 0.0001f
            || Mathf.Abs(CurHorizontalOffset - HorizontalOffset) > 0.0001f
            || Mathf.Abs(CurVerticalOffset - VerticalOffset) > 0.001f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Moves each Cur offset toward its target by its step and snaps on overshoot; the signs of the
    /// steps come from SetCameraOffset.
    /// </summary>
    public void UpdateOffset()
    {
        if (!IsCameraOffsetDirty())
        {
            return;
        }

        if (CurDistanceOffset < DistanceOffset)
        {
            CurDistanceOffset += DistanceOffsetStep * Time.deltaTime;
            if (CurDistanceOffset > DistanceOffset)
            {
                CurDistanceOffset = DistanceOffset;
            }
        }
        else if (CurDistanceOffset > DistanceOffset)
        {
            CurDistanceOffset += DistanceOffsetStep * Time.deltaTime;
            if (CurDistanceOffset < DistanceOffset)
            {
                CurDistanceOffset = DistanceOffset;
            }
        }

        if (CurHorizontalOffset < HorizontalOffset)
        {
            CurHorizontalOffset += HorizontalOffsetStep * Time.deltaTime;
            if (CurHorizontalOffset > HorizontalOffset)
            {
                CurHorizontalOffset = HorizontalOffset;
            }
       }
        else if (CurHorizontalOffset > HorizontalOffset)
        {
            CurHorizontalOffset += HorizontalOffsetStep * Time.deltaTime;
            if (CurHorizontalOffset < HorizontalOffset)
            {
                CurHorizontalOffset = HorizontalOffset;
            }
        }

        if (CurVerticalOffset < VerticalOffset)
        {
            CurVerticalOffset += VerticalOffsetStep * Time.deltaTime;
            if (CurVerticalOffset > VerticalOffset)
            {
                CurVerticalOffset = VerticalOffset;
            }
        }
        else if (CurVerticalOffset > VerticalOffset)
        {
            CurVerticalOffset += VerticalOffsetStep * Time.deltaTime;
            if (CurVerticalOffset < VerticalOffset)
            {
                CurVerticalOffset = VerticalOffset;
            }
        }
    }

    /// <summary>
    /// With setCamera true, targets and current values are set together, steps zeroed and the
    /// camera placed at once. Otherwise steps are sized so each offset arrives in standUpNeedTime.
    /// For example, distance 2 to 4 over 0.5 seconds is 4 units per second. A zero time makes the
    /// step infinite, so the next UpdateOffset snaps to the target.
    /// </summary>
    public void SetCameraOffset(bool setCamera, float desiredDistanceOffset, float desiredHorizontalOffset, float desiredVerticalOffset)
    {
        if (setCamera)
        {
            DistanceOffset = desiredDistanceOffset;
            HorizontalOffset = desiredHorizontalOffset;
            VerticalOffset = desiredVerticalOffset;
            
            CurDistanceOffset = DistanceOffset;
            CurHorizontalOffset = HorizontalOffset;
            CurVerticalOffset = VerticalOffset;

            DistanceOffsetStep = 0;
            HorizontalOffsetStep = 0;
            VerticalOffsetStep = 0;

			if (FGlobalMiscData.Instance.IsFreeMovePVP())
			{
				CameraObject.transform.position = PlayerController.MyPawn.GetEyePosition();
			}
			else
			{
				CameraObject.transform.position = PlayerController.transform.position;
            	// Distance follows the camera's forward while the side and height offsets follow
            	// the player's axes.
            	CameraObject.transform.position -= CameraObject.transform.forward * this.CurDistanceOffset;
            	CameraObject.transform.position += PlayerController.transform.right * this.CurHorizontalOffset;
            	CameraObject.transform.position += PlayerController.transform.up * this.CurVerticalOffset;
			}
        }
        else
        {
            //假设在规定时间内，插值从原来的值变化到终值
            DistanceOffsetStep = (desiredDistanceOffset - CurDistanceOffset) / PlayerController.standUpNeedTime;
            HorizontalOffsetStep = (desiredHorizontalOffset - CurHorizontalOffset) / PlayerController.standUpNeedTime;
            VerticalOffsetStep = (desiredVerticalOffset - CurVerticalOffset) / PlayerController.standUpNeedTime;

            DistanceOffset = desiredDistanceOffset;
            HorizontalOffset = desiredHorizontalOffset;
            VerticalOffset = desiredVerticalOffset;
        }
    }

    /// <summary>
    /// Applies a bunker's offsets and limits, or the player's camera property in free-move PVP,
    /// then takes the bunker's stand-up offsets and camera yaw. The base rotation is rebuilt from
    /// the camera's current angles so the new limits apply around the new reference yaw before
    /// CalcCamera places the camera.
    /// </summary>
    public void ApplyBunker(FBunker Bunker,bool setCamera)
    {
        if (null == Bunker)
        {
            return;
        }

        if (null == this.PlayerController)
        {
            return;
        }

		bool isInVehicle = FPlayerController.Instance.isInVehicle;

        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            SetCameraProperty(setCamera);
        }
        else
        {
            SetCameraOffset(setCamera, Bunker.CameraDistanceOffset, Bunker.GetCameraHorizontalOffset(), Bunker.CameraVerticalOffset);
            minimumY = Bunker.MinPitch;
            maximumY = Bunker.MaxPitch;
            minimumX = Bunker.MinYaw;
            maximumX = Bunker.MaxYaw;
        }

        StandUpPitchOffset = Bunker.StandUpPitchOffset;
        StandUpYawOffset = Bunker.StandUpYawOffset;
        CameraYaw = Bunker.CameraYaw;

        float oldSrcPitch = isInVehicle ? CameraObject.transform.localEulerAngles.x : CameraObject.transform.eulerAngles.x; 
        if (oldSrcPitch > 180f)
        {
            oldSrcPitch -= 360f;
        }
        float oldSrcYaw = isInVehicle ? CameraObject.transform.localEulerAngles.y : CameraObject.transform.eulerAngles.y;

        //根据最新的更正curCameraRotation的值。
        SetBaseCameraRotation(oldSrcYaw, -1 * oldSrcPitch);
        CalcCamera(curCameraRotation.x, curCameraRotation.y);
    }

    public void SetCameraProperty(bool setCamera)
    {
        FCameraProperty cameraProperty = PlayerController.GetCameraProperty();
        SetCameraProperty(setCamera, cameraProperty);
    }

    /// <summary>
    /// A null property leaves the offsets and limits unchanged.
    /// </summary>
    public void SetCameraProperty(bool setCamera, FCameraProperty cameraProperty)
    {
        if (null != cameraProperty)
        {
            SetCameraOffset(setCamera, cameraProperty.CameraDistanceOffset, cameraProperty.CameraHorizontalOffset, cameraProperty.CameraVerticalOffset);
            minimumY = cameraProperty.MinPitch;
            maximumY = cameraProperty.MaxPitch;
            minimumX = cameraProperty.MinYaw;
            maximumX = cameraProperty.MaxYaw;
        }
    }

    /// <summary>
    /// Starts a recoil kick. The current offset is first folded into BaseShakePitchOffset so the
    /// new shake begins from the present displacement.
    /// </summary>
    public void ShakeCamera(float MaxAmplitude, float Amplitude, float Frequency, float PitchRecoverRate,Vector3 dirOffset)
    {
        maxShakeAmplitude = MaxAmplitude;
        ShakeAmplitude = Amplitude;
        ShakeFrequency = Frequency;
        ShakePitchRecoverRate = PitchRecoverRate;
        this.BaseShakePitchOffset += CurShakePitchOffset;
        CurShakePitchOffset = 0;
        ShakeUpside = true;
        StartShakeTime = Time.time;
    }

    /// <summary>
    /// True during the rising phase and until the offset has recovered to within 0.001 of zero.
    /// </summary>
    public bool IsCameraShakeDirty()
    {
        if (ShakeUpside)
        {
            return true;
        }
        if (Mathf.Abs(CurShakePitchOffset) > 0.001)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rises for 1/Frequency seconds along a quarter sine to -Amplitude, stops early once the total
    /// reaches -maxShakeAmplitude, then recovers toward zero at PitchRecoverRate per second. For
    /// example, amplitude 2 and frequency 4 rise for 0.25 seconds; at 0.125 seconds the offset is
    /// -2 times sin(pi/4), about -1.41. A negative offset lowers euler x, so the view tips up.
    /// </summary>
    public void UpdateShake()
    {
        if (!IsCameraShakeDirty())
        {
            return;
        }

        float elapedTime = Time.time - StartShakeTime;

        float riseTime = 1 / ShakeFrequency;
        if (elapedTime > riseTime)
        {
            ShakeUpside = false;
        }

        if (ShakeUpside)
        {
            CurShakePitchOffset = -1 * ShakeAmplitude * Mathf.Sin(Mathf.PI * elapedTime * ShakeFrequency * 0.5f);
            if (CurShakePitchOffset + this.BaseShakePitchOffset <= -1 * maxShakeAmplitude)
            {
                CurShakePitchOffset = -1 * maxShakeAmplitude;
                this.BaseShakePitchOffset = 0;
                ShakeUpside = false;
            }
        }
        else
        {
            // Recovery first absorbs any carried base offset so only one value needs to return to
            // zero.
            CurShakePitchOffset += this.BaseShakePitchOffset;
            this.BaseShakePitchOffset = 0;
            CurShakePitchOffset += ShakePitchRecoverRate * Time.deltaTime;
            if (CurShakePitchOffset >= 0)
            {
                CurShakePitchOffset = 0;
            }
        }
    }

    //Rotation
    public bool IsCameraRotationDirty()
    {
        if (Mathf.Abs(pitchStep) > 0.001 || Mathf.Abs(yawStep) > 0.001 || positionDirty)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sizes per-second steps that take the camera from its current pose to the given pitch, yaw
    /// and position in Duration seconds. Position is interpolated only if the camera is not already
    /// at desirePosition. Yaw is not wrapped here; CalcFinalParams prepares desiredYaw for the
    /// intended turn direction.
    /// </summary>
    public void CalcInterpolationParams(float NewPitch, float NewYaw, Vector3 NewPos,float Duration)
    {
        Vector3 OldPos = CameraObject.transform.position;
        oldPosition = OldPos;
        if (OldPos != desirePosition)
        {
            positionDirty = true;
            positionStep = (NewPos - OldPos) / Duration;
        }
        else
        {
            positionDirty = false;
        }
        float OldPitch = CameraObject.transform.eulerAngles.x;
        if (OldPitch > 180)
        {
            OldPitch = OldPitch - 360;
        }
        float OldYaw = CameraObject.transform.eulerAngles.y;

        NowPitch = OldPitch;
        desiredPitch = NewPitch;
        pitchStep = (desiredPitch - OldPitch) / Duration;

        NowYaw = OldYaw;
        desiredYaw = NewYaw;
        yawStep = (desiredYaw - OldYaw) / Duration;
    }

    /// <summary>
    /// Advances a scripted interpolation one frame: position along positionStep until the distance
    /// travelled from the start passes the original distance, then pitch and yaw toward their
    /// targets, snapping on overshoot. When all three finish, the final pose is handed to
    /// SetBaseCameraRotation so input continues from there.
    /// </summary>
    public void UpdateRotation()
    {
        if (!IsCameraRotationDirty())
        {
            return;
        }

        float curPitch = NowPitch;
        float curYaw = NowYaw;
        if (Mathf.Abs(pitchStep) < 0.001 && Mathf.Abs(yawStep) < 0.001 && !this.positionDirty)
        {
            //Final state
            SetBaseCameraRotation(curYaw, -1f * curPitch);
            return;
        }

        Vector3 newPos = CameraObject.transform.position;

        //位置插值
        if (this.positionDirty)
        {
            float origDistance = (oldPosition - desirePosition).magnitude;
            float realDistance = (newPos - oldPosition).magnitude;
            // Progress is measured as distance from the start point, so overshoot is caught
            // whatever the direction of travel.
            if (realDistance < origDistance)
            {
                newPos += positionStep * Time.deltaTime;
                realDistance = (newPos - oldPosition).magnitude;
                if (realDistance > origDistance)
                {
                    newPos = desirePosition;
                    this.positionDirty = false;
                }
            }
        }

        cameraDirty = true;
        CameraObject.transform.position = newPos;
        //Rotation with interpolation
        if (Mathf.Abs(pitchStep) > 0.001)
        {
            if (curPitch < desiredPitch)   //Increment
            {
                curPitch += pitchStep * Time.deltaTime;
                if (curPitch > desiredPitch)
                {
                    curPitch = desiredPitch;
                    pitchStep = 0f;
                }
            }
            else if (curPitch > desiredPitch)
            {
                curPitch += pitchStep * Time.deltaTime;
                if (curPitch < desiredPitch)
                {
                    curPitch = desiredPitch;
                    pitchStep = 0f;
                }
            }
            else
            {
                pitchStep = 0f;
            }
        }
        if (Mathf.Abs(yawStep) > 0.001)
        {
            if (curYaw < desiredYaw)   //Increment
            {
                curYaw += yawStep * Time.deltaTime;
                if (curYaw > desiredYaw)
                {
                    curYaw = desiredYaw;
                    yawStep = 0f;
                }
            }
            else if (curYaw > desiredYaw)
            {
                curYaw += yawStep * Time.deltaTime;
                if (curYaw < desiredYaw)
                {
                    curYaw = desiredYaw;
                    yawStep = 0f;
                }
            }
            else
            {
                yawStep = 0f;
            }
        }

        NowPitch = curPitch;
        NowYaw = curYaw;
        // Pitch is made signed and negated to the input convention before rebasing.
        if (Mathf.Abs(pitchStep) < 0.001 && Mathf.Abs(yawStep) < 0.001 && !this.positionDirty)
        {
            //Final state
            if (curPitch > 180)
            {
                curPitch = curPitch - 360;
            }
            SetBaseCameraRotation(curYaw, -1f * curPitch);
        }
        cameraDirty = true;
        CameraObject.transform.eulerAngles = new Vector3(curPitch, curYaw, CameraObject.transform.eulerAngles.z);
    }

	/// <summary>
	/// Cancels a scripted interpolation where it stands; the base rotation is not updated to match.
	/// </summary>
	public void StopRotation()
	{
		positionStep.Set(0.0f, 0.0f, 0.0f);
		positionDirty = false;
		pitchStep = 0f; 
        yawStep = 0f;
	}
	
    //Vibrate
    public void ViberateCamera(float TheMaxVibratePitch, float TheMinVibratePitch, int TheVibrateFrequency, float TheVibrateFadeFactor, float TheVibrateFadeRange)
    {
        MaxVibratePitch = TheMaxVibratePitch;
        MinVibratePitch = TheMinVibratePitch;
        VibrateFrequency = TheVibrateFrequency;
        VibrateFadeFactor = TheVibrateFadeFactor;
        CurPeriodBaseTime = Time.time;
        CurMaxVibratePitch = MaxVibratePitch;
        PlayerController.IsCameraVibrateDirty = true;
    }

    /// <summary>
    /// Each period of 1/VibrateFrequency seconds scales the amplitude by the fade factor; once it
    /// falls below the minimum, the offset is zeroed and the flag lowered. With max 3, min 0.5,
    /// factor 0.5 and frequency 6, amplitudes run 3, 1.5, 0.75, then 0.375 ends it after three
    /// periods. The sine takes elapsed seconds, so within a one-sixth-second period it stays under
    /// about 0.17.
    /// </summary>
    public void UpdateVibrate()
    {
        float CurElapsedTime = Time.time - CurPeriodBaseTime;
        float CurPeriod = 1f / VibrateFrequency;

        if (CurElapsedTime > CurPeriod)
        {
            CurPeriodBaseTime = Time.time;
            CurMaxVibratePitch *= VibrateFadeFactor;
            if (CurMaxVibratePitch < MinVibratePitch)
            {
                PlayerController.IsCameraVibrateDirty = false;
                CurVibratePitchOffset = 0f;
                return;
            }
        }

        CurVibratePitchOffset = Mathf.Sin(CurElapsedTime) * CurMaxVibratePitch;
    }

    //WaggleCamera
    public void WaggleCamera(float deltaX, float deltaY)
    {
        waggleDeltaX = deltaX;
        waggleDeltaY = deltaY;
    }

    //LookAt
    private void RotatePlayer(Vector3 destRotation)
    {
        if(PlayerController.IsPlayerFollowCamera())
        {
            PlayerController.transform.localEulerAngles = destRotation;
        }
    }

    /// <summary>
    /// Computes the target pose with the current offsets, then starts interpolating from the
    /// current camera pose toward it.
    /// </summary>
    public void CalcCameraInterpolationParams(Vector3 PlayerPos, Vector3 TargetPos, int Dir, float duration)
    {
        CalcFinalParams(this.CurDistanceOffset, this.CurHorizontalOffset, this.CurVerticalOffset,
            PlayerPos, TargetPos, Dir);

		CalcInterpolationParams(this.desiredPitch, this.desiredYaw, this.desirePosition, duration);
    }

    /// <summary>
    /// Raises the target by AutoAimHeightOffset, then up to 8 times rotates the camera position
    /// around the player point P and its direction toward the target until the angle falls below
    /// AutoAimAngleOffset. Dir 1 and Dir 0 bias each rotation by minus or plus that angle in yaw.
    /// The final direction gives desiredPitch and desiredYaw, and desirePosition is the player's
    /// position pushed back, up and sideways by D, V and H along that direction's frame.
    /// </summary>
    public void CalcFinalParams(float D,float H,float V,Vector3 P,Vector3 T, int Dir)
    {
        //在世界坐标系 进行插值 人为直线插值 后面进行曲线插值
        //把T调高，在炸弹这里T-P那里瞄准点会抬高
        float tempHeight = PlayerController.AutoAimHeightOffset;

        float tempAngle = PlayerController.AutoAimAngleOffset;

        T += new Vector3(0, tempHeight , 0);
        Vector3 OldCamPos = CameraObject.transform.position;
        Vector3 OldCamDir = CameraObject.transform.forward;
        Quaternion OldCamQ = Quaternion.LookRotation(OldCamDir);
        // Caps the refinement at 8 passes even if the angle never falls below the threshold.
        int test = 0;
        while (test < 8)
        {
            test ++;

            Vector3 Relate = OldCamPos - P;
            Vector3 targetDir = T - OldCamPos;
            float angle = Vector3.Angle(OldCamDir, targetDir);
            if (Mathf.Abs(angle) < tempAngle)
            {
                break;
            }
            Quaternion rotation = Quaternion.FromToRotation(OldCamDir, targetDir);
            if (Dir == 1)
            {
                rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y - tempAngle, rotation.eulerAngles.z);
            }
            else if (Dir == 0)
            {
                rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y + tempAngle, rotation.eulerAngles.z);
            }

            

            Relate = rotation * Relate;
            OldCamPos = P + Relate;
            OldCamDir = rotation * OldCamDir;
            OldCamQ = Quaternion.LookRotation(OldCamDir);
        }


        float destPitch = OldCamQ.eulerAngles.x;
        if (destPitch > 180)
        {
            destPitch -= 360;
        }        
        desiredPitch = destPitch;

        float destYaw = OldCamQ.eulerAngles.y;
        // Unwraps yaw so the interpolation turns the intended way. For example, with Dir 1,
        // selfYaw 350 and destYaw 10, destYaw becomes 370, a 20-degree turn rather than 340 the
        // other way.
        if (Dir == 1)
        {
            float selfYaw = CameraObject.transform.eulerAngles.y;
            while (destYaw < selfYaw - 1)
            {
                destYaw += 360;
            }
        }
        else if (Dir == 0)
        {
            float selfYaw = CameraObject.transform.eulerAngles.y;
            while (destYaw > selfYaw + 1)
            {
                destYaw -= 360;
            }
        }
        else if (Dir == 2)
        {
            float selfPitch = CameraObject.transform.eulerAngles.x;
            while (destPitch < selfPitch - 1)
            {
                destPitch += 360;
            }
        }
        else if (Dir == 3)
        {
            float selfPitch = CameraObject.transform.eulerAngles.x;
            while (destPitch > selfPitch + 1)
            {
                destPitch -= 360;
            }
        }
        desiredYaw = destYaw;

        //剩下的是相机的位置
        Vector3 F = OldCamDir.normalized;
        // Builds a right and up frame from the final view direction, with world up as the
        // reference.
        Vector3 R = Vector3.Cross(Vector3.up, F);
        Vector3 U = Vector3.Cross(F, R);

        Vector3 NewCgameObjectPos = PlayerController.gameObject.transform.position;
        NewCgameObjectPos -= F * D;
        NewCgameObjectPos += U * V;
        NewCgameObjectPos += R * H;

        desirePosition = NewCgameObjectPos; 
    }

    /// <summary>
    /// Blends to a target over fadeDuration and holds it; returns false when no blend is needed,
    /// such as a target already reached. A target equal to the stored one keeps the existing step.
    /// </summary>
    public bool SetFOVParams(float desiredFOV, float fadeDuration, float Duration)
    {
        if (Mathf.Abs(desiredFOV - this.desiredFOV) > 0.001)
        {
            this.desiredFOV = desiredFOV;
            this.fOVStep = (this.desiredFOV - mainCamera.fieldOfView) / fadeDuration;
        }

        if (Mathf.Abs(this.fOVStep) < 0.001)
        {
            return false;
        }

        this.bFOVDirty = true;

        // Cleared once after the fade plus the hold. During that window, ChangeFOV is blocked.
        base.Invoke("ClearFOVParams", fadeDuration + Duration);

        return true;
    }

    private void ClearFOVParams()
    {
        this.bFOVDirty = false;
    }

    public void SetViewTarget(GameObject Target)
    {
        CalcCameraInterpolationParams(PlayerController.transform.position, Target.transform.position, 4, 0.5f);
    }

    /// <summary>
    /// Returns the angles of this component's own transform.
    /// </summary>
    public Vector3 EyeAngles()
    {
          return transform.eulerAngles;
    }

    #region 射击跳动 CS版本
    public Vector3 GetPunchAngle()
    {
        return this.weaponPunchAngle;
    }
    public void SetPunchAngle(Vector3 angle)
    {
        this.weaponPunchAngle = angle;
    }
    /// <summary>
    /// Damping and spring constants for DecayPunchAngle.
    /// </summary>
    private float PUNCH_DAMPING = 4.5f;
    private float PUNCH_SPRING_CONSTANT = 15f;
    public void SetPunchStringFactor(float punchDamping, float punchSpringConstant)
    {
        this.PUNCH_DAMPING = punchDamping;
        this.PUNCH_SPRING_CONSTANT = punchSpringConstant;
    }

    public void SetCSShakeFactor(float newShakeFactor)
    {
        this.punchShakeFactor = newShakeFactor;
    }

    /// <summary>
    /// Advances the recoil spring one frame and is meant to be called each frame. The angle moves
    /// by the speed; the speed is damped by 1 minus damping times dt, floored at zero, and pulled
    /// back by the angle times a spring term clamped to 0..2. At dt 0.02 the defaults give a
    /// damping factor of 0.91 and a spring term of 0.3.
    /// </summary>
    public void DecayPunchAngle()
    {
        if (this.weaponPunchAngle.magnitude > 0.001f || this.weaponPunchAngleRecoverSpeed.magnitude > 0.001f)
        {
            this.weaponPunchAngle += this.weaponPunchAngleRecoverSpeed * Time.deltaTime;

            // Once pitch swings past zero into a positive value, the angle is zeroed, ending the
            // kick; only the x speed is zeroed with it.
            if (this.weaponPunchAngle.x > 0f)
            {
                this.weaponPunchAngle.x = 0f;
                this.weaponPunchAngle.y = 0f;
                this.weaponPunchAngle.z = 0f;
                this.weaponPunchAngleRecoverSpeed.x = 0f;
            }

            float flDamping = 1f - PUNCH_DAMPING * Time.deltaTime;
            if (flDamping < 0)
            {
                flDamping = 0f;
            }

            this.weaponPunchAngleRecoverSpeed *= flDamping;

            float flSpringForceMagnitude = PUNCH_SPRING_CONSTANT * Time.deltaTime;
            flSpringForceMagnitude = Mathf.Clamp(flSpringForceMagnitude, 0, 2);

            this.weaponPunchAngleRecoverSpeed -= this.weaponPunchAngle * flSpringForceMagnitude;

            this.weaponPunchAngle.x = Mathf.Clamp(this.weaponPunchAngle.x, -89f, 89f);
            this.weaponPunchAngle.y = Mathf.Clamp(this.weaponPunchAngle.y, -179f, 179f);
            this.weaponPunchAngle.z = Mathf.Clamp(this.weaponPunchAngle.z, -89f, 89f);
        }
    }
    #endregion

	/// <summary>
	/// Toggles a GrayscaleEffect on this object if one is attached.
	/// </summary>
	public void SetGrayCameraState(bool isGray)
	{
		GrayscaleEffect grayscaleEffect = gameObject.GetComponent<GrayscaleEffect>();

		if (grayscaleEffect != null)
		{
			grayscaleEffect.enabled = isGray;
		}
	}

    /// <summary>
    /// A 4:3 screen (1.33) gets PadStandUpFOV; a 16:9 screen (1.78) gets StandUpFOV.
    /// </summary>
    public float GetStandUpFov()
    {
        float standardWHRatio = Screen.width / (float)Screen.height;
        if (standardWHRatio < 1.4)
        {
            return PadStandUpFOV;
        }

        return StandUpFOV;
    }

    /// <summary>
    /// 根据射线信息获取击中对象Pawn
    /// </summary>
    /// <param name="hit"></param>
    /// <returns></returns>
    public FPawn GetPawnByRayCasthit(RaycastHit hit)
    {
        ///判断碰撞的对象名称是否有Pawn,只有Pawn才可以继续下面的检验
        FController fController = hit.collider.gameObject.GetComponent<FController>();
        if (fController != null)
        {
            return fController.MyPawn;
        }
        FPawn xx = hit.collider.gameObject.GetComponent<FPawn>();
        if (xx != null)
        {
            return xx;
        }
        FDamagePart damagePart = hit.collider.gameObject.GetComponent<FDamagePart>();
        if (!damagePart)
        {
            return null;
		}
		var	hitTarget = damagePart.GetOwnerPawn();
        if (hitTarget.gameObject != null && hitTarget.gameObject != FPlayerController.Instance.MyPawn.gameObject)
        {
            return hitTarget;
        }
        return null;
    }

    /// <summary>
    /// 判断RayCasthit对象是否还存活
    /// 如果pawn不存在单起，
    /// 如果是敌对周围50m之内对象返回对象
    /// </summary>
    /// <param name="pawn"></param>
    /// <returns></returns>
    public bool IsVisibleTarget(FPawn pawn)
    {
        ///如果pawn不存在单起，
        if (pawn == null)
        {
            return false;
        }
        if (pawn.isDead)
        {
            return false;
        }

        ///如果是敌对周围50m之内对象返回对象
        if (pawn.teamNum == FPlayerController.Instance.teamNum)
        {
            return false;
        }
        Vector3 pwanPos = pawn.gameObject.transform.position;
        if(pawn.assitAimPoint != null)
        {
            pwanPos = pawn.assitAimPoint.position;
        }
        Vector3 origin = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
        Vector3 diff = pwanPos - origin;
        float dist = diff.magnitude-1f;
        if(dist < 0.01f)
        {
            return true;
        }
        RaycastHit sphrHit;
        bool IsHit = Physics.Raycast(origin, diff.normalized, out sphrHit, dist, (int)this.hitLayer);

        return !IsHit;
    }

    /// <summary>
    /// 检查当前视角附近10米，角色模型中心在视角左右两侧10度角内的潜在射击对象。
    /// 创建球型检测方式，检测对象将遍历球体覆盖区域。
    /// 如果检测对象重复，则距离相机较远者淘汰。
    /// </summary>
    /// <returns></returns>
    public FPawn CastNearestAttackTarget()
    {
        Ray ray;
        Vector3 fuzhuStart, fuzhuForward;
        Vector3 center = Vector3.forward;

        ray = mainCamera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));

        fuzhuStart = ray.origin + fuzhudis * ray.direction;
        fuzhuForward = ray.direction;

        center = ray.origin + fuzhudis * ray.direction;
        ray = new Ray(center, fuzhuForward);

        RaycastHit[] targetHits = Physics.SphereCastAll(ray, assistCastRadius, 50f, (int)hitLayer);
        if (targetHits.Length <= 0)
        {
            return null;
        }

        for (int j = 0; j < targetHits.Length - 1; ++j)
        {
            for (int i = 0; i < targetHits.Length - 1 - j; ++i)
            {
                if (targetHits[i].distance > targetHits[i + 1].distance)
                {
                    RaycastHit tempHit = targetHits[i];
                    targetHits[i] = targetHits[i + 1];
                    targetHits[i + 1] = tempHit;
                }
            }
        }

        for (int i = 0; i < targetHits.Length; i = i + 1)
        {
            FPawn pawn = GetPawnByRayCasthit(targetHits[i]);
            if (pawn != null && IsVisibleTarget(pawn))
            {
                return pawn;
            }
        }
        return null;
    }

    /// <summary>
    /// 发送交互射击辅助请求
    /// </summary>
    public void FindAssistTarget()
    {
        if (!FGlobalMiscData.Instance.IsFreeMovePVP() || !IsOPenAssitAnim() || IsInThrowGrenada)
        {
            this.assistTarget = null;
            return;
        }

        if (PlayerController.MyPawn.isDead)
        {
            this.assistTarget = null;
            return;
        }

        assistTestTime += Time.deltaTime;
        if (assistTestTime < oneassistTestSpace)
        {
            //is wait
            return;
        }

        if (PlayerController.targetPawn != null)
        {
            //lock some target
            this.assistTarget = null;
            return;
        }
        assistTestTime = 0;
        this.assistTarget = CastNearestAttackTarget();
    }

    /// <summary>
    /// Reads the auto-aim user setting with a default of 1; a positive value means on, and a null
    /// value means off.
    /// </summary>
    public bool IsOPenAssitAnim()
    {
		object value = FGlobalMiscData.Instance.GetUserSvrData(((int)(EUserSvrTag.ESTAuto_AIM)).ToString(), 1);
		if (value==null) return false;
		
        return ((int)value)>0;
    }

    /// <summary>
    /// 计算一个像素点在当前camera条件下转动的欧拉角度值
    /// </summary>
    /// <returns></returns>
    public float GetOnePiexlToEulerAngle()
    {
        float tempHeight = Screen.height;
        float tempWidth = Screen.width;
        return (mainCamera.fieldOfView / Mathf.Sqrt(tempHeight * tempHeight + tempWidth * tempWidth));
    }

    /// <summary>
    /// Divides the FOV by the square root of 1 plus height over width, then by the width. On
    /// 1920x1080 at FOV 60 that is 60 / 1.25 = 48, and 48 / 1920 = 0.025 degrees per pixel.
    /// </summary>
    public float GetOne1()
    {
        //h/w=ratio
        float ratio = (float)Screen.height / Screen.width;
        //f^2=h^2+w^2
        //h^2/w^2=ratio
        //f^2/(1+ratio)=h^2
        float fy = Mathf.Sqrt(mainCamera.fieldOfView * mainCamera.fieldOfView / (1 + ratio));
        return (fy / Screen.width);
    }

    /// <summary>
    /// Nudges the base rotation toward the assist target unless it is already within assistRadius
    /// degrees of the view ray. The per-frame step deltaTime times assistSacle goes in full to the
    /// axis with the larger screen offset, and the other axis gets it scaled by the offset ratio.
    /// Each step is capped by its offset in pixels times GetOne1, and both shrink when the swept
    /// arc at the target's distance exceeds MoveSpeed. Example: dt 0.02, scale 10, offsets x 100
    /// and y 50 give yaw 0.2 and pitch 0.1.
    /// </summary>
    public void DealAssistEurgles()
    {
        if (assistTarget == null)
        {
            return;
        }

        Vector3 pwanPos = assistTarget.gameObject.transform.position;
        if (assistTarget.assitAimPoint != null)
        {
            pwanPos = assistTarget.assitAimPoint.position;
        }
        Vector3 origin = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
        Ray ray = mainCamera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
        Vector3 diff = pwanPos - origin;
        float angle = Mathf.Abs(Vector3.Angle(ray.direction, diff));
        if (angle <= this.assistRadius)
        {
            return;
        }
        Vector2 finalPoss = mainCamera.WorldToScreenPoint(pwanPos);
        //目标相对于画面中心点对位置距离
        float finalPosYDis = finalPoss.y - Screen.height * 0.5f;
        float finalPosXDis = finalPoss.x - Screen.width * 0.5f;
        //决定移动总速度
        float one = Time.deltaTime * assistSacle;
        //决定单个像素点的代表的欧拉角度大小
        float Onepiex = GetOne1();
        //相对欧拉绝对误差1度
        float relateX = 1;
        float relateY = 1;
        if (Mathf.Abs(finalPosYDis) > Mathf.Abs(finalPosXDis))
        {
            relateY = (Mathf.Abs(finalPosXDis) / Mathf.Abs(finalPosYDis)) * one;
            relateX = one;
        }
        else
        {
            relateX = (Mathf.Abs(finalPosYDis) / Mathf.Abs(finalPosXDis)) * one;
            relateY = one;
        }
        // Both offsets at zero make the ratio 0/0; NaN and infinity fall back to zero.
        if (float.IsNaN(relateY) == true || float.IsInfinity(relateY) == true)
        {
            relateY = 0;
        }
        if (float.IsNaN(relateX) == true || float.IsInfinity(relateX) == true)
        {
            relateX = 0;
        }
        //防止移动速度过快
        if (relateY > Mathf.Abs(finalPosXDis * Onepiex))
        {
            relateY = Mathf.Abs(finalPosXDis * Onepiex);
        }
        if (relateX > Mathf.Abs(finalPosYDis * Onepiex))
        {
            relateX = Mathf.Abs(finalPosYDis * Onepiex);
        }
        //进行角色速度限制
        float vecterAngle = 3.14f * diff.magnitude * 2;
        float actSpeed = vecterAngle * relateY / 360;
        if (actSpeed > FPlayerController.Instance.MoveSpeed && !float.IsNaN(actSpeed) && !float.IsInfinity(actSpeed))
        {
            relateX = relateX * FPlayerController.Instance.MoveSpeed / actSpeed;
            relateY = relateY * FPlayerController.Instance.MoveSpeed / actSpeed;
        }
        //纵向是往上还是往下
        if (finalPosYDis < 0)
        {
            relateX = -relateX;
        }
        if (finalPosXDis < 0)
        {
            relateY = -relateY;
        }
        SetBaseCameraRotation(baseCameraRotation.x + relateY, baseCameraRotation.y + relateX);
        RotateCamera(curCameraRotation.x, curCameraRotation.y);
    }
    #region Camera Hide, Observe mode
    /// <summary>
    /// 使目标始终位于相机中心
    /// </summary>
    public void LookAtTarget(Vector3 srcPosition, Vector3 targetPosition)
    {
        Vector3 diff = targetPosition - srcPosition;
        if (diff == Vector3.zero)
        {
            return;
        }
        Quaternion lookRotation = Quaternion.LookRotation(diff);
        Vector3 eulerAngles = lookRotation.eulerAngles;
        CameraObject.transform.forward = diff;
        float nbPitchDegree = 0;
        if (eulerAngles.x < 180)
        {
            nbPitchDegree = -eulerAngles.x;
        }
        else
        {
            nbPitchDegree = 360f - eulerAngles.x;
        }
        SetBaseCameraRotation(eulerAngles.y, nbPitchDegree);
    }

    /// <summary>
    /// Disabling this component also stops its Update and LateUpdate until ShowCamera.
    /// </summary>
    public void HideCamera() {
        this.enabled = false;
        Camera camera = this.gameObject.GetComponent<Camera>();
        if (camera != null) {
            camera.enabled = false;
        }
    }

    public void ShowCamera() {
        this.enabled = true;
        Camera camera = this.gameObject.GetComponent<Camera>();
        if (camera != null) {
            camera.enabled = true;
        }
    }

    /// <summary>
    /// recordFace is the last rotation reported, and isShoudRecord turns reporting on.
    /// </summary>
    [HideInInspector] public Quaternion recordFace;
    [HideInInspector] public bool isShoudRecord;
    [HideInInspector] public bool isInObMode;
    float printTime;

    /// <summary>
    /// Sends the rotation only when it differs from the last one sent, then lets the sender update
    /// its camera data every frame while recording.
    /// </summary>
    public void RecordNowFace() {
        if (!isShoudRecord) {
            return;
        }

        if (recordFace != this.transform.rotation) {
            FPlayerController.Instance.actionSender.AddCameraChangeData(this.transform.rotation);
            recordFace = this.transform.rotation;
        }

        if (FPlayerController.Instance != null && FPlayerController.Instance.actionSender != null) {
            FPlayerController.Instance.actionSender.UpdateCameraData();
        }
    }

    // 观战者相机旋转（观战者沿用观战武术，状态管理比较难处理，所以单独写出来，暂时先进行硬处理）
    public void RotateCameraInOb() {
        if (PlayerController.gameEnd == true) {
            return;
        }

        if (FGlobalMiscData.Instance.IsFreeMovePVP()) {
            playerEulerAngles.Set(transform.eulerAngles.x, transform.eulerAngles.y, 0f);

            if (PlayerController.MyPawn != null) {
                PlayerController.MyPawn.SetEulerAngle(this.playerEulerAngles);
            }

            CameraObject.transform.position = PlayerController.MyPawn.GetEyePosition();
            transform.rotation = recordFace;
        } else {
            if (PlayerController.IsStand()) {
                transform.rotation = recordFace;
                if (PlayerController.MyPawn.isDead) {
                    CameraObject.transform.position = PlayerController.transform.position;
                    CameraObject.transform.position -= CameraObject.transform.forward * this.CurDistanceOffset;
                    CameraObject.transform.position += CameraObject.transform.up * this.CurVerticalOffset;
                    CameraObject.transform.position += CameraObject.transform.right * this.CurHorizontalOffset;
                }
                  else {
                    playerEulerAngles.Set(transform.eulerAngles.x, transform.eulerAngles.y, 0f);
                    PlayerController.transform.eulerAngles = playerEulerAngles;

                    CameraObject.transform.position = PlayerController.transform.position;
                    CameraObject.transform.position -= PlayerController.transform.forward * this.CurDistanceOffset;
                    CameraObject.transform.position += PlayerController.transform.up * this.CurVerticalOffset;
                    CameraObject.transform.position += PlayerController.transform.right * this.CurHorizontalOffset;

                    PostUpdateStandPlayer(false);
                }
            } else if (PlayerController.IsCrouchState() || PlayerController.IsMove()) {
                transform.rotation = recordFace;

                CameraObject.transform.position = PlayerController.transform.position;
                CameraObject.transform.position -= CameraObject.transform.forward * this.CurDistanceOffset;
                CameraObject.transform.position += CameraObject.transform.up * this.CurVerticalOffset;
                CameraObject.transform.position += CameraObject.transform.right * this.CurHorizontalOffset;
            } else {
                if (PlayerController.IsStanding()) {
                    return;
                }

                if (PlayerController.IsCrouching()) {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The current rotation is snapshotted first, so nothing is sent until it changes.
    /// </summary>
    public void EnterRecordMode() {
        isShoudRecord = true;
        recordFace = this.transform.rotation;
    }

    public void LeaveRecordMode() {
        isShoudRecord = false;
    }
    #endregion

    /// <summary>
    /// Only MouseXAndY is ever assigned, so LateUpdate's fallback branch is reached only if axes
    /// changes.
    /// </summary>
    private enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2,
    }
}

/*
 * Models a drivable vehicle pawn that loads its stats from the vehicle tables, seats passengers on
 * a left or right row of SeatInfo slots, and plays a destruction sequence when it dies. Awake
 * gathers child components (controller, engine sound, weapon socket, FVehiclePart children), and
 * SetResId then fills health, damage and weapon data through InitVehicleTableData and
 * InitVehicleWeaponMgr. Each frame UpdateVehicle derives velocity from the previous position,
 * drives engine pitch and the parts, and snaps passengers to their seats. While a player rides, it
 * also moves the player to the camera target and aims the turret along the main camera.
 * PassengerEnter, PassengerLeave, RemoveNextPassenger and Died share the seat arrays and
 * playerPassenger, and OnSpawned and OnDespawned restore the meshes so a pooled instance can be
 * reused.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tdrStruct;
using protocol;

public class FVehicle : FPawn
{
    public bool bCameraFollowVehicle = true;

    static public List<FVehicle> VehicleList = new List<FVehicle>();


    /// <summary>
    /// 载具根据这些信息计算出Destination, 从而驱动自身移动.
    /// </summary>
    protected FVehicleController vehicleController;

    /// <summary>
    /// Main camera transform, captured in Awake and again in OnSpawned; UpdateTurretDirection
    /// copies its forward vector onto the turret.
    /// </summary>
    Transform mainCamera = null;
    /// <summary>
    /// Transform of the scene object tagged CameraNode; PassengerEnter sets its Euler angles to the
    /// vehicle's when the first player boards.
    /// </summary>
    Transform cameraNode;


    //前一帧的位置. 计算速度.
    Vector3 lastPosition;
    //当前的速度.
    [HideInInspector]
    public float currentSpeed;

    /// <summary>
    /// 到以达目标的容忍误差.
    /// </summary>
	[Tooltip("小于此距离则认为已到达.")]
	public float          closeEnoughDistance = 1f;

    /// <summary>
    /// 加速度.
    /// </summary>
	[Tooltip("加速度(m/s*s")]
	public float          accelerator = 20f;

    /// <summary>
    /// 方向盘旋转速度.
    /// </summary>
	[Tooltip("转向速度(d/s)")]
	public float          rotateAccelerator = 1f;

    //看镜头
    Transform cameraTarget;
    /// <summary>
    /// 转向时倾斜幅度.
    /// </summary>
	[Tooltip("转向时的最大倾斜角(d)")]
	public float          rotateTiltTrend;



    /// <summary>
    /// Per-frame displacement, not units per second: UpdateVehicle stores position minus
    /// lastPosition, and FVehicleEngine divides its magnitude by Time.deltaTime to get a speed.
    /// </summary>
    [HideInInspector]
    public Vector3 velocity; //载具现在的速度.


    /// <summary>
    /// 载具的类型.
    /// </summary>
    public VehicleType vehicleType = VehicleType.VEHICLE_TYPE_TRUCK;

    /// <summary>
    /// 乘客的坐垫.
    /// </summary>
    [Serializable]
    public class SeatInfo
    {
        /// <summary>
        /// Anchor whose world position and rotation are copied onto the seated passenger on every
        /// UpdatePassengarsPosition call.
        /// </summary>
        public GameObject seatPositon;

        /// <summary>
        /// Null means the seat is free; PassengerEnter fills the first null slot, and the leave and
        /// death paths set it back to null.
        /// </summary>
        [HideInInspector]
        public FController passenger;
    }

    /// <summary>
    /// Read by CalcuSeatDirection: the left and right values force that row, and any other value
    /// picks the row by camera distance.
    /// </summary>
    [TooltipAttribute("座位选择方式")]
    public UseSeatType useSeatType;

    [Tooltip("上车动作持续时间")]
    public float getOnDuration = 1.0f;
    [Tooltip("下车动作持续时间")]
    public float getOffDuration = 1.0f;
    [Tooltip("下车的时间差")]
    public float getOffInterval = 0.5f;

    /// <summary>
    /// The update, enter, leave and death loops read Length on both arrays directly, so both must
    /// be assigned; only CalcuSeatDirection checks them for null.
    /// </summary>
    public SeatInfo[] leftSeats;
    public SeatInfo[] rightSeats;
    protected bool bUseRightSeats = true;
    /// <summary>
    /// Length of the longer row, not the sum of both; e.g. 2 left seats and 3 right seats give 3.
    /// </summary>
    public int MaxPassengerNum
    {
        get { return Mathf.Max(leftSeats.Length, rightSeats.Length); }
    }

    /// <summary>
    /// 玩家占据的位置.
    /// </summary>
    protected FPlayerController playerPassenger;


    /// <summary>
    /// 完好的载具的网格模型.
    /// </summary>
    public GameObject vehicleMesh;
    /// <summary>
    /// 死亡后显示的被毁坏的载具的网格模型
    /// </summary>
    public GameObject crushedMesh;
    /// <summary>
    /// Name of a bool parameter set to true on the crushed mesh's Animator when the vehicle dies; a
    /// zero-length name skips that step.
    /// </summary>
    public string crushAnimatorVarName;

    /// <summary>
    /// 很大的表现效果.
    /// </summary>
    public GameObject explosionEffect;


    /// <summary>
    /// Found on the child named EngineSound in Awake; StartEngine and StopEngine play and mute it,
    /// apart from the audio component whose pitch UpdateVehicleAppearance sets.
    /// </summary>
    AudioSource engineAudioSource;


    /// <summary>
    /// Skill id read from the vehicle table and handed to the weapon manager as the single bot
    /// skill in InitVehicleWeaponMgr.
    /// </summary>
    protected int skillResId;

    public float MaxVibrateCameraPitch = 25f;                       // camera 抖动的最大俯仰幅度
    public float MinVibrateCameraPitch = 1.0f;                       // camera 抖动的最小俯仰幅度
    public int VibrateCameraFrequency = 10;                         // camera 抖动的频率
    public float VibrateCamaerFadeFactor = 0.6f;                    // camera 抖动的衰减系数
    /// <summary>
    /// Also the distance limit in Died: the player's camera shakes only when the player is within
    /// this many units of the vehicle.
    /// </summary>
    public float VibrateCameraRange = 10.0f;                        // camera 抖动的范围

    /// <summary>
    /// 载具上的旋转. 炮台. 及载具上的部件.
    /// </summary>
    public Transform turret;

    /// <summary>
    /// 载具由关联的部分组成.
    /// </summary>
    FVehiclePart[] parts;

    public float engineAudioSourceVolume = 1.0f;
	public float explosionRadius = 2f;
	public int damage = 100;
	public float moument = 2f;
	public float blownUpMoument = .5f;
	/// <summary>
	/// Damage type of the death blast in Died, independent of the damage type that killed the
	/// vehicle.
	/// </summary>
	public DamageType damageType = DamageType.DAMAGETYPE_EXPLOSION;
	public float explosionForce = 200;
    /// <summary>
    /// Base weapon damage computed from the property table as base plus growth times level, then
    /// multiplied by fDamageFactor into weaponDamage.
    /// </summary>
    private float damageBase = 1.0f;

    /// <summary>
    /// 获取载具实时的控制器.
    /// </summary>
    /// <returns></returns>
    public override FController GetController()
    {
        return vehicleController;
    }

    protected override void Awake()
    {
        // Raises the inherited focusParticleScale to at least 5 before base.Awake; e.g. 3 becomes
        // 5, while 7 stays 7.
        if (focusParticleScale < 5.0f)
        {
            focusParticleScale = 5.0f;
        }
        base.Awake();
        // Set after base.Awake, so any category base.Awake assigns is replaced by the vehicle
        // category.
        pawnCat = EPawnCategory.VEHICLE;
        cameraTarget = transform.FindChild("CameraTarget");

        vehicleController = GetComponentInChildren<FVehicleController>();
        controller = vehicleController;

        if(vehicleController == null){
            //运输机有自己的controller.
            vehicleController = gameObject.GetComponent<FVehicleController>();
        }

        // The engine sound is optional: without a child named EngineSound, engineAudioSource stays
        // null and StartEngine and StopEngine only invoke their callbacks.
        Transform enginedSoundTransform = transform.FindChild("EngineSound");
        if (enginedSoundTransform != null)
        {
            engineAudioSource = enginedSoundTransform.GetComponent<AudioSource>();
        }

        // The first FWeaponSocket in the hierarchy becomes the turret, replacing any turret set in
        // the Inspector; with no socket, the Inspector value stays.
        if (null != GetComponentInChildren<FWeaponSocket>())
        {
            turret = GetComponentInChildren<FWeaponSocket>().transform;
        }

        if (Camera.main != null)
        {
            mainCamera = Camera.main.transform;
        }

        // Each part receives this vehicle through Init once here; UpdateVehicleAppearance,
        // OnGamePause and OnGameResume later loop over the same array.
        parts = GetComponentsInChildren<FVehiclePart>();
        if(parts != null){
             for(int iii = 0; iii < parts.Length; ++iii) {
                 parts[iii].Init(this);
             }
         }

        GameObject cameraNodeObj = GameObject.FindGameObjectWithTag("CameraNode");
        if (cameraNodeObj != null)
            cameraNode = cameraNodeObj.transform;
    }

    /// <summary>
    /// Team 1 counts as the enemy side; every other team number returns false.
    /// </summary>
    public override bool IsEnemyVehicle()
    {
        if (teamNum == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The empty override means the base class's animator and rigidbody setup does not run for
    /// vehicles.
    /// </summary>
    protected override void InitAnimatorAndRigidBody()
    {

    }

    /// <summary>
    /// Ids of zero or below return at once and leave the current stats untouched.
    /// </summary>
    public override void SetResId(int newResId, int playerLevel, bool reCalcLevel = true)
    {
        if (newResId <= 0)
        {
            return;
        }
        this.npcResId = newResId;
        LoadVehicleBase(playerLevel);
    }



    

    protected void LoadVehicleBase(int playerLevel)
    {
        InitVehicleTableData(playerLevel);
    }

    /// <summary>
    /// 从配置文件中初始化信息.
    /// </summary>
    protected void InitVehicleTableData(int playerLevel)
    {
        // level is added to rather than assigned, so the result builds on whatever level the pawn
        // held before this call.
        if (npcResId > 0)
        {
            ResVehicleBase tempRV = FTableMgr.Instance.vehicleBaseTable.FindRecord(npcResId);
            if (tempRV != null)
            {
                // In a challenge, with the record's incremental flag equal to 1, the level grows
                // by iIncLevelDelta and is floored at 1; otherwise it grows by iLevel. With
                // levelInc at 0, the playerLevel term adds 0. E.g. level 0 and a delta of -3 give
                // -3, which is raised to 1.
                if (FChallengeManager.IsChlging && tempRV.iIsUseIncLevel == 1)
                {
                    float levelInc = 0f;
                    level += (int)(levelInc * playerLevel);
                    level += tempRV.iIncLevelDelta;
                    if (level < 1)
                    {
                        level = 1;
                    }
                }
                else
                {
                    level += tempRV.iLevel;
                }

                // Stats grow linearly with level: base HP 100, growth 20 and level 3 give 160
                // before the health factor is applied. Without a property record, these stats keep
                // their earlier values.
                ResVehicleBaseProp rvbp = FTableMgr.Instance.vehicleBasePropTable.FindRecord(tempRV.iAttrType);
                if (rvbp != null)
                {
                    maxHealth = rvbp.iBaseHP + rvbp.iGrowHP * level;
                    damageBase = rvbp.iBaseDamage + rvbp.iGrowDamage * level;
                    armorValue = rvbp.iBaseArmor + rvbp.iGrowArmor * level;
                    AIHitPercent = rvbp.iHitRate;
                }
                pawnName = FTableMgr.BytesToString(ref tempRV.szDisplayName);

                healthFactor = tempRV.fHealthFactor;
                // healthFactor scales the table HP, truncating to int, e.g. 160 × 1.5 = 240, and
                // Health starts full at that value.
                maxHealth = (int)(maxHealth * healthFactor);
                Health = maxHealth;

                moveSpeed = tempRV.fMoveSpeed;
                mainWeaponResId = tempRV.iMainWeaponResId;
                skillResId = tempRV.iSkillResId;

                damageFactor = tempRV.fDamageFactor;
                // E.g. damageBase 40 × damageFactor 1.25 gives weaponDamage 50.
                weaponDamage = (int)(damageBase * damageFactor);
                hitRateFactor = tempRV.fHitRateFactor;
                scoreFactor = tempRV.fRewardScoreFactor;
                goldFactor = tempRV.fRewardGoldFactor;
                diamondFactor = tempRV.fRewardDiamondFactor;
                // teamNum comes from the table here, and IsEnemyVehicle compares it with 1.
                teamNum = tempRV.iTeamNum;

                // Runs after weaponDamage, hitRateFactor and skillResId are set, because
                // InitVehicleWeaponMgr passes them to the weapon manager.
                InitVehicleWeaponMgr();

                FLevelCutsceneEventTrigger visionInstance = this.gameObject.GetComponent<FLevelCutsceneEventTrigger>();

                // A nonzero iIsShowCamera enables the cutscene trigger, adding one if missing,
                // with the table's delay and tip text; a zero value only disables an existing
                // trigger and does not remove it.
                if (tempRV.iIsShowCamera != 0)
                {
                    if (visionInstance == null)
                    {
                        visionInstance = this.gameObject.AddComponent<FLevelCutsceneEventTrigger>();
                    }
                    if (visionInstance != null)
                    {
                        visionInstance.enabled = true;

                        //吞艇时间
                        visionInstance.delayTime = tempRV.fShowCameraTime;
                        visionInstance.tipText   = FTableMgr.BytesToString(ref tempRV.szShowCameraText);
                        // The tip text is displayed only when the table string converts to a
                        // nonempty string.
                        visionInstance.isDisplayTipText = (visionInstance.tipText.Length > 0) ? true : false;
                    }
                }
                else
                {
                    if (visionInstance != null)
                    {
                        visionInstance.enabled = false;
                    }
                }
            }
        }
    }

    public void InitVehicleWeaponMgr()
    {
        // Runs at most once, latched by bInitWeaponMgr, and only when a weapon manager exists; the
        // latch is not set when the manager is missing, so a later call can still initialise.
        if (weaponManager == null)
        {
            return;
        }

        if (bInitWeaponMgr)
            return;

        bInitWeaponMgr = true;


        //发生过custom character, 则需要做一些处理
        CreateNpcWeapons();

        if (weaponManager != null)
        {
            // Weapon slot 0 receives weaponDamage and a hit percent of AIHitPercent ×
            // hitRateFactor, truncated to int; e.g. 80 × 0.9 gives 72.
            weaponManager.SetBotWeaponParam(0, weaponDamage, (int)(AIHitPercent * hitRateFactor));

            // The bot skill list always holds exactly one entry, of type 0, built from skillResId.
            SoldierSkill sklInfo = new SoldierSkill();
            sklInfo.iSkillID = skillResId;
            sklInfo.iSkillType = 0;

            List<SoldierSkill> tmpList = new List<SoldierSkill>();
            tmpList.Add(sklInfo);
            weaponManager.InitBotSkill(tmpList, 0);
        }
    }

    public override void InitProperties()
    { }

    #region Start and stop vehicles


    public void StartEngine()
    {
        // When the global sound flag is off, a start request silences the engine instead, so
        // OnStopEngine fires rather than OnStartEngine.
        if (!FGlobalMiscData.IsPlaySound)
        {
            StopEngine();
            return;
        }

        if (engineAudioSource != null)
        {
            engineAudioSource.mute = false;
            engineAudioSource.Play();
        }
        OnStartEngine();
    }

    public void StopEngine()
    {
        // Leaves the source stopped and muted; StartEngine clears the mute before playing again.
        if (engineAudioSource != null)
        {
            engineAudioSource.Stop();
            engineAudioSource.mute = true;
        }

        OnStopEngine();
    }

    /// <summary>
    /// 引擎启动时回调.
    /// </summary>
    protected virtual void OnStartEngine()
    { }

    /// <summary>
    /// 引擎关闭时回调
    /// </summary>
    protected virtual void OnStopEngine()
    { }

    #endregion

    /// <summary>
    /// 阵亡时的表演.
    /// </summary>
    /// <param name="damagetType"></param>
    public override void Died(DamageType damagetType, bool bServerNotifyDied = false)
    {
        // A vehicle that is already dead returns before any effects, so the death sequence runs
        // once per life.
        if (isDead)
            return;

        base.Died(damagetType, bServerNotifyDied);

        // Notify HomingMissile that target is died
        gameObject.SendMessage("OnDied", GetController().gameObject, SendMessageOptions.DontRequireReceiver);

        //修改为有乘客NPC脱离
        for (int iii = 0; iii < leftSeats.Length; ++iii)
        {
            // Each seated passenger stops root motion, dies with the same damage type and reports
            // a suicide.
            if (leftSeats[iii].passenger != null)
            {
                leftSeats[iii].passenger.MyAnimator.applyRootMotion = false;
                leftSeats[iii].passenger.MyPawn.Died(damagetType);
                leftSeats[iii].passenger.MyPawn.SendSuicide(SuicideReason.SUICIDE_OUT_ORIGIN_POINT);
            }
            // Cleared for every seat, occupied or not, so no seat keeps a passenger reference
            // after death.
            leftSeats[iii].passenger = null;
        }
        for (int jjj = 0; jjj < rightSeats.Length; ++jjj)
        {
            if (rightSeats[jjj].passenger != null)
            {
                rightSeats[jjj].passenger.MyAnimator.applyRootMotion = false;
                rightSeats[jjj].passenger.MyPawn.Died(damagetType);
                rightSeats[jjj].passenger.MyPawn.SendSuicide(SuicideReason.SUICIDE_OUT_ORIGIN_POINT);
            }
            rightSeats[jjj].passenger = null;
        }
        StopEngine();

        //////////开启被毁坏车辆的模型
        if (explosionEffect != null)
        {
            // Sets the effect to a fixed world rotation before enabling it, so its orientation
            // does not follow the vehicle's heading.
            explosionEffect.transform.eulerAngles = new Vector3(0.0f, 1.0f, 0.0f);
            explosionEffect.SetActive(true);
        }

        // The blast uses the vehicle's own damageType, damage, radius and force fields, not the
        // values of the hit that killed it.
        MakeExplosionDamage(damageType, damage, explosionRadius, explosionForce, blownUpMoument, moument);


        FPlayerController playerCtrl = FPlayerController.Instance;
        if (playerCtrl != null)
        {
            //防止距离太远玩家仍然抖动. 距离约等了灭霸的一半.
            if ((playerCtrl.transform.position - transform.position).magnitude <= this.VibrateCameraRange)
            {
                playerCtrl.ViberateCamera(MaxVibrateCameraPitch, MinVibrateCameraPitch, VibrateCameraFrequency, VibrateCamaerFadeFactor, VibrateCameraRange);
            }
        }

        // Swaps the intact mesh for the crushed one; OnSpawned and OnDespawned swap them back.
        if (vehicleMesh != null)
        {
            vehicleMesh.SetActive(false);
        }

        if (crushedMesh != null)
        {
            crushedMesh.SetActive(true);
            if (crushAnimatorVarName.Length > 0)
            {
                Animator tempAnimator = crushedMesh.GetComponent<Animator>();
                if (tempAnimator != null)
                {
                    tempAnimator.SetBool(crushAnimatorVarName, true);
                }
            }
        }

        PlaySound(10.0f);


        // Reports the kill to the task system with this vehicle as the target, after all death
        // effects have run.
        FTaskTargetVehicle taskParam = new FTaskTargetVehicle();
        taskParam.obj = this;
        FTaskManager.NotifyKillOf(taskParam);
    }


    #region Update Methods

    /// <summary>
    /// 更新载具的表现.
    /// </summary>
	public void UpdateVehicle()
    {
        // velocity is the displacement since the previous call. While timeScale is 0 it is forced
        // to zero, and lastPosition is still refreshed, so resuming does not add the distance
        // covered during the pause to one frame.
        if (Time.deltaTime > float.MinValue)
        {
            if (Time.timeScale == 0.0f)
            {
                velocity = Vector3.zero;
            }
            else
            {
                velocity = transform.position - this.lastPosition;
            }
            lastPosition = transform.position;
            UpdateVehicleAppearance(velocity.magnitude);
        }

        // Passengers are moved on every call, whether or not a player rides.
        UpdatePassengarsPosition(false);

        if (playerPassenger != null)
        {
            UpdatePassengerCameraNode();
            UpdateTurretDirection();
        }
    }

    void UpdateVehicleAppearance(float speed)
    {

        //更新引擎声音的频率.
        if (audio != null && audio.enabled)
        {
            // Pitch rises from 0.8 with speed relative to moveSpeed and is capped at 1.3; e.g. a
            // per-frame speed of 0.1 with moveSpeed 0.2 gives 0.8 + 0.25 = 1.05. With moveSpeed at
            // or near zero, pitch is set to 0.
            if (moveSpeed > Mathf.Epsilon)
            {
                // 滚动的频率
                float pitch = 0.8f + 0.5f * speed / moveSpeed;
                if (pitch > 1.3f)
                {
                    pitch = 1.3f;
                }
                audio.pitch = pitch;
            }
            else
            {
                audio.pitch = 0.0f;
            }
        }

        //更新载具关联的部件上的表现.
        if(parts != null){
            for(int iii = 0; iii < parts.Length; ++iii){
                parts[iii].UpdatePart();
            }
        }
    }

    /// <summary>
    /// 更新炮台的朝向.
    /// </summary>
    protected virtual void UpdateTurretDirection()
    {
        // The turret copies the main camera's forward vector, so it faces wherever the camera
        // looks.
        if(playerPassenger != null && turret != null)
            turret.forward = mainCamera.forward;
    }

    /// <summary>
    /// 更新乘客的位置.
    /// </summary>
    protected virtual void UpdatePassengarsPosition(bool bUpdateRotation)
    {
        // Copies both position and rotation from the anchor of each occupied seat in both rows.
        for (int i = 0; i < leftSeats.Length; ++i)
        {
            if (leftSeats[i].passenger != null)
            {
                leftSeats[i].passenger.transform.position = leftSeats[i].seatPositon.transform.position;
                leftSeats[i].passenger.transform.rotation = leftSeats[i].seatPositon.transform.rotation;
            }
        }

        for (int j = 0; j < rightSeats.Length; ++j)
        {
            if (rightSeats[j].passenger != null)
            {
                rightSeats[j].passenger.transform.position = rightSeats[j].seatPositon.transform.position;
                rightSeats[j].passenger.transform.rotation = rightSeats[j].seatPositon.transform.rotation;
            }
        }
    }


    /// <summary>
    /// 让乘员的位置顺着载具移动.
    /// </summary>
    protected virtual void UpdatePassengerCameraNode()
    {
        if (playerPassenger == null)
        {
            return;
        }

        // Places the riding player at the CameraTarget child when it exists, otherwise at the
        // position of the vehicle's parent transform.
        if (cameraTarget != null)
        {
            playerPassenger.transform.position = cameraTarget.transform.position;
        }
        else
        {
            playerPassenger.transform.position = transform.parent.position;
        }
    }

    #endregion


    public virtual bool PassengerEnter(FController target)
    {
        if (target == null)
        {
            FDebug.Log("null can't PassengerEnter"); return false;
        }

        // The seat row is recalculated on every boarding, so successive passengers can land in
        // different rows as the camera moves.
        CalcuSeatDirection();

        SeatInfo[] useSeats;
        if (bUseRightSeats) useSeats = rightSeats;
        else                useSeats = leftSeats;

        // Takes the first free seat in the chosen row only; if that row is full, it returns false
        // without trying the other row.
        for (int ii = 0; ii < useSeats.Length; ii++)
        {
            if (useSeats[ii].passenger == null)
            {
                useSeats[ii].passenger = target;
                // The cast yields null for a non-player target, so playerPassenger stays null and
                // the next boarder is checked again.
                if (playerPassenger == null)
                {
                    playerPassenger = target as FPlayerController;

                    cameraNode = GameObject.FindGameObjectWithTag("CameraNode").transform;
                    cameraNode.eulerAngles = transform.eulerAngles;
                }

                // The passenger is notified and snapped to its seat only after the slot is
                // claimed.
                target.NotifyStartEnterVehicle(this.getOnDuration, this);
                this.UpdatePassengarsPosition(true);
                return true;
            }
        }

        return false;
    }



    /// <summary>
    /// 乘客离开载具，驾驶员除外.
    /// </summary>
    /// <param name="target"></param>
    public virtual void PassengerLeave(FController target)
    {
        if (target == null)
        {
            FDebug.Log("null Passenger can't Leave"); return;
        }

        // Searches both rows and clears every seat holding the target, notifying it once for each
        // match.
        for (int iii = 0; iii < leftSeats.Length; ++iii)
        {
            if (leftSeats[iii].passenger == target)
            {
                target.NotifyStartLeaveVehicle(this.getOffDuration, (int)this.vehicleType);
                leftSeats[iii].passenger = null;
            }
        }

        for (int jjj = 0; jjj < rightSeats.Length; ++jjj)
        {
            if (rightSeats[jjj].passenger == target)
            {
                target.NotifyStartLeaveVehicle(this.getOffDuration, (int)this.vehicleType);
                rightSeats[jjj].passenger = null;
            }
        }

        if (target == playerPassenger)
        {
            playerPassenger = null;
        }
                
        // This notification runs whether or not a seat matched, so a target that held no seat is
        // still told to leave.
        target.NotifyStartLeaveVehicle(this.getOffDuration, (int)this.vehicleType);
    }

    /// <summary>
    /// 所有的乘客下车.
    /// </summary>
    public void AllPassengerLeave()
    {
        // The removal runs 0.1 s later through Invoke by method name, so renaming
        // RemoveNextPassenger breaks the call without a compile error.
        Invoke("RemoveNextPassenger", 0.1f);
    }

    protected virtual void RemoveNextPassenger()
    {
        // Empties every occupied seat in one pass and clears playerPassenger if the player was
        // among them.
        for (int iii = 0; iii < leftSeats.Length; ++iii)
        {
            if (leftSeats[iii].passenger != null)
            {
                if (leftSeats[iii].passenger == playerPassenger)
                {
                    playerPassenger = null;
                }

                leftSeats[iii].passenger.NotifyStartLeaveVehicle(this.getOffDuration, (int)this.vehicleType);
                leftSeats[iii].passenger = null;
            }
        }

        for (int jjj = 0; jjj < rightSeats.Length; ++jjj)
        {
            if (rightSeats[jjj].passenger != null)
            {
                if (rightSeats[jjj].passenger == playerPassenger)
                {
                    playerPassenger = null;
                }

                rightSeats[jjj].passenger.NotifyStartLeaveVehicle(this.getOffDuration, (int)this.vehicleType);
                rightSeats[jjj].passenger = null;
            }
        }
    }

    /// <summary>
    /// 更新准星.
    /// </summary>
    /// <param name="myHUD"></param>
	public void CheckCrosshair(FHUD myHUD)
    {
        //没有乘客则显示默认的准星
        if (playerPassenger == null)
        {
            if (myHUD != null && myHUD.crosshairMgr != null)
                myHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
            return;
        }

        if (myHUD.crosshairMgr != null)
        {
            // Prefers the style of the player's first gun; otherwise it uses the vehicle's current
            // weapon, and it shows the default crosshair when the vehicle has no current weapon.
            if (weaponManager.currentWeapon != null)
            {
                FWeapon mainWeapon = null;
                if (FPlayerController.Instance != null && FPlayerController.Instance.MyWeaponManager != null &&
                    FPlayerController.Instance.MyWeaponManager.guns != null && FPlayerController.Instance.MyWeaponManager.guns[0] != null)
                {
                    mainWeapon = FPlayerController.Instance.MyWeaponManager.guns[0].gun;
                }

                if (mainWeapon != null)
                    myHUD.crosshairMgr.ChangeCrosshair( mainWeapon, mainWeapon.crosshairIndex);
                else
                    myHUD.crosshairMgr.ChangeCrosshair( weaponManager.currentWeapon, weaponManager.currentWeapon.crosshairIndex);
            }
            else
            {
                myHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
            }
        }
    }

    //为true则表明要显示右座位.
    public virtual bool ReverseSite()
    {
        // Subclasses return true to invert the camera-based row choice in CalcuSeatDirection; it
        // has no effect when useSeatType forces a row or a row is empty.
        return false;
    }

    protected virtual void CalcuSeatDirection()
    {
        // Priority: a forced seat type first, then an empty row sends everyone to the other row,
        // then the row whose first seat is nearer the main camera. Without a camera or first-seat
        // anchors, bUseRightSeats keeps its previous value.
        if (useSeatType == UseSeatType.USE_SEAT_TYPE_LEFT)
        {
            bUseRightSeats = false;
            return;
        }
        else if (useSeatType == UseSeatType.USE_SEAT_TYPE_RIGHT)
        {
            bUseRightSeats = true;
            return;
        }


        if (leftSeats == null || leftSeats.Length == 0)
        {
            bUseRightSeats = true;
            return;
        }

        if (rightSeats == null || rightSeats.Length == 0)
        {
            bUseRightSeats = false;
            return;
        }

        if (Camera.main != null)
        {
            Vector3 camPos = Camera.main.transform.position;
            if (leftSeats[0] != null && rightSeats[0] != null && leftSeats[0].seatPositon != null && rightSeats[0].seatPositon != null)
            {
                // E.g. camera distances of 3 to the left seat and 5 to the right seat pick the
                // left row; equal distances pick the right row.
                if (Vector3.Distance(camPos, leftSeats[0].seatPositon.transform.position) < Vector3.Distance(camPos, rightSeats[0].seatPositon.transform.position))
                {
                    bUseRightSeats = false;
                }
                else
                {
                    bUseRightSeats = true;
                }

                bUseRightSeats = (ReverseSite()) ? !bUseRightSeats : bUseRightSeats;
                FDebug.Log("bUseRightSeats=" + bUseRightSeats);
            }
        }
    }





    public virtual void OnPostCalcCamera()
    {
    }


    #region Reset Methods


    protected override void OnSpawned()
    {
        base.OnSpawned();
        if(vehicleMesh != null){
            vehicleMesh.SetActive(true);}
        if(crushedMesh != null){
            crushedMesh.SetActive(false);}
        if(explosionEffect != null){
            explosionEffect.SetActive(false);}

        if (Camera.main != null)
        {
            mainCamera = Camera.main.transform;
        }
        // Resetting lastPosition keeps the first velocity after a respawn from including the jump
        // from the old position.
        lastPosition = transform.position;

        CalcuSeatDirection();

        // Uses the object tagged CameraNode in the scene when one exists, as in Awake.
        GameObject cameraNodeObj = GameObject.FindGameObjectWithTag("CameraNode");
        if (cameraNodeObj != null)
            cameraNode = cameraNodeObj.transform;
    }


    public override void OnDespawned()
    {
        // Coroutines stop before base teardown; the meshes are then reset as in OnSpawned, so a
        // pooled vehicle returns looking intact.
        StopAllCoroutines();
        base.OnDespawned();
        if (vehicleMesh != null)
        {
            vehicleMesh.SetActive(true);
        }
        if (crushedMesh != null)
        {
            crushedMesh.SetActive(false);
        }
        if (explosionEffect != null)
        {
            explosionEffect.SetActive(false);
        }
    }
    #endregion

    public void OnGamePause()
    {
        // Disables the audio component rather than stopping it and forwards the pause to every
        // part; OnGameResume mirrors both steps.
        if (audio != null)
        {
            audio.enabled = false;
        }
        if (parts != null)
        {
            for (int iii = 0; iii < parts.Length; ++iii)
            {
                parts[iii].OnGamePause();
            }
        }
    }
    public void OnGameResume()
    {
        if (audio != null)
        {
            audio.enabled = true;
        }

        if (parts != null)
        {
            for (int iii = 0; iii < parts.Length; ++iii)
            {
                parts[iii].OnGameResume();
            }
        }
    }
}

/*
 * Holds one pawn's weapons and skills and switches between them. Weapons live in the guns array of
 * key binders: every CreateWeapon variant ends in AddWeaponToGunList, which fills the first empty
 * slot or grows the array by one. A switch runs as a put-down phase and then an equip phase,
 * driven by Update, and only the current weapon is left enabled. Skills sit in two parallel lists
 * that share slot numbers: skillList holds SkillBase components built from the new prefab path,
 * and skillRoutineList holds FSkillRoutine components built from the old path, so id lookups
 * search both lists. Start subscribes to the root event dispatcher and OnDestroy unsubscribes;
 * RecycleWeapons resets the switch state, destroys skill objects and returns weapons to their
 * pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tdrStruct;  //因为用到里面的tdr结构
using protocol;

public class FWeaponManager : MonoBehaviour, IEventListener
{
    // 武器开始放下后，需要过多少秒才切换武器逻辑数据
    private const float DO_SWITCH_LOGIC_TIME = 0.0f;

    [HideInInspector]
    public const int requiredSkillNum = 5;

    [HideInInspector]
    public FWeapon currentWeapon = null;

    [HideInInspector]
    public int currentWeaponIndex = 0;

    /// <summary>
    /// Counts down in Update during the put-down phase, starting from DO_SWITCH_LOGIC_TIME.
    /// </summary>
    private float puttingDownWeaponTimer = 0.0f;
    /// <summary>
    /// Counts down in Update during the equip phase, starting from the target weapon's EquipTime
    /// clamped to at least 0.1 seconds.
    /// </summary>
    private float equipWeaponTimer = 0.0f;
    /// <summary>
    /// State of the switch machine: NONE means idle, PUTDOWN waits before DoSwitchWeaponLogic runs,
    /// and EQUIP waits before the controller is told the switch is finished.
    /// </summary>
    private SwitchWeaponPhase switchPhase = SwitchWeaponPhase.SWITCH_WEAPON_PHASE_NONE;

    /// <summary>
    /// Slot chosen by the last SwitchWeapon call and read by DoSwitchWeaponLogic; -1 means no
    /// switch has been requested since creation or the last RecycleWeapons.
    /// </summary>
    private int toBeEquipWeaponIndex = -1;
    /// <summary>
    /// Slot of the most recent weapon added with bSkillWeapon set; stays -1 until such a weapon is
    /// added.
    /// </summary>
    private int skillWeaponIndex = -1;

    /// <summary>
    /// Weapon slots. A binder whose gun is null is free and is reused before the array grows. Loops
    /// such as OnDestroy and RecycleWeapons read guns[i] without a null check, so every element
    /// must be non-null.
    /// </summary>
    public FWeaponKeyBinder[] guns;
    public FPawn OwnerPawn;

    [HideInInspector]
    public List<FSkillRoutine> skillRoutineList = new List<FSkillRoutine>(requiredSkillNum );

    [HideInInspector]
    public List<LanleNix.SkillBase> skillList = new List<LanleNix.SkillBase>(requiredSkillNum);

    /// <summary>
    /// When set, RecycleWeapons returns at once, leaving weapons, skills and switch state
    /// untouched.
    /// </summary>
    public bool DontRecycleWeapon = false;

    public int SkillWeaponIndex
    {
        get { return skillWeaponIndex; }
    }

    /// <summary>
    /// 事件处理
    /// </summary>
    /// 
    private UInt32[] eventKeyArray = new UInt32[]
    {
        SoundEventDefs.GameSound_WeaponVolume_Change,
    };

    /// <summary>
    /// Called from Start; registers this listener for each key in eventKeyArray through
    /// AttachListenerNext.
    /// </summary>
    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    /// <summary>
    /// Called from OnDestroy so the dispatcher holds no listener for a destroyed component; it
    /// removes through DetachListenerNow.
    /// </summary>
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    #region Implement IEventListener Interface
    /// <summary>
    /// The volume key copies param1 to every weapon's VolumeScale and every skill's audio volume.
    /// param1 is unboxed with a float cast, which throws InvalidCastException if the sender boxes
    /// any other type. Every key returns true.
    /// </summary>
    public virtual bool OnFireEvent(UInt32 key, object param1, object param2)
    {
        switch (key)
        {
            case SoundEventDefs.GameSound_WeaponVolume_Change:
                {
                    for(int i = 0; i < guns.Length; ++i)
                    {
                        if (guns[i] != null && guns[i].gun != null)
                        {
                            guns[i].gun.VolumeScale = (float)param1;
                        }
                    }

                    for (int i = 0; i < skillList.Count; ++i)
                    {
                        if (skillList[i] != null && skillList[i].audio!=null)
                        {
                            skillList[i].audio.volume = (float)param1;
                        }
                    }
                }
                break;

            // Stops all skills through the owner's controller, passing false, when both the owner
            // and its controller exist.
            case FEventDefine.EVENT_GLOBAL_BROADCAST_UI_DEACTIVIATED:
                {
                    if (OwnerPawn && OwnerPawn.controller)
                    {
                        OwnerPawn.controller.StopAllSkill(false);
                    }
                }
                break;

            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// Every key is given the same priority, 0.
    /// </summary>
    public virtual int GetListenerPriority(UInt32 eventKey)
    {
        return 0;
    }
    #endregion

    /// <summary>
    /// Finds the owner among the parent's children when there is a parent. Without one, any
    /// OwnerPawn already set in the Inspector is kept.
    /// </summary>
    protected virtual void Awake()
    {
        if (this.transform.parent != null)
        {
            OwnerPawn = this.transform.parent.GetComponentInChildren<FPawn>();
        }

        // Pads skillList to four null slots; for example, an empty list becomes [null, null, null,
        // null] before any init method runs.
        while(skillList.Count < (requiredSkillNum - 1))
        {
            skillList.Add(null);
        }
    }

	// Use this for initialization
	protected virtual void Start ()
    {
        // Second chance to find the owner if Awake found none. Here transform.parent is used
        // without a check, so the component must sit under a parent by Start.
        if (OwnerPawn == null)
        {
            OwnerPawn = this.transform.parent.GetComponentInChildren<FPawn>();
        }

        //武器类型是当前武器
        currentWeaponIndex = 0;

        // Paired with DetachEvent in OnDestroy; the volume event has effect only between these two
        // calls.
        AttachEvent();
    }

    /// <summary>
    /// Unsubscribes first, then clears the slot references and both skill lists. It does not
    /// destroy the weapon or skill objects; RecycleWeapons is the method that does that.
    /// </summary>
    protected virtual void OnDestroy()
    {
        DetachEvent();

        for (int i = 0; i < guns.Length; ++i)
        {
            guns[i].weaponPrefab = null;
            guns[i].gun = null;
        }

        skillList.Clear();
        skillRoutineList.Clear();
        currentWeapon = null;
        OwnerPawn = null;
    }

    /// <summary>
    /// Bot skills are positional: botSkills[i] lands in slot i of both lists, which are first
    /// padded to eight entries. Null entries and ids missing from the skill table are skipped, and
    /// a checksum mismatch stops the whole loop.
    /// </summary>
    public void InitBotSkill(List<tdrStruct.SoldierSkill> botSkills,int skillPower)
    {
        int listSize = 8;
        while (skillRoutineList.Count < listSize)
        {
            skillRoutineList.Add(null);
        }

        while (skillList.Count < listSize)
        {
            skillList.Add(null);
        }

        for (int i = 0, size = botSkills.Count; i < size; ++i)
        {
            if (null == botSkills[i])
            {
                continue;
            }  
          
            tdrStruct.ResSkillBase skillBase = FTableMgr.Instance.skillBaseTable.FindRecord(botSkills[i].iSkillID);
            if (null == skillBase)
                continue;

            // Compares the row's stored check number with a recomputed checksum. On a mismatch it
            // shows a pop-up message whose callback is CALLBACK_QUIT and returns, so the remaining
            // bot skills are not created.
            if (skillBase.iCheckNumber != FTableMgr.Instance.CalculateChecksumOfResSkillBase(skillBase))
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700342), POPMSG_TYPE.OK, null, FTableMgr.CALLBACK_QUIT);
                return;
            }

            // A non-empty new prefab path creates a SkillBase in skillList; otherwise the old path
            // creates an FSkillRoutine and tags it with its slot and bot skill type, which
            // CanUseSkillByType and UseSkillByType match against.
            var prefabPathNew = FTableMgr.BytesToString(ref skillBase.szPrefabPathNew);
            if (prefabPathNew.Length > 0)
            {
                skillList[i] = CreateSkill(prefabPathNew, skillBase, skillPower, i, botSkills[i].iSkillType);
            }
            else
            {
                var skillPath = FTableMgr.BytesToString(ref skillBase.szPrefabPath);
                if (skillPath.Length > 0)
                {
                    skillRoutineList[i] = CreateSkillRoutine(skillPath, skillBase, skillPower);
                    if (null != skillRoutineList[i])
                    {
                        skillRoutineList[i].skillIndex = i;
                        skillRoutineList[i].botSkillType = botSkills[i].iSkillType;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pads both lists to requiredSkillNum, then places skills[i] in slot i. Null entries, indices
    /// at or above requiredSkillNum, and ids already held in either list are logged and skipped.
    /// minusSkillCDFactor reaches only the FSkillRoutine path.
    /// </summary>
    public void InitPlayerSkill(List<ResSkillBase> skills, int skillPower, float minusSkillCDFactor = 0)
    {
        while (skillRoutineList.Count < requiredSkillNum )
        {
            skillRoutineList.Add(null);
        }

        while (skillList.Count < requiredSkillNum)
        {
            skillList.Add(null);
        }

        for (int i = 0; i < skills.Count; ++i)
        {
            if (null == skills[i] || i >= requiredSkillNum)
            {
                FDebug.LogForDebug("InitPlayerSkill failed, requiredSkillNum=" + requiredSkillNum + ",i=" + i + ", ownerPawn=" + OwnerPawn);
                continue;
            }
            
            // HasSkill searches both lists, so a skill id appearing twice in the input is created
            // only at its first slot and the later slot stays null.
            bool bHasSkill = HasSkill(skills[i].iSkillId);
            if (true == bHasSkill)
            {
                FDebug.LogForDebug("InitPlayerSkill failed, skills[i].iSkillId=" + skills[i].iSkillId + ", has exited!, ownerPawn=" + OwnerPawn);
                continue;
            }

            var prefabPathNew = FTableMgr.BytesToString(ref skills[i].szPrefabPathNew);
            if (prefabPathNew.Length > 0)
            {
                skillList[i] = CreateSkill(prefabPathNew, skills[i], skillPower, i, 0);
            }
            else
            {
                // The cooldown factor scales the routine's cooldown in CreateSkillRoutine; for
                // example, 0.2 turns a 10 second cooldown into 8 seconds.
                skillRoutineList[i] = CreateSkillRoutine(FTableMgr.BytesToString(ref skills[i].szPrefabPath), skills[i],
                    skillPower, minusSkillCDFactor);
                if (null != skillRoutineList[i])
                {
                    skillRoutineList[i].skillIndex = i;
                }
            }
        }
    }

    /// <summary>
    /// Appends rather than filling a slot, so only one list grows and the two Counts drift apart.
    /// The SkillBase index passed in is skillList.Count before the add; a routine's skillIndex is
    /// skillRoutineList.Count before its add.
    /// </summary>
    public void AddPlayerSkill(ResSkillBase skillBase, int skillPower, float minusSkillCDFactor = 0)
    {
        var prefabPathNew = FTableMgr.BytesToString(ref skillBase.szPrefabPathNew);
        if (prefabPathNew.Length > 0)
        {
            skillList.Add(CreateSkill(prefabPathNew, skillBase, skillPower, skillList.Count, 0));
        }
        else
        {
            var skillRoutine = CreateSkillRoutine(FTableMgr.BytesToString(ref skillBase.szPrefabPath), skillBase,
                skillPower, minusSkillCDFactor);
            if (null != skillRoutine)
            {
                // skillIndex is set before the add, so it equals the position the routine ends up
                // at.
                skillRoutine.skillIndex = skillRoutineList.Count;
            }
            skillRoutineList.Add(skillRoutine);
        }
    }

    /// <summary>
    /// 初始化角色皮肤技能
    /// </summary>
    /// <param name="avatarSkill"></param>
    /// <param name="skillPower"></param>
    public void InitAvartarSkill(ResSkillBase avatarSkill, int skillPower)
    {
        if (null == avatarSkill)
        {
            return;
        }

        int listSkillCount = 0;
        if (null != skillList)
        {
            listSkillCount += skillList.Count;
        }

        if (null != skillRoutineList)
        {
            listSkillCount += skillRoutineList.Count;
        }

        var prefabPathNew = FTableMgr.BytesToString(ref avatarSkill.szPrefabPathNew);
        var skillAvatarInstance = CreateSkill(prefabPathNew, avatarSkill, skillPower, 0, 0);

        if (null ==skillList )
        {
            skillList = new List<LanleNix.SkillBase>();
        }

        skillList.Add(skillAvatarInstance);
    }

    /// <summary>
    /// 创建GameObject,取得其上的FSkill组件
    /// </summary>
    /// <param name="skillBase"></param>
    /// <param name="skillPower"></param>
    /// <returns></returns>
    private FSkillRoutine CreateSkillRoutine(string prefabPath,tdrStruct.ResSkillBase skillBase,int skillPower,float minusSkillCDFactor = 0)
    {
        if (null == skillBase)
        {
            FDebug.LogError("skillBase is null, CreateSkillRoutine failed!");
            return null;
        }

        // Bot owners use the Unit pool and all other owners use Default, the same rule
        // RecycleWeapons uses when despawning.
        EPoolType poolType = EPoolType.Default;
        if (OwnerPawn is FBotPawn)
        {
            poolType = EPoolType.Unit;
        }

        FSkillRoutine newSkillRoutine = null;
        GameObject instance = FPoolUtils.Spawn(prefabPath, poolType);
        if (instance != null)
        {
            instance.transform.parent = transform;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.transform.localPosition = Vector3.zero;

            newSkillRoutine = instance.GetComponent<FSkillRoutine>();
            if (newSkillRoutine != null)
            {
                newSkillRoutine.Init(OwnerPawn, this,skillBase,skillPower);
                // Runs after Init, so it scales whatever cooldown Init set; a factor of 0.25 on 8
                // seconds gives 6 seconds, and the default 0 leaves it unchanged.
                newSkillRoutine.coolDown *= (1 - minusSkillCDFactor);
            }
            else
            {
                FDebug.Log("prefabPath=" + prefabPath + " has no FSkillRoutine Component!");
            }
        }
        else
        {
            FDebug.Log("Instantiate GameObejct Failed, prefabPath=" + prefabPath);
        }

        return newSkillRoutine;
    }

    /// <summary>
    /// Same spawn-and-parent steps as CreateSkillRoutine, but it wants a SkillBase component and
    /// also hands Init the controller's animator, the slot index and the skill type. OwnerPawn must
    /// already be set, since GetController is called on it directly.
    /// </summary>
    private LanleNix.SkillBase CreateSkill(string prefabPath, ResSkillBase skillBase, int skillPower, int index, int skillType)
    {
        if (null == skillBase)
        {
            FDebug.LogError("skillBase is null, CreateSkillRoutine failed!");
            return null;
        }

        EPoolType poolType = EPoolType.Default;
        if (OwnerPawn is FBotPawn)
        {
            poolType = EPoolType.Unit;
        }

        LanleNix.SkillBase newSkill = null;
        GameObject instance = FPoolUtils.Spawn(prefabPath, poolType);
        if (instance != null)
        {
            instance.transform.parent = transform;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.transform.localPosition = Vector3.zero;

            newSkill = instance.GetComponent<LanleNix.SkillBase>();
            if (newSkill != null)
            {
                Animator skillanimator = null;
                // Without a controller the skill is initialised with a null animator.
                if (OwnerPawn.GetController()!=null)
                {
                    skillanimator = OwnerPawn.GetController().MyAnimator;
                }
                newSkill.Init(OwnerPawn, skillanimator, skillBase, skillPower, index, skillType);
            }
            else
            {
                FDebug.LogError("prefabPath=" + prefabPath + " has no FSkill Component!");
            }
        }
        else
        {
            FDebug.LogError("Instantiate GameObejct Failed, prefabPath=" + prefabPath);
        }

        return newSkill;
    }

    /// <summary>
    /// Builds a weapon for each binder that has an Inspector-assigned prefab. For example, binders
    /// with prefabs A and B and no guns yet receive instances of A in slot 0 and B in slot 1.
    /// </summary>
    public void InitWeaponOldType()
    {
        // Prefabs are copied out first because CreateWeapon can replace this.guns with a longer
        // array while the loop runs.
        List<FWeapon> guns = new List<FWeapon>();
        for (int i = 0; i < this.guns.Length; ++i)
        {
            if (this.guns[i].weaponPrefab != null)
            {
                guns.Add(this.guns[i].weaponPrefab);
            }
        }

        for (int index = 0; index < guns.Count; index++)
        {
            CreateWeapon(guns[index],false);
        }
    }

    /// <summary>
    /// Builds a weapon from the weapon type table by resource id. It checks the row's checksum,
    /// picks an attachment adjustment path by owner and graphic level, spawns the row's template
    /// prefab from the pool, initialises the weapon with no detail record, and adds it to the first
    /// free slot, disabled.
    /// </summary>
    public bool CreateWeapon(int weaponResId)
    {
        ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResId);
        if (null == resWeaponType)
        {
            FDebug.LogWarning("Gun resId is not exist!");
            return false;
        }

        // The same checksum guard as for skill rows: on a mismatch it shows the quit pop-up and
        // nothing is spawned.
        if (resWeaponType.iCheckNumber != FTableMgr.Instance.CalculateChecksumOfResWeaponType(resWeaponType))
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700342), POPMSG_TYPE.OK, null, FTableMgr.CALLBACK_QUIT);
            return false;
        }

        // 真正Load的GameObject路径
        string prefabPath = string.Empty;
        // 材质中调整的信息在这个目录，应该是这个目录里的东西应该和prefabAdjustGunAttachPath一样的
        string prefabAdjustGunAttachPath = string.Empty;
        FWeapon weapon = null;

        // Resolves the owner lazily here as well, because this may be called before Start.
        if (null == OwnerPawn)
        {
            OwnerPawn = this.transform.parent.GetComponentInChildren<FPawn>();
        }
        // 主角
        if (OwnerPawn.controller is FPlayerController)
        {
            // A player-controlled owner gets the HIGH path in free move mode and MIDDLE otherwise;
            // every other controller gets LOW. Skin id 0 is passed in all three cases.
            if (FGlobalMiscData.Instance.isFreeMoveMode)
            {
                prefabAdjustGunAttachPath = FWeaponUtil.Instance.GetWeaponAdjustAttachmentPath(weaponResId, 0, EGraphicLevel.HIGH);
            }
            else
            {
                prefabAdjustGunAttachPath = FWeaponUtil.Instance.GetWeaponAdjustAttachmentPath(weaponResId, 0, EGraphicLevel.MIDDLE);
            }
        }
        // 机器人
        else
        {
            prefabAdjustGunAttachPath = FWeaponUtil.Instance.GetWeaponAdjustAttachmentPath(weaponResId, 0, EGraphicLevel.LOW);
        }

        // 从模板加载，避免IO
        prefabPath = FTableMgr.BytesToString(ref resWeaponType.szPrefabTemplatePath);

        // 设置池子类型
        EPoolType poolType = EPoolType.Default;
        if (OwnerPawn is FBotPawn)
        {
            poolType = EPoolType.Unit;
        }

        // 实例化
        GameObject weaponInstance = FPoolUtils.Spawn(prefabPath, poolType);
        // Unity's implicit bool is false for both a null and a destroyed GameObject.
        if (weaponInstance)
        {
            weapon = weaponInstance.GetComponent<FWeapon>();
        }
        else
        {
            FDebug.LogWarning("gun is not exist!");
            return false;
        }
        
        // Any owner that is not human-controlled marks the weapon as a bot weapon.
        bool isBotWeapon = !OwnerPawn.IsHummanControlled();
        weapon.weaponManager = this;
        weapon.InitWeapon(OwnerPawn, isBotWeapon, prefabAdjustGunAttachPath,false);
        weapon.InitWeaponAttr(resWeaponType, 0, null);

        //挂到武器管理的节点下(Robot,Monster不挂在手上)
        weapon.transform.parent = transform;
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localEulerAngles = Vector3.zero;

        // A freshly spawned weapon is normally not currentWeapon, so it stays disabled until
        // DoSwitchWeaponLogic enables it.
        if (weapon != currentWeapon)
        {
            weapon.enabled = false;
        }
       
        AddWeaponToGunList(weapon,false);

        return true;
    }

    /// <summary>
    /// 回收武器
    /// </summary>
    public void RecycleWeapons()
    {
        if (DontRecycleWeapon) return;

        currentWeapon = null;
        currentWeaponIndex = 0;
        puttingDownWeaponTimer = 0.0f;
        equipWeaponTimer = 0.0f;
        
        toBeEquipWeaponIndex = -1;
        switchPhase = SwitchWeaponPhase.SWITCH_WEAPON_PHASE_NONE;

        for (int i = 0; i < skillRoutineList.Count; ++i)
        {
            if (null != skillRoutineList[i])
            {
                Destroy(skillRoutineList[i].gameObject);
            }
        }

        for (int i = 0; i < skillList.Count; ++i)
        {
            if (null != skillList[i])
            {
                Destroy(skillList[i].gameObject);
            }
        }
        skillList.Clear();
        skillRoutineList.Clear();
     
        // Weapons go back to the pool type chosen by the same bot-versus-other rule used when they
        // were spawned.
        EPoolType poolType = EPoolType.Default;
        if (OwnerPawn is FBotPawn)
        {
            poolType = EPoolType.Unit;
        }

        // 回收武器到对象池或者销毁
        for (int i = 0; i < guns.Length; ++i)
        {
            if (guns[i].gun != null)
            {
                // Firing is stopped and the recycle hook runs while the weapon is still attached
                // to this manager.
                guns[i].gun.OnRecycled();
                guns[i].gun.StopFire();
                
                // Detaches first, so that if GetPool returns null the weapon ends up at the scene
                // root rather than under this manager.
                guns[i].gun.transform.parent = null;
                var pool = FPoolUtils.GetPool(poolType);
                if (null != pool)
                {
                    guns[i].gun.transform.parent = pool.transform;
                }

                guns[i].gun.SetWeaponTarget(null);
                FPoolUtils.Despawn(guns[i].gun.gameObject, poolType);

                //释放武器资源
                guns[i].gun.DetachEvent();

                // Emptying the binder rather than removing it keeps the array length, so the next
                // AddWeaponToGunList reuses this slot.
                guns[i].gun = null;
            }
        }
    }

    /// <summary>
    /// Spawns a prefab instance from the pool and adds it to a slot. Skill weapons get an empty
    /// attachment and no table attributes. Normal weapons take attributes from the table row for
    /// the prefab's weaponResId; if no row exists, the weapon is still added with its prefab
    /// values.
    /// </summary>
    public bool CreateWeapon(FWeapon weaponPrefab, bool bSkillWeapon)
    {
        if (null == weaponPrefab)
        {
            return false;
        }

        EPoolType poolType = EPoolType.Default;
        if (OwnerPawn is FBotPawn)
        {
            poolType = EPoolType.Unit;
        }
        
        // The result of Spawn is used without a null check, so the pool must always return an
        // instance for a non-null prefab.
        GameObject weaponInstance = FPoolUtils.Spawn(weaponPrefab.gameObject, poolType);
        FWeapon weapon = weaponInstance.GetComponent<FWeapon>();

        if (null == weapon)
        {
            return false;
        }

        if (null == OwnerPawn)
        {
            OwnerPawn = this.transform.parent.GetComponentInChildren<FPawn>();
        }
       
        bool isBotWeapon = !OwnerPawn.IsHummanControlled();

        //挂到武器管理的节点下(Robot,Monster不挂在手上)
        weapon.transform.parent = transform;
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localEulerAngles = Vector3.zero;
        
        weapon.weaponManager = this;
        weapon.InitWeapon(OwnerPawn, isBotWeapon, string.Empty, bSkillWeapon);

        // Skill weapons are initialised with a null attachment.
        if (bSkillWeapon)
        {
            weapon.InitWeaponAttachment(null);
        }

        if (weapon != currentWeapon)
        {
            weapon.enabled = false;
        }

        if (!bSkillWeapon)
        {
            ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(weapon.weaponResId);
            if (null != resWeaponType)
            {
                if (resWeaponType.iCheckNumber != FTableMgr.Instance.CalculateChecksumOfResWeaponType(resWeaponType))
                {
                    FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700342), POPMSG_TYPE.OK, null, FTableMgr.CALLBACK_QUIT);
                    return false;
                }

                weapon.InitWeaponAttr(resWeaponType, 0, null);
            }
        }
        AddWeaponToGunList(weapon, bSkillWeapon);

        return true;
    }

    /// <summary>
    /// Looks up the stored weapon by its global id and passes its detail record on; returns false
    /// if there is no stored entry or it has no detail.
    /// </summary>
    public bool CreateWeaponByGID(int weaponGID)
    {
        FWeaponProp prop = StorageModule.Instance.GetWeaponInfo(weaponGID);
        if (null == prop)
        {
            return false;
        }

        WeaponDetail_TssSdt weaponDetail = prop.weaponDetail;
        if (weaponDetail == null)
        {
            FDebug.LogWarning("[FWeaponManager]::CreateWeapon weapon detail is null weaponGID = " + weaponGID);
            return false;
        }
        return CreateWeaponByDetail(weaponDetail);
    }
    /// <summary>
    /// Like CreateWeapon(int), but the skin id from the detail selects the attachment path. The
    /// prefab is loaded through FResourceMgr and instantiated with Instantiate rather than taken
    /// from the pool, and the detail record is passed to InitWeaponAttr. A human-controlled owner
    /// also gets its weapon UI refreshed.
    /// </summary>
    public bool CreateWeaponByDetail(WeaponDetail_TssSdt detail)
    {
        if (detail == null)
        {
            return false;
        }

        ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId);
        if (null == resWeaponType)
        {
            FDebug.LogWarning("Gun resId is not exist! resId=" + detail.iResId);
            return false;
        }

        if (resWeaponType.iCheckNumber != FTableMgr.Instance.CalculateChecksumOfResWeaponType(resWeaponType))
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700342), POPMSG_TYPE.OK, null, FTableMgr.CALLBACK_QUIT);
            return false;
        }

        // 真正Load的GameObject路径
        string prefabPath = string.Empty;
        // 材质中调整的信息在这个目录，应该是这个目录里的东西应该和prefabAdjustGunAttachPath一样的
        string prefabAdjustGunAttachPath = string.Empty;
        FWeapon weapon = null;

        if (null == OwnerPawn)
        {
            OwnerPawn = this.transform.parent.GetComponentInChildren<FPawn>();
        }
        // 主角
        if (OwnerPawn.controller is FPlayerController)
        {
            if (FGlobalMiscData.Instance.isFreeMoveMode)
            {
                prefabAdjustGunAttachPath = FWeaponUtil.Instance.GetWeaponAdjustAttachmentPath(detail.iResId, detail.iSkinAvatarId, EGraphicLevel.HIGH);
            }
            else
            {
                prefabAdjustGunAttachPath = FWeaponUtil.Instance.GetWeaponAdjustAttachmentPath(detail.iResId, detail.iSkinAvatarId, EGraphicLevel.MIDDLE);
            }
        }
        // 机器人
        else
        {
            prefabAdjustGunAttachPath = FWeaponUtil.Instance.GetWeaponAdjustAttachmentPath(detail.iResId, detail.iSkinAvatarId, EGraphicLevel.LOW);
        }

        // 从模板加载，避免IO
        prefabPath = FTableMgr.BytesToString(ref resWeaponType.szPrefabTemplatePath);

        // 实例化
        FLoadReq loadReq = FResourceMgr.CreateLoadReq(prefabPath);
        if (loadReq == null)
        {
            FDebug.LogWarning("FWeaponManager FResourceMgr.CreateLoadReq!");
            return false;
        }
        // The asset is read straight after Load returns, so this path expects the load to be
        // complete when Load returns; a null asset ends the call with false.
        FResourceMgr.Instance.Load(loadReq, true);
        if (loadReq.asset == null)
        {
            FDebug.LogWarning("prefabPath is not exist!");
            return false;
        }
        GameObject ownerPrefab = loadReq.asset as GameObject;
        GameObject weaponInstance = Instantiate(ownerPrefab);
        if (weaponInstance)
        {
            weapon = weaponInstance.GetComponent<FWeapon>();
        }
        else
        {
            FDebug.LogWarning("gun is not exist!");
        }
        if (weapon == null)
        {
            return false;
        }

        // The resource id and weapon type are written from the detail and the table row before
        // InitWeapon, so InitWeapon sees the values for this weapon.
        weapon.weaponResId = detail.iResId;
        weapon.weaponType = resWeaponType.iWeaponType;

        bool isBotWeapon = !OwnerPawn.IsHummanControlled();
        weapon.weaponManager = this;
        weapon.InitWeapon(OwnerPawn, isBotWeapon, prefabAdjustGunAttachPath, false);
        weapon.InitWeaponAttr(resWeaponType, 0, detail);

        //挂到武器管理的节点下(Robot,Monster不挂在手上)
        weapon.transform.parent = transform;
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localEulerAngles = Vector3.zero;

        if (weapon != currentWeapon)
        {
            weapon.enabled = false;
        }

        // The weapon is placed in a slot before the UI refresh, so WeaponChangeUIHandler's scan of
        // guns can already see it.
        AddWeaponToGunList(weapon, false);

        if (OwnerPawn != null && OwnerPawn.IsHummanControlled())
        {
            WeaponChangeUIHandler(false);
        }

        return true;
    }

    /// <summary>
    /// Places a weapon in the first slot whose gun is null. When every slot is full the array is
    /// copied into a list, one new binder is appended, and the array is rebuilt; for example, two
    /// full slots become three and the weapon goes in slot 2.
    /// </summary>
    private void AddWeaponToGunList(FWeapon newWeapon, bool bSkillWeapon)
    {
        //如果槽内有空位，占用第一个空位
        int firstEmptyIndex = -1;
        for (int i = 0; i < guns.Length; ++i )
        {
            if (guns[i].gun == null)
            {
                firstEmptyIndex = i;
                break;
            }
        }

        if (firstEmptyIndex < 0)
        {
            firstEmptyIndex = guns.Length;

            List<FWeaponKeyBinder> gunBinds = new List<FWeaponKeyBinder>(guns);
            gunBinds.Add(new FWeaponKeyBinder());

            guns = gunBinds.ToArray();
        }

        guns[firstEmptyIndex].gun = newWeapon;

        //记录下技能武器的index
        if (bSkillWeapon)
        {
            // Only skill weapons update skillWeaponIndex, so it always names the most recently
            // added skill weapon.
            guns[firstEmptyIndex].bSkillWeapon = bSkillWeapon;
            skillWeaponIndex = firstEmptyIndex;
        }
        else
        {
            // The flag is reset for normal weapons so that a reused slot does not keep a previous
            // skill weapon's flag.
            guns[firstEmptyIndex].bSkillWeapon = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (switchPhase)
        {
            case SwitchWeaponPhase.SWITCH_WEAPON_PHASE_NONE:
                break;
            case SwitchWeaponPhase.SWTICH_WEAPON_PHASE_PUTDOWN:
                {
                    puttingDownWeaponTimer -= Time.deltaTime;
                    if (puttingDownWeaponTimer < 0.0f)
                    {
                        //把武器切到拿起状态
                        DoSwitchWeaponLogic();
                        switchPhase = SwitchWeaponPhase.SWITCH_WEAPON_PHASE_EQUIP;
                    }
                }
                break;
            case SwitchWeaponPhase.SWITCH_WEAPON_PHASE_EQUIP:
                {
                    // The equip phase exists only to delay NotifyFinishSwitchWeapon; the weapon
                    // data was already swapped when PUTDOWN ended.
                    equipWeaponTimer -= Time.deltaTime;
                    if (equipWeaponTimer < 0.0f)
                    {
                        switchPhase = SwitchWeaponPhase.SWITCH_WEAPON_PHASE_NONE;
                        if (OwnerPawn.GetController() != null)
                        {
                            OwnerPawn.GetController().NotifyFinishSwitchWeapon();
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 正在切枪
    /// </summary>
    /// <returns></returns>
    public bool IsSwitchingWeapon()
    {
        return switchPhase != SwitchWeaponPhase.SWITCH_WEAPON_PHASE_NONE;
    }


    /// <summary>
    /// 切换到下一把枪
    /// </summary>
    public void NextWeapon()
    {
        if (guns.Length <= 1)
        {
            FDebug.Log("Only one weapon ,no need to switch");
            return;
        }

        int nextWpIndex = GetNextWeaponIndex();

        if (nextWpIndex != currentWeaponIndex)
        {
            SwitchWeapon(nextWpIndex, true);
        }
    }

    /// <summary>
    /// 切换到下一把枪
    /// </summary>
    private int GetNextWeaponIndex()
    {
        //找到下一把枪只有，直接切换到下一把枪
        int nextWpIndex = currentWeaponIndex;
        for (int i = currentWeaponIndex; i < guns.Length; ++i)
        {
            if (guns[i].gun != null && guns[i].gun != currentWeapon && !guns[i].bSkillWeapon)
            {
                nextWpIndex = i;
                break;
            }
        }

        //当前武器是最后一把的时候，从数组第一把枪开始找
        if (nextWpIndex == currentWeaponIndex)
        {
            for (int i = 0; i < currentWeaponIndex; ++i)
            {
                if (guns[i].gun != null && guns[i].gun != currentWeapon && !guns[i].bSkillWeapon)
                {
                    nextWpIndex = i;
                    break;
                }
            }
        }

        return nextWpIndex;
    }

    /// <summary>
    /// Picks the first slot whose weapon matches both the resource id and the avatar id, then
    /// switches with notification on and no forcing; if nothing matches it only logs an error.
    /// </summary>
    public void SwitchWeaponByResId(int weaponResId, int weaponAvatarID)
    {
        int weaponIndex = -1;
        for (int i = 0; i < guns.Length; ++i)
        {
            if((guns[i].gun != null) && (guns[i].gun.weaponResId == weaponResId) && guns[i].gun.weaponAvatarResId == weaponAvatarID)
            {
                weaponIndex = i;
                break;
            }
        }

        if (weaponIndex >= 0)
        {
            SwitchWeapon(weaponIndex, true, false);
        }
        else
        {
            FDebug.LogError("SwitchWeapon Failed ,can't find Weapon , WeaponResId=" + weaponResId);
        }
    }

    /// <summary>
    /// Requests a switch to a slot. Unless forced, it ignores the current slot, out-of-range slots,
    /// and any request made while a switch is running. Forcing skips all of these checks, so a
    /// forced index must point to a filled slot, because EquipTime is read from it directly.
    /// </summary>
    public void SwitchWeapon(int weaponIndex, bool isNofitySrv = true, bool isForceSwitch = false,bool isOneFrameSwitch=false)
    {
        // Simulated controllers always force, so they can switch even while another switch is
        // running.
        if (OwnerPawn.controller is FSimulateController)
        {
            FDebug.Log("SimController更换武器不会失败!");
            isForceSwitch = true;
        }

        if (!isForceSwitch)
        {
            //无效检测
            if (weaponIndex == currentWeaponIndex)
            {
                return;
            }

            if (weaponIndex < 0 || weaponIndex >= guns.Length)
            {
                return;
            }

            //当前正在换枪时
            if (switchPhase != SwitchWeaponPhase.SWITCH_WEAPON_PHASE_NONE)
            {
                //当是同一把枪
                if (weaponIndex == toBeEquipWeaponIndex)
                {
                    return;
                }
                else
                {
                    //换一把未换到的枪，则不让换成功
                    FPVPFileLogger.LogError("can't switch weapon when switching weapon!");
                    return;
                }
            }
        }

        //开始武器放下阶段
        toBeEquipWeaponIndex = weaponIndex;
        puttingDownWeaponTimer = DO_SWITCH_LOGIC_TIME;

        //对于有技能的武器，动作较长，需要在放下动作完了后继续播放拿起动作
        equipWeaponTimer = guns[toBeEquipWeaponIndex].gun.EquipTime;

        // Clamps very short equip times; for example, EquipTime 0.05 becomes 0.1, which keeps the
        // EQUIP phase at least a few frames long.
        if (equipWeaponTimer < 0.1f)
        {
            equipWeaponTimer = 0.1f;
        }

        switchPhase = SwitchWeaponPhase.SWTICH_WEAPON_PHASE_PUTDOWN;
        if (OwnerPawn.GetController() != null && guns[toBeEquipWeaponIndex] != null && guns[toBeEquipWeaponIndex].gun != null)
        {
            OwnerPawn.GetController().NotifyStartSwitchWeapon(guns[toBeEquipWeaponIndex].gun.weaponResId, guns[toBeEquipWeaponIndex].gun.weaponAvatarResId, isNofitySrv);
        }
        
        // A one-frame switch finishes everything inside this call: data swap, phase back to NONE,
        // and the finish notice. Update therefore sees NONE and does nothing more.
        if (isOneFrameSwitch)
        {
            DoSwitchWeaponLogic();
            switchPhase = SwitchWeaponPhase.SWITCH_WEAPON_PHASE_NONE;
            if (OwnerPawn.GetController() != null)
            {
                OwnerPawn.GetController().NotifyFinishSwitchWeapon();
            }
        }

        // Fired synchronously on every switch request that passes the checks, including one-frame
        // switches.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_GLOBAL_SHOW_SLIDE_MOVE_CONSTROLLER,null,null);
    }

    /// <summary>
    /// Swaps the logical current weapon to the pending slot. It needs an existing currentWeapon,
    /// because its hold hand is carried over; with no current weapon it returns false and nothing
    /// changes.
    /// </summary>
    private bool DoSwitchWeaponLogic()
    {
        if (currentWeapon == null || toBeEquipWeaponIndex < 0)
        {
            return false;
        }

        //保存换枪之前左右手数据，为了换枪保持左右手
        HoldWeaponType currentHoldType = currentWeapon.curHoldType;

        //全部关闭武器使能
        for (int i = 0; i < guns.Length; i++)
        {
            if (guns[i].gun != null)
            {
                guns[i].gun.enabled = false;
            }
        }

        //打开新武器使能
        FWeapon newWeapon = guns[toBeEquipWeaponIndex].gun;
        newWeapon.enabled = true;

        //数据置换
        currentWeapon = newWeapon;
        currentWeaponIndex = toBeEquipWeaponIndex;

        //切换左右手
        currentWeapon.SwitchHand(currentHoldType);

        // Only human-controlled owners refresh the weapon UI and fire the switch-complete event,
        // which carries the owner as the first parameter.
        if (OwnerPawn != null && OwnerPawn.IsHummanControlled())
        {
            WeaponChangeUIHandler(false);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_GLOBAL_PLAYER_SWITCH_WEAPON_COMPLETE, OwnerPawn, null);
        }

        // The task manager is told about the switch only outside team games.
        if (!FGlobalMiscData.Instance.IsTeamGame())
        {
            FTaskManager.NotifySwitchWeaponBy(new FTaskTargetUseWeapon() { obj = OwnerPawn, weaponManager = this });
        }

        return true;
    }
    
    /// <summary>
    /// true selects the right-hand hold and false the left-hand hold; does nothing without a
    /// current weapon.
    /// </summary>
    public void SwitchHand(bool bRightHand)
    {
        if (currentWeapon != null)
        {
            if (bRightHand)
            {
                currentWeapon.SwitchHand(HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND);
            }
            else
            {
                currentWeapon.SwitchHand(HoldWeaponType.HOLD_WEAPON_TYPE_LEFT_HAND);
            }
        }
    }

     /// <summary>
     /// Returns the first slot ready to use: first any SkillBase in the Ready state, then any
     /// routine slot that CanUseSkillByIndex accepts. Because both lists share slot numbers, the
     /// index can be passed to UseSkillByIndex. Returns -1 and false when neither list has a ready
     /// slot.
     /// </summary>
     public bool GetFirstCoolDownSkillIndex(out int coolDownSkillIndex)
    {
        for (int tempIndex = 0; tempIndex < skillList.Count; tempIndex++)
        {
            if ((skillList[tempIndex] != null) && (skillList[tempIndex].GetState() == LanleNix.SkillBase.SkillState.SkillState_Ready))
            {
                coolDownSkillIndex = tempIndex;
                return true;
            }
        }

        for (int tempIndex = 0; tempIndex < skillRoutineList.Count; tempIndex++)
        {
            if (skillRoutineList[tempIndex] !=null && CanUseSkillByIndex(tempIndex))
            {
                coolDownSkillIndex = tempIndex;
                return true;
            }
        }

        coolDownSkillIndex = -1;
        return false;
    }


    /// <summary>
    /// 是否可以使用某个技能
    /// </summary>
    public bool CanUseSkillByIndex(int skillIndex)
    {
        if (skillIndex < 0 || skillIndex >= skillRoutineList.Count)
        {
            FDebug.Log("Invalid SkillIndex, skillIndex=" + skillIndex);
            return false;
        }

        if (skillIndex < skillList.Count &&  skillList[skillIndex]!=null &&  skillList[skillIndex].CheckCanCast() != LanleNix.SkillBase.SkillCastResult.SkillCastResult_Undefined)
        {
            return true;
        }

       
        if (skillRoutineList[skillIndex] == null)
        {
            return false;
        }

        return CanUseSkillById(skillRoutineList[skillIndex].skillId);
    }

    /// <summary>
    /// 外部根据物品ID获取对应的Skill(用于炸药的的倒计时)
    /// </summary>
    /// <param name="skillResId"></param>
    /// <returns></returns>
    public FSkillRoutine GetSkillRoutineByItemResId(int skillResId)
    {
        int skillCount = skillRoutineList.Count;
        FSkillRoutine skillRoutine = null;

        for (int i = 0; i < skillCount; ++i )
        {
            skillRoutine = skillRoutineList[i];
            if (null == skillRoutine)
            {
                continue;
            }

            if (skillRoutine.itemResId != skillResId)
            {
                continue;
            }

            return skillRoutine;
        }

        return null;
    }

    /// <summary>
    /// A routine in the slot takes precedence and reports only Run or None, based on
    /// IsInSkillState. Only when the slot holds no routine is the SkillBase's own state returned.
    /// Out-of-range indices are logged and give None.
    /// </summary>
    public LanleNix.SkillBase.SkillState GetSkillStateByIndex(int skillIndex)
    {
        if (skillIndex >= 0 && skillIndex < skillRoutineList.Count)
        {
            if (null != skillRoutineList[skillIndex])
            {
                return skillRoutineList[skillIndex].IsInSkillState() ? LanleNix.SkillBase.SkillState.SkillState_Run :
                                                                        LanleNix.SkillBase.SkillState.SkillState_None;
            }
        }
        else
        {
            FDebug.Log("Invalid SkillIndex, skillIndex=" + skillIndex);
        }
        
        if (skillIndex >= 0 && skillIndex < skillRoutineList.Count && null != skillList[skillIndex])
        {
            return skillList[skillIndex].GetState();
        }
       

        return LanleNix.SkillBase.SkillState.SkillState_None;
    }

    /// <summary>
    /// The first routine whose botSkillType matches decides the result, through CanUseSkillById.
    /// skillList is not searched, and the type is set only by InitBotSkill.
    /// </summary>
    public bool CanUseSkillByType(int skillType)
    {
        for (int i = 0, size = skillRoutineList.Count; i < size; ++i)
        {
            var skillRouteItem = skillRoutineList[i];
            if (null == skillRouteItem)
            {
                continue;
            }

            if (skillRouteItem.botSkillType != skillType)
            {
                continue;
            }

            return CanUseSkillById(skillRoutineList[i].skillId);
        }
        return false;
    }
    /// <summary>
    /// 通过类型使用技能
    /// </summary>
    public float UseSkillByType(int skillType, GameObject skillTarget, Animator animator)
    {
        for (int i = 0, size = skillRoutineList.Count; i < size; ++i)
        {
            var skillRoutine = skillRoutineList[i];
            if (null == skillRoutine)
            {
                continue;
            }

            if (skillRoutine.botSkillType != skillType)
            {
                continue;
            }

            return UseSkillByIndex(i, skillTarget, animator);
        }

        return 0.0f;
    }

    // 使用技能ID终止技能
    public bool StopSkillById(int skillId,bool isInCooldown =false)
    {
        for (int tempIndex = 0; tempIndex < skillRoutineList.Count; tempIndex++)
        {
            FSkillRoutine tempSkillRoutine = skillRoutineList[tempIndex];
            if (tempSkillRoutine == null)
            {
                continue;
            }

            if (tempSkillRoutine.skillId == skillId && tempSkillRoutine.IsInSkillState())
            {
                tempSkillRoutine.StopSkill();
                if (isInCooldown)
                {
                    tempSkillRoutine.SetInCooldown();
                }
                return true;
            }
        }

        for (int tempIndex = 0; tempIndex < skillList.Count; tempIndex++)
        {
            if (skillList[tempIndex] == null)
            {
                continue;
            }

            if (skillList[tempIndex].skillId == skillId)
            {
                skillList[tempIndex].Break(false, isInCooldown);
                return true;
            }
        }
        return false;
    }

    // 用技能Index终止技能
    public bool StopSkillByIndex(int skillIndex)
    {
        if (skillIndex < 0 || skillIndex >= skillRoutineList.Count)
        {
            FDebug.Log("[StopSkillByIndex], Invalid SkillIndex, skillIndex=" + skillIndex);
            return false;
        }

        if (skillIndex < skillList.Count && skillList[skillIndex] != null)
        {
            return skillList[skillIndex].Break();
        }

        if (skillRoutineList[skillIndex] == null)
        {
            return false;
        }

        return skillRoutineList[skillIndex].StopSkill();
    }

    /// <summary>
    /// Breaks every non-null SkillBase; FSkillRoutine entries are left running.
    /// </summary>
    public void StopAllSkill(GameObject sender = null)
    {
        var tempSkillListCount = skillList.Count;
        for (int tempIndex = 0; tempIndex < tempSkillListCount; ++tempIndex)
        {
            var tempSkill = skillList[tempIndex];
            if (null == tempSkill)
            {
                continue;
            }

            tempSkill.Break();
        }
    }

    /// <summary>
    /// 通过序号使用技能
    /// </summary>
    public float UseSkillByIndex(int skillIndex, GameObject skillTarget, Animator animator)
    {
        return UseSkillByIndex(skillIndex, skillTarget, animator, Vector3.zero);
    }

    /// <summary>
    /// 通过序号使用技能
    /// </summary>
    public float UseSkillByIndex(int skillIndex, GameObject skillTarget, Animator animator, Vector3 destPos)
    {
        if (skillIndex < 0 || skillIndex >= skillRoutineList.Count)
        {
            FDebug.Log("Invalid SkillIndex, skillIndex=" + skillIndex);
            return 0.0f;
        }

        if (skillRoutineList[skillIndex] == null && skillList[skillIndex] == null)
        {
            return 0.0f;
        }

        var differSkillIndex = (skillList[skillIndex] != null) ? skillList[skillIndex].skillId : skillRoutineList[skillIndex].skillId;

        return UseSkillById(differSkillIndex, skillTarget, animator, destPos);
    }

    /// <summary>
    /// 通过SKill资源ID查找该技能对对应的skillRoutineList索引
    /// </summary>
    public int GetSkillIndex(int skillResID)
    {
        int routineSliLstSize = skillRoutineList.Count;
        for (int i = 0; i < routineSliLstSize; ++i)
        {
            if (null == skillRoutineList[i])
            {
                continue;
            }

            if (skillRoutineList[i].skillId != skillResID)
            {
                continue;
            }

            return i;
        }

        var skillListSize = skillList.Count;
        for (int i = 0; i < skillListSize; ++i)
        {
            if (null == skillList[i])
            {
                continue;
            }

            if (skillList[i].skillId != skillResID)
            {
                continue;
            }

            return i;
        }

        return -1;
    }

    /// <summary>
    /// 是否可以使用某个技能
    /// </summary>
    public bool CanUseSkillById(int skillId)
    {
        if (OwnerPawn.isDead)
        {
            return false;
        }

        if (this.IsSwitchingWeapon())
        {
            return false;
        }

        // 防御容忍
        if (skillId <= 0)
        {
            if (skillId != 0)
            {
                FDebug.Log("Invalid SkillId" + skillId);
            }

            return false;
        }

        var skillCount = skillList.Count;
        for (int i = 0; i < skillCount; ++i)
        {
            var skill = skillList[i];
            if (null == skill)
            {
                continue;
            }

            if (skill.skillId != skillId)
            {
                continue;
            }
            return LanleNix.SkillBase.SkillCastResult.SkillCastResult_Success == skill.CheckCanCast();
        }

        int skillRoutineCount = skillRoutineList.Count;

        for (int i = 0; i < skillRoutineCount; ++i )
        {
            FSkillRoutine tempSkill = skillRoutineList[i];

            if (null == tempSkill)
            {
                continue;
            }

            if (tempSkill.skillId != skillId)
            {
                continue;
            }

            return tempSkill.CanUse();
        }

        return false;
    }

    /// <summary>
    /// 由技能ID使用技能
    /// </summary>
    public float UseSkillById(int skillId, GameObject skillTarget, Animator animator, bool bServerNotify = false)
    {
        return UseSkillById(skillId, skillTarget, animator, Vector3.zero, bServerNotify);
    }
    
    /// <summary>
    /// 由技能ID使用技能
    /// </summary>
    public float UseSkillById(int skillId, GameObject skillTarget, Animator animator, Vector3 destPos, bool bServerNotify = false)
    {
        // 防御容忍
        if (skillId <= 0)
        {
            FDebug.Log("Invalid SkillId");
            return 0.0f;
        }

        var skillCount = skillList.Count;
        for (int i = 0; i < skillCount; ++i)
        {
            var skill = skillList[i];
            if (null == skill)
            {
                continue;
            }

            if (skill.skillId != skillId)
            {
                continue;
            }

            return skill.Cast(skillTarget, destPos, bServerNotify);
        }

        int skillRoutineCount= skillRoutineList.Count;
        for (int i = 0; i < skillRoutineCount; ++i)
        {
            FSkillRoutine tempSkill = skillRoutineList[i];

            if (null == tempSkill)
            {
                continue;
            }

            if (tempSkill.skillId != skillId)
            {
                continue;
            }

            return tempSkill.StartSkill(skillTarget, animator, destPos);
            
        }

       return 0.0f;
    }

    /// <summary>
    ///   for searching in FWeapon
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public LanleNix.SkillBase GetSkillById(int skillId)
    {
        // 防御容忍
        if (skillId <= 0)
        {
            FDebug.Log("Invalid SkillId");
            return null;
        }

        var skillCount = skillList.Count;
        for (int i = 0; i < skillCount; ++i)
        {
            var skill = skillList[i];
            if (null == skill)
            {
                continue;
            }

            if (skill.skillId != skillId)
            {
                continue;
            }

            return skill;
        }

        return null;
    }

    /// <summary>
    /// Applies server sync data to every SkillBase with this id; the loop does not break after a
    /// match. Returns -1 for an invalid id and 0 otherwise, even when no skill matched.
    /// </summary>
    public int SyncNewSkill(int skillId, short step, NewSkillSynType skillSyncType ,CSNewSkillSyncData syncData)
    {
        // 防御容忍
        if (skillId <= 0)
        {
            FDebug.Log("Invalid SkillId");
            return -1;
        }

        for (int i = 0; i < skillList.Count; ++i)
        {
            var skill = skillList[i];
            if (null == skill)
            {
                continue;
            }

            if (skill.skillId != skillId)
            {
                continue;
            }

            // 1. 如果服务器尾部得到其他技能释放通知 2. 如果技能分步骤，但是结束通知不带分步骤会导致Skill Finish回调多次
            if (NewSkillSynType.NewSkillSynType_FinishSkill == skillSyncType)
            {
                if (skill.IsinRunning())
                {
                    skill.FinishCurrentStep();
                    var finishSkillData = syncData.stFinishSkillData;
                    if (null != finishSkillData)
                    {
                        if (finishSkillData.chIsBreak > 0)
                        {
                            skill.ForceBreak(false, 0, false);
                        }
                        else
                        {
                            skill.OnSkillFinished();
                        }
                    }
                }
                
                continue;
            }

            //第一个阶段使用skill.Cast
            if (step == 0)
            {
                //修改技能时间 
                // Just For Ranger 肾上腺素;
                // PVE模式下，角色是FRefinablePawn
                if (this.OwnerPawn is FRefinablePawn)
                {
                    // Owners of type FRefinablePawn are marked with SetParallelUsed before step 0
                    // casts.
                    FRefinablePawn refinePawn = this.OwnerPawn as FRefinablePawn;
                    if (refinePawn != null)
                    {
                        refinePawn.SetParallelUsed();
                    }
                }

                skill.Cast(null, Vector3.zero, false, 0, 0, true);
            }
            else //后续阶段使用skill.GotoStep
            {
                skill.FinishCurStage();
                skill.GotoStep(step);
            }

            //对于模拟技能需要存储服务器同步数据
            LanleNix.SkillEffect skillEffect = skill.GetCurStageSkillEffect();
            if (null != skillEffect)
            {
                skillEffect.StorageSkillSyncData(skillSyncType, syncData);
            }
        }

        return 0;
    }

    /// <summary>
    /// 通过EffectSet数据去存储同步数据
    /// </summary>
    public int SyncNewSkillEffectSet(int skillId, short step, short effectSetCount, CSNewSkillEffectSetData[] effectSetList)
    {
        // 防御容忍
        if (skillId <= 0)
        {
            FDebug.Log("Invalid SkillId");
            return -1;
        }

        for (int i = 0; i < skillList.Count; ++i)
        {
            var skill = skillList[i];
            if (null == skill)
            {
                continue;
            }

            if (skill.skillId != skillId)
            {
                continue;
            }

            if (step == 0)
            {
                //修改技能时间 
                // Just For Ranger 肾上腺素;
                // PVE模式下，角色是FRefinablePawn
                if (this.OwnerPawn is FRefinablePawn)
                {
                    FRefinablePawn refinePawn = this.OwnerPawn as FRefinablePawn;
                    if (refinePawn != null)
                    {
                        refinePawn.SetParallelUsed();
                    }
                }
                skill.Cast(null, Vector3.zero, false, 0, 0, true);
            }
            else //后续阶段使用skill.GotoStep
            {
                skill.FinishCurStage();
                skill.GotoStep(step);
            }

            //对于模拟技能需要存储服务器同步数据
            LanleNix.SkillEffect skillEffect = skill.GetCurStageSkillEffect();
            if (null != skillEffect)
            {
                skillEffect.StorageSkillEfecctSetSyncData(effectSetCount, effectSetList);
            }
        }

        return 0;
    }

    /// <summary>
    /// 获得一个技能的冷却恢复时间
    /// </summary>
    public float GetCoolDownRestTimeByID(int skillResID)
    {


        // 防御容忍
        if (skillResID <= 0)
        {
            if (skillResID != 0)
            {
                FDebug.Log("Invalid SkillId=" + skillResID);
            }

            return 0.0f;
        }

        var skillCount = skillList.Count;
        for (int i = 0; i < skillCount; ++i)
        {
            var skill = skillList[i];
            if (null == skill)
            {
                continue;
            }

            if (skill.skillId != skillResID)
            {
                continue;
            }

            return skill.GetCoolDownRestTime();
        }

        int skillRoutineCount = skillRoutineList.Count;
        for (int i = 0; i < skillRoutineCount; ++i )
        {
            FSkillRoutine tempSkill = skillRoutineList[i];

            if (null == tempSkill)
            {
                continue;
            }

            if (tempSkill.skillId != skillResID)
            {
                continue;
            }

            return tempSkill.GetCoolDownRestTime();
        }


        return 0.0f;
    }

    /// <summary>
    /// 获得一个技能的冷却时间
    /// </summary>
    public float GetCoolDownTimeByID(int skillResID)
    {
        // 防御容忍
        if (skillResID <= 0)
        {
            if (skillResID != 0)
            {
                FDebug.Log("Invalid SkillId=" + skillResID);
            }

            return 0.0f;
        }

        var skillCount = skillList.Count;
        for (int i = 0; i < skillCount; ++i)
        {
            var skill = skillList[i];
            if (null == skill)
            {
                continue;
            }

            if (skill.skillId != skillResID)
            {
                continue;
            }

            return skill.GetCoolDownTime() + skill.GetDurationTime();
        }

        int skillRoutineCount = skillRoutineList.Count;
        for (int i = 0; i < skillRoutineCount; ++i )
        {
            FSkillRoutine tempSkill = skillRoutineList[i];

            if (null == tempSkill)
            {
                continue;
            }

            if (tempSkill.skillId != skillResID)
            {
                continue;
            }

            return tempSkill.GetCoolDownTime();
        }


        return 0.0f;
    }

    /// <summary>
    /// Clears cooldowns on routines only; SkillBase entries keep theirs.
    /// </summary>
    public void ClearAllSkillCD()
    {
        int skillRoutineCount = skillRoutineList.Count;
        for (int i = 0; i < skillRoutineCount; ++i)
        {
            FSkillRoutine tempSkill = skillRoutineList[i];

            if (null == tempSkill)
            {
                continue;
            }

            tempSkill.ClearCD();
        }
    }

    /// <summary>
    /// True when any routine is in its skill state or any SkillBase is running;
    /// WeaponChangeUIHandler skips the refresh while this holds.
    /// </summary>
    public bool IsInSkillState()
    {
        if (IsInOldSkillCasting())
        {
            return true;
        }

        if (IsInNewSkillCasting())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false only when a skill is in use and its table row's iIsCloseSniper equals
    /// SNIPER_CAN_NOT_UPDATE. No active skill, or an id missing from the table, gives true.
    /// </summary>
    public bool IsCanUpdateSniper()
    {
        int skillId = GetCurUsingSkill();
        if (skillId == 0)
        {
            return true;
        }


        tdrStruct.ResSkillBase skillBase = FTableMgr.Instance.skillBaseTable.FindRecord(skillId);
        if (null == skillBase)
        {
            return true;
        }

        if (skillBase.iIsCloseSniper == XConst_Net.SNIPER_CAN_NOT_UPDATE)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True as soon as any non-null routine reports IsInSkillState.
    /// </summary>
    public bool IsInOldSkillCasting()
    {
        int skillRoutineCount = skillRoutineList.Count;
        for (int i = 0; i < skillRoutineCount; ++i)
        {
            FSkillRoutine skill = skillRoutineList[i];

            if (null == skill)
            {
                continue;
            }

            if (skill.IsInSkillState())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True as soon as any non-null SkillBase reports IsinRunning.
    /// </summary>
    public bool IsInNewSkillCasting()
    {
        int skillListCount = skillList.Count;
        for (int i = 0; i < skillListCount; ++i)
        {
            if (skillList[i] == null)
            {
                continue;
            }

            if (skillList[i].IsinRunning())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks routines before SkillBase entries and returns the first active skill's id. 0 means
    /// none, which cannot clash with a real id, because the methods above reject ids of 0 or less.
    /// </summary>
    public int GetCurUsingSkill()
    {
        int skillRoutinesCount = skillRoutineList.Count;
        for (int i = 0; i < skillRoutinesCount; ++i )
        {
            FSkillRoutine skill = skillRoutineList[i];
            if (null == skill)
            {
                continue;
            }

            if (skill.IsInSkillState())
            {
                return skill.skillId;
            }
        }

        int skillListCount = skillList.Count;
        for (int i = 0; i < skillListCount; ++i )
        {
            if (skillList[i] == null)
            {
                continue;
            }
            if (skillList[i].IsinRunning())
            {
                return skillList[i].skillId;
            }
        }

        return 0;
    }

    /// <summary>
    /// Any routine whose own IsCanToggleCrouch returns true makes this method return false;
    /// SkillBase entries are not consulted.
    /// </summary>
    public bool IsCanToggleCrouch()
    {
        int skillRoutinesCount = skillRoutineList.Count;
        for (int i = 0; i < skillRoutinesCount; ++i)
        {
            FSkillRoutine skill = skillRoutineList[i];
            if (null == skill)
            {
                continue;
            }

            if (skill.IsCanToggleCrouch())
            {
                return false;
            }
        }

        return true;
    }
    
    /// <summary>
    /// Damage is replaced only when newDamage is positive, so 0 keeps the current value, while the
    /// hit percent is always applied. Indices outside guns are logged and ignored.
    /// </summary>
    public void SetBotWeaponParam(int weaponIndex, int newDamage, int hitPercent)
    {
        if (weaponIndex < 0 || weaponIndex >= guns.Length)
        {
            FDebug.Log("SetWeaponDamage Fail! Invalid WeaponIndex=" + weaponIndex);
            return;
        }

        if (guns[weaponIndex].gun != null)
        {
            if (newDamage > 0)
            {
                guns[weaponIndex].gun.SetWeaponDamage(newDamage);
            }

            guns[weaponIndex].gun.SetBotHitPercent(hitPercent);
        }
    }

    /// <summary>
    /// Writes skillDamage into the routine's skillValue; slots holding only a SkillBase are left
    /// unchanged.
    /// </summary>
    public void SetBotSkillParam(int skillIndex, int skillDamage)
    {
        if (skillIndex < 0 || skillIndex >= skillRoutineList.Count)
        {
            FDebug.Log("SetBotSkillParam Fail! Invalid skillIndex=" + skillIndex);
            return;
        }

        if (skillRoutineList[skillIndex] != null)
        {
            skillRoutineList[skillIndex].skillValue = skillDamage;
        }
    }

    /// <summary>
    /// Applies the hit percent, switch speed factor and reload speed factor to every filled slot,
    /// skill weapons included.
    /// </summary>
    public void SetRefinablePawnWeaponParam(float swithSpeedFactor, float reloadSpeedFactor, int hitPercent)
    {
        for (int i = 0; i < guns.Length; ++i)
        {
            FWeapon weapon = guns[i].gun;
            if (weapon == null)
            {
                continue;
            }
            weapon.SetBotHitPercent(hitPercent);
            weapon.SetSwitchSpeedFactor(swithSpeedFactor);
            weapon.SetReloadSpeedFactor(reloadSpeedFactor);
        }
    }

    /// <summary>
    /// Hands every filled slot to the given controller; the weapons are marked as bot weapons
    /// unless the controller is an FPlayerController.
    /// </summary>
    public void SetWeaponPlayerOwned(FController controller)
    {
        for (int i = 0; i < guns.Length; ++i)
        {
            FWeapon weapon = guns[i].gun;
            if (weapon == null)
            {
                continue;
            }
            bool isBotWeapon = !(controller is FPlayerController);
            weapon.SetBotWeapon(isBotWeapon);
            weapon.controller = controller;
        }
    }
    /// <summary>
    /// Counts filled slots that are not skill weapons; empty slots and skill weapons are excluded.
    /// </summary>
    public int GetValidWeaponCount()
    {
        int count = 0;
        for (int i = 0; i < guns.Length; ++i)
        {
            if (guns[i].gun != null && !guns[i].bSkillWeapon)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Prefers a SkillBase's range over a routine's, and returns 0 when the slot is empty or
    /// outside the routine list's range.
    /// </summary>
    public float GetSkillRange(int skillIndex)
    {
        if (skillIndex >= 0 && skillIndex < skillRoutineList.Count && null != skillList[skillIndex])
        {
            return skillList[skillIndex].skillRange;
        }
        if (skillIndex >= 0 && skillIndex < skillRoutineList.Count && null != skillRoutineList[skillIndex])
        {
            return skillRoutineList[skillIndex].skillRange;
        }

        return 0.0f;
    }

    /// <summary>
    /// Reads the routine in the slot, so the slot must hold a routine; slots filled only in
    /// skillList are not covered.
    /// </summary>
    public int GetSkillId(int skillIndex)
    {
        if (skillIndex < 0 || skillIndex >= skillRoutineList.Count)
        {
            FDebug.Log("Invalid SkillIndex, skillIndex=" + skillIndex);
            return 0;
        }

        return skillRoutineList[skillIndex].skillId;
    }

    /// <summary>
    /// True if either list holds a non-null entry with this id; InitPlayerSkill uses it to skip
    /// duplicates.
    /// </summary>
    public bool HasSkill(int skillId)
    {
        for (int i = 0; i < skillRoutineList.Count; ++i)
        {
            if (skillRoutineList[i] != null && skillRoutineList[i].skillId == skillId)
            {
                return true;
            }
        }

        for (int i = 0; i < skillList.Count; ++i)
        {
            if (skillList[i] != null && skillList[i].skillId == skillId)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Creates one skill by table id into the first null slot of the matching list, after padding
    /// the routine list to four. A missing row logs an error, and a checksum mismatch shows the
    /// quit pop-up; both return without creating anything.
    /// </summary>
    public void CreateSkillById(int skillId, int skillPower)
    {
        while (skillRoutineList.Count < requiredSkillNum - 1)
        {
            skillRoutineList.Add(null);
        }

        var skillBase = FTableMgr.Instance.skillBaseTable.FindRecord(skillId);
        if (null == skillBase)
        {
            FDebug.LogError("Create Skill Failed!");
            return;
        }

        if (skillBase.iCheckNumber != FTableMgr.Instance.CalculateChecksumOfResSkillBase(skillBase))
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700342), POPMSG_TYPE.OK, null, FTableMgr.CALLBACK_QUIT);
            return;
        }

        var prefabPathNew = FTableMgr.BytesToString(ref skillBase.szPrefabPathNew);
        // New-path skills are created with index 0 rather than the slot they end up in, and go
        // into the first null slot of skillList.
        if (prefabPathNew != string.Empty)
        {
            var skill = CreateSkill(prefabPathNew, skillBase, skillPower, 0, 0);
            var skillCount = skillList.Count;
            for (int i = 0; i < skillCount; ++i)
            {
                if (null == skillList[i])
                {
                    skillList[i] = skill;
                    break;
                }
            }
        }
        else
        {
            var skillCount = skillRoutineList.Count;
            for (int i = 0; i < skillCount; ++i )
            {
                if (null == skillRoutineList[i])
                {
                    var skillPath = FTableMgr.BytesToString(ref skillBase.szPrefabPath);
                    // Old-path routines are created only once a null slot is found, and their
                    // skillIndex is the slot they fill.
                    skillRoutineList[i] = CreateSkillRoutine(skillPath, skillBase, skillPower);
                    if (null != skillRoutineList[i])
                    {
                        skillRoutineList[i].skillIndex = i;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// For a human-controlled owner outside a skill, shows the current weapon as the main entry and
    /// the next switchable weapon as the second. If one weapon or none is shown, the HUD weapon
    /// icon is reloaded, using the player's HUD when none is passed in.
    /// </summary>
    public void WeaponChangeUIHandler(bool bMainWeapon,FHUD hud = null)
    {
        if (IsInSkillState())
        {
            return;
        }

        if (OwnerPawn != null && OwnerPawn.IsHummanControlled())
        {
            FWeaponKeyBinder weaponKeyBindInstance = null;
            int gunsLen = guns.Length;
            //一次只显示两把枪，一把主枪，一把次枪
            int showGunCount = 0;
            if (currentWeaponIndex < gunsLen)
            {
                weaponKeyBindInstance = guns[currentWeaponIndex];
              
                if (weaponKeyBindInstance != null && !weaponKeyBindInstance.bSkillWeapon && weaponKeyBindInstance.gun != null)
                {
                    weaponKeyBindInstance.gun.WeaponChangeUIHandler(showGunCount == 0 ? true:false, hud);
                    showGunCount++;
                }    
            }
           
            // With a single usable weapon GetNextWeaponIndex returns currentWeaponIndex, so only
            // one weapon is shown and the icon reload below runs.
            int nextGunIndex = GetNextWeaponIndex();
            if ((nextGunIndex < gunsLen )&& ( nextGunIndex != currentWeaponIndex))
            {
                weaponKeyBindInstance = guns[nextGunIndex];
                if (weaponKeyBindInstance != null && !weaponKeyBindInstance.bSkillWeapon && weaponKeyBindInstance.gun != null)
                {
                    weaponKeyBindInstance.gun.WeaponChangeUIHandler(showGunCount == 0 ? true : false, hud);
                    showGunCount++;
                }    
            }

            if (showGunCount <= 1)
            {
                if (null == hud)
                {
                    hud = FPlayerController.Instance.myHUD;
                }

                if (null != hud && null != hud.weaponIcon)
                {
                    hud.weaponIcon.ImageLoad();
                }
            }
        }
    }

    /// <summary>
    /// Passes the confirmed point to every routine currently in its skill state. A running
    /// SkillBase instead just finishes its current step, without receiving the point.
    /// </summary>
    public void PlayerConfirmSkill(Vector3 skillPoint)
    {
        int skillRoutinesCount = skillRoutineList.Count;
        FSkillRoutine skillRoutines = null;
        for (int i = 0; i < skillRoutinesCount; ++i)
        {
            skillRoutines = skillRoutineList[i];
            if (null == skillRoutines)
            {
                continue;
            }

            if (!skillRoutines.IsInSkillState())
            {
                continue;
            }

            skillRoutines.PlayerConfirm(skillPoint);
        }

        LanleNix.SkillBase skill = null;
        for (int i = 0; i < skillList.Count; ++i)
        {
            skill = skillList[i];
            if (null == skill)
            {
                continue;
            }

            if (!skill.IsinRunning())
            {
                continue;
            }

            skill.FinishCurrentStep();
        }

    }

    /// <summary>
    /// Simulated counterpart that reaches routines only, passing the point and skillParse;
    /// SkillBase entries are not touched.
    /// </summary>
    public void SimPlayerConfirmSkill(Vector3 skillPoint, short skillParse = 0)
    {
        int skillRoutinesCount = skillRoutineList.Count;
        FSkillRoutine skillRoutines = null;
        for (int i = 0; i < skillRoutinesCount; ++i)
        {
            skillRoutines = skillRoutineList[i];
            if (null == skillRoutines)
            {
                continue;
            }

            if (!skillRoutines.IsInSkillState())
            {
                continue;
            }

            skillRoutines.SimPlayerConfirm(skillPoint, skillParse);
        }
    }

    /// <summary>
    /// Returns the gun only when skillWeaponIndex lies between 1 and guns.Length - 1; otherwise
    /// null, which includes the initial value of -1.
    /// </summary>
    public FWeapon GetSkillWeapon()
    {
        if(skillWeaponIndex > 0 && skillWeaponIndex < guns.Length)
        {
            return guns[skillWeaponIndex].gun;
        }

        return null;
    }

    //专精充能处理
    public void OnAvatarSkillEffect(FPawn killer, FPawn victim, DamageType damageType)
    {
        if (damageType == DamageType.DAMAGETYPE_AVATAR_DAMAGE)
        {
            return;
        }

        if (null == skillList)
        {
            return;
        }

        if (null == killer || null == victim)
        {
            return;
        }

        EPawnDiffType monsterType = victim.GetBotType();
        if (EPawnDiffType.EPawnDiffType_Non == monsterType)  //非怪物类型不响应CD
        {
            return;
        }

        var skillCount = skillList.Count;
        LanleNix.SkillAvatar skillAvatar = null;
        for (int i = 0; i < skillCount; ++i)
        {
            skillAvatar = skillList[i] as LanleNix.SkillAvatar;
            if (null == skillAvatar)
            {
                continue;
            }
            skillAvatar.UpdateSkillCDAddtion(monsterType);
        }
    }

    /// <summary>
    /// Prefers the SkillBase id in the slot and falls back to the routine's id; returns 0 for an
    /// out-of-range or empty slot.
    /// </summary>
    public int GetSkillIdByIndex(int skillIndex)
    {
        if (skillIndex < 0 || skillIndex >= skillRoutineList.Count)
        {
            FDebug.Log("Invalid SkillIndex, skillIndex=" + skillIndex);
            return 0;
        }

        if (skillRoutineList[skillIndex] == null && skillList[skillIndex] == null)
        {
            return 0;
        }

        var differSkillId = (skillList[skillIndex] != null) ? skillList[skillIndex].skillId : skillRoutineList[skillIndex].skillId;

        return differSkillId;
    }

    /// <summary>
    /// True only when the owner's controller is an FPlayerController; OwnerPawn must be set.
    /// </summary>
    public bool IsMainPlayerWeapon()
    {
        return this.OwnerPawn.controller is FPlayerController;
    }

    /// <summary>
    /// Rejects ids below 1000 with an error log, then matches non-skill weapons by their detail
    /// record's iId. The first id match ends the search: it returns the weapon if its primary flag
    /// matches, or logs and returns null if not.
    /// </summary>
    public FWeapon GetWeaponByInstId(int instId,bool isPrimaryWeapon)
    {
        if (instId < 1000)
        {
            FDebug.LogError("GetWeaponByInstId failed, instId=" + instId);
            return null;
        }

        for (int i = 0; i < guns.Length; ++i)
        {
            FWeapon weapon = guns[i].gun;
            if (!guns[i].bSkillWeapon && weapon != null && weapon.Detail!=null && weapon.Detail.iId == instId)
            {
                if (weapon.IsPrimaryWeapon == isPrimaryWeapon)
                {
                    return weapon;
                }
                else
                {
                    FDebug.LogError("weapon.IsPrimaryWeapon=" + weapon.IsPrimaryWeapon + ",isPrimaryWeapon=" + isPrimaryWeapon + ",instId=" + instId);
                    return null;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// Forwards to the current weapon; does nothing when there is none.
    /// </summary>
    public void SwitchWeaponDualMode()
    {
        if (currentWeapon != null)
        {
            currentWeapon.SwitchWeaponDualMode();
        }
    }

    /// <summary>
    /// For each entry in the shared extra attribute list, adds it to every filled non-skill slot;
    /// empty slots and skill weapons are skipped.
    /// </summary>
    public void AddWeaponExParallelAttr()
    {
        int weaponBindLen = guns.Length;
        for(int tempIndex = FWeaponUtil.Instance.ExParallelAttrList.Count, i = 0; i < tempIndex; ++i)
        {
            for (int tempInd = 0; tempInd < weaponBindLen; ++tempInd)
            {
                FWeaponKeyBinder weaponBind = guns[tempInd];
                if (null == weaponBind || weaponBind.bSkillWeapon || null == weaponBind.gun)
                {
                    continue;
                }

                weaponBind.gun.AddParallelAttr(FWeaponUtil.Instance.ExParallelAttrList[i]);
            }
        }
    }

    /// <summary>
    /// Sets the ammo buff flag on filled non-skill weapons only.
    /// </summary>
    public void SetAllWeaponAffectAmmoBuff(bool isAffect)
    {
        for (int i = 0; i < guns.Length; ++i)
        {
            FWeaponKeyBinder weaponBind = guns[i];
            if (null == weaponBind || weaponBind.bSkillWeapon || null == weaponBind.gun)
            {
                continue;
            }
            weaponBind.gun.isAffectAmmoBuff = isAffect;
        }
    }

    /// <summary>
    /// Skips null binders and skill weapons but not empty slots, so an empty slot adds a null to
    /// targetList.
    /// </summary>
    public void CollectAllWeapon(List<object> targetList)
    {
        FWeaponKeyBinder weaponBind = null;
        for (int i = 0; i < guns.Length; ++i)
        {
            weaponBind = guns[i];
            if (null == weaponBind || weaponBind.bSkillWeapon)
            {
                continue;
            }
            targetList.Add(weaponBind.gun);
        }
    }

    /// <summary>
    /// Logs an error and returns false when there is no current weapon; otherwise returns the
    /// weapon's own firing state.
    /// </summary>
    public bool IsCurWeaponFiring()
    {
        if(null == currentWeapon)
        {
            FDebug.LogError("currentWeapon is null");
            return false;
        }

        return currentWeapon.IsFiring();
    }
}

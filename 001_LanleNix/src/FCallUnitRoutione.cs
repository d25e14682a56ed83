/*
 * Spawns each configured spawn item through the level's create-unit manager, applies start
 * animator settings, plays a sound, and times the skill by animLength. CanUse requires the live
 * count below maxCreateNum, an elapsed cooldown, and the manager allowing spawns for UnitType.
 * Once StartSkill sets bRunning, Update adds frame time until animLength, and then OnSkillEnd
 * clears the state and applies the end animator settings. StopSkill ends the skill early the same
 * way. OnUnitDied lowers the live count, and only the setter raises it here.
 */
using UnityEngine;

public class FCallUnitRoutione : FSkillRoutine, ICreateUnitMonitor
{
    //这个配置决定技能在计数的时候要算进哪边的技能释放限额里面
    [Tooltip("参与计数的类型")]
    public FCreateUnitManager.CreateUnitType UnitType;

    [Tooltip("召唤出兵配置")]
    public FTLSpawnItem[] SpawnItems;

    [Tooltip("释放音效")]
    public AudioClip SkillSound;

    [Tooltip("技能开始动画配置")]
    public LanleNix.AnimParameter[] SkillStartAnims;

    [Tooltip("技能结束动画配置")]
    public LanleNix.AnimParameter[] SkillEndAnims;

    /// <summary>
    /// Seconds since StartSkill. Update compares it with animLength, and OnSkillEnd resets it to
    /// zero.
    /// </summary>
    float curTime;
    AudioSource _soundPlayer;

    [Tooltip("最大召唤单位数量")]
    public int maxCreateNum = 1;

    private FCreateUnitManager _createUnitManager;
    private int _createdUnitNum;

    public override void Init(FPawn owner, FWeaponManager weaponMgr, tdrStruct.ResSkillBase skillBase, int skillPower)
    {
        base.Init(owner, weaponMgr, skillBase, skillPower);


        _soundPlayer = GetComponent<AudioSource>();

        FTaskLevel level = FGameManager.Instance.GameLevel as FTaskLevel;
        if (null != level)
        {
            _createUnitManager = level.CreateUnitManager;
        }
    }

    public override bool IsCanToggleCrouch()
    {
        return true;
    }

    public override bool IsInSkillState()
    {
        if (bRunning)
        {
            return true;
        }
        return false;
    }

    public override bool CanUse()
    {
        if (CreatedUnitNum >= maxCreateNum)
        {
            return false;
        }

        // The strict < makes the skill usable at exactly lastUseSkillTime + coolDown; e.g. used at
        // 10 with coolDown 5, it is usable from 15.
        if (Time.time < lastUseSkillTime + coolDown)
        {
            return false;
        }

        if (null == _createUnitManager || !_createUnitManager.CanSpawn(UnitType))
        {
            return false;
        }

        return true;
    }

    protected override void Update()
    {
        base.Update();

        if (!bRunning)
        {
            return;
        }

        curTime += Time.deltaTime;

        // With animLength 2 at 60 frames per second, the end comes on about the 120th running
        // frame. An animLength of zero or less ends the skill on the first running frame.
        if (curTime >= animLength)
        {
            OnSkillEnd();
        }

    }

    void RunAnim(LanleNix.AnimParameter[] param)
    {
        // Nothing is applied without an animator; StartSkill assigns ownerAnimator before running
        // the start settings.
        if (param == null || param.Length == 0 || null == ownerAnimator)
        {
            return;
        }

        int i;
        for (i = 0; i < param.Length; i++)
        {
            if (param[i].propertyType == LanleNix.AnimPropertyType.PROPERTY_TYPE_BOOL)
            {
                ownerAnimator.SetBool(param[i].propertyName, param[i].boolValue);
            }
            else if (param[i].propertyType == LanleNix.AnimPropertyType.PROPERTY_TYPE_INT)
            {
                ownerAnimator.SetInteger(param[i].propertyName, param[i].intValue);
            }
            else
            {
                // Types other than bool and int are only logged, so the remaining entries still
                // apply.
                FDebug.Log("=Unkown propertyType=" + param[i].propertyType);
            }
        }
    
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();

        // Clearing bRunning stops Update from counting, and resetting curTime lets the next use
        // start from zero.
        bRunning = false;

        curTime = 0;

        RunAnim(SkillEndAnims);
    
    }

    public override bool StopSkill()
    {
        // An already stopped skill reports success without replaying the end settings.
        if (!bRunning) return true;

        OnSkillEnd();
        return true;
    }

    public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
    {
        if (_createUnitManager == null)
        {
            return 0.0f;
        }

        bRunning = true;

        ownerAnimator = animator;
        RunAnim(SkillStartAnims);

        lastUseSkillTime = Time.time;

        if (null != SpawnItems && SpawnItems.Length > 0)
        {
            int i;
            for (i = 0; i < SpawnItems.Length; i++)
            {
                // One CreateUnit call per array entry, each passing this routine as the monitor
                // that OnUnitDied later answers to.
                _createUnitManager.CreateUnit(ownerPawn, this, SpawnItems[i]);
            }
        }

        if (FGlobalMiscData.IsPlaySound && null != _soundPlayer && null != SkillSound)
        {
            _soundPlayer.PlayOneShot(SkillSound);
        }

        base.StartSkill(target, animator, destPos);

        SendConfirmSkill(Vector3.zero, 0);

        // The returned animLength matches the time Update waits before ending the skill.
        return animLength;
    }

    public int CreatedUnitNum
    {
        get
        {
            return _createdUnitNum;
        }
        set
        {
            _createdUnitNum = value;
        }
    }

    public void OnUnitDied(FPawn createdPawn)
    {
        _createdUnitNum--;
    }
}

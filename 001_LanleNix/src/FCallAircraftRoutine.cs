/*
 * Calls an aircraft through the level's aircraft manager, gated by a live-unit count, a cooldown
 * and the manager's own spawn check. Init takes the manager from the current level only when that
 * level is an FTaskLevel; without it the skill can neither be used nor started. StartSkill stamps
 * the use time, asks for a ROLE aircraft for player pawns or an ENEMY aircraft for bot pawns, then
 * confirms the skill and reports zero duration. OnUnitDied lowers the live count, and only the
 * setter raises it here.
 */
using UnityEngine;

public class FCallAircraftRoutine : FSkillRoutine, ICreateUnitMonitor
{
    //这个配置决定技能在计数的时候要算进哪边的技能释放限额里面
    [Tooltip("参与计数的类型")]
    public FCreateUnitManager.CreateUnitType UnitType;

    public int npcResId;

    [Tooltip("最大召唤无人机数量")]
    public int maxAircraftNum = 1;

    private FAircraftManager _aircraftManager;
    private int _createdUnitNum;

    public override void Init(FPawn owner, FWeaponManager weaponMgr, tdrStruct.ResSkillBase skillBase, int skillPower)
    {
        base.Init(owner, weaponMgr, skillBase, skillPower);

        FTaskLevel level = FGameManager.Instance.GameLevel as FTaskLevel;
        if (null != level)
        {
            _aircraftManager = level.AircraftManager;
        }
    }

    public override bool IsCanToggleCrouch()
    {
        return true;
    }

    public override bool CanUse()
    {
        if (CreatedUnitNum >= maxAircraftNum)
        {
            return false;
        }

        // Uses <=, so the skill stays blocked at exactly lastUseSkillTime + coolDown; e.g. used at
        // 10 with coolDown 5, it becomes usable only after 15.
        if (Time.time <= lastUseSkillTime + coolDown)
        {
            return false;
        }

        if (null == _aircraftManager || !_aircraftManager.CanSpawn())
        {
            return false;
        }

        return true;
    }

    public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
    {
        if (_aircraftManager == null)
        {
            return 0.0f;
        }

        // A pawn that is neither player nor bot calls no aircraft and keeps its old use time, yet
        // base.StartSkill and the confirm still run.
        if (ownerPawn is FPlayerPawn)
        {
            //进行计数
            lastUseSkillTime = Time.time;

            _aircraftManager.CallAircraft(ownerPawn, this, AircraftType.ROLE, duration, npcResId);
        }
        else if (ownerPawn is FBotPawn)
        {
            //进行计数
            lastUseSkillTime = Time.time;

            _aircraftManager.CallAircraft(ownerPawn, this, AircraftType.ENEMY, duration, npcResId);
        }

        base.StartSkill(target, animator, destPos);

        SendConfirmSkill(Vector3.zero, 0);

        return 0.0f;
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

/*
 * Casts one skill from the controller's weapon manager at a target pawn and waits for it to
 * finish. Start checks the index, the target, the skill's own usability check and an optional
 * range. It then turns the unit as the skill table record directs, casts, and registers the serial
 * number and enemy with a network controller. Update reports Success once the skill state returns
 * to ready, cooldown or none. Stop finishes the serial, stops the skill and clears the fields.
 */
using System;
using UnityEngine;

// 参数
public class FUseSkillParam : FAbilityParam {
	public FPawn target = null;//施放目标单位
	public Vector3 targetPos;//施放目标坐标
	public int skillIndex = -1;//施放技能在列表中的索引
    public bool checkRange = false;//是否检查施放距离
    public float skillRange;//施放到达位置的距离，攻击技能会有不同的距离
    public uint serialNumber;
}


public class FUseSkillAbility : FAbility {
	public FUseSkillAbility(FAIController c) : base(c) {
	}

    protected FPawn skillTarget = null;
    protected Vector3 skillPosition;
    protected bool checkRange = false;
    protected bool isSkillRunning = false;
    protected float skillRange;
    protected uint serialNumber;
    public LanleNix.SkillBase skill = null;
	
	protected int skillIndex = -1;
    protected float skillDuration = 1.0f;
	public override bool Init(FAbilityParam in_param) {
		if(!(in_param is FUseSkillParam)) {
			return false;
		}
		
		FUseSkillParam param = in_param as FUseSkillParam;
		skillIndex = param.skillIndex;
        skillTarget = param.target;
        skillPosition = param.targetPos;
        checkRange = param.checkRange;
        skillRange = param.skillRange;
        // serverNotify goes to both CanUseSkill and Cast in Start, and the server receive time
        // goes to Cast.
        serverNotify = param.serverNotify;
        this.serialNumber = param.serialNumber;
        this.recvAbilityServerTime = param.serverMSTime;
		return true;
	}

    public override bool Start() {
        isSkillRunning = false;
        
        LanleNix.SkillBase s = null;
		if(skillIndex < 0 || skillIndex >= Controller.MyWeaponManager.skillList.Count) {
			return false;
		}
		
		if(skillTarget == null ||
            skillTarget.GetController() == null) {
			return false;
		}

        s = Controller.MyWeaponManager.skillList[skillIndex];

        if (s == null || !s.CanUseSkill(skillTarget.GetController().gameObject, Vector3.zero, serverNotify))
        {
            return false;
        }

        if(checkRange)
        {
            Vector3 selfPos = Controller.transform.position;
            Vector3 targetPos = skillTarget.GetController().transform.position;
            // Comparing squared distances avoids a square root; e.g. skillRange 5 allows up to 25,
            // so a squared distance of 30 is refused.
            float distanceSqr = Vector3.SqrMagnitude(selfPos - targetPos);
            // With checkRange set, the cast is refused when the target is farther than skillRange.
            if (distanceSqr > skillRange * skillRange)
            {
                return false;
            }
        }

        skill = s;

        GameObject skillTargetObj = skillTarget.GetController().gameObject;

        tdrStruct.ResSkillBase skillBase = FTableMgr.Instance.skillBaseTable.FindRecord(skill.skillId);

        if (skillBase != null)
        {
            // iIsRoateToTarget 0 leaves the facing unchanged; 1 faces skillPosition, not the
            // target object, at the unit's own height; 2 copies the rotation of the bunker being
            // attacked or, failing that, of the spawn point.
            switch (skillBase.iIsRoateToTarget)
            {
                case 0:
                    break;
                case 1:
                    Vector3 skillTargetPos = new Vector3(skillPosition.x, Controller.transform.position.y, skillPosition.z);
                    Controller.transform.LookAt(skillTargetPos);
                    break;
                case 2:
                    // Case 2 expects Controller to be an FNetController, whose bunker and
                    // spawn-point fields it reads.
                    FNetController netController = Controller as FNetController;
                    if (netController.curAttackingBunker != null)
                    {
                        netController.transform.rotation = Controller.curAttackingBunker.transform.rotation;
                    }
                    else if (netController.spawnPointInfo != null)
                    {
                        netController.transform.rotation = new Quaternion(netController.spawnPointInfo.rotation.x, netController.spawnPointInfo.rotation.y, netController.spawnPointInfo.rotation.z, netController.spawnPointInfo.rotation.w);
                    }
                    break;
            }
        }
        skill.Cast(skillTargetObj, skillPosition, serverNotify, serialNumber, recvAbilityServerTime);


        isSkillRunning = true;

        FNetController controller = Controller as FNetController;
        if (controller != null)
        {
            // StartSkill, SetEnemy and curAttackTarget apply only to network controllers; other
            // controllers just cast.
            controller.StartSkill(this.serialNumber);
            controller.SetEnemy(skillTargetObj);
            controller.curAttackTarget = skillTargetObj;
        }

        return true;
	}
	
	public override FAbility.ERunningState Update() {
		if(!isSkillRunning) {
			return FAbility.ERunningState.Failure;
		}

        LanleNix.SkillBase.SkillState skillState = skill.GetState();

        // Any other state counts as the skill still playing, so the ability keeps Running.
        if (skillState == LanleNix.SkillBase.SkillState.SkillState_Ready
            || skillState == LanleNix.SkillBase.SkillState.SkillState_CoolDown
            || skillState == LanleNix.SkillBase.SkillState.SkillState_None
            )
        {
            return FAbility.ERunningState.Success;
        }

        return ERunningState.Running;
	}
	
	public override void Stop() {

        FNetController controller = Controller as FNetController;
        if (controller != null)
        {
            // FinishSkill must run before serialNumber is zeroed below, since it is given that
            // serial.
            controller.FinishSkill(this.serialNumber);
        }
        
        if (skill != null)
        {
            skill.Stop();
        }
        skill = null;
		isSkillRunning = false;
        skillTarget = null;
        skillIndex = -1;
        checkRange = false;
        serialNumber = 0;
    }

    public override void Pause(bool paused)
    {
        base.Pause(paused);
        // While paused the skill is stopped; on resume isSkillRunning is cleared, so the next
        // Update reports Failure instead of resuming the cast.
        if (isSkillRunning)
        {
            if (paused)
            {
                if (Controller.MyWeaponManager != null)
                {
                    skill.Stop();
                }
            }
            else
            {
                isSkillRunning = false;
            }
        }

    }

}

/*
 * Drives a lansquenet pawn's free-shoot skill. OnStart checks that the pawn is a lansquenet with a
 * base table record, then notifies the free-shoot attribute trigger. OnUpdate stays Running while
 * the weapon manager is in a skill state. During the special shoot skill it picks the first enemy
 * found and turns the offline controller toward it. When the skill state ends it clears that
 * target and succeeds, and Aimingpoint turns the AI toward a point and sets the animator's aim
 * blend values.
 */
using protocol;
using System.Collections.Generic;
using tdrStruct;
using UnityEngine;

public class UseSkillByLansquenent : FKAction
{
    public override void OnStart()
    {
        base.OnStart();

        FLansquenetPawn pawn = aiController.MyPawn as FLansquenetPawn;
        if (pawn == null)
        {
            FDebug.LogError("lpawn is null");
            return;
        }
        // The record only needs to exist; a missing one ends OnStart without triggering the skill.
        var resBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(pawn.lansquenetResId);
        if (resBase == null)
        {
            FDebug.LogForDebug("lanscfg is null, lpawn.lansquenetResId=" + pawn.lansquenetResId);
            return;
        }
        var p = aiController.MyPawn as FRefinablePawn;
        // Passes the free-shoot attribute id and the pawn's own ID.
        p.NotifyTriggerParrallelAttr((int)FEAttributeDefine.SET_LANSQUENET_FREE_SHOOT, p.PawnID);
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (aiController.MyPawn.weaponManager.IsInSkillState())
        {
            if (aiController.MyPawn.weaponManager.GetCurUsingSkill() == (int)EItemPartType.EItemPartType_LansquenetSpecialShoot)
            {
                FOfflinePlayerAIController offlineController = aiController as FOfflinePlayerAIController;
                if (offlineController == null) 
                {
                    FDebug.LogError("offlinecontroller is null");
                    return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
                }
                // The first tick picks a target, the first enemy returned for this team, and later
                // ticks turn toward it. If no enemy is found, the search repeats on the next tick.
                if (offlineController.fireObject == null)
                {
                    List<FPawn> pawnList = new List<FPawn>();
                    FMatchMsgDispatcher.FindEnemey(pawnList, offlineController.teamNum);
                    if (pawnList.Count > 0)
                    {
                        offlineController.fireObject = pawnList[0].gameObject;
                    }
                }
                else
                {
                    offlineController.SetPlayerRotation(offlineController.fireObject.transform.position - offlineController.gameObject.transform.position); 
                }
            }
            // Any skill state keeps the task running, even when the current skill is a different
            // one.
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }
        FOfflinePlayerAIController offlineController1 = aiController as FOfflinePlayerAIController;
        if (offlineController1 == null)
        {
            FDebug.LogError("offlinecontroller1 is null");
        }
        else
        {
            // Cleared so the next skill run searches for a new enemy.
            offlineController1.fireObject = null;
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;

    }

    public void Aimingpoint(Vector3 aimPoint)
    {
        Vector3 targetDir = aimPoint - aiController.transform.position;
        // Zeroing the height keeps the body turn to yaw only.
        targetDir.y = 0;
        aiController.transform.rotation = Quaternion.LookRotation(targetDir);

        // 头部朝向
        float aimX = myAnimator.GetFloat("AimX");
        float aimY = myAnimator.GetFloat("AimY");
        float cachedAimX = aimX;
        float cachedAimY = aimY;

        // 计算头部位置
        Vector3 heading = aiController.MyPawn.GetHeadPostion();

        // Aim direction is measured from the head, so the blend values describe where the head
        // must look.
        var dir = aimPoint - heading;

        // The angle in degrees that maps to a blend value of 1.
        const float maxAngle = 45;

        Vector3 projectUp = Vector3.Project(dir, this.gameObject.transform.up);
        Vector3 projectRight = Vector3.Project(dir, this.gameObject.transform.right);
        Vector3 projectForward = Vector3.Project(dir, this.gameObject.transform.forward);

        Vector3 tarForward = projectForward + projectUp;
        // The vertical angle lies between the forward part of the direction and the forward part
        // plus the up part, using this task's own gameObject axes. Example: 1 up and 1 forward
        // gives 45 degrees, so AimY is 1; 0.5 up gives about 26.6 degrees, so AimY is about 0.59.
        // Values are not clamped, so a steeper aim goes past 1.
        float projectUp_angle = Vector3.Angle(projectForward, tarForward);
        float projectUp_flag = Vector3.Dot(projectUp, this.gameObject.transform.up);
        bool product_flag = false;
        // A downward aim makes the up projection point against transform.up, so the value is
        // negated.
        if (projectUp_flag < 0)
        {
            product_flag = true;
        }
        cachedAimY = projectUp_angle / maxAngle;
        if (product_flag)
        {
            cachedAimY = -cachedAimY;
        }

        Vector3 tarRight = projectForward + projectRight;
        // The horizontal angle is found the same way with the right axis, and is negative when the
        // point lies to the left.
        float projectRight_angle = Vector3.Angle(projectForward, tarRight);
        float projectRight_flag = Vector3.Dot(projectRight, this.gameObject.transform.right);
        bool product_flag_right = false;
        if (projectRight_flag < 0)
        {
            product_flag_right = true;
        }
        cachedAimX = projectRight_angle / maxAngle;
        if (product_flag_right)
        {
            cachedAimX = -cachedAimX;
        }
        myAnimator.SetFloat("AimX", cachedAimX);
        myAnimator.SetFloat("AimY", cachedAimY);
    }
}

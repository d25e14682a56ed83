/*
 * Heals pawns when a skill runs. Execute may first replace the flat addHp with a value computed
 * from the skill's environment. On a server notify it forwards the skill to the owner's network
 * controller. It then picks the recipients by addHpType and passes each one to AddHp. AddHp skips
 * null or dead pawns, applies the heal only for locally started calls, can send a per-target skill
 * result, and attaches a pooled particle effect to the pawn. The team mode either heals the
 * owner's partner in lansquenet PK, or heals the local player and every living pawn in
 * LansquenetList and sends one batched result.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using protocol;
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// 
    /// 增加HP技能特效
    /// 
    /// </summary>
    public class SkillEffectAddHp : SkillEffect
    {
        /// <summary>
        /// Chooses who receives the heal; SerializeToXml stores it as its integer value, Self=0
        /// through PlayerTeamMembers=3.
        /// </summary>
        public enum AddHpType
        {
            Self,
            Target,
            SelfAndTarget,
            PlayerTeamMembers
        }

        /// <summary>
        /// Flat heal amount. When IsAddbySkillPower is set, each Execute overwrites it, so it holds
        /// the last computed amount afterwards.
        /// </summary>
        public int addHp = 0;
        public bool IsAddbySkillPower = false;   //添加的hp是否跟技能强度有关
        [Tooltip("给谁增加HP")]
        public AddHpType addHpType = AddHpType.Self;
        [Tooltip("加血粒子效果")]
        public GameObject healEffectTemplate = null;//加血粒子效果

        public override bool Execute(bool isServerNotify = false)
        {
            // The base Execute runs even when parentSkill is missing and the method returns false.
            base.Execute(isServerNotify);

            if (null == parentSkill)
            {
                FFileLogger.LogError("SkillEffectReborn::Execute\tparentSkill == null");
                return false;
            }

            // The (int) cast drops any fraction; for example 101 × 1.5 = 151.5 becomes 151.
            if (IsAddbySkillPower)
                addHp = (int)(parentSkill.skillEnv.skillValue * parentSkill.skillEnv.skillvalue1);

            // On a server notify the heal itself is not applied here (see AddHp); the skill's
            // serial number and step go to the FNetController, which replays the skill there.
            if ( isServerNotify && parentSkill.OwnerPawn != null && parentSkill.OwnerPawn.GetController() != null )
            {
                FNetController controller = parentSkill.OwnerPawn.GetController() as FNetController;
                if (controller != null)
                {
                    controller.ExecEffect_Skill(parentSkill.SerialNumber, parentSkill.Step);
                }
            }         
            // This report uses the computed amount before any recipient is checked, so it is sent
            // even if every recipient later turns out null or dead.
            if(parentSkill.OwnerPawn is FLansquenetPawn)
            {
                FGameManager.Instance.DesertStar.OnLansMakeHealHp(parentSkill.skillId, addHp);
            }
            switch (addHpType)
            {
                case AddHpType.Self:
                    AddHp(isServerNotify, addHp, parentSkill.OwnerPawn, parentSkill.OwnerPawn, true);
                    break;
                case AddHpType.SelfAndTarget:
                    // In SelfAndTarget the owner is healed even when skillTarget is missing; only
                    // the target half is logged as an error.
                    AddHp(isServerNotify, addHp, parentSkill.OwnerPawn, parentSkill.OwnerPawn, true);
                    if (null != parentSkill.skillTarget)
                    {
                        // The pawn is looked up among skillTarget's children and may be null;
                        // AddHp logs that case and returns.
                        FPawn targetPawn = parentSkill.skillTarget.GetComponentInChildren<FPawn>();
                        AddHp(isServerNotify, addHp, targetPawn, parentSkill.OwnerPawn, true);
                    }
                    else
                    {
                        FFileLogger.LogError(string.Format("SkillEffectReborn::Execute\tnull == parentSkill.skillTarget addHpType:{0}", addHpType));
                    }
                    break;
                case AddHpType.Target:
                    if (null != parentSkill.skillTarget)
                    {
                        FPawn targetPawn = parentSkill.skillTarget.GetComponentInChildren<FPawn>();
                        AddHp(isServerNotify, addHp, targetPawn, parentSkill.OwnerPawn, true);
                    }
                    else
                    {
                        FFileLogger.LogError(string.Format("SkillEffectAddHp::Execute\tnull == parentSkill.skillTarget addHpType:{0}", addHpType));
                    }
                    break;
                case AddHpType.PlayerTeamMembers:
                    // The team mode collects its own results, so the per-target skill result is
                    // not sent from this call.
                    PlayerTeamAddhealth(isServerNotify, addHp, parentSkill.OwnerPawn);
                    break;
            }

            // Returns true even when a recipient was missing, since those cases are only logged.
            return true;
        }

        /// <summary>
        /// Two paths: in lansquenet PK only the owner's partnerPawn is healed; otherwise the local
        /// player's pawn and its LansquenetList pawns are healed and reported in one message.
        /// </summary>
        private void PlayerTeamAddhealth( bool isServerNotify, int hp, FPawn sourcePawn)
        {
            if ( FPVPManger.Instance.IsLansquenetPK() )
            {
                bool isDelayReborn = true;
                // The flag is passed to AddHp as isSendSkillResult, so a sim-pawn owner heals its
                // partner without sending a per-target result.
                if(parentSkill.OwnerPawn.IsSimPawn())
                {
                    isDelayReborn = false;
                }
                
                FPawn LanCompaion = null;
               
                FLansquenetPawn targetPawn_lans = parentSkill.OwnerPawn as FLansquenetPawn;
                if (targetPawn_lans != null)
                {
                    LanCompaion = targetPawn_lans.partnerPawn;
                }
                // A missing partner is only logged here; AddHp then logs again and returns without
                // healing.
                if(LanCompaion == null)
                {
                   FDebug.LogForDebug("PlayerTeamAddhealth failed, targetPawn is null! parentSkill.OwnerPawn=" + parentSkill.OwnerPawn);
                }
                AddHp(isServerNotify, addHp, LanCompaion, parentSkill.OwnerPawn, isDelayReborn);
            }
            else
            {
                if (FPlayerController.Instance == null)
                {
                    FDebug.LogError("FplayerController is null");
                    return;
                }
                // AddHp is called with isSendSkillResult false; one entry per pawn is collected
                // here and sent as a single heal result at the end.
                List<CSMatchSkillResultData> _data = new List<CSMatchSkillResultData>();
                //己方
                AddHp(isServerNotify, addHp, FPlayerController.Instance.MyPawn, sourcePawn, false);
                FPawn targetPawn = FPlayerController.Instance.MyPawn;
                if (null != targetPawn)
                {
                    CSMatchSkillResultData result = new CSMatchSkillResultData();
                    result.iTargetId = targetPawn.GetID();
                    result.iDamage = addHp;
                    // The entry is added whenever MyPawn exists, and bKilled reflects isDead after
                    // the heal attempt.
                    result.bKilled = targetPawn.isDead ? (byte)1 : (byte)0;
                    Utility.ToProtoPos(result.stPosition, targetPawn.GetHeadPostion());
                    _data.Add(result);
                }
                //佣兵
                List<FAIController> list = FPlayerController.Instance.LansqunetMgr.LansquenetList;
                for (int i = 0; i < list.Count;i++)
                {
                    // Only non-null, living pawns in the list are healed and reported.
                    if (list[i] != null && list[i].MyPawn != null && !list[i].MyPawn.isDead)
                    {
                        targetPawn = list[i].MyPawn;
                        AddHp(isServerNotify, addHp, list[i].MyPawn, sourcePawn, false);
                        if (null != targetPawn)
                        {
                            CSMatchSkillResultData result = new CSMatchSkillResultData();
                            result.iTargetId = targetPawn.GetID();
                            result.iDamage = addHp;
                            result.bKilled = targetPawn.isDead ? (byte)1 : (byte)0;
                            Utility.ToProtoPos(result.stPosition, targetPawn.GetHeadPostion());
                            _data.Add(result);
                        }
                    }
                }

                //发送技能结果
                if (null != sourcePawn && null != sourcePawn.controller && null != sourcePawn.controller.actionSender)
                {
                    // If sourcePawn, its controller or its actionSender is missing, the collected
                    // results are not sent.
                    sourcePawn.controller.actionSender.SendSkillResult(parentSkill.skillId, CSDamageType.CSDAMAGETYPE_HEALHP, _data, sourcePawn.transform.position);
                }
            }
        }

        /// <summary>
        /// Shared by every mode: it applies the heal, then an optional skill result, then the
        /// visual effect, in that order.
        /// </summary>
        private void AddHp(bool isServerNotify, int hp, FPawn targetPawn, FPawn sourcePawn, bool isSendSkillResult)
        {
            if (null == targetPawn)
            {
                FFileLogger.LogError("SkillEffectAddHp::AddHp\tnull == targetPawn");
                return;
            }

            // Dead pawns get neither a heal, a result, nor the effect.
            if (targetPawn.isDead)
                return;

            // On a server notify only the result and the visual effect run here.
            if (!isServerNotify)
            {
                targetPawn.HealDamage(hp, sourcePawn);
            }

            if (isSendSkillResult)
            {
                SendSkillResult(sourcePawn, targetPawn, parentSkill.skillId, hp, DamageType.DAMAGETYPE_HEAL);
            }

            if (null != healEffectTemplate)
            {
                try
                {
                    // The effect comes from the Effect pool; if spawning fails the error is logged
                    // and no effect is shown, but the heal has already been applied.
                    GameObject healEffect = FPoolUtils.Spawn(healEffectTemplate, EPoolType.Effect);
                    if (null == healEffect)
                    {
                        FFileLogger.LogError("SkillEffectAddHp::AddHp\tnull == healEffect");
                        return;
                    }
                    // Registering the effect with the pawn lets the pawn despawn it.
                    targetPawn.AddDespawnEffect(healEffect);
                    // With a parent and a zero local pose, the effect sits at the pawn's origin
                    // and follows it.
                    healEffect.transform.parent = targetPawn.transform;
                    healEffect.transform.localPosition = Vector3.zero;
                    healEffect.transform.localEulerAngles = Vector3.zero;

                    ParticleSystem ps = healEffect.GetComponent<ParticleSystem>();
                    if (null != ps)
                    {
                        // Stop before Play restarts a reused pooled particle system from the
                        // start.
                        ps.Stop();
                        ps.Play();
                    }
                }
                catch (Exception ex)
                {
                    // Errors while playing the effect are logged and not rethrown, so Execute
                    // still returns true.
                    FFileLogger.LogError(string.Format("SkillEffectAddHp::AddHp play healEffect error!ex.StackTrace:{0}\r\nex.Message:{1}", ex.StackTrace, ex.Message));
                }
            }
        }

        /// <summary>
        /// Only addHp and addHpType are written; IsAddbySkillPower and healEffectTemplate are not
        /// serialized, and the node is attached only when parent is non-null.
        /// </summary>
        public override void SerializeToXml(XmlDocument doc, XmlElement parent)
        {
            XmlElement nodeNew = doc.CreateElement(GetType().Name);
            nodeNew.SetAttribute("addHp", addHp.ToString());
            nodeNew.SetAttribute("addHpType", ((int)addHpType).ToString());
            if (null != parent)
            {
                parent.AppendChild(nodeNew);
            }
        }
    }
}

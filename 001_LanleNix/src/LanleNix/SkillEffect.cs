using System.Collections.Generic;
using System.Xml;
using protocol;
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// Base of every skill effect: the logic a skill stage runs once its effect time comes.
    /// A stage calls Execute once, RealUpdate on each later frame of the stage, and Finished when
    /// the stage stops its component. Sync data stored from the server is replayed by the next
    /// Execute and dropped by Finished.
    /// </summary>
    public class SkillEffect : MonoBehaviour
    {
        private SkillBase _parentSkill;

        /// <summary>
        /// The skill this effect belongs to: the SkillBase on this object or the nearest one above
        /// it, unless one was set.
        /// </summary>
        public SkillBase parentSkill
        {
            get
            {
                if (_parentSkill == null)
                {
                    _parentSkill = GetComponentInParent<SkillBase>();
                }
                return _parentSkill;
            }
            set { _parentSkill = value; }
        }

        /// <summary>
        /// The server's data for this step, stored by StorageSkillSyncData for a simulated cast.
        /// </summary>
        protected CSNewSkillSyncData skillEffectSyncData;

        public virtual void Start()
        {
        }

        public virtual void Update()
        {
        }

        protected virtual void OnDestroy()
        {
            _parentSkill = null;
        }

        public virtual bool Execute(bool isServerNotify = false)
        {
            return true;
        }

        public virtual void RealUpdate(float dt)
        {
        }

        public virtual void Finished()
        {
            skillEffectSyncData = null;
        }

        public virtual bool CanUseSkill()
        {
            return true;
        }

        public virtual void SerializeToXml(XmlDocument doc, XmlElement parent)
        {
            XmlElement xmlelem = doc.CreateElement(GetType().Name);
            if (parent != null)
            {
                parent.AppendChild(xmlelem);
            }
        }

        /// <summary>
        /// Fills the data a new-sync cast sends for this step. Effects with nothing to send leave
        /// the default type and return 0.
        /// </summary>
        public virtual int BuillNewSkillSyncData(ref NewSkillSynType syncType, ref CSNewSkillSyncData syncData)
        {
            syncData.construct((long)syncType);
            return 0;
        }

        public virtual void StorageSkillSyncData(NewSkillSynType syncType, CSNewSkillSyncData syncData)
        {
            skillEffectSyncData = syncData;
        }

        public virtual void StorageSkillEfecctSetSyncData(short effectCount, CSNewSkillEffectSetData[] effectList)
        {
            if (effectList == null || effectCount <= 0 || effectList[0] == null)
            {
                return;
            }
            StorageSkillSyncData((NewSkillSynType)effectList[0].chSyncDataType, effectList[0].stNewSkillData);
        }

        /// <summary>
        /// Reports one hit of a skill to the server through the attacker's action sender, or the
        /// target's when there is no attacker.
        /// </summary>
        public static void SendSkillResult(FPawn sourcePawn, FPawn targetPawn, int skillId, int damage, DamageType damageType)
        {
            if (targetPawn == null)
            {
                return;
            }
            FPawn senderPawn = sourcePawn != null ? sourcePawn : targetPawn;
            if (senderPawn.controller == null || senderPawn.controller.actionSender == null)
            {
                return;
            }
            CSMatchSkillResultData result = new CSMatchSkillResultData();
            result.iTargetId = targetPawn.GetID();
            result.iDamage = damage;
            result.bKilled = targetPawn.isDead ? (byte)1 : (byte)0;
            Utility.ToProtoPos(result.stPosition, targetPawn.GetHeadPostion());
            List<CSMatchSkillResultData> results = new List<CSMatchSkillResultData>();
            results.Add(result);
            senderPawn.controller.actionSender.SendSkillResult(skillId, (CSDamageType)damageType, results, senderPawn.transform.position);
        }
    }
}

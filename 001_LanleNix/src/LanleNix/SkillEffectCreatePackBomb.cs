/*
 * Drops a time bomb at the skill owner's position and configures its FTimeBomb with the owner,
 * hostile targeting and a fixed damage of 10000. Its explosion and attenuation settings come from
 * SkillRangeTable, keyed by the skill id. A player owner also keeps a reference to the bomb in
 * timebomb.
 */
using UnityEngine;
using tdrStruct;

namespace LanleNix
{
    public class SkillEffectCreatePackBomb : SkillEffect
    {
        public GameObject BombObjectPrefab;

        /// <summary>
        /// Returns true on every path, including a missing prefab or a failed instantiation.
        /// </summary>
        public override bool Execute(bool isServerNotify = false)
        {
            if (null != BombObjectPrefab)
            {
                GameObject BombObject = Instantiate(BombObjectPrefab);
                if (null == BombObject)
                {
                    return true;
                }
                BombObject.transform.position = parentSkill.OwnerPawn.gameObject.transform.position;
                FTimeBomb bombController = BombObject.GetComponent<FTimeBomb>();
                // The owner is linked before the FTimeBomb is checked, so a prefab without
                // FTimeBomb stores null in timebomb.
                FPlayerPawn player = parentSkill.OwnerPawn as FPlayerPawn;

                if(player != null)
                {
                    player.timebomb = bombController;
                }
                if (bombController != null)
                {
                    bombController.ownerPawn = parentSkill.OwnerPawn;
                    bombController.SetTargetType(FTimeBomb.TargetType.TT_HOSTILE);
                    bombController.damage = 10000;

                    int itemResId = parentSkill.skillId;
                    RecordTable<ResSkillRange> SkillRangeTable = FTableMgr.Instance.SkillRangeTable;
                    // Without a table row the radius and attenuation keep their prefab values.
                    // With a row, PVP mode selects the PVP columns and other modes the plain ones.
                    if (SkillRangeTable.ContainsKey(itemResId))
                    {
                        bool isPVP = FGlobalMiscData.Instance.IsPVPMode();
                        ResSkillRange record = SkillRangeTable.FindRecord(itemResId);
                        bombController.explosionRadius = isPVP ? record.fPVPMaxRadius : record.fMaxRadius;
                        bombController.AttenuationType = isPVP ? (SkillAttenuationType)record.iPVPAttenuationType : (SkillAttenuationType)record.iAttenuationType;
                        bombController.AttenuationRadius = isPVP ? record.fPVPAttenuationRadius : record.fAttenuationRadius; ;
                        bombController.MaxAttenuation = isPVP ? record.fPVPMaxAttenuation : record.fMaxAttenuation; ;
                    }
                }
            }
            return true;
        }
    }
}

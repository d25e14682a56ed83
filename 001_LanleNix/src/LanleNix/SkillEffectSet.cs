/*
 * Runs several skill effects as one, passing each call on to the non-null entries of effects in
 * array order. Sync entries go out and come back in that same order, so both directions skip null
 * slots alike.
 */
using System;
using protocol;

namespace LanleNix
{
    /// <summary>
    /// A skill effect made of several effects run together in one stage; a new-sync cast sends
    /// one sync entry per effect.
    /// </summary>
    public class SkillEffectSet : SkillEffect
    {
        public SkillEffect[] effects = new SkillEffect[0];

        /// <summary>
        /// True when at least one child's Execute returned true; an empty or all-null array gives
        /// false, and the base result does not count.
        /// </summary>
        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);
            bool ret = false;
            // No early exit: every child executes even after one has returned true.
            for (int i = 0; i < effects.Length; i++)
            {
                if (effects[i] != null && effects[i].Execute(isServerNotify))
                {
                    ret = true;
                }
            }
            return ret;
        }

        public override void RealUpdate(float dt)
        {
            for (int i = 0; i < effects.Length; i++)
            {
                if (effects[i] != null)
                {
                    effects[i].RealUpdate(dt);
                }
            }
        }

        public override void Finished()
        {
            for (int i = 0; i < effects.Length; i++)
            {
                if (effects[i] != null)
                {
                    effects[i].Finished();
                }
            }
            // Children finish first; the base call then drops the set's own stored sync data.
            base.Finished();
        }

        public override bool CanUseSkill()
        {
            for (int i = 0; i < effects.Length; i++)
            {
                if (effects[i] != null && !effects[i].CanUseSkill())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fills one entry per effect, as many as the array holds, and sets effectCount to the
        /// number filled.
        /// </summary>
        public void BuillNewSkillEffectSetSyncData(ref Int16 effectCount, ref CSNewSkillEffectSetData[] effectArray)
        {
            effectCount = 0;
            // With effects [A, null, B] and an array of length 1, only A's entry is written and
            // effectCount ends at 1.
            for (int i = 0; i < effects.Length && effectCount < effectArray.Length; i++)
            {
                if (effects[i] == null)
                {
                    continue;
                }
                // Each child starts from SyncEffect; the base build keeps it, while an override
                // may change it before it is stored as sbyte.
                NewSkillSynType syncType = NewSkillSynType.SyncEffect;
                CSNewSkillSyncData syncData = new CSNewSkillSyncData();
                effects[i].BuillNewSkillSyncData(ref syncType, ref syncData);
                CSNewSkillEffectSetData setData = new CSNewSkillEffectSetData();
                setData.chSyncDataType = (sbyte)syncType;
                setData.stNewSkillData = syncData;
                effectArray[effectCount] = setData;
                effectCount++;
            }
        }

        /// <summary>
        /// Hands each server entry to the effect in the same place.
        /// </summary>
        public override void StorageSkillEfecctSetSyncData(short effectCount, CSNewSkillEffectSetData[] effectList)
        {
            if (effectList == null)
            {
                return;
            }
            int n = 0;
            // n counts server entries and moves only for non-null children, so with [A, null, B]
            // entry 0 goes to A and entry 1 to B.
            for (int i = 0; i < effects.Length && n < effectCount && n < effectList.Length; i++)
            {
                if (effects[i] == null)
                {
                    continue;
                }
                if (effectList[n] != null)
                {
                    effects[i].StorageSkillSyncData((NewSkillSynType)effectList[n].chSyncDataType, effectList[n].stNewSkillData);
                }
                // A null entry still uses up its slot, keeping later children aligned.
                n++;
            }
        }
    }
}

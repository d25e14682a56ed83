/*
 * Builds a ResBuffCfg record by hand, puts it in the game's table manager and drives FBuffMgr on
 * an inactive pawn, counting time in player-loop frames. The tests follow max health as layers
 * stack, hold at the cap of 2 and fall back on expiry, add a crit modification beside the health
 * one, and check a pooled buff particle that is spawned again after its first copy was destroyed.
 */
using System;
using tdrStruct;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Battle
{
    // A buff applied through the buff manager: its layers stack to the record's maximum, a
    // further application only restarts its time, and when the time runs out the manager removes
    // it and every layer's change is taken back.
    public class BuffTests
    {
        const int BuffId = 9001;

        // One ResBuffCfg table record as the table files hold it (little-endian, fixed slots):
        // a pawn buff that adds 50 maximum health per layer, stacks to 2 layers and lasts 1 s;
        // withCrit gives it a second modification, 10 crit.
        static RecordTable<ResBuffCfg> MaxHealthBuffTable(bool withCrit = false)
        {
            // A 140-byte header holding the int 1 at its start, then room for the record from
            // offset 140.
            byte[] bytes = new byte[140 + 4096];
            BitConverter.GetBytes(1).CopyTo(bytes, 0);
            int at = 140;
            Action<int> put = delegate(int v) { BitConverter.GetBytes(v).CopyTo(bytes, at); at += 4; };
            put(BuffId);
            at += 64;                                   // szBuffName
            put((int)BuffTargetType.E_BuffTarget_Player);
            put(0);                                     // iType: a timed buff
            put(0);                                     // iSubType
            put((int)StackableType.Type_Stack);
            put(1000);                                  // iCDTime, ms
            put(0);                                     // iPeriod
            put(2);                                     // iMaxLayer
            put(withCrit ? 2 : 1);                      // iModificationNum
            put(BUFF_DATA.TYPE_MAXHEALTH);
            put((int)ValueType.VALUE_TYPE_INT);
            // The 50 lands at offset 248 (140 + 4 for the id + 64 for the name + 8 ints of 4 each
            // + 8 for type and value type), and at is not moved past it.
            BitConverter.GetBytes(50f).CopyTo(bytes, at);
            if (withCrit)
            {
                // Steps over the 50 so the second modification starts at 252 and its 10 lands at
                // 260.
                at += 4;
                put(BUFF_DATA.TYPE_CRIT);
                put((int)ValueType.VALUE_TYPE_INT);
                BitConverter.GetBytes(10f).CopyTo(bytes, at);
            }
            RecordTable<ResBuffCfg> table = new RecordTable<ResBuffCfg>("ResBuffCfg");
            Assert.True(table.LoadTdrBin(ref bytes, 4));
            return table;
        }

        [Fact]
        public void LayersStackToTheMaximumRefreshAndAreAllTakenBackOnExpiry()
        {
            // The table is replaced after Boot returns, so this record is the one in place when
            // ApplyBuff runs.
            Game.Boot().tableMgr.buffCfgTable = MaxHealthBuffTable();
            FBuffMgr buffMgr = new GameObject("buffs").AddComponent<FBuffMgr>();
            GameObject pawnObject = new GameObject("pawn");
            pawnObject.SetActive(false);
            FPawn pawn = pawnObject.AddComponent<FPawn>();
            pawn.maxHealth = 100;
            pawn.Health = 100;

            buffMgr.ApplyBuff(BuffId, null, pawn, (int)BuffTargetType.E_BuffTarget_Player, null, 0f, null);
            buffMgr.ApplyBuff(BuffId, null, pawn, (int)BuffTargetType.E_BuffTarget_Player, null, 0f, null);
            // Two layers of 50 on a max health of 100: 100 + 2 × 50 = 200.
            Assert.Equal(200, pawn.maxHealth);

            PlayerLoop.RunFrames(18);                   // 0.6 s
            buffMgr.ApplyBuff(BuffId, null, pawn, (int)BuffTargetType.E_BuffTarget_Player, null, 0f, null);
            FBuffBase buff = buffMgr.GetBuffListOnTarget(pawn)[0];
            Assert.Equal(2, buff.BuffLayers);
            Assert.Equal(200, pawn.maxHealth);

            PlayerLoop.RunFrames(18);                   // 1.2 s from the start, 0.6 s from the refresh
            // This is past the 1 s of the first application, yet one buff remains, because the
            // refresh at 0.6 s moved its end to 1.6 s.
            Assert.Single(buffMgr.GetBuffListOnTarget(pawn));

            PlayerLoop.RunFrames(18);
            Assert.Empty(buffMgr.GetBuffListOnTarget(pawn));
            // At 1.8 s the buff is gone, and 100 means both layers' 50s were taken back, not just
            // one.
            Assert.Equal(100, pawn.maxHealth);
        }

        [Fact]
        public void EachModificationIsTakenBackByItsOwnChange()
        {
            Game.Boot().tableMgr.buffCfgTable = MaxHealthBuffTable(true);
            FBuffMgr buffMgr = new GameObject("buffs").AddComponent<FBuffMgr>();
            GameObject pawnObject = new GameObject("pawn");
            pawnObject.SetActive(false);
            FPawn pawn = pawnObject.AddComponent<FPawn>();
            pawn.maxHealth = 100;
            pawn.Health = 100;

            buffMgr.ApplyBuff(BuffId, null, pawn, (int)BuffTargetType.E_BuffTarget_Player, null, 0f, null);
            // One layer gives 100 + 50; the crit modification leaves max health alone.
            Assert.Equal(150, pawn.maxHealth);

            PlayerLoop.RunFrames(36);                   // 1.2 s
            Assert.Empty(buffMgr.GetBuffListOnTarget(pawn));
            Assert.Equal(100, pawn.maxHealth);
        }

        [Fact]
        public void AParticleSpawnedAgainForADestroyedOneIsHiddenWithTheBuff()
        {
            Game.Boot();
            GameObject prefab = new GameObject("BuffSpark");
            prefab.SetActive(false);
            // The prefab, kept inactive, goes into the Effect pool; the effect below names it by
            // the same path, BuffSpark.
            FPoolUtils.PreLoadPrefab(prefab, EPoolType.Effect);
            BuffEffect effects = new BuffEffect();
            effects.iNum = 1;
            effects.astEffects[0].iEffectType = (int)TResType.ART_PARTICLE;
            effects.astEffects[0].szEffectPath = "BuffSpark";
            GameObject pawnObject = new GameObject("pawn");
            pawnObject.SetActive(false);
            FPawn pawn = pawnObject.AddComponent<FPawn>();
            FParallelAttachment attachment = new GameObject("attachment").AddComponent<FParallelAttachment>();

            attachment.DoPawnEffect(true, effects, pawn);
            // Destroys the copy the attachment recorded under that path, so the next call has to
            // spawn another.
            UnityEngine.Object.DestroyImmediate(attachment.DicEffect["BuffSpark"]);
            attachment.DoPawnEffect(true, effects, pawn);
            // The new spark is read as the pawn's first child, which is where the effect is
            // attached.
            GameObject spark = pawnObject.transform.GetChild(0).gameObject;
            Assert.True(spark.activeSelf);
            attachment.DoPawnEffect(false, effects, pawn);
            Assert.False(spark.activeSelf);
            UnityEngine.Object.Destroy(pawnObject);
            UnityEngine.Object.Destroy(attachment.gameObject);
        }
    }
}

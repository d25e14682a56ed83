using System.Collections.Generic;
using System.Reflection;
using LanleNix;
using tdrStruct;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Battle
{
    // A skill cast runs its stage frame by frame: the stage's logic effect starts through the
    // effect base once its time in the stage comes, once only; the stage ends after its
    // duration, and the finished skill cools down and refuses a new cast meanwhile.
    public class SkillTests : System.IDisposable
    {
        // Each test's camera goes with it, so a later test's level finds its own main camera.
        public void Dispose()
        {
            foreach (GameObject camera in GameObject.FindGameObjectsWithTag("MainCamera"))
            {
                Object.DestroyImmediate(camera);
            }
        }

        sealed class StageController : FController
        {
        }

        [Fact]
        public void StageEffectRunsOnceAtItsTimeThenTheSkillCoolsDown()
        {
            Game.Boot();
            GameObject camera = new GameObject("camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            GameObject controllerObject = new GameObject("controller");
            controllerObject.SetActive(false);
            GameObject pawnObject = new GameObject("pawn");
            pawnObject.SetActive(false);
            FPawn pawn = pawnObject.AddComponent<FPawn>();
            pawn.controller = controllerObject.AddComponent<StageController>();
            pawn.maxHealth = 100;
            pawn.Health = 40;

            GameObject skillObject = new GameObject("skill");
            SkillBase skill = skillObject.AddComponent<SkillBase>();
            SkillEffectAddHp heal = skillObject.AddComponent<SkillEffectAddHp>();
            heal.addHp = 30;
            heal.addHpType = SkillEffectAddHp.AddHpType.Self;
            SkillComponent stage = new SkillComponent();
            stage.durationTime = 1f;
            stage.effectProperty.playTime = 0.5f;
            stage.effectProperty.effect = heal;
            skill.skillStages = new SkillComponent[] { stage };
            skill.Init(pawn, null, null, 0);
            PlayerLoop.RunFrame();                      // the skill starts, as it does before any cast

            skill.Cast(null, Vector3.zero);
            Assert.Equal(SkillBase.SkillState.SkillState_Running, skill.skillState);

            PlayerLoop.RunFrames(10);                   // 0.33 s: the effect's time has not come
            Assert.Equal(40, pawn.Health);

            PlayerLoop.RunFrames(10);                   // 0.67 s
            Assert.Equal(70, pawn.Health);
            Assert.Equal(SkillBase.SkillState.SkillState_Running, skill.skillState);

            PlayerLoop.RunFrames(20);                   // 1.33 s: the stage is over
            Assert.Equal(70, pawn.Health);
            Assert.Equal(SkillBase.SkillState.SkillState_CoolDown, skill.skillState);

            Assert.Equal(0f, skill.Cast(null, Vector3.zero));
            PlayerLoop.RunFrames(20);
            Assert.Equal(70, pawn.Health);
        }

        // An instant skill fires every stage at once when cast and is finished on return: it
        // cools down straight away instead of playing its stages out.
        [Fact]
        public void InstantSkillFiresAtOnceAndCoolsDownOnCast()
        {
            Game.Boot();
            GameObject camera = new GameObject("camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            GameObject controllerObject = new GameObject("controller");
            controllerObject.SetActive(false);
            GameObject pawnObject = new GameObject("pawn");
            pawnObject.SetActive(false);
            FPawn pawn = pawnObject.AddComponent<FPawn>();
            pawn.controller = controllerObject.AddComponent<StageController>();
            pawn.maxHealth = 100;
            pawn.Health = 40;

            GameObject skillObject = new GameObject("skill");
            SkillBase skill = skillObject.AddComponent<SkillBase>();
            SkillEffectAddHp heal = skillObject.AddComponent<SkillEffectAddHp>();
            heal.addHp = 30;
            heal.addHpType = SkillEffectAddHp.AddHpType.Self;
            SkillComponent stage = new SkillComponent();
            stage.durationTime = 1f;
            stage.effectProperty.playTime = 0.5f;
            stage.effectProperty.effect = heal;
            skill.skillStages = new SkillComponent[] { stage };
            skill.IsInstant = true;
            skill.Init(pawn, null, null, 0);
            PlayerLoop.RunFrame();

            Assert.Equal(0f, skill.Cast(null, Vector3.zero));
            Assert.Equal(70, pawn.Health);
            Assert.Equal(SkillBase.SkillState.SkillState_CoolDown, skill.skillState);

            PlayerLoop.RunFrames(40);                   // 1.33 s: nothing plays or fires again
            Assert.Equal(70, pawn.Health);
            Assert.Equal(SkillBase.SkillState.SkillState_CoolDown, skill.skillState);
        }

        // A crouch stage of an offline bot's skill waits while the bot stands and moves on once it
        // crouches.
        [Fact]
        public void CrouchStageOfAStandingOfflineBotWaitsUntilItCrouches()
        {
            Game.Boot();
            GameObject camera = new GameObject("camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            GameObject controllerObject = new GameObject("bot");
            controllerObject.SetActive(false);
            FOfflinePlayerAIController bot = controllerObject.AddComponent<FOfflinePlayerAIController>();
            bot.MyAnimator = controllerObject.AddComponent<Animator>();
            bot.MyAnimator.SetBool("IsStandUp", true);
            GameObject pawnObject = new GameObject("pawn");
            pawnObject.SetActive(false);
            FPawn pawn = pawnObject.AddComponent<FPawn>();
            pawn.controller = bot;

            GameObject skillObject = new GameObject("skill");
            SkillBase skill = skillObject.AddComponent<SkillBase>();
            SkillEffectChangePlayerState crouch = skillObject.AddComponent<SkillEffectChangePlayerState>();
            crouch.playerState = FPlayerController.EPlayerState.Crouch;
            SkillComponent stage = new SkillComponent();
            stage.durationTime = 5f;
            stage.effectProperty.effect = crouch;
            skill.skillStages = new SkillComponent[] { stage, new SkillComponent() };
            skill.skillStages[1].durationTime = 5f;
            skill.Init(pawn, null, null, 0);
            PlayerLoop.RunFrame();

            skill.Cast(null, Vector3.zero);
            PlayerLoop.RunFrames(3);
            Assert.Equal(0, skill.Step);
            bot.MyAnimator.SetBool("IsStandUp", false);
            PlayerLoop.RunFrame();
            Assert.Equal(1, skill.Step);
        }

        // A follow-target throw cast with no target gives the unit it spawned back to the pool.
        [Fact]
        public void FollowTargetThrowWithoutATargetReturnsItsSpawnedUnit()
        {
            Game.Boot();
            GameObject camera = new GameObject("camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            GameObject pawnObject = new GameObject("pawn");
            pawnObject.SetActive(false);
            FPawn pawn = pawnObject.AddComponent<FPawn>();
            pawn.controller = new GameObject("controller").AddComponent<StageController>();
            GameObject missile = new GameObject("missile");
            missile.SetActive(false);
            missile.AddComponent<FProjectile_NoRigid>();

            GameObject skillObject = new GameObject("skill");
            SkillBase skill = skillObject.AddComponent<SkillBase>();
            SkillEffectThrowProjectile thrower = skillObject.AddComponent<SkillEffectThrowProjectile>();
            thrower.throwUnitPrefab = missile;
            thrower.projectileKind = SkillEffectThrowProjectile.EProjectileFlyKind.FollowTarget;
            thrower.IsShowRangeDrawer = false;
            SkillComponent stage = new SkillComponent();
            stage.durationTime = 1f;
            stage.effectProperty.effect = thrower;
            skill.skillStages = new SkillComponent[] { stage };
            skill.IsInstant = true;
            skill.Init(pawn, null, null, 0);
            PlayerLoop.RunFrame();

            skill.Cast(null, Vector3.zero);
            PathologicalGames.PrefabPool pool = FPoolUtils.GetPool(EPoolType.Projectile).GetPrefabPool(missile);
            Assert.Empty(pool.spawned);
            Assert.Single(pool.despawned);
        }

        // A level's cap on summoned dogs counts the dogs alone: a summoned drone alive leaves room
        // for a dog under a cap of one.
        [Fact]
        public void ASummonedDroneAliveLeavesRoomUnderTheLevelsDogCap()
        {
            Game.Boot();
            GameObject managerObject = new GameObject("createUnit");
            FCreateUnitManager manager = managerObject.AddComponent<FCreateUnitManager>();
            // The cap as Start reads it from the level's record, and the drone as CreateUnit tracks it.
            BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(FCreateUnitManager).GetField("_limitZiBaoGou", own).SetValue(manager, 1);
            GameObject drone = new GameObject("drone");
            drone.SetActive(false);
            ((List<FPawn>)typeof(FCreateUnitManager).GetField("aliveCreatedBotPawnList", own).GetValue(manager)).Add(drone.AddComponent<FBotPawn>());
            Assert.True(manager.CanSpawn(FCreateUnitManager.CreateUnitType.ZiBaoGou));
            Object.Destroy(drone);
            Object.Destroy(managerObject);
            PlayerLoop.RunFrame();
        }
    }
}

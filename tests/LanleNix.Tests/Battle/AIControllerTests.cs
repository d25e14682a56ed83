/*
 * Checks three parts of the AI code with no running tree loop: a state switch stored in myState,
 * an attack-move path whose target is recorded, and a rotate-direction check that reports Success.
 * Each object is made inactive before its components are added, so, as in Unity, their Awake and
 * Start wait, and every test destroys what it made.
 */
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Battle
{
    // An AI controller's state as its switches leave it.
    public class AIControllerTests
    {
        [Fact]
        public void AnAircraftSwitchedToDetectingIsInTheDetectingState()
        {
            GameObject aircraftObject = new GameObject("aircraft");
            aircraftObject.SetActive(false);
            FNetController_Aircraft aircraft = aircraftObject.AddComponent<FNetController_Aircraft>();

            aircraft.SwitchState(FAIController.EAIState.AIState_Detecting);
            Assert.Equal(FAIController.EAIState.AIState_Detecting, aircraft.myState);
            UnityEngine.Object.Destroy(aircraftObject);
        }

        [Fact]
        public void AnAttackMovePathStartedWithATargetFiresAtThatTarget()
        {
            Game.Boot();
            GameObject soldierObject = new GameObject("soldier");
            soldierObject.SetActive(false);
            FNetController_AttackMoveSolider soldier = soldierObject.AddComponent<FNetController_AttackMoveSolider>();
            soldier.MyWeaponManager = soldierObject.AddComponent<FWeaponManager>();
            soldier.MyWeaponManager.currentWeapon = soldierObject.AddComponent<FWeapon>();
            GameObject enemyObject = new GameObject("enemy");
            enemyObject.SetActive(false);
            FPawn enemy = enemyObject.AddComponent<FPawn>();
            enemy.controller = enemyObject.AddComponent<FNetController_Aircraft>();

            soldier.OnMovePathStart(true, enemy);
            // The pawn is passed in, but the target kept is its game object, so Assert.Same
            // compares against enemyObject rather than enemy.
            Assert.Same(enemyObject, soldier.curAttackTarget);
            UnityEngine.Object.Destroy(soldierObject);
            UnityEngine.Object.Destroy(enemyObject);
        }

        [Fact]
        public void TheRotateDirectionCheckSeesATargetOnTheRightAsRight()
        {
            GameObject aiObject = new GameObject("ai");
            aiObject.SetActive(false);
            aiObject.AddComponent<FNetController_Aircraft>();
            CheckRoateToTagretDirection check = new CheckRoateToTagretDirection();
            check.CheckRotateDirection = CheckRoateToTagretDirection.eRotateDirection.Right;
            check.Target = new BehaviorDesigner.Runtime.SharedGameObject();
            check.Target.Value = new GameObject("target");
            // The AI object stays at the origin facing +z, as a new object does in Unity, so x = 5
            // lies to its right and z = 1 slightly ahead.
            check.Target.Value.transform.position = new Vector3(5f, 0f, 1f);
            BehaviorDesigner.Runtime.BehaviorTree tree = aiObject.AddComponent<BehaviorDesigner.Runtime.BehaviorTree>();
            tree.GetBehaviorSource().RootTask = check;
            tree.EnableBehavior();

            // OnUpdate is called directly once the enabled tree holds the check as its root; no
            // frame runs in between.
            Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Success, check.OnUpdate());
            tree.DisableBehavior(false);
            UnityEngine.Object.Destroy(aiObject);
            // The target is not a child of the AI object, so it is destroyed on its own.
            UnityEngine.Object.Destroy(check.Target.Value);
        }
    }
}

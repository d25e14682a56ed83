/*
 * A shield unit that waits until it stops moving, then recruits the nearest idle bot willing to
 * respond. It moves that bot onto its hide-back behavior tree, aimed at backAttackPos. Its own
 * move-end event opens allowCallUnit, and its move-start event closes it and releases the recruit;
 * death releases the recruit as well. isCallingUnit and callUnitObj track a single recruit, while
 * HasRspShieldUnit on the recruit keeps other shield units from choosing it.
 */
using UnityEngine;

public class FAIController_ShieldUnit : FAIController
{
    /// <summary>
    /// These are indices into each controller's behavior group, passed to GetBehavior.
    /// </summary>
    public static int HIDE_BACK_BT_GROUP_ID = 1;
    public static int DEFAULT_BT_GROUP_ID = 0;

    public GameObject backAttackPos;
    /// <summary>
    /// Stays false until this unit's first move end, so a unit that never moves never calls for
    /// help.
    /// </summary>
    private bool allowCallUnit = false;
    private bool isCallingUnit = false;
    private GameObject callUnitObj = null;

    public override bool Init()
    {
        base.Init();

        // Removing the handlers before adding them keeps repeated Init calls from subscribing
        // twice.
        On_UnitMoveStart -= OnSelfMoveStart;
        On_UnitMoveEnd -= OnSelfMoveEnd;

        On_UnitMoveStart += OnSelfMoveStart;
        On_UnitMoveEnd += OnSelfMoveEnd;

        return true;
    }

    public override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        // With no pawn or a dead one, the base Update is skipped as well.
        if (MyPawn == null || MyPawn.isDead)
            return;
        base.Update();
        // Only one recruit is held at a time; while no candidate qualifies, the search runs again
        // every frame.
        if (allowCallUnit && !isCallingUnit && !IsMoving())
        {
            CallUnit();
        }
    }

    private void CallUnit()
    {
        // This is a squared-distance bound, so bots more than about 99.99 units away (the square
        // root of 9999) are never chosen.
        float minDist = 9999.0f;
        int minDistIndex = -1;
        for(int i=0; i<FBotPawn.BotList.Count; ++i)
        {
            if(FBotPawn.BotList[i] != myPawn)
            {
                FAIController controller = FBotPawn.BotList[i].controller as FAIController;
                if (controller != null && controller.MySoldierBase != null)
                {
                    if (controller.IsMoving() == false && controller.ForceDisableAI == false)
                    {
                        bool canRespondShieldUnit = false;

                        // A candidate must allow shields, be set to respond to shield units and
                        // not already be serving one.
                        if (!controller.IsForbidShield() && controller.respondShieldUnit == true && controller.HasRspShieldUnit == false)
                        {
                            canRespondShieldUnit = true;
                        }

                        if (canRespondShieldUnit)
                        {
                            float sqrDist = (controller.transform.position - this.transform.position).sqrMagnitude;
                            // The strict comparison keeps the earliest list index when two bots
                            // are the same distance away.
                            if (minDist > sqrDist)
                            {
                                minDist = sqrDist;
                                minDistIndex = i;
                            }
                        }
                    }
                }
            }
        }

        if (minDistIndex != -1)
        {
            FAIController controller = FBotPawn.BotList[minDistIndex].controller as FAIController;
            // If the nearest candidate has no hide-back tree, nothing changes and the search runs
            // again next frame.
            BehaviorDesigner.Runtime.BehaviorTree hideBackBT = controller.GetBehavior(HIDE_BACK_BT_GROUP_ID);
            if (hideBackBT != null)
            {
                RestartBehaviorTree(hideBackBT);

                BehaviorDesigner.Runtime.SharedBool isFirstRunVar = hideBackBT.GetVariable("IsFirstRun") as BehaviorDesigner.Runtime.SharedBool;
                if (isFirstRunVar == null)
                {
                    // Returning here leaves isCallingUnit false, so Update tries again on the next
                    // frame even though the tree was already restarted.
                    return;
                }
                isFirstRunVar.Value = true;

                BehaviorDesigner.Runtime.SharedGameObject hideAPVar = hideBackBT.GetVariable("HideAP") as BehaviorDesigner.Runtime.SharedGameObject;
                if (hideAPVar == null)
                {
                    return;
                }
                hideAPVar.Value = backAttackPos;

                // The recruit's current event is cleared and its AI disabled before its curBt is
                // swapped, its bunker move cancelled and the new tree enabled.
                if (controller.AIEventManager != null)
                {
                    controller.AIEventManager.ClearCurrentEvent();
                }
                
                controller.DisableAI();

                controller.curBt = hideBackBT;

                controller.OnCancelMove(controller.curMoveToBunker);
                
                hideBackBT.enabled = true;

                isCallingUnit = true;

                callUnitObj = controller.gameObject;

                // Marks the bot as taken, so the selection check above skips it for every shield
                // unit.
                controller.HasRspShieldUnit = true;

                // These subscriptions are removed in CancelCallUnit.
                controller.On_UnitDied += OnUnitDied;
                controller.On_UnitMoveStart += OnUnitMoveStart;
                controller.On_UnitMoveEnd += OnUnitMoveEnd;

            }
        }
    }

    /// <summary>
    /// Returns the recruit to its default tree with its AI re-enabled, sends it a MoveToNextBunker
    /// event, unhooks its events and frees it for other shield units; backAttackPos is cleared even
    /// when no recruit is held.
    /// </summary>
    private void CancelCallUnit()
    {
        if (callUnitObj != null)
        {
            FAIController controller = callUnitObj.GetComponent<FAIController>();
            BehaviorDesigner.Runtime.BehaviorTree defaultBt = controller.GetBehavior(DEFAULT_BT_GROUP_ID);
            if (controller.curBt != null && controller.curBt.enabled)
            {
                controller.curBt.DisableBehavior(true);
                controller.curBt.enabled = false;
            }
            controller.OnCancelMove(controller.curMoveToBunker);
            ResetAnimParams();
            controller.curBt = defaultBt;
            controller.EnableAI();

            if(controller.AIEventManager != null)
            {
                controller.AIEventManager.OnTriggerFKEvent(fkEventType.MoveToNextBunker, null);
            }

            controller.On_UnitDied -= OnUnitDied;
            controller.On_UnitMoveStart -= OnUnitMoveStart;
            controller.On_UnitMoveEnd -= OnUnitMoveEnd;

            isCallingUnit = false;
            controller.HasRspShieldUnit = false;
            callUnitObj = null;
        }

        if (backAttackPos != null)
        {
            FAIAttackPosition ap = backAttackPos.GetComponent<FAIAttackPosition>();
            if (ap != null)
            {
                ap.Clear();
            }
        }
    }

    private void OnUnitDied(GameObject unit)
    {
        // Drops the link to the recruit, so a new one can be chosen on a later frame while calls
        // are allowed.
        isCallingUnit = false;
        callUnitObj = null;
    }

    private void OnUnitMoveStart(GameObject unit, GameObject ap)
    {
    }

    private void OnUnitMoveEnd(GameObject unit, GameObject ap)
    {
        if (unit == callUnitObj && ap == backAttackPos)
        {
        }
    }

    private void OnSelfMoveStart(GameObject unit, GameObject ap)
    {
        // Moving off releases the recruit and blocks new calls until this unit's next move end.
        CancelCallUnit();
        allowCallUnit = false;
    }

    private void OnSelfMoveEnd(GameObject unit, GameObject ap)
    {
        allowCallUnit = true;
    }

   
    public override void OnDied(GameObject sender)
    {
        // The recruit is released before the base death handling runs.
        this.CancelCallUnit();
        base.OnDied(sender);
    }
}

/*
 * Watches this pawn's health on each physics tick. When health falls to a set fraction of
 * maxHealth, it fires the HP-low script event, shows a countdown on the player HUD and switches
 * the boss AI on the same object to flee along waypoints. It can also send one in-level event.
 * While this pawn is alive, any pawn death event it hears is reported to the task manager as the
 * boss escaping.
 */
using UnityEngine;

public class FBossEscapeTimer : FPawnHealthPointLowEvent {

    public int timerCount = 20;
    public string titleText = "击杀BOSS";
    public bool endGameOnTimeDown = true;
    public bool victoryOnDied = true;

    public bool sendInLevelEvent = false;
    public int eventID = 0;

    FAIController_Boss001 bossController = null;

    bool eventTriggered = false;

    // --------------------- about event

    uint[] eventKeyArray = new uint[]{
        FEventDefine.PAWN_DEATH_EVENT,
    };

    /// <summary>
    /// Registers for each key in eventKeyArray with the root dispatcher. DetachEvent removes the
    /// same keys.
    /// </summary>
    public override void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
    }

    public override void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
    }

    // ------------

    protected override void Start()
    {
        base.Start();

        // May stay null when no FAIController_Boss001 is on the same transform, and then
        // FixedUpdate skips the flee step.
        bossController = transform.GetComponent<FAIController_Boss001>();
    }

    protected override void FixedUpdate()
    {
        // A triggerHPRate of zero or less disables the trigger. For example, a rate of 0.3 with
        // maxHealth 1000 fires once Health is 300 or lower. triggerCount grows on each firing so
        // the limit check can stop repeats.
        if (triggerCount <= maxTriggerTimes && triggerHPRate > 0 && myPawn != null && myPawn.Health <= triggerHPRate * myPawn.maxHealth)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PAWN_HP_LOW_TRIGGER_SCRIPT_EVENT, new PawnHPLowEvent(myPawn));
            triggerCount += 1;

            FDebug.Log("PLAYER_CUTSCENES_NORMAL_EVENT");

            // show the countdown on the HUD
            FPlayerController pc = FPlayerController.Instance;
            if (pc != null && pc.myHUD != null && pc.myHUD.countdownMenu != null)
            {
                pc.myHUD.countdownMenu.Show(titleText, timerCount, Color.white);
            }

            // make the boss flee
            if (bossController != null)
            {
                bossController.ChangeBehaviorGroup(FAIController_Boss001.EBehaviorTreeGroup.FleeByWaypoint);
            }

            // eventTriggered limits the level event to one send, however often this block runs. It
            // also needs a positive eventID.
            if (sendInLevelEvent && !eventTriggered && eventID > 0)
            {
                FGameManager.Instance.GameLevel.SendInLevelEvent(eventID);
                eventTriggered = true;
            }
        }
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        // Once this pawn is dead, every event is ignored and no escape is reported.
        if (myPawn.isDead)
            return true;

        switch (key)
        {
            // The event's parameters are not inspected, so any pawn's death counts, with this pawn
            // as the task target.
            case FEventDefine.PAWN_DEATH_EVENT:
                {
                    FTaskManager.NotifyBossEscaped(new FTaskTarget()
                    {
                        obj = myPawn
                    });
                }
                break;

            default:
                FDebug.Log("OnFireEvent, unknown msg:" + key);
                break;
        }

        return true;
    }
}

/// <summary>
/// Controls a large unit that always reports a standing state. It listens for unit death and spawn
/// events through the root event dispatcher. When a Ball owned by its own pawn dies, it raises the
/// kill-wanted-man event flag with a 10 second duration. Init switches off the seek-bunker and both
/// melee event timers when an AI config exists. OnStartTimer snaps the unit to the sender's pose
/// and starts a red countdown indicator; when that countdown finishes, TimerOverHandler marks the
/// current task as failed. AttachEvent and DetachEvent cover the same two event keys, so they
/// should be called in pairs.
/// </summary>
public class FAIController_Big : FAIController
{
    public enum ESatgeAnimState
    {
        ESatgeAnimState_Start,
        ESatgeAnimState_Update,
        ESatgeAnimState_End,
    }
    /// <summary>
    /// Taken from this object's FRoundIndicatorOwner in OnStartTimer; its onFinished event is wired
    /// to TimerOverHandler.
    /// </summary>
    private FRoundIndicator bombIndicator;
    public override void AttachEvent()
    {
        base.AttachEvent();
        // Both keys are routed through OnFireEvent below, and DetachEvent removes the same two.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UINT_DIED);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UNIT_SPAWN);
    }
    public override void DetachEvent()
    {
        base.DetachEvent();
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UINT_DIED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UNIT_SPAWN);
    }
    /// <summary>
    /// The base handler sees every key first; this handler then casts param1 to the event type that
    /// matches the key, and it returns true for any key.
    /// </summary>
    public override System.Boolean OnFireEvent(System.UInt32 key, System.Object param1, System.Object param2)
    {
        base.OnFireEvent(key, param1, param2);
        switch (key)
        {
            case GameLogicEventDefs.EVENT_UINT_DIED:
                {
                    var evt = param1 as UnitDiedEvent;
                    this.OnUnitDiedEvent(evt);
                }
                break;
            case GameLogicEventDefs.EVENT_UNIT_SPAWN:
                {
                    var evt = param1 as UnitSpawnEvent;
                    this.OnUnitSpawnEvent(evt);
                }
                break;
            default:
                break;
        }
        return true;
    }
    /// <summary>
    /// Only a Ball whose owner is this controller's pawn counts; balls owned by other units, and
    /// every other unit type, are ignored. The timer is flagged for 10 seconds with no specific
    /// target.
    /// </summary>
    public override System.Boolean OnUnitDiedEvent(UnitDiedEvent unitDiedEvent)
    {
        switch (unitDiedEvent.identifier)
        {
            case UnitType.Ball:
                if (unitDiedEvent.owner != null && unitDiedEvent.owner == myPawn)
                {
                    FDebug.LogError("UnitType.Ball Died");
                    EventFlagTimer timer = eventFlagTimers[(System.Int32)EAIResponsePlayer.AIEventFlag_KillWontedMan];
                    {
                        timer.FlagValue = true;
                    }
                    {
                        timer.Duration = (System.Single)(10.0f);
                    }
                    {
                        timer.Target = null;
                    }
                }
                break;
            default:
                break;
        }
        return true;
    }
    /// <summary>
    /// Accepts spawn events but takes no action for any unit type.
    /// </summary>
    public override System.Boolean OnUnitSpawnEvent(UnitSpawnEvent unitSpawnEvent)
    {
        switch (unitSpawnEvent.identifier)
        {
            case UnitType.Ball:
                break;
            default:
                break;
        }
        return true;
    }
    /// <summary>
    /// The three timers are switched off only when an AI config is present; without one they keep
    /// whatever state the base gave them.
    /// </summary>
    public override System.Boolean Init()
    {
        base.Init();
        if (this.aiConfig != null)
        {
            this.eventFlagTimers[((System.Int32)EAIResponsePlayer.AIEventFlag_SeekAttackBunker)].IsActive = false;
            this.eventFlagTimers[((System.Int32)EAIResponsePlayer.AIEventFlag_MeleeAttack)].IsActive = false;
            this.eventFlagTimers[((System.Int32)EAIResponsePlayer.AIEventFlag_MeleeAttackInSquare)].IsActive = false;
        }
        return true;
    }
    public override System.Boolean IsStandState()
    {
        return true;
    }
    /// <summary>
    /// Moves and turns this unit onto the sender before the countdown starts. The indicator's
    /// background is drawn at 0.2 alpha, its circle is red, and it is raised 100 units above its
    /// owner. The method returns true even when no owner component is found.
    /// </summary>
    public override System.Boolean OnStartTimer(UnityEngine.GameObject sender, System.Single duration)
    {
        base.gameObject.transform.position = sender.transform.position;
        base.gameObject.transform.rotation = sender.transform.rotation;
        var owner = base.gameObject.GetComponent<FRoundIndicatorOwner>();
        if (owner != null)
        {
            this.bombIndicator = owner.indicator;
            this.bombIndicator.onFinished += TimerOverHandler;
            this.bombIndicator.bgAlpha = 0.2f;
            this.bombIndicator.circleColor = UnityEngine.Color.red;
            this.bombIndicator.uiOwnerOffset = new UnityEngine.Vector3(0, 100, 0);
            this.bombIndicator.duration = duration;
            this.bombIndicator.Begin();
        }
        else
        {
            FDebug.LogError("FAIController_Big中FRoundIndicatorOwner为空!");
        }
        return true;
    }
    /// <summary>
    /// Called through the indicator's onFinished event when the countdown runs out.
    /// </summary>
    public void TimerOverHandler(FRoundIndicator indicator)
    {
        FDebug.LogError("call TimerOverHandler");
        FTaskManager.DoTaskFail();
    }
}

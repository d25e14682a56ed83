/// <summary>
/// Controls a unit that walks a route to plant a bomb, with its route chosen by the player's
/// current bunker. Init picks the first route whose bunker list leaves out that bunker, writes the
/// route, fix time and bomb objects into the current tree's blackboard, and then enables the tree;
/// OnMovePathEnd picks the plant position the same way. OnStartTimer starts a red countdown on the
/// landed bomb, along with a ticking sound whose pitch rises every 5 seconds. When the countdown
/// ends, TimerOverHandler blows up the barrel and reports the explosion one second later. Heavy
/// damage, low health, or reaching a waypoint while the player is in a listed bunker makes every
/// object tagged Bot use a skill on the player.
/// </summary>
public class FAIController_FixBomb : FAIController
{
    /// <summary>
    /// Copied into the tree's FixBombTime variable by Init.
    /// </summary>
    public float fixBombTime;
    /// <summary>
    /// Written to the BombHand variable; bombLandObj goes to BombLand and also holds the indicator
    /// owner and the barrel pawn that explodes.
    /// </summary>
    public UnityEngine.GameObject bombHandObj;
    public UnityEngine.GameObject bombLandObj;
    /// <summary>
    /// Its AudioSource is paused on the red-light On event, resumed on the Off event, and disabled
    /// when the bomb explodes.
    /// </summary>
    public UnityEngine.GameObject redFlashLightObj;
    public UnityEngine.AudioSource tickAudioSource;
    /// <summary>
    /// Starting pitch of the tick sound; it grows by tickAudioDelta at each repeat, and the pitch
    /// applied is capped at 1.
    /// </summary>
    public float tickAudioBase = 0.2f;
    /// <summary>
    /// Replaced in OnStartTimer; the 0.1 default applies only before a countdown starts.
    /// </summary>
    private float tickAudioDelta = 0.1f;
    /// <summary>
    /// A single hit of at least this much damage triggers fire control.
    /// </summary>
    public int fireControlByDamage = 80;
    /// <summary>
    /// Any hit taken while health is at or below this fraction of the maximum also triggers fire
    /// control.
    /// </summary>
    public float fireControlByHpRate = 0.5f;
    private FRoundIndicator bombIndicator;
    public override void AttachEvent()
    {
        base.AttachEvent();
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EventID_RedLightNotify_On);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EventID_RedLightNotify_Off);
    }
    public override void DetachEvent()
    {
        base.DetachEvent();
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EventID_RedLightNotify_On);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EventID_RedLightNotify_Off);
    }
    /// <summary>
    /// Handles only the two red-light keys and does not call the base handler. On pauses the
    /// light's sound only if it is playing, and Off plays it only if it is not, so a repeated event
    /// changes nothing. Always returns true.
    /// </summary>
    public override System.Boolean OnFireEvent(System.UInt32 key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case FEventDefine.EventID_RedLightNotify_On:
                if (this.redFlashLightObj != null)
                {
                    UnityEngine.AudioSource redLightAudio = this.redFlashLightObj.GetComponent<UnityEngine.AudioSource>();
                    if (redLightAudio != null && redLightAudio.isPlaying)
                    {
                        redLightAudio.Pause();
                    }
                }
                break;
            case FEventDefine.EventID_RedLightNotify_Off:
                if (this.redFlashLightObj != null)
                {
                    UnityEngine.AudioSource redLightAudio = this.redFlashLightObj.GetComponent<UnityEngine.AudioSource>();
                    if (redLightAudio != null && !redLightAudio.isPlaying)
                    {
                        redLightAudio.Play();
                    }
                }
                break;
            default:
                break;
        }
        return true;
    }
    public override void Awake()
    {
        base.Awake();
        // The unit starts with the tick sound disabled and no pitch change pending.
        StartOrStopTickAudio(false);
    }
    /// <summary>
    /// Cancelling the pending invoke first means a stop also ends the pitch ramp, and a start does
    /// not stack a second schedule.
    /// </summary>
    private void StartOrStopTickAudio(System.Boolean isStart)
    {
        this.CancelInvoke("ChangeTickAudioPitch");
        if (this.tickAudioSource != null)
        {
            this.tickAudioSource.enabled = isStart;
        }
    }
    /// <summary>
    /// The base keeps growing even while the source is disabled, but the pitch is written only
    /// while it is enabled. Example: base 0.2 with delta 0.16 gives 0.36, 0.52, 0.68, 0.84 and then
    /// 1.0 at the fifth step, where the pitch stays.
    /// </summary>
    private void ChangeTickAudioPitch()
    {
        this.tickAudioBase = (this.tickAudioBase + this.tickAudioDelta);
        if (this.tickAudioSource != null && this.tickAudioSource.enabled)
        {
            this.tickAudioSource.pitch = ((UnityEngine.Mathf.Min(this.tickAudioBase, 1.0f)));
        }
    }
    public override void Start()
    {
        base.Start();
    }
    /// <summary>
    /// Returns false when there is no current tree, no soldier record, no spawn position, or no
    /// route info component. Missing route or bomb objects are only logged, and setup still
    /// finishes and returns true.
    /// </summary>
    public override System.Boolean Init()
    {
        base.Init();
        if (this.curBt != null)
        {
            tdrStruct.ResSoldierBase soldierTable = FTableMgr.Instance.soldierBaseTable.FindRecord(myPawn.npcResId);
            if (soldierTable == null)
            {
                FDebug.Log("FAIController_FixBom没找到ResSoldierBase的配置");
                return false;
            }
            UnityEngine.GameObject fixRouteObj = null;
            if (this.spawnPos != null)
            {
                FFixBomb_RouteInfos routeInfos = this.spawnPos.GetComponent<FFixBomb_RouteInfos>();
                if (routeInfos != null)
                {
                    // Requires a player instance that is currently in a bunker, because that
                    // bunker's gameObject is compared in the loop.
                    FPlayerController playerController = FPlayerController.Instance;
                    FBunker playerBunker = playerController.CurBunker;
                    // A route qualifies only if none of its listed bunkers is the player's bunker.
                    // The first such route in array order wins, and if every route lists that
                    // bunker, fixRouteObj stays null.
                    for (System.Int32 i = 0; i < routeInfos.routeInfos.Length; i++)
                    {
                        System.Boolean isPickRoute = true;
                        for (System.Int32 j = 0; j < routeInfos.routeInfos[i].playerBunkers.Length; j++)
                        {
                            UnityEngine.GameObject bunkerObj = routeInfos.routeInfos[i].playerBunkers[j];
                            if (bunkerObj == playerBunker.gameObject)
                            {
                                isPickRoute = false;
                                break;
                            }
                        }
                        if (isPickRoute)
                        {
                            fixRouteObj = routeInfos.routeInfos[i].route;
                            break;
                        }
                    }
                }
                else
                {
                    FDebug.LogError("FAIController_FixBom的this.spawnPos没有配置FFixBomb_RouteInfos组件!");
                    return false;
                }
            }
            else
            {
                return false;
            }
            if (fixRouteObj != null)
            {
                // WalkRoute must be a shared GameObject variable on the tree; otherwise the cast
                // gives null and only an error is logged.
                BehaviorDesigner.Runtime.SharedGameObject fixBombRouteGameObjectVariable = this.curBt.GetVariable("WalkRoute") as BehaviorDesigner.Runtime.SharedGameObject;
                if (fixBombRouteGameObjectVariable != null)
                {
                    fixBombRouteGameObjectVariable.Value = fixRouteObj;
                }
                else
                {
                    FDebug.LogError("黑板变量WalkRoute为空!");
                }
            }
            else
            {
                FDebug.LogError("FAIController_FixBomb没有配置WalkRoute!");
            }
            BehaviorDesigner.Runtime.SharedFloat fixBombTimeVariable = this.curBt.GetVariable("FixBombTime") as BehaviorDesigner.Runtime.SharedFloat;
            if (fixBombTimeVariable != null)
            {
                fixBombTimeVariable.Value = this.fixBombTime;
            }
            else
            {
                FDebug.LogError("黑板变量FixBombTime为空!");
            }
            if (this.bombHandObj != null)
            {
                BehaviorDesigner.Runtime.SharedGameObject bombHandGameObjectVariable = this.curBt.GetVariable("BombHand") as BehaviorDesigner.Runtime.SharedGameObject;
                if (bombHandGameObjectVariable != null)
                {
                    bombHandGameObjectVariable.Value = this.bombHandObj;
                }
                else
                {
                    FDebug.LogError("黑板变量BombHand为空!");
                }
            }
            else
            {
                FDebug.LogError("FAIController_FixBomb没有配置BombHand!");
            }
            if (this.bombLandObj != null)
            {
                BehaviorDesigner.Runtime.SharedGameObject bombLandGameObjectVariable = this.curBt.GetVariable("BombLand") as BehaviorDesigner.Runtime.SharedGameObject;
                if (bombLandGameObjectVariable != null)
                {
                    bombLandGameObjectVariable.Value = this.bombLandObj;
                }
                else
                {
                    FDebug.LogError("黑板变量BombLand为空!");
                }
            }
            else
            {
                FDebug.LogError("FAIController_FixBomb没有配置BombLand!");
            }
            // The tree is enabled only after all blackboard values are written; OnSpawned had
            // disabled it.
            this.curBt.enabled = true;
            this.curBt.EnableBehavior();
            return true;
        }
        return false;
    }
    protected override void Update()
    {
        base.Update();
    }
    /// <summary>
    /// Invoked by name one second after the barrel suicides; it reads the barrel component from
    /// bombLandObj again.
    /// </summary>
    private void NotifyGameEnd()
    {
        FDebug.Log("call NotifyGameEnd!");
        FTaskManager.NotifyBombExplosion(new FTaskTarget() { obj = this.bombLandObj.GetComponent<FBarrelPawn>() });
    }
    /// <summary>
    /// Runs when the bomb indicator finishes. It silences the red light's sound, makes the barrel
    /// suicide with the boom reason, and schedules NotifyGameEnd for one second later. The tick
    /// sound is stopped on every path, including the error paths.
    /// </summary>
    public void TimerOverHandler(FRoundIndicator indicator)
    {
        FFileLogger.Log("FAIController_FixBomb::TimerOverHandler, name=" + base.gameObject.name);
        if (this.bombLandObj != null)
        {
            FBarrelPawn pawnComp = this.bombLandObj.GetComponent<FBarrelPawn>();
            if (pawnComp != null)
            {
                if (this.redFlashLightObj != null)
                {
                    UnityEngine.AudioSource redLightAudio = this.redFlashLightObj.GetComponent<UnityEngine.AudioSource>();
                    if (redLightAudio != null)
                    {
                        redLightAudio.enabled = false;
                    }
                }
                pawnComp.Suicide(protocol.SuicideReason.SuicideReason_Boom);
                this.Invoke("NotifyGameEnd", 1.0f);
            }
            else
            {
                FDebug.LogError("FAIController_FixBomb::TimerOverHandler, barrelPawn == null");
            }
        }
        else
        {
            FDebug.LogError("FAIController_FixBomb::TimerOverHandler, this.bombLandObj == null");
        }
        this.StartOrStopTickAudio(false);
    }
    /// <summary>
    /// Places this unit on the sender, then reads the indicator from bombLandObj, which must be
    /// assigned. Returns true even when the indicator is missing.
    /// </summary>
    public override System.Boolean OnStartTimer(UnityEngine.GameObject sender, System.Single duration)
    {
        FFileLogger.Log("FAIController_FixBomb::OnStartTimer duration: " + duration + " name=" + base.gameObject.name);
        base.gameObject.transform.position = sender.transform.position;
        base.gameObject.transform.rotation = sender.transform.rotation;
        var owner = this.bombLandObj.GetComponent<FRoundIndicatorOwner>();
        if (owner != null)
        {
            this.bombIndicator = owner.indicator;
            if (this.bombIndicator != null)
            {
                this.bombIndicator.onFinished += TimerOverHandler;
                this.bombIndicator.bgAlpha = 0.2f;
                this.bombIndicator.circleColor = UnityEngine.Color.red;
                this.bombIndicator.uiOwnerOffset = new UnityEngine.Vector3(0, 100, 0);
                this.bombIndicator.duration = duration;
                this.bombIndicator.Begin();
                float tickAudioRepeatRate = 5.0f;
                // Spreads a 0.8 rise in pitch over the countdown in 5 second steps. Example: a 25
                // second duration gives 0.8 / 25 * 5 = 0.16 per step, so the pitch reaches 1.0
                // from 0.2 after five steps, at 25 seconds.
                this.tickAudioDelta = 0.8f / duration * tickAudioRepeatRate;
                this.StartOrStopTickAudio(true);
                // The first pitch change comes 5 seconds after the start and then every 5 seconds,
                // until StartOrStopTickAudio cancels it.
                this.InvokeRepeating("ChangeTickAudioPitch", tickAudioRepeatRate, tickAudioRepeatRate);
            }
            else
            {
                FDebug.LogError("FAIController_FixBomb中indicatorOwner.indicator为空!");
            }
        }
        else
        {
            FDebug.LogError("FAIController_FixBomb中FRoundIndicatorOwner为空!");
        }
        return true;
    }
    /// <summary>
    /// Chooses a plant position the same way Init chooses a route, but from fixBombPosInfos, and
    /// writes it to both FixBombAttackPos and FixBombTransform. Returns false only when the spawn
    /// position or the route info component is missing.
    /// </summary>
    public override System.Boolean OnMovePathEnd(UnityEngine.GameObject sender)
    {
        UnityEngine.GameObject atkPos = null;
        if (this.spawnPos != null)
        {
            FFixBomb_RouteInfos routeInfos = this.spawnPos.GetComponent<FFixBomb_RouteInfos>();
            if (routeInfos != null)
            {
                // Reads the bunker through playerObj, which must carry an FPlayerController that
                // currently has a bunker.
                FPlayerController playerController = this.playerObj.GetComponent<FPlayerController>();
                FBunker playerBunker = playerController.CurBunker;
                for (System.Int32 i = 0; i < routeInfos.fixBombPosInfos.Length; i++)
                {
                    System.Boolean isPick = true;
                    for (System.Int32 j = 0; j < routeInfos.fixBombPosInfos[i].playerBunkers.Length; j++)
                    {
                        if (routeInfos.fixBombPosInfos[i].playerBunkers[j] == playerBunker.gameObject)
                        {
                            isPick = false;
                            break;
                        }
                    }
                    if (isPick)
                    {
                        atkPos = routeInfos.fixBombPosInfos[i].fixBombPos;
                        break;
                    }
                }
            }
            else
            {
                FDebug.LogError("FAIController_FixBom的this.spawnPos没有配置FFixBomb_RouteInfos组件!");
                return false;
            }
        }
        else
        {
            return false;
        }
        if (atkPos != null)
        {
            BehaviorDesigner.Runtime.SharedGameObject fixBombAtkPosGameObjectVariable = this.curBt.GetVariable("FixBombAttackPos") as BehaviorDesigner.Runtime.SharedGameObject;
            if (fixBombAtkPosGameObjectVariable != null)
            {
                fixBombAtkPosGameObjectVariable.Value = atkPos;
            }
            else
            {
                FDebug.LogError("黑板变量FixBombAttackPos为空!");
            }
            BehaviorDesigner.Runtime.SharedTransform fixBombTransformVariable = this.curBt.GetVariable("FixBombTransform") as BehaviorDesigner.Runtime.SharedTransform;
            if (fixBombTransformVariable != null)
            {
                fixBombTransformVariable.Value = atkPos.transform;
            }
            else
            {
                FDebug.LogError("黑板变量FixBombTransform为空!");
            }
        }
        else
        {
            FDebug.LogError("FAIController_FixBomb没有配置FixBombAttackPos!");
        }
        return true;
    }
    /// <summary>
    /// Finds the objects tagged Bot that are active at call time and asks each one that has an
    /// FAIController to use a skill on the target.
    /// </summary>
    private System.Boolean Notify_FireControl(UnityEngine.GameObject target)
    {
        UnityEngine.GameObject[] botList = UnityEngine.GameObject.FindGameObjectsWithTag("Bot");
        for (System.Int32 i = 0; i < botList.Length; i++)
        {
            if (botList[i] != null)
            {
                FAIController botAI = botList[i].GetComponent<FAIController>();
                if (botAI != null)
                {
                    botAI.Notify_UseSkill(target);
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Only waypoints that carry the check trigger matter; fire control is triggered when the
    /// player's current bunker is in that trigger's list.
    /// </summary>
    public override System.Boolean OnEnterWayPoint(UnityEngine.GameObject sender)
    {
        Trigger_FixBomb_CheckFireControl checkFireTrigger = sender.GetComponent<Trigger_FixBomb_CheckFireControl>();
        if (checkFireTrigger != null)
        {
            UnityEngine.GameObject[] bunkers = checkFireTrigger.targetPlayerBunkers;
            if (bunkers != null)
            {
                System.Boolean isInBunker = false;
                FPlayerController playerController = this.playerObj.GetComponent<FPlayerController>();
                FBunker playerBunker = playerController.CurBunker;
                for (System.Int32 i = 0; i < bunkers.Length; i++)
                {
                    if (bunkers[i] == playerBunker.gameObject)
                    {
                        isInBunker = true;
                    }
                }
                if (isInBunker)
                {
                    this.Notify_FireControl(this.playerObj);
                }
            }
            else
            {
                FDebug.LogError("Trigger_FixBomb_CheckFireControl没有配置bunker!");
            }
        }
        return true;
    }
    /// <summary>
    /// The two checks are independent, so a heavy hit at low health notifies twice. Health is
    /// divided as a float, so 90 of 200 gives 0.45, which is at or below 0.5.
    /// </summary>
    public override void OnTakeDamage(System.Int32 damage, FPawn instigatedBy, UnityEngine.Vector3 hitLocation, UnityEngine.Vector3 momentum, DamageType damageType)
    {
        if (damage >= this.fireControlByDamage)
        {
            this.Notify_FireControl(this.playerObj);
        }
        var hpRate = this.myPawn.Health / (System.Single)(this.myPawn.maxHealth);
        if (hpRate <= this.fireControlByHpRate)
        {
            this.Notify_FireControl(this.playerObj);
        }
    }
    public override void OnDied(UnityEngine.GameObject sender)
    {
        base.OnDied(sender);
        this.StartOrStopTickAudio(false);
        // After cancelling, the handler is removed and the reference cleared, so a later OnDied
        // skips this block.
        if (this.bombIndicator != null)
        {
            this.bombIndicator.Cancel();
            this.bombIndicator.onFinished -= TimerOverHandler;
            this.bombIndicator = null;
        }
    }
    protected override void OnDespawned()
    {
        base.OnDespawned();
    }
    protected override void OnSpawned()
    {
        base.OnSpawned();
        if (this.curBt != null)
        {
            // Disabled on spawn; only an Init call that succeeds turns the tree back on.
            this.curBt.enabled = false;
        }
    }
}

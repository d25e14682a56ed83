/// <summary>
/// Boss controller that can switch from its default behavior tree to a flee-by-waypoint tree. Start
/// looks up the pawn's soldier table record and resolves the configured flee route name and
/// post-flee attack position name to scene objects. ChangeBehaviorGroup then disables the running
/// tree, restarts the flee tree, and writes those objects into the tree's FleeRoute and
/// FleeFinishAttackPos shared variables. OnSpawned resets the recorded group to Default, so a
/// respawned boss can flee again.
/// </summary>
public class FAIController_Boss001 : FAIController
{
    public enum EBehaviorTreeGroup
    {
        Default = 0,
        FleeByWaypoint,
    }
    /// <summary>
    /// Records the group last switched to; ChangeBehaviorGroup uses it to ignore a request for the
    /// group already set.
    /// </summary>
    protected FAIController_Boss001.EBehaviorTreeGroup curBTGroupType;
    private string fleeRouteName;
    /// <summary>
    /// The scene objects found for the names read in Start; an object that is not found stays null
    /// and is reported again when fleeing starts.
    /// </summary>
    private UnityEngine.GameObject fleeRouteObj;
    private string fleeFinishAttackPosName;
    private UnityEngine.GameObject fleeFinishAttackPosObj;
    public override void Awake()
    {
        base.Awake();
    }
    public override void Start()
    {
        base.Start();
        // The record is looked up by the pawn's npc resource id; when it is missing, Start returns
        // early and both flee objects stay null.
        tdrStruct.ResSoldierBase soldierTable = FTableMgr.Instance.soldierBaseTable.FindRecord(myPawn.npcResId);
        if (soldierTable == null)
        {
            FDebug.LogError("FAIController_Boss001没找到ResSoldierBase的配置");
            return;
        }
        this.fleeRouteName =FTableMgr.BytesToString(ref soldierTable.szRoute);
        // GameObject.Find matches active objects by name, so the route object must exist and be
        // active when Start runs.
        this.fleeRouteObj = UnityEngine.GameObject.Find(this.fleeRouteName);
        if (this.fleeRouteObj == null)
        {
            FDebug.LogError("FAIController_Boss001没有配置this.fleeRouteName!");
        }
        this.fleeFinishAttackPosName = FTableMgr.BytesToString(ref soldierTable.szActionAttackPos);
        this.fleeFinishAttackPosObj = UnityEngine.GameObject.Find(this.fleeFinishAttackPosName);
        if (this.fleeFinishAttackPosObj == null)
        {
            FDebug.LogError("FAIController_Boss001没有配置fleeFinishAttackPos!");
        }
    }
    protected override void Update()
    {
        base.Update();
    }
    /// <summary>
    /// Always returns true. A request for the current group does nothing. Otherwise the current
    /// tree is disabled first, and only FleeByWaypoint starts a new tree, so asking for Default
    /// leaves no tree running and the recorded group unchanged.
    /// </summary>
    public bool ChangeBehaviorGroup(FAIController_Boss001.EBehaviorTreeGroup groupType)
    {
        if (this.curBTGroupType == groupType)
        {
            return true;
        }
        if (this.curBt != null)
        {
            this.curBt.DisableBehavior(true);
            this.curBt.enabled = false;
        }
        this.OnChangeBehavior();
        if (groupType == FAIController_Boss001.EBehaviorTreeGroup.FleeByWaypoint)
        {
            // The tree group array is indexed by the enum value, so FleeByWaypoint, which is 1,
            // reads the second entry.
            BehaviorDesigner.Runtime.BehaviorTree fleeByWaypointBT = this.baseBehaviorTreeGroup[(int)groupType];
            this.RestartBehaviorTree(fleeByWaypointBT);
            fleeByWaypointBT.enabled = true;
            this.curBTGroupType = groupType;
            this.curBt = fleeByWaypointBT;
            if (this.fleeFinishAttackPosObj != null)
            {
                // The name must match the tree's variable exactly; a missing variable, or one of
                // another type, casts to null and is only logged.
                BehaviorDesigner.Runtime.SharedGameObject fleeFinishAttackGameObjectVariable = fleeByWaypointBT.GetVariable("FleeFinishAttackPos") as BehaviorDesigner.Runtime.SharedGameObject;
                if (fleeFinishAttackGameObjectVariable != null)
                {
                    fleeFinishAttackGameObjectVariable.Value = this.fleeFinishAttackPosObj;
                }
                else
                {
                    FDebug.LogError("FleeFinishAttackPos is null");
                }
            }
            else
            {
                FDebug.LogError("Boss的逃跑完成后的路径点没有配置!");
            }
            if (this.fleeRouteObj != null)
            {
                BehaviorDesigner.Runtime.SharedGameObject fleeRouteGameObjectVariable = fleeByWaypointBT.GetVariable("FleeRoute") as BehaviorDesigner.Runtime.SharedGameObject;
                if (fleeRouteGameObjectVariable != null)
                {
                    fleeRouteGameObjectVariable.Value = this.fleeRouteObj;
                }
                else
                {
                    FDebug.LogError("FleeRoute is null!");
                }
            }
            else
            {
                FDebug.LogError("Boss的逃跑路径没有配置!");
            }
        }
        return true;
    }
    protected override void OnSpawned()
    {
        base.OnSpawned();
        // Resetting the group on spawn lets the first ChangeBehaviorGroup call after a respawn
        // take effect.
        this.curBTGroupType = FAIController_Boss001.EBehaviorTreeGroup.Default;
    }
}

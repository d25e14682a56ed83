/*
 * Keeps one shared registry of a multiplayer map's match widgets, keyed by widget ID: bunkers used
 * as spawn points, fractured chunks, barrel pawns, and pickup and barrel spawn widgets. Scene
 * objects register through the AddTo methods, which file each object in an ID dictionary and also
 * in per-team lists. Team 0 goes to the red lists and most other team numbers go to the blue ones.
 * Spawn and pickup queries then choose from those lists by first free entry, at random, or by
 * index. DestroyWidget tears down chunks and barrels and drops their entries, and ClearAll empties
 * every collection before another map registers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FMatchMapMgr {

    [HideInInspector] public FBlockFog blockFog;

	/// <summary>
	/// Created once when the type loads and handed out through Instance. The public constructor
	/// still allows separate instances, and each would hold its own empty collections.
	/// </summary>
	private static FMatchMapMgr mapMgr = new FMatchMapMgr();
    /// <summary>
    /// Filled only by the chunk and pickup registration paths, so GetWidget finds those two kinds
    /// but not bunkers or barrels.
    /// </summary>
    private Dictionary<int, FMatchWidget> allStaticWidgetMapping = new Dictionary<int, FMatchWidget>();
    private Dictionary<int, FBunker> bunkerMapping = new Dictionary<int, FBunker>();
    private Dictionary<int, FFracturedChunk> fracturedChunkMapping = new Dictionary<int, FFracturedChunk>();
    private Dictionary<int, FBarrelPawn> barrelMapping = new Dictionary<int, FBarrelPawn>();
    private Dictionary<int, FMatchWidget> pickupPointMapping = new Dictionary<int, FMatchWidget>();

    /// <summary>
    /// Team 0 bunkers. The next list holds team 1 bunkers, and AllTeamBunker holds every registered
    /// bunker, including any whose team number is neither 0 nor 1.
    /// </summary>
    private List<FBunker> RedTeamBunkers = new List<FBunker>();
    private List<FBunker> BuleTeamBunker = new List<FBunker>();
    private List<FBunker> AllTeamBunker = new List<FBunker>();

    private List<FMatchWidget> RedTeamPickUpWidgets = new List<FMatchWidget>();
    private List<FMatchWidget> BlueTeamPickUpWidgets = new List<FMatchWidget>();

    /// <summary>
    /// Besides big barrel spawns, the poison, score, damage-area and rocket spawn widgets of a team
    /// are also stored in that team's big list.
    /// </summary>
    private List<FMatchWidget> RedSmallBarrelWidgets = new List<FMatchWidget>();
    private List<FMatchWidget> RedBigBarrelWidgets = new List<FMatchWidget>();

    private List<FMatchWidget> BlueSmallBarrelWidgets = new List<FMatchWidget>();
    private List<FMatchWidget> BlueBigBarrelWidgets = new List<FMatchWidget>();

    /// <summary>
    /// Groups bunkers by their BunkerID, so several bunkers can share one ID. Each list is created
    /// when the first bunker with that ID registers.
    /// </summary>
    private Dictionary<int, List<FBunker>> IDBunkerDict = new Dictionary<int, List<FBunker>>();
	public FMatchMapMgr ()
	{
	}

	public static FMatchMapMgr Instance
	{
		get
		{
			return mapMgr;
		} 
	}

    /// <summary>
    /// Only forgets references and destroys no GameObjects. Barrels are removed from the scene
    /// through RemoveAllBarrals, which needs barrelMapping, so that call must come before this one.
    /// </summary>
    public void ClearAll() {
        bunkerMapping.Clear();
        RedTeamBunkers.Clear();
        BuleTeamBunker.Clear();
        AllTeamBunker.Clear();

        fracturedChunkMapping.Clear();
        barrelMapping.Clear();
        pickupPointMapping.Clear();
        allStaticWidgetMapping.Clear();

        RedTeamPickUpWidgets.Clear();
        BlueTeamPickUpWidgets.Clear();

        RedSmallBarrelWidgets.Clear();
        RedBigBarrelWidgets.Clear();

        BlueBigBarrelWidgets.Clear();
        BlueSmallBarrelWidgets.Clear();
        IDBunkerDict.Clear();
    }

    public void AddToBunkerMapping(int widgetId, FBunker bunker) {
        if (null == bunker)
            return;
        
        // On a repeated widget ID the old dictionary entry is dropped so that the Add below does
        // not throw. The team lists are searched for the bunker passed in, and IDBunkerDict is
        // left unchanged.
        if (bunkerMapping.ContainsKey(widgetId)) {
            FPVPFileLogger.LogError("bunkerMapping has Exits same wigetId=" + widgetId);
            bunkerMapping.Remove(widgetId);
            RedTeamBunkers.Remove(bunker);
            BuleTeamBunker.Remove(bunker);
            AllTeamBunker.Remove(bunker);
        }
        //Find All Bunker
        int teamNum = GetTeamNum(bunker);
        if (teamNum == 0) {
            RedTeamBunkers.Add (bunker);
        } else if (teamNum == 1) {
            BuleTeamBunker.Add (bunker);
        }
        AllTeamBunker.Add (bunker);
        bunkerMapping.Add(widgetId, bunker);
       //add to id => list
        List<FBunker> mMapingBunkerList;
        int bunkerId = bunker.BunkerID;
        // For example, the first bunker with BunkerID 3 creates a new list, and a second bunker
        // with BunkerID 3 appends to it, giving a list of two.
        if (!IDBunkerDict.ContainsKey(bunkerId))
        {
            mMapingBunkerList = new List<FBunker>();
            IDBunkerDict.Add(bunker.BunkerID, mMapingBunkerList);
        }
        else
            mMapingBunkerList = IDBunkerDict[bunkerId];

        mMapingBunkerList.Add(bunker);
    }

    /// <summary>
    /// Returns the stored list itself, so a caller that edits it changes the registry. An unknown
    /// ID gives null, not an empty list.
    /// </summary>
    public List<FBunker> GetBunkersByBunkerID(int bunkerID) {
        if (IDBunkerDict.ContainsKey(bunkerID))
        {
            return IDBunkerDict[bunkerID];
        }
        return null;
    }

    public FBunker GetBunker(int widgetId) {
        if (bunkerMapping.ContainsKey(widgetId))
            return bunkerMapping[widgetId];

        FPVPFileLogger.LogWarning("Bunker Not Exits, widgetId=" + widgetId);
        return null;
    }

    /// <summary>
    /// Returns the live lists. An unknown team number logs an error and falls back to all bunkers,
    /// so the result is never null.
    /// </summary>
    public List<FBunker> GetBunkersByTeam(int teamNum) {
        if (teamNum == 0)
            return RedTeamBunkers;
        if (teamNum == 1)
            return BuleTeamBunker;

        FDebug.LogError("Invalid TeamNum=" + teamNum);
        return AllTeamBunker;
    }

    /// <summary>
    /// Scans in registration order and ignores groups. For example, if a team has three bunkers and
    /// the first two are owned, the third is returned. If every bunker is owned, the first one is
    /// returned, and null comes back only when the team has no bunkers.
    /// </summary>
    public FBunker GetSpawnPoint(int teamNum) {
        List<FBunker> pointList = GetBunkersByTeam(teamNum);
        if (pointList != null) {
            for (int i = 0, count = pointList.Count; i < count; i++) {
                FBunker point = pointList[i];
                if (null == point.OwnedController) {
                    return point;
                }
            }
            if (pointList.Count > 0) {
                FDebug.LogError("All Bunker Has been Poccessed, default return first One! teamNum=" + teamNum);
                return pointList[0];
            }
        }

        FDebug.LogError("Get Spawn PointFail, TeamNum=" + teamNum);
        return null;
    }
    /// <summary>
    /// 从指定阵营的拾取点中随机获取一个拾取点
    /// </summary>
    /// <param name="teamNum"></param>
    /// <returns></returns>
    public FMatchWidget GetRandomPickUpSpawn(int teamNum)
    {
        // Team 0 picks from the red list, and any other value, 255 included, picks from blue.
        // Unity's integer Random.Range excludes its upper bound, so a count of 4 gives an index
        // from 0 to 3.
        if(teamNum==0)
        {
            if(RedTeamPickUpWidgets.Count<=0)
            {
                return null;
            }
           int index= UnityEngine.Random.Range(0,RedTeamPickUpWidgets.Count);
           return  RedTeamPickUpWidgets[index];
        }
        else
        {
            if(BlueTeamPickUpWidgets.Count<=0)
            {
                return null;
            }
            int index= UnityEngine.Random.Range(0,BlueTeamPickUpWidgets.Count);
            return  BlueTeamPickUpWidgets[index];
        }
    }

    /// <summary>
    /// Uses the same team rule: 0 is red and every other value is blue.
    /// </summary>
    public int GetSamllBarrelCount(int teamNum)
    {
        if (teamNum == 0)
            return RedSmallBarrelWidgets.Count;
        else
            return BlueSmallBarrelWidgets.Count;
    }

    public FMatchWidget GetRandomSmallBarrelSpwan(int teamNum)
    {
        if(teamNum == 0)
        {
            if (RedSmallBarrelWidgets.Count <= 0)
                return null;

            int index = UnityEngine.Random.Range(0, RedSmallBarrelWidgets.Count);
            return RedSmallBarrelWidgets[index];
        }
        else
        {
            if (BlueSmallBarrelWidgets.Count <= 0)
                return null;

            int index = UnityEngine.Random.Range(0, BlueSmallBarrelWidgets.Count);
            return BlueSmallBarrelWidgets[index];
        }
    }

    /// <summary>
    /// The caller must pass an index of zero or more, because only the upper bound is checked
    /// before the list is indexed.
    /// </summary>
    public FMatchWidget GetSmallBarrelSpwanbyIndex(int teamNum,int index)
    {
        if (teamNum == 0)
        {
            if (index < RedSmallBarrelWidgets.Count)
                return RedSmallBarrelWidgets[index];
            else
            {
                FDebug.LogError("GetSmallBarrelSpawnByIndex Erorr");
                return null;
            }
        }
        else
        {
            if (index < BlueSmallBarrelWidgets.Count)
                return BlueSmallBarrelWidgets[index];
            else
            {
                FDebug.LogError("GetSmallBarrelSpawnByIndex Erorr, index=" + index);
                return null;
            }
        }
    }

    public int GetBigBarrelCount(int teamNum)
    {
        if (teamNum == 0)
            return RedBigBarrelWidgets.Count;
        else
            return BlueBigBarrelWidgets.Count;
    }

    public FMatchWidget GetRandomBigBarrelSpwan(int teamNum)
    {
        if (teamNum == 0)
        {
            if (RedBigBarrelWidgets.Count <= 0)
                return null;

            int index = UnityEngine.Random.Range(0, RedBigBarrelWidgets.Count);
            return RedBigBarrelWidgets[index];
        }
        else
        {
            if (BlueBigBarrelWidgets.Count <= 0)
                return null;

            int index = UnityEngine.Random.Range(0, BlueBigBarrelWidgets.Count);
            return BlueBigBarrelWidgets[index];
        }
    }

    /// <summary>
    /// Same rules as the small barrel version, applied to the big list, which also holds poison,
    /// score, damage-area and rocket spawns.
    /// </summary>
    public FMatchWidget GetBigBarrelSpwanbyIndex(int teamNum, int index)
    {
        if (teamNum == 0)
        {
            if (index < RedBigBarrelWidgets.Count)
                return RedBigBarrelWidgets[index];
            else
            {
                FDebug.LogError("GetSmallBarrelSpawnByIndex Erorr");
                return null;
            }
        }
        else
        {
            if (index < BlueBigBarrelWidgets.Count)
                return BlueBigBarrelWidgets[index];
            else
            {
                FDebug.LogError("GetSmallBarrelSpawnByIndex Erorr");
                return null;
            }
        }
    }

    /// <summary>
    /// Team 255 selects every bunker. The method returns the first bunker in list order that has no
    /// owner and whose GroupId equals groupId. If none qualifies, it picks a random bunker from the
    /// whole list, whatever its owner or group. For example, with [A owned, B free in group 1, C
    /// free in group 0], groupId 0 gives C, and groupId 2 gives any of A, B or C.
    /// </summary>
    public FBunker GetRandomSpawnPoint(int teamNum, int groupId = 0) {
        List<FBunker> pointList;
        if (teamNum == 0)
            pointList = RedTeamBunkers;
        else if (teamNum == 1)
            pointList = BuleTeamBunker;
        else if (teamNum == 255)
            pointList = AllTeamBunker;
        else
        {
            FPVPFileLogger.LogError("Invalid TeamNum=" + teamNum);
            return null;
        }

        for (int i = 0, count = pointList.Count; i < count; i++) {
            FBunker point = pointList[i];
            // GetGroupId gives 0 to a bunker without an FMatchWidget, so such a bunker matches the
            // default group.
            if (null == point.OwnedController && GetGroupId(point) == groupId) {
                return point;
            }
        }
        if (pointList.Count > 0) {
            FPVPFileLogger.LogError("All Bunker Has been Poccessed, default return first One! teamNum=" + teamNum);
            return pointList[UnityEngine.Random.Range(0, pointList.Count)];
        }
        FPVPFileLogger.LogError("Get Spawn PointFail, TeamNum=" + teamNum);
        return null;
    }

    public void AddToFracturedChunkMapping(int widgetId, FFracturedChunk chunk) {
        if (null == chunk){
            FDebug.Log("FFracturedChunk is null, widgetId=" + widgetId);
            return;
        }

        // A later chunk with the same ID replaces the earlier one. The ID is removed from both
        // dictionaries first so that neither Add throws on an existing key.
        if (fracturedChunkMapping.ContainsKey(widgetId)) {
            FDebug.LogError("fracturedChunkMapping has Exits same wigetId=" + widgetId);
            fracturedChunkMapping.Remove(widgetId);
            allStaticWidgetMapping.Remove(widgetId);
        }

        fracturedChunkMapping.Add(widgetId, chunk);
        // If the chunk has no FMatchWidget, null is stored here, and GetWidget then returns null
        // for this ID without logging.
        allStaticWidgetMapping.Add(widgetId, chunk.GetComponent<FMatchWidget>() );
    }

    public FFracturedChunk GetFracturedChunk(int widgetId) {
        if (fracturedChunkMapping.ContainsKey(widgetId))
            return fracturedChunkMapping[widgetId];

        FDebug.Log("FracturedChunk Not Exits, widgetId=" + widgetId);
        return null;
    }



    /// <summary>
    /// Returns the live dictionary. Removing an entry while a caller enumerates it, for example
    /// through DestroyWidget, makes that enumeration throw InvalidOperationException.
    /// </summary>
    public Dictionary<int, FBarrelPawn> GetBarrelMapping(){
        return barrelMapping;
    }

    public void AddToBarrelMapping(int widgetId, FBarrelPawn barrel) {
        if (null == barrel){
            FDebug.Log("FBarrelPawn is null, widgetId=" + widgetId);
            return;
        }

        // The later registration wins, and the earlier barrel is only forgotten, not destroyed.
        if (barrelMapping.ContainsKey(widgetId)) {
            FDebug.LogError("barrelMapping has Exits same wigetId=" + widgetId);
            barrelMapping.Remove(widgetId);
        }

        barrelMapping.Add(widgetId, barrel);
    }
    /// <summary>
    /// Removing an unknown ID does nothing.
    /// </summary>
    public void RemoveFromBarrelMapping(int widgetId) {
        barrelMapping.Remove(widgetId);
    }


    public void AddToPickupPointMapping(int widgetId, FMatchWidget widget) {
        if (null == widget) {
            FDebug.Log("FMatchWidget is null, widgetId=" + widgetId);
            return;
        }

        // On a repeated ID, both dictionary entries are dropped and the widget passed in is taken
        // out of the two pickup lists. The barrel spawn lists are left as they are.
        if (pickupPointMapping.ContainsKey(widgetId)) {
            FDebug.LogError("pickupPointMapping has Exits same wigetId=" + widgetId);
            pickupPointMapping.Remove(widgetId);
            allStaticWidgetMapping.Remove(widgetId);
            RedTeamPickUpWidgets.Remove(widget);
            BlueTeamPickUpWidgets.Remove(widget);
        }


        // Team 0 is filed as red, and any other team number is filed as blue.
        if (widget.teamNum == 0)
        {
            if (widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_PICKUP_SPAWN_POINT)
            {
                RedTeamPickUpWidgets.Add(widget);
            }
            else if(widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_SMALL_BARREL_SP)
            {
                RedSmallBarrelWidgets.Add(widget);
            }
            else if(widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_BIG_BARREL_SP)
            {
                RedBigBarrelWidgets.Add(widget);
            }
            else if(widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_POISION_BARREL_SP
                || widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_SCORE_WIDGET_SP
                || widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_DAMGE_AREA_WIDGET_SP
                || widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_ROCKET_WIDGET_SP)
            {
                RedBigBarrelWidgets.Add(widget);
            }
        }
        else
        {
            if (widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_PICKUP_SPAWN_POINT)
            {
                BlueTeamPickUpWidgets.Add(widget);
            }
            else if (widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_SMALL_BARREL_SP)
            {
                BlueSmallBarrelWidgets.Add(widget);
            }
            else if (widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_BIG_BARREL_SP)
            {
                BlueBigBarrelWidgets.Add(widget);
            }
            else if (widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_POISION_BARREL_SP
                || widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_SCORE_WIDGET_SP
                || widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_DAMGE_AREA_WIDGET_SP
                || widget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_ROCKET_WIDGET_SP)
            {
                BlueBigBarrelWidgets.Add(widget);
            }
        }

        // Every widget that passes the null check is keyed in both dictionaries, whatever its
        // type, including types that matched no list above.
        pickupPointMapping.Add(widgetId, widget);
        allStaticWidgetMapping.Add(widgetId, widget);
    }

    public FBarrelPawn GetBarrel(int widgetId) {
        if (barrelMapping.ContainsKey(widgetId))
            return barrelMapping[widgetId];
        FDebug.Log("Barrel Not Exits, widgetId=" + widgetId);
        return null;
    }

    public FMatchWidget GetWidget(int widgetId) {
        if (allStaticWidgetMapping.ContainsKey(widgetId))
            return allStaticWidgetMapping[widgetId];
        FDebug.Log("FMatchWidget Not Exits, widgetId=" + widgetId);
        return null;
    }

    /// <summary>
    /// Looks the widget up through FMatchMsgDispatcher, not this registry, and then acts on its
    /// type. Bunkers are logged and kept. A chunk is destructed and dropped from both maps. Barrel
    /// pawns and every barrel-style spawn type are resolved as a barrel under the same ID, killed
    /// with bullet damage and dropped from barrelMapping. The widget is returned even when nothing
    /// was destroyed, and null is returned only when the lookup fails.
    /// </summary>
    public FMatchWidget DestroyWidget(int widgetId, FPawn killer) {
        FMatchWidget widget = FMatchMsgDispatcher.GetWidget(widgetId);
        if (null == widget) {
            FDebug.LogWarning("widget not exits! widgetId=" + widgetId);
            return null;
        }

        EMutiPlayerWidgetType wType = widget.WidgetType;
        switch (wType) {
            case EMutiPlayerWidgetType.WIDGET_TYPE_BUNKER:
                {
                    FDebug.LogError("Bunker Can't destroy!");
                }
                break;
            case EMutiPlayerWidgetType.WIDGET_TYPE_FRACTURED_CHUNK:
                {
                    FFracturedChunk chunk = FMatchMsgDispatcher.GetFracturedChunk(widgetId);
                    if (null != chunk) {
                        chunk.DoDestruct(true);
                        fracturedChunkMapping.Remove(widgetId);
                        allStaticWidgetMapping.Remove(widgetId);
                    } else {
                        FDebug.LogError("FFracturedChunk is not exits, widgetId=" + widgetId);
                    }
                }
                break;
            case EMutiPlayerWidgetType.WIDGET_TYPE_BARRAL_PAWN:
            case EMutiPlayerWidgetType.WIDGET_TYPE_SMALL_BARREL_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_BIG_BARREL_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_POISION_BARREL_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_SCORE_WIDGET_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_DAMGE_AREA_WIDGET_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_ROCKET_WIDGET_SP:
                {
                    FBarrelPawn barrel = FMatchMsgDispatcher.GetBarrel(widgetId);
                    if (null != barrel) {
                        // A null killer leaves any Killer already set on the barrel unchanged.
                        if (null != killer) {
                            barrel.Killer = killer;
                        }
                        barrel.Died(DamageType.DAMAGETYPE_BULLET, true);
                        // Only the barrel entry goes. A spawn widget with this ID stays in
                        // pickupPointMapping, allStaticWidgetMapping and its team list, so it can
                        // still be chosen as a spawn.
                        RemoveFromBarrelMapping(widgetId);
                    } else {
                        FDebug.LogWarning("FBarrelPawn is not exits, widgetId=" + widgetId);
                    }
                }
                break;
            default:
                FDebug.LogError("Unkown WidgetType=" + wType);
                break;
        }

        return widget;
    }

    /// <summary>
    /// Returns 0 for a null script, a null GameObject or one without an FMatchWidget. The ushort
    /// cast keeps only the low 16 bits, so a WidgetID of 70000 becomes 4464.
    /// </summary>
    public static ushort GetWidgetID(MonoBehaviour script) {
        if (null == script) {
            return 0;
        }
        return GetWidgetID(script.gameObject);
    }

    public static ushort GetWidgetID(GameObject go) {
        if (null == go) {
            return 0;
        }

        FMatchWidget c = go.GetComponent<FMatchWidget>();
        if (null != c) {
            return (ushort)c.WidgetID;
        } else {
            return 0;
        }
    }

    public static int GetTeamNum(MonoBehaviour script) {
        if (null == script) {
            return 0;
        }
        return GetTeamNum(script.gameObject);
    }

    /// <summary>
    /// The fallback of 0 is the same value as the red team number, so callers cannot tell a red
    /// widget from an object without a widget.
    /// </summary>
    public static int GetTeamNum(GameObject go) {
        if (null == go) {
            return 0;
        }

        FMatchWidget c = go.GetComponent<FMatchWidget>();
        if (null != c) {
            return c.teamNum;
        } else {
            return 0;
        }
    }

    public static int GetGroupId(MonoBehaviour script) {
        if (null == script) {
            return 0;
        }
        return GetGroupId(script.gameObject);
    }

    public static int GetGroupId(GameObject go) {
        if (null == go) {
            return 0;
        }

        FMatchWidget c = go.GetComponent<FMatchWidget>();
        if (null != c) {
            return c.GroupId;
        } else {
            return 0;
        }
    }

    /// <summary>
    /// A pawn with a controller uses the controller's CharactorId, and one without uses the widget
    /// ID of its GameObject, which is 0 when it has no FMatchWidget. The pawn must not be null,
    /// since its controller is read directly.
    /// </summary>
    public static ushort GetCharatorId(FPawn pawn) {
        if (null == pawn.controller) {
            return GetWidgetID(pawn.gameObject);
        } else {
            return pawn.controller.CharactorId;
        }
    }

    /// <summary>
    /// The loop only reads the dictionary, so clearing it afterwards is allowed. Unity carries out
    /// Destroy at the end of the frame. Spawn widgets and every other collection keep their
    /// entries.
    /// </summary>
    public void RemoveAllBarrals() {
        foreach (KeyValuePair<int, FBarrelPawn> kv in barrelMapping) {
            FBarrelPawn barrel = kv.Value;
            if (null != barrel) {
                GameObject.Destroy(barrel.gameObject);
            }
        }
        barrelMapping.Clear();
    }
}

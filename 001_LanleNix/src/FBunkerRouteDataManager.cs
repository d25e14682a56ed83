/*
 * Builds and queries movement routes along chains of linked bunkers, holding them in one shared
 * static instance. BuildBunkerList is called for each bunker. It walks the bunker's Left/Right
 * links to one end of its chain, collects the chain in order and files it under the bunker's team
 * and its (group, level) key. Init must then run to turn every collected chain into a flat list of
 * move nodes, where each node's Distance is the length of the segment leaving it. Each bunker
 * records its chain, its position in it and the index of its first move node, and the static
 * helpers measure signed path lengths over those node lists. ClearData empties the lists so the
 * chains can be built again.
 */
using System.Collections.Generic;
using UnityEngine;

public class FBunkerRouteDataManager
{
    /// <summary>
    /// Set only by Init, once every chain has its move nodes, and reset by ClearData.
    /// </summary>
    public bool isInit = false;
    /// <summary>
    /// Chains of team 0 bunkers; every other team number goes into Team1RoutList. Each entry holds
    /// all chains that share one group ID and level index.
    /// </summary>
    public List<FbunkerMoveNodeRout> Team0RoutList = new List<FbunkerMoveNodeRout>();
    public List<FbunkerMoveNodeRout> Team1RoutList = new List<FbunkerMoveNodeRout>();

    /// <summary>
    /// Every bunker already placed in a chain. BuildBunkerList checks it so that a chain is
    /// collected once, even though each of its bunkers is passed in.
    /// </summary>
    public List<FBunker> allbunkerList = new List<FBunker>();

    /// <summary>
    /// Created with the class and only returned by Instance, so the data stays until ClearData.
    /// </summary>
    static FBunkerRouteDataManager bunerroutMgr = new FBunkerRouteDataManager();
    public static FBunkerRouteDataManager Instance
    {
        get { return bunerroutMgr; }
    }
    /// <summary>
    /// 获得bunker 目前所在那条线的最左边或者是最右边的 bunker
    /// </summary>
    public FBunker GetEdgesBunker(FBunker bunker,out bool isleftest)
    {
        isleftest = true;
        if (bunker == null)
        {
            FDebug.LogError("bunker is null in GetLeftestBunker FBunkerRouteDataManager");
            return null;
        }
        // The walk starts by following LeftBunker links. When the neighbour's link in that same
        // direction points back at the current bunker, the two are joined head to head, so the
        // walk turns and follows RightBunker from then on, and the reverse. It stops when the link
        // in the current direction is null or when a bunker repeats, as in a closed loop. The
        // direction at that point is returned as isleftest and tells the caller which way to walk
        // back.
        var nextbunker = bunker;
        bool issearchingright = true;
        {
            var listcheck = new List<FBunker>();
            // Example: with B.Left = A and C.Left = B, a walk starting at C moves to B and then to
            // A. A.Left is null, so A is returned with isleftest true.
            while (nextbunker != null && !listcheck.Contains(nextbunker))
            {
                listcheck.Add(nextbunker);
                FBunker nextbunkerObj = null;
                if (issearchingright)
                {
                    if (nextbunker.LeftBunker != null)
                    {
                        nextbunkerObj = nextbunker.LeftBunker.GetComponent<FBunker>();
                        if (nextbunkerObj.LeftBunker == nextbunker.gameObject)
                        {
                            issearchingright = false;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    if (nextbunker.RightBunker != null)
                    {
                        nextbunkerObj = nextbunker.RightBunker.GetComponent<FBunker>();
                        if (nextbunkerObj.RightBunker == nextbunker.gameObject)
                        {
                            issearchingright = true;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                nextbunker = nextbunkerObj;
            }
        }
        isleftest = issearchingright;
        return nextbunker;
    }
    /// <summary>
    /// 得到同一条线上所有 Bunker 按顺序（左或者右）
    /// </summary>
    /// <param name="edageBunker">边缘的Bunker 左边或者右边</param>
    /// <param name="isLeftestBunker">查询方向是从 左到右还是 右到做</param>
    public List<FBunker> GetBunkerListByEdgeBunker(FBunker edageBunker,bool isLeftestBunker)
    {
        if(edageBunker == null)
        {
            return null;
        }
        // Same turning rule as GetEdgesBunker, but it starts on RightBunker when isLeftestBunker
        // is true. A walk from the edge found there therefore lists the chain in order, edge
        // first, and a repeated bunker ends it, so a loop is listed once.
        bool isright = isLeftestBunker;
        var curbunker = edageBunker;
        var allbunkerlist = new List<FBunker>();
        while (curbunker != null && !allbunkerlist.Contains(curbunker))
        {
            allbunkerlist.Add(curbunker);
            FBunker curbunkerObj = null;
            if (isright)
            {
                if (curbunker.RightBunker != null)
                {
                    curbunkerObj = curbunker.RightBunker.GetComponent<FBunker>();
                    if (curbunkerObj.RightBunker == curbunker.gameObject)
                    {
                        isright = false;
                    }
                }
                else
                {
                    break;
                }

            }
            else
            {
                if (curbunker.LeftBunker != null)
                {
                    curbunkerObj = curbunker.LeftBunker.GetComponent<FBunker>();
                    if (curbunkerObj.LeftBunker == curbunker.gameObject)
                    {
                        isright = true;
                    }
                }
                else
                {
                    break;
                }

            }
            curbunker = curbunkerObj;
        }
        return allbunkerlist;
    }
    /// <summary>
    /// 把Bunker 按组加入节点链表
    /// </summary>
    public void BuildBunkerList(FBunker bunker)
    {
        if (bunker == null)
        {
            FDebug.LogError("bunker is null in FBunkerRouteDataManager");
            return;
        }
        // Middle bunkers, bunkers already listed through an earlier member of their chain, and
        // bunkers with no neighbour get no chain.
        if (bunker.isMiddlebunker)
        {
            return;
        }
        if (allbunkerList.Contains(bunker))
        {
            return;
        }
        if (bunker.LeftBunker == null && bunker.RightBunker == null)
        {
            return;
        }
        int teamNummmm = bunker.GetTeamNum();
        int gidddd = bunker.GetGroupID();
        int level = bunker.GetLevelIdx();
        var combatvalue = bunker.gameObject.GetComponent<FMatchWidget>();
        List<FbunkerMoveNodeRout> gridlistref;
        // Team 0 goes to Team0RoutList and any other team number to Team1RoutList; the list is
        // recreated if it was set to null.
        if (teamNummmm == 0)
        {
            if (Team0RoutList == null)
            {
                Team0RoutList = new List<FbunkerMoveNodeRout>();
            }

            gridlistref = Team0RoutList;
        }
        else
        {
            if (Team1RoutList == null)
            {
                Team1RoutList = new List<FbunkerMoveNodeRout>();
            }

            gridlistref = Team1RoutList;
        }
        FbunkerMoveNodeRout groupid = null;
        // Find the entry for this group and level, or add one when none exists, so several
        // separate chains can sit under one key.
        for (int i = 0; i < gridlistref.Count; i++)
        {
            if (gridlistref[i].GroupId == gidddd && gridlistref[i].LevelIdx == level)
            {
                groupid = gridlistref[i];
                break;
            }

        }
        if (groupid == null)
        {
            groupid = new FbunkerMoveNodeRout();
            groupid.GroupId = gidddd;
            groupid.LevelIdx = level;
            groupid.RoutList = new List<FBunkerMoveNodeList>();
            gridlistref.Add(groupid);
        }
        bool isleftist = true;
        var lefest = GetEdgesBunker(bunker, out isleftist);
        if (lefest == null)
        {
            FDebug.LogError("LefestBunker is null in BuildBunkerList");
            return;
        }

        // The chain is added to its entry here, but its move nodes are built later by Init.
        FBunkerMoveNodeList routmgr = new FBunkerMoveNodeList();
        groupid.RoutList.Add(routmgr);
        routmgr.bunkerList = GetBunkerListByEdgeBunker(lefest, isleftist);
        //路线节点
        for (int i2 = 0; i2 < routmgr.bunkerList.Count; i2++)
        {
            allbunkerList.Add(routmgr.bunkerList[i2]);
            routmgr.bunkerList[i2].bunkerRouteList = routmgr;
            routmgr.bunkerList[i2].indexInRouteBunkerList = i2;
        }
    }
    /// <summary>
    /// A node starts at src, and its Distance is the straight-line length to target, or 0 when
    /// target is null. A null src gives null.
    /// </summary>
    public FBunkerMoveNode CreateBunerMoveNode(FBunker ower,Transform src,Transform target)
    {
        if (src == null)
        {
            FDebug.LogError("src is null in CreateBunkerMoveNode in FbunkerRoutedataManager");
            return null;
        }
        FBunkerMoveNode node = new FBunkerMoveNode();
        node.NodeTransform = src;
        node.OwnedBunker = ower;
        if (target != null)
        {
            node.Distance = (src.position - target.position).magnitude;
        }
        else
        {
            node.Distance = 0;
        }
        
        return node;
    }
    /// <summary>
    /// 创建移动节点与move bunker 节点
    /// </summary>
    public void CreateRoutDataByBunker(FBunker nowbunker,FBunker nextbunker, List<FBunkerMoveNode> nodelist,bool isright=true)
    {
        if (nowbunker == null)
        {
            FDebug.LogWarning("nowbunker is null in FBunkerRouteDataManager BuildRoutData");
            return;
        }
        // With no next bunker the chain ends here: one node at the bunker's cover with Distance 0.
        // distanceInRoutMgr is left unchanged in this case.
        if (nextbunker == null)
        {
            //最尾的节点 最右边的节点（即没有下一个节点的节点）
            var node = CreateBunerMoveNode(nowbunker, nowbunker.GetCoverTransform(), null);
            nodelist.Add(node);
            nowbunker.IndexInRoutMgr = nodelist.Count - 1;
            return;
        }
        //通往下一个节点的到路上 (如果存在)
        FRoute route = nowbunker.RightBunkerRoute;
        if (!isright)
        {
            route = nowbunker.LeftBunkerRoute;
        }
        // Without waypoints, one node spans from cover to cover, and its length becomes the
        // bunker's distanceInRoutMgr.
        if (route == null || route.waypoints.Length <= 0)
        {
            //中间没有节点
            var node = CreateBunerMoveNode(nowbunker, nowbunker.GetCoverTransform(), nextbunker.GetCoverTransform());
            nodelist.Add(node);
            nowbunker.IndexInRoutMgr = nodelist.Count - 1;
            if (node != null)
            {
                nowbunker.distanceInRoutMgr = node.Distance;
            }
            return;
        }
        List<GameObject> tranlist = new List<GameObject>();
        float distobjstart = (nowbunker.gameObject.transform.position - route.waypoints[0].transform.position).magnitude;
        float distrouststart = (nextbunker.gameObject.transform.position - route.waypoints[0].transform.position).magnitude;
        // The waypoints are reversed when nowbunker is farther from the first waypoint than
        // nextbunker is, so the path starts at the end near nowbunker. For example, a first
        // waypoint 10 units from nowbunker and 2 from nextbunker is reversed.
        if (distobjstart > distrouststart)
        {
            for (int i = 0; i < route.waypoints.Length; i++)
            {
                tranlist.Add(route.waypoints[route.waypoints.Length - 1 - i]);
            }
        }
        else
        {//先加从route 那里的节点走
            for (int i = 0; i < route.waypoints.Length; i++)
            {
                tranlist.Add(route.waypoints[i]);
            }
        }

        float distance = 0;
        //添加movenode
        int currentCount = nodelist.Count;
        // For n waypoints this adds n+1 nodes, all owned by nowbunker: cover to first waypoint,
        // n-1 waypoint-to-waypoint segments, then last waypoint to the next cover. IndexInRoutMgr
        // points at the first node and distanceInRoutMgr gets the sum; with 2 waypoints and
        // segments of 3, 4 and 5 that is 3 nodes and 12.
        var allnode = CreateBunerMoveNode(nowbunker, nowbunker.GetCoverTransform(), tranlist[0].transform);
        if (allnode != null)
        {
            distance += allnode.Distance;
        }
        nodelist.Add(allnode);
        nowbunker.IndexInRoutMgr = nodelist.Count - 1;
        for (int i = 0; i < route.waypoints.Length - 1; i++)
        {
            var tran_bunk = CreateBunerMoveNode(nowbunker, tranlist[i].transform, tranlist[i + 1].transform);
            if (tran_bunk != null)
            {
                distance += tran_bunk.Distance;
            }
            nodelist.Add(tran_bunk);
        }
        var allnodelast = CreateBunerMoveNode(nowbunker, tranlist[tranlist.Count - 1].transform, nextbunker.GetCoverTransform());
        if (allnodelast != null)
        {
            distance += allnodelast.Distance;
        }
        nodelist.Add(allnodelast);
        nowbunker.distanceInRoutMgr = distance;
        
    }

    public void BuildRoutData(FBunkerMoveNodeList bunkerMoveNodeRout)
    {
        // Rebuilds the chain's node list from scratch and appends each consecutive pair's nodes in
        // order, so node indices follow bunker order.
        bunkerMoveNodeRout.RoutList = new List<FBunkerMoveNode>();
        for (int i = 0; i < bunkerMoveNodeRout.bunkerList.Count - 1; i++)
        {
            bool isLeftBunker = true;
            // The flag passed as isright is false only when the next bunker is this one's
            // LeftBunker, so that step uses the left route.
            if (bunkerMoveNodeRout.bunkerList[i].LeftBunker == bunkerMoveNodeRout.bunkerList[i + 1].gameObject)
            {
                isLeftBunker = false;
            }
            CreateRoutDataByBunker(bunkerMoveNodeRout.bunkerList[i], bunkerMoveNodeRout.bunkerList[i + 1], bunkerMoveNodeRout.RoutList, isLeftBunker);
        }

        var lastbunker = bunkerMoveNodeRout.bunkerList[bunkerMoveNodeRout.bunkerList.Count - 1];
        // A chain of three or more whose last bunker links back to the first through a route with
        // waypoints is closed with nodes that lead to the first bunker's cover. Otherwise the last
        // bunker gets a single end node.
        if (bunkerMoveNodeRout.bunkerList.Count > 2 && lastbunker.RightBunker == bunkerMoveNodeRout.bunkerList[0].gameObject && lastbunker.RightBunkerRoute != null && lastbunker.RightBunkerRoute.waypoints.Length > 0)
        {
            CreateRoutDataByBunker(lastbunker, bunkerMoveNodeRout.bunkerList[0], bunkerMoveNodeRout.RoutList, true);
        }
        else if (bunkerMoveNodeRout.bunkerList.Count > 2 && lastbunker.LeftBunker == bunkerMoveNodeRout.bunkerList[0].gameObject && lastbunker.LeftBunkerRoute != null && lastbunker.LeftBunkerRoute.waypoints.Length > 0)
        {
            CreateRoutDataByBunker(lastbunker, bunkerMoveNodeRout.bunkerList[0], bunkerMoveNodeRout.RoutList, false);
        }
        else
        {
            CreateRoutDataByBunker(lastbunker, null, bunkerMoveNodeRout.RoutList);
        }
    }
    /// <summary>
    /// Must run after BuildBunkerList has been called for the bunkers, since it only builds nodes
    /// for chains already collected.
    /// </summary>
    public void Init()
    {
        //先节点
        for (int j = 0; j < this.Team0RoutList.Count; j++)
        {
            for (int k = 0; k < this.Team0RoutList[j].RoutList.Count; k++)
            {
                BuildRoutData(Team0RoutList[j].RoutList[k]);
            }


        }
        for (int j = 0; j < this.Team1RoutList.Count; j++)
        {
            for (int k = 0; k < this.Team1RoutList[j].RoutList.Count; k++)
            {
                BuildRoutData(Team1RoutList[j].RoutList[k]);
            }

        }
        isInit = true;
        // Once node indices exist, the player's route index is taken from its current bunker's
        // first node.
        if (FPlayerController.Instance.CurBunker != null)
        {
            FPlayerController.Instance.nowInRouteIndex = FPlayerController.Instance.CurBunker.IndexInRoutMgr;
        }
    }
    public void ClearData()
    {
        // Only the manager's lists are emptied; the chain, index and distance fields set on
        // bunkers keep their values until the chains are rebuilt.
        Team0RoutList.Clear();
        Team1RoutList.Clear();
        allbunkerList.Clear();
        isInit = false;
    }
    /// <summary>
    /// 获得两个RoutList中的两个节点开始不包括本身结束不包括本身
    /// </summary>
    public static float GetDisFromToTarget(FBunkerMoveNodeList route,int fromIndex,int targetInex)
    {
        // Out-of-range indices give 0 with an error, and a from index not below the target also
        // gives 0. Otherwise it sums the Distance of nodes fromIndex through targetIndex-1, which
        // is the path length from node fromIndex's point to node targetIndex's point. With
        // distances 3, 4 and 5, indices 0 and 2 give 7.
        if(fromIndex < 0 || fromIndex >= route.RoutList.Count)
        {
            FDebug.LogError("fromIndex is overflow");
            return 0;
        }
        if(targetInex < 0 || targetInex >=route.RoutList.Count)
        {
            FDebug.LogError("targetIndex is overflow");
            return 0;
        }
        if (fromIndex >= targetInex)
        {
            return 0;
        }
        float distance = 0;
        for(int i = fromIndex;i < targetInex;i ++)
        {
            distance += route.RoutList[i].Distance;
        }
        return distance;
    }
    /// <summary>
    /// 得出两个不同节点点的距离 如果是到 前边的 则为负数 之后的为正数
    /// </summary>
    public static float GetNodeNativeDis(FBunkerMoveNodeList route,int fromIndex,Vector3 frompos, int targetIndex,Vector3 targetPos)
    {
        if (fromIndex < 0 || fromIndex >= route.RoutList.Count)
        {
            FDebug.LogError("fromIndex is overflow");
            return 0;
        }
        if (targetIndex < 0 || targetIndex >= route.RoutList.Count)
        {
            FDebug.LogError("targetIndex is overflow");
            return 0;
        }
        // The straight-line distance from each node's point to the given position is treated as
        // how far along that node's segment the position lies.
        var frompoint2 = Vector3.Distance(route.RoutList[fromIndex].NodeTransform.position, frompos);
        var topoint = Vector3.Distance(route.RoutList[targetIndex].NodeTransform.position, targetPos);
        // On the same node, the result is just the difference of the two progress values.
        if (fromIndex == targetIndex)
        {
            return (topoint - frompoint2); 
        }
        if(fromIndex < targetIndex)
        {
            // Ahead: what is left of the from segment, the whole segments in between, and the
            // progress into the target segment. With distances 3, 4 and 5, a position 1 into node
            // 0 and a target 2 into node 2 give (3-1)+4+2 = 8.
            return (route.RoutList[fromIndex].Distance - frompoint2 + GetDisFromToTarget(route, fromIndex + 1, targetIndex) + topoint);
            
        }
        else
        {
            // Behind: the same sum measured from the target side, returned as a negative value.
            float totaldis = route.RoutList[targetIndex].Distance - topoint + GetDisFromToTarget(route, targetIndex + 1, fromIndex) + frompoint2;
            return -totaldis;
        }
        
    }
    //得到bunker
    public static FBunker  GetBunkerByIndex(List<FBunkerMoveNode> RoutList, int index,bool isRightBunker = false)
    {
        // An out-of-range index gives null.
        if (index < 0 || index >= RoutList.Count)
        {
            FDebug.DordevanTrace("Index is Over RoutList",Color.green);
            return null;
        }
        // Returns the owner of the node at index. With isRightBunker, it instead scans forward for
        // the first node owned by another bunker, which is the next bunker along the list, or
        // returns null when every later node belongs to the same bunker.
        var curBunker = RoutList[index].OwnedBunker;
        if (isRightBunker)
        {
            for (int i = index + 1; i < RoutList.Count; i++)
            {
                if (RoutList[i].OwnedBunker != curBunker)
                {
                    return RoutList[i].OwnedBunker;
                }
            }
            FDebug.DordevanTrace("GetNullbunker", Color.green);
            return null;
        }
        return curBunker;
    }
}

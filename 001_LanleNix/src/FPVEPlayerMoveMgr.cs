/*
 * Builds lookup tables of the match widgets under this object, hands out player start bunkers in
 * order, and remaps a cover ID to the matching start widget of another level. Awake registers the
 * component with FGameManager.Instance and then runs InitBunkersRelation. That method fills
 * _coverDict, which maps a widget ID to its widget, and _levelStartCoverDict, which maps a level
 * index and group ID to that group's start widget. FixCurLevelWidget reads both tables, and
 * GetNoUsedWidget scans the cached widget array. GetCurValidBunker walks playerStartBunker with a
 * counter that only moves forward.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

//玩家移动管理 ，用于换Bunker 用
//FightRoot物件
public class FPVEPlayerMoveMgr : MonoBehaviour {

    //玩家的出生点，当前为Bunker
    public GameObject[] playerStartBunker;
	
    /// <summary>
    /// Filled by the first GetAllMatchWidget call and never refreshed, so widgets added later are
    /// missing from every lookup.
    /// </summary>
    private FMatchWidget[] _allWidgets;
    // Key 为 WidgetId
    private Dictionary<int, FMatchWidget> _coverDict;
    // Key 为 levelIdx, value 对应的 Key 为 BunkerGroup 的 GroupId
    private Dictionary<int, Dictionary<int, FMatchWidget>> _levelStartCoverDict;

    /// <summary>
    /// Index of the next playerStartBunker entry to hand out; nothing shown resets it, so each
    /// entry is given out at most once.
    /// </summary>
    private int curAllocBunkerIdx = 0;

    void Awake()
    {
        if (FGameManager.Instance != null)
            FGameManager.Instance.PVEPlayerMoveMgr = this;
        else
            FDebug.LogError("FPVEPlayerMoveMgr, FGameManager.Instance == null");

        InitBunkersRelation();
    }

    void Start()
    {
    }

    public FBunker GetCurValidBunker()
    {
        FBunker bunker = null;
        // The counter advances even when the entry has no FBunker. With 3 entries, the fourth call
        // finds the index out of range, logs, and returns null.
        if (curAllocBunkerIdx >= 0 &&  curAllocBunkerIdx < playerStartBunker.Length)
        {
            bunker = playerStartBunker[curAllocBunkerIdx].GetComponent<FBunker>();
            curAllocBunkerIdx++;
        }

        if(bunker == null)
        {
            FDebug.LogError("FPVEPlayerMoveMgr, GetCurValidBunker() failed!");
        }

        return bunker;
    }

    public void InitBunkersRelation()
    {
        FMatchWidget[] widgets = GetAllMatchWidget();
        _coverDict = new Dictionary<int, FMatchWidget>();
        _levelStartCoverDict = new Dictionary<int, Dictionary<int, FMatchWidget>>();
        // Each widget registers its ID, makes sure its level has a group table, and fills that
        // group's start widget if the group is not yet set.
        for (int i = 0, len = widgets.Length; i < len; ++i)
        {
            FMatchWidget matchWidget = widgets[i];
            if (null == matchWidget)
            {
                FFileLogger.LogError("FPVEPlayerMoveMgr::InitBunkersRelation\tnull == widget");
                continue;
            }

            int widgetId = matchWidget.WidgetID;
            // On a duplicate widget ID the first widget seen is kept and later ones are ignored.
            if (false == _coverDict.ContainsKey(widgetId))
                _coverDict.Add(widgetId, matchWidget);            

            Dictionary<int, FMatchWidget> groupBunkerDict;
            int levelIdx = matchWidget.levelIdx;
            if (false == _levelStartCoverDict.ContainsKey(levelIdx))
            {
                groupBunkerDict = new Dictionary<int, FMatchWidget>();
                _levelStartCoverDict.Add(levelIdx, groupBunkerDict);
            }
            else
            {
                groupBunkerDict = _levelStartCoverDict[levelIdx];
            }

            int groupId = matchWidget.GroupId;
            // Only the first widget of a level/group pair that resolves successfully sets the
            // start widget; later widgets in that group skip the parent lookup.
            if (false == groupBunkerDict.ContainsKey(groupId))
            {
                FBunkerGroup group = matchWidget.GetComponentInParent<FBunkerGroup>();
                if (null == group)
                {
                    FFileLogger.LogError(string.Format("FPVEPlayerMoveMgr::InitBunkersRelation\tnull == bunkerGroup,GroupId = {0}, BunkerId = {1}, LevelIdx = {2}", groupId, matchWidget.WidgetID, matchWidget.levelIdx));
                    // Skipping leaves the group unregistered, so a later widget of the same group
                    // can still fill it.
                    continue;
                }

                if (null == group.StartBunker)
                {
                    FFileLogger.LogError(string.Format("FPVEPlayerMoveMgr::InitBunkersRelation\tnull == bunkerGroup.StartBunker,GroupId = {0}, BunkerId = {1}, LevelIdx = {2}", groupId, matchWidget.WidgetID, matchWidget.levelIdx));
                    continue;
                }

                FMatchWidget startBunker = group.StartBunker.GetComponent<FMatchWidget>();
                if (null == startBunker)
                {
                    FFileLogger.LogError(string.Format("FPVEPlayerMoveMgr::InitBunkersRelation\tnull == startBunker,GroupId = {0}, BunkerId = {1}, LevelIdx = {2}", groupId, matchWidget.WidgetID, matchWidget.levelIdx));
                    continue;
                }

                groupBunkerDict.Add(groupId, startBunker);
            }
        }
    }

    private FMatchWidget[] GetAllMatchWidget()
    {
        // The parameterless GetComponentsInChildren skips inactive children, so inactive widgets
        // never enter the tables.
        if (_allWidgets == null)
            _allWidgets = gameObject.GetComponentsInChildren<FMatchWidget>(); // 版本1.0 中 只活跃的物体
        return _allWidgets;
    }
    /// <summary>
    /// curLevel is zero-based and levelIdx is one-based. For example, cover 12 with levelIdx 1 and
    /// GroupId 2, called with curLevel 1, gives configLevel 2 and returns the ID of group 2's start
    /// widget on level 2. On any lookup miss it returns curCoverID unchanged.
    /// </summary>
    public int FixCurLevelWidget(int curCoverID, int curLevel)
    {
        if (null == _coverDict || false == _coverDict.ContainsKey(curCoverID))
        {
            FFileLogger.LogError(string.Format("FPVEPlayerMoveMgr::FixCurLevelWidget\tnull == _coverDict || !_coverDict.ContainsKey(curCoverID), curCoverID = {0}", curCoverID));
            return curCoverID;
        }

        FMatchWidget curCover = _coverDict[curCoverID];
        int configLevel = curLevel + 1;
        if (curCover.levelIdx == configLevel)
            return curCoverID;

        if (null == _levelStartCoverDict || false == _levelStartCoverDict.ContainsKey(configLevel))
        {
            FFileLogger.LogError(string.Format("FPVEPlayerMoveMgr::FixCurLevelWidget\tnull == _levelStartCoverDict || !_levelStartCoverDict.ContainsKey(configLevel), configLevel = {0}", configLevel));
            return curCoverID;
        }

        Dictionary<int, FMatchWidget> groupBunkerDict = _levelStartCoverDict[configLevel];
        int groupId = curCover.GroupId;
        if (false == groupBunkerDict.ContainsKey(groupId))
        {
            FFileLogger.LogError(string.Format("FPVEPlayerMoveMgr::FixCurLevelWidget\t!groupBunkerDict.ContainsKey(matchWidget.GroupId), GroupId = {0}", curCover.GroupId));
            return curCoverID;
        }

        return groupBunkerDict[groupId].WidgetID;
    }

    /// <summary>
    /// The group ID is the player's position in teamCoverInfoList, or -1 if the player is not in
    /// the list. For example, a player at index 1 with level 0 gets the first widget whose levelIdx
    /// is 1 and whose GroupId is 1.
    /// </summary>
    public FMatchWidget GetNoUsedWidget(TeamCoverInfo[] teamCoverInfoList, int level, ushort playerID)
    {
        FMatchWidget[] widgets = GetAllMatchWidget();
        
        int WidgetGroupID = -1;
        for (int i = 0; i < teamCoverInfoList.Length; i++)
        {
            TeamCoverInfo teamCoverInfo = teamCoverInfoList[i];
            if (teamCoverInfo.wCharacterId == playerID)
            {
                WidgetGroupID = i;
                break;
            }
        }

        FMatchWidget bestChoiceWidget = null;
        for (int i = 0, len = widgets.Length; i < len; ++i)
        {
            FMatchWidget widget = widgets[i];
            // Shifts the one-based levelIdx to compare it with the zero-based level.
            int widgetLevelIdx = widget.levelIdx - 1;

            if (widgetLevelIdx == level)
            {
                if (widget.GroupId == WidgetGroupID)
                {
                    return widget;
                }
                else
                {
                    // Overwritten on each level match, so the fallback is the last widget of that
                    // level in child order.
                    bestChoiceWidget = widget;
                }
            }
        }


        // Reached only when no widget matched both level and group; the result is null if the
        // level has no widgets.
        FFileLogger.LogError(string.Format("FPVEPlayerMoveMgr::GetNoUsedWidget\tNot Find Bunker, To Last Level Bunker! teamCoverInfoList.Length = {0}, level = {1}, playerID = {2}", teamCoverInfoList.Length, level, playerID));
        return bestChoiceWidget;
    }
}

/*
 * Runs a level as a chain of task-level prefabs placed under this object. runWithTaskLevel fetches
 * the multi-task table row for the current sublevel once, records the start index and instantiates
 * that entry. Each transport-start event advances nextLevelIdx and calls replaceTaskLevel, which
 * parks the running instance in lastTaskLevel and instantiates the next one, so both exist until
 * the transport-end event destroys the old one. Prefab paths for loading come from the table row,
 * while the inspector array subLevelDescs supplies the getters and the HasNextSubLevel bound.
 * Event listening starts in Start and stops in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 多关卡的关卡系统
/// 关卡定义
/// 关卡运行时的表现为多个FGameLevel的串联
/// </summary>
[System.Serializable]
public class FSubLevelDesc
{
    /// <summary>
    /// 场景根节点的路径
    /// </summary>
    public string scenePath;
    /// <summary>
    /// 战局在场景中等待的固定节点
    /// </summary>
    public GameObject taskLevelPrefab;
    /// <summary>
    /// Only getTaskLevelPrefabPath returns this path; loadSubTaskLevel reads its prefab path from
    /// the table row instead.
    /// </summary>
    public string taskLevelPrefabPath;
}

public class FMultiTaskLevel : MonoBehaviour, IEventListener
{
    /// <summary>
    /// 子关卡描述
    /// </summary>
    public FSubLevelDesc[] subLevelDescs;

    /// <summary>
    /// Table row for the current sublevel, looked up on the first runWithTaskLevel call and reused
    /// afterwards; loadSubTaskLevel indexes its astSubLevelDescs, so it must be set before any
    /// load.
    /// </summary>
    tdrStruct.ResMultiTaskLevel multiTaskLevelTable = null;
    /// <summary>
    /// Instance set aside by replaceTaskLevel; it stays alive beside the new one until the
    /// transport-end event destroys it.
    /// </summary>
    GameObject lastTaskLevel;
    GameObject runningTaskLevel;
    /// <summary>
    /// Stays -1 until runWithTaskLevel runs, which the index getters treat as out of range.
    /// </summary>
    int runningLevelIdx = -1;
    int nextLevelIdx;

    public int RunningLevelIdx
    {
        get { return runningLevelIdx; }
        private set { runningLevelIdx = value; }
    }

    /// <summary>
    /// Keys that AttachEvent registers and DetachEvent removes; OnFireEvent acts on the last two.
    /// </summary>
    uint[] eventKeyArray = new uint[] {
                GameLogicEventDefs.PATH_MOVE_EVENT, /*进入玩法前的操作*/
                GameLogicEventDefs.EVENT_TRANSLATE_TO_SUBLEVEL_START, /*传送开始*/
                GameLogicEventDefs.EVENT_TRANSLATE_TO_SUBLEVEL_END, /*传送结束*/
    };

    #region 事件处理器实现

    public virtual bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.PATH_MOVE_EVENT:
                break;

            case GameLogicEventDefs.EVENT_TRANSLATE_TO_SUBLEVEL_START:
                {
                    FDebug.LogError("传送开始");
                    nextLevelIdx++;
                    // nextLevelIdx is set to the start index by runWithTaskLevel, so the first
                    // transport loads the entry after the one the run started at.
                    replaceTaskLevel(nextLevelIdx);
                    break;
                }

            case GameLogicEventDefs.EVENT_TRANSLATE_TO_SUBLEVEL_END:

                FDebug.LogError("传送结束");
                // Destroys the instance replaceTaskLevel parked when the transport began, leaving
                // only the newly loaded one under this object.
                if (lastTaskLevel!=null)
                {
                    GameObject.Destroy(lastTaskLevel);
                }
                
                break;
        }

        // keep processing event for another class.
        return true;
    }

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    // Use this for initialization
    void Start()
    {
        AttachEvent(); // 监听事件
    }

    void OnDestroy()
    {
        DetachEvent();  // 移除事件监听
    }

    #endregion

    /// <summary>
    /// 根据逻辑区域索引,获得子关卡的Prefab资源路径
    /// </summary>
    /// <param name="subLevelIdx"></param>
    /// <returns></returns>
    public string getTaskLevelPrefabPath(int subLevelIdx)
    {
        // Any index outside subLevelDescs, including the initial -1, yields an empty string; the
        // two getters below use the same bound and return null or an empty string.
        if (subLevelIdx >= 0 && subLevelIdx < subLevelDescs.Length)
        {
            return subLevelDescs[subLevelIdx].taskLevelPrefabPath;
        }
        return string.Empty;
    }

    /// <summary>
    /// 根据逻辑区域索引,获得子关卡的Prefab
    /// </summary>
    /// <param name="subLevelIdx"></param>
    /// <returns></returns>
    public GameObject getTaskLevelPrefab(int subLevelIdx)
    {
        if (subLevelIdx >= 0 && subLevelIdx < subLevelDescs.Length)
        {
            return subLevelDescs[subLevelIdx].taskLevelPrefab;
        }
        return null;
    }

    /// <summary>
    /// 获得根据子关卡编号的场景路径
    /// </summary>
    /// <param name="subLevelIdx"></param>
    /// <returns></returns>
    public string getScenePath(int subLevelIdx)
    {
        if (subLevelIdx >= 0 && subLevelIdx < subLevelDescs.Length)
        {
            return subLevelDescs[subLevelIdx].scenePath;
        }
        return string.Empty;
    }

    /// <summary>
    /// 读取当前子关卡的多战局描述表,
    /// 然后从指定索引的战局开始加载并运行
    /// </summary>
    /// <param name="subLevelIdx"></param>
    public void runWithTaskLevel(int subLevelIdx)
    {
        // When the current sublevel has no table row the call returns before touching the indices,
        // so nothing is instantiated.
        if (multiTaskLevelTable == null)
        {
            multiTaskLevelTable =
                FTableMgr.Instance.multiTaskLevelTable.FindRecord(FSectionMgr.Instance.GetCurSublevel());

            if (multiTaskLevelTable == null)
            {
                return; // 关卡表也没配置
            }

        }

        // RunningLevelIdx reports the entry being shown; replaceTaskLevel updates it on each later
        // switch.
        RunningLevelIdx = subLevelIdx;
        nextLevelIdx = subLevelIdx;

        loadSubTaskLevel(subLevelIdx);
    }

    /// <summary>
    /// 替换关卡指向的Prefab根节点
    /// </summary>
    /// <param name="subLevelIdx"></param>
    public void replaceTaskLevel(int subLevelIdx)
    {
        //记录原来的战局, 传送结束后销毁
        lastTaskLevel=runningTaskLevel;
        runningTaskLevel = null;
        // nextLevelIdx is left as is, so calling this directly does not change which entry the
        // next transport-start loads.
        RunningLevelIdx = subLevelIdx;
        loadSubTaskLevel(subLevelIdx);
    }

    /// <summary>
    /// 停止
    /// </summary>
    public void end()
    {

    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void pause()
    {

    }

    /// <summary>
    /// 恢复
    /// </summary>
    public void resume()
    {
    }

    #region 加载关卡相关

    /// <summary>
    /// Builds a scene load request from the scene path in subLevelDescs and the current chapter ID,
    /// starts the async load as a coroutine on this object and returns false at once, before the
    /// load finishes.
    /// </summary>
    bool loadSubScene(int subLevelIdx)
    {
        string szScenePath = getScenePath(subLevelIdx);  
        int sceneID = FGlobalMiscData.CurChapterID;

        FLoadReq req = FResourceMgr.CreateLoadReq(szScenePath, ELoadResType.Section_Scene, sceneID);
        StartCoroutine(FResourceMgr.Instance.LoadLevelAsync(req));

        return false;
    }

    /// <summary>
    /// 加载子关卡执行的战斗脚本对象
    /// </summary>
    bool loadSubTaskLevel(int subLevelIdx)
    {
        // Because the path comes from the table row, subLevelIdx must be a valid index into
        // astSubLevelDescs.
        string szSubLevelPath =
            FTableMgr.BytesToString(ref multiTaskLevelTable.astSubLevelDescs[subLevelIdx].szSubLevelPath);     

        int mapResId = FSectionMgr.Instance.GetCurSecion();
        // The request gets the current section ID divided by 1000 with integer division, e.g.
        // 12003 gives 12.
        FLoadReq req = FResourceMgr.CreateLoadReq(szSubLevelPath, ELoadResType.Section_Prefab, mapResId / 1000);

        FResourceMgr.Instance.Load(req, false);
        // req.asset is read straight after Load returns, and its copy becomes the running task
        // level.
        runningTaskLevel = GameObject.Instantiate(req.asset) as GameObject;

        if (runningTaskLevel != null)
        {
            // As a child of this object, the task level is destroyed together with the container.
            runningTaskLevel.transform.parent = gameObject.transform;

            FTaskLevel taskLevel = runningTaskLevel.GetComponent<FTaskLevel>();
            if (taskLevel != null)
            {
                taskLevel.IsWaitStartGame = false;
                // The bound comes from the inspector array: with 3 subLevelDescs, index 1 gives
                // true and index 2 gives false.
                taskLevel.HasNextSubLevel = subLevelIdx < (subLevelDescs.Length - 1);
                // Spawn items are generated first and the spawn pool is set up after, with
                // IsWaitStartGame already cleared.
                taskLevel.AutoGenSpawnItems(0);
                taskLevel.InitSpawnPool();
            }
            return true;
        }

        return false;
    }
    #endregion // 加载关卡相关
}

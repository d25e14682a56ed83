/*
 * Plays back recorded matches and cycles through scenes. FReplayManager decompresses an LZMA
 * stream into a queue of CSMatchReq messages. When a replay starts, it takes the first message's
 * time as the start point, switches the global game mode to Replay and enters a fixed sublevel
 * through the level manager. It also builds list and detail requests from text input and spawns
 * table-configured units at a spawn point. FDynamicSceneManager loads the names in LevelNames one
 * after another in a ring, keeping "Player" and "ObleRo" alive across loads, and
 * FDynamicSceneTrigger asks the manager on "ObleRo" to advance when the player reaches the leave
 * point.
 */
using tsf4g_tdr_csharp;
using protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SevenZip.Compression.LZMA;
using SevenZip;
using System.Linq;
using tdrStruct;

public class FReplayManager : MonoBehaviour, IEventListener
{
    private BattleRecord _battleRecord = null;
    private bool isReplay = false;
    private bool isGameStart = false;
    /// <summary>
    /// Server time of the earliest queued message, set by StartReplay; with an empty queue it keeps
    /// the value from the previous replay.
    /// </summary>
    private uint startTime = 0;
    private uint deltaTime = 0;
    /// <summary>
    /// Null until OnStartGame fills it from the loaded scene; StartReplay resets it, so
    /// FindValidSpawnPoint only works after OnStartGame has run.
    /// </summary>
    private FSpawnPoint[] spawnPoints = null;
    /// <summary>
    /// Decoded replay messages in stream order; UnpackMsgFrom rebuilds it and StartReplay peeks at
    /// its head.
    /// </summary>
    Queue<CSMatchReq> msgQueue = new Queue<CSMatchReq>();

    /// <summary>
    /// Keys attached in Start and detached in OnDestroy; OnFireEvent returns false for each of them
    /// without acting.
    /// </summary>
    private uint[] eventKeyArray = new uint[] { FEventDefine.FORCELOSE_SECOND_CONFIRM };
    
    public BattleRecord battleRecord
    {
        set
        {
            _battleRecord = value;
        }
        get
        {
            return _battleRecord;
        }
    }

    /// <summary>
    /// Decompresses the whole stream, then repeatedly unpacks one TDR-encoded CSMatchReq from the
    /// front of the remaining bytes and removes the bytes it consumed. An unpack error or exception
    /// returns false and leaves the queue holding only the messages decoded before it; an empty
    /// decompressed stream returns true with an empty queue.
    /// </summary>
    private bool UnpackMsgFrom(byte[] szEventsStream)
    {
        // Clearing first keeps messages from an earlier stream out of this one, even when this
        // parse fails.
        msgQueue.Clear();

        List<byte> buffer = new List<byte>(SevenZipHelper.Decompress(szEventsStream));

        while (buffer.Count > 0)
        {
            try
            {
                int preLength = buffer.Count;
                CSMatchReq msg = new CSMatchReq();
                int usedSize = 0;
                // unpack reads from the start of a fresh copy of whatever bytes remain, and
                // usedSize reports how many of them one message took.
                byte[] byteBuffer = buffer.ToArray();
                TdrError.ErrorType ret = msg.unpack(ref byteBuffer, byteBuffer.Length, ref usedSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return false;
                }
                // Removing exactly the consumed bytes lines the next message up at index 0; e.g.
                // 300 bytes left and usedSize 120 leaves 180 for the next pass.
                buffer.RemoveRange(0, usedSize);
                msgQueue.Enqueue(msg);
            }
            catch (Exception e)
            {
                FDebug.LogError("UnpackMsgFrom exception: " + e);
                return false;
            }
        }

        FDebug.LogError(string.Format("msg count:{0}", msgQueue.Count));
        return true;
    }

#region UnityCallback
    void Start()
    {
        // Registration in Start is undone in OnDestroy, so the handlers live as long as the
        // component.
        AttachNetEvent();
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachNetEvent();
        DetachEvent();
    }
#endregion

#region Net
    private void AttachNetEvent()
    {
        // Both response IDs route to the same HandleNetMessage, which tells them apart by msgID.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSMsgType.MSG_CS_REVIEW_LIST_REPLAY_FILE_RES, HandleNetMessage);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSMsgType.MSG_CS_GET_REPLAY_DETAIL_RES, HandleNetMessage);
    }

    private void DetachNetEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSMsgType.MSG_CS_REVIEW_LIST_REPLAY_FILE_RES, HandleNetMessage);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSMsgType.MSG_CS_GET_REPLAY_DETAIL_RES, HandleNetMessage);
    }
#endregion

#region IEventListener
    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        return false;
    }
#endregion

#region SendReceiveMsg
    /// <summary>
    /// Each registered ID and any other msgID breaks out of the switch with no action, and the
    /// method returns true for all of them.
    /// </summary>
    protected bool HandleNetMessage(UInt16 msgID, ref CSMsgBody pkg)
    {
        switch (msgID)
        {
            case (ushort)CSMsgType.MSG_CS_REVIEW_LIST_REPLAY_FILE_RES:
                {
                    break;
                }
            case (ushort)CSMsgType.MSG_CS_GET_REPLAY_DETAIL_RES:
                {
                    break;
                }
            default:
                {
                    break;
                }
        }
        return true;
    }

    /// <summary>
    /// Takes its timing from msgQueue, so UnpackMsgFrom has to fill the queue first.
    /// </summary>
    private bool StartReplay(BattleRecord battle)
    {
        if (msgQueue.Count > 0)
        {
            // dwCurTime of the earliest message becomes the replay's zero point; deltaTime then
            // counts from 0.
            startTime = msgQueue.Peek().stMatchCommon.dwCurTime;
        }
        deltaTime = 0;
        isReplay = true;

        // CurLevelID has to be set before DoEnterGame, which derives both the sublevel record and
        // its section from it.
        FGlobalMiscData.ProgressInfo.CurLevelID = 1001003;
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Replay;
        // Cleared so no spawn point from an earlier level is used; OnStartGame fills it again once
        // the level is up.
        spawnPoints = null;
        //进入游戏
        DoEnterGame();
        return true;
    }

    void OnStartGame()
    {
        //隐藏结算UI
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
        isGameStart = true;
        // Caches every FSpawnPoint present in the scene at this moment, so it has to run after the
        // level has loaded.
        spawnPoints = FindObjectsOfType(typeof(FSpawnPoint)) as FSpawnPoint[];
    }

    bool HandleReplayMessage(CSMatchReq msg)
    {
        // chOperation is read as a MultiPlayerControllCommand; SYNC_MOVE and every other command
        // break out and return true.
        sbyte cmd = msg.chOperation;
        switch ((MultiPlayerControllCommand)cmd)
        {
            case MultiPlayerControllCommand.SYNC_MOVE:
                {
                    break;
                }
            default:
                break;
        }
        return true;
    }

    //播放回放的逻辑与FMultiplayerManager的状态匹配逻辑相同。本地直接读取配置表的关卡信息
    //加载关卡与接受服务器创建关卡通知进行加载关卡相同。进入战场准备逻辑与开始游戏逻辑相同。
    //直接调用FLevelManager进行加载关卡，有FUIManager结尾处理
    public void DoEnterGame()
    {
        FDebug.LogForDebug("---FReplayManager.DoEnterGame()");

        FGlobalMiscData.Instance.bEnterFromFrontEnd = true;
        FGlobalPlayerData.Instance.InitLevelItems();

        // Both table lookups must succeed; if either the sublevel or its section is missing, the
        // method only logs and the game is not entered.
        FSubLevel curLevelTableData = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        // The section ID is computed from the sublevel ID itself rather than read from the
        // sublevel record.
        int sectionID = FSection.GetSectionIDFromSublevelID(FGlobalMiscData.ProgressInfo.CurLevelID);
        FSection curSectionTableData = FSectionMgr.Instance.GetSection(sectionID);

        if (curLevelTableData != null && curSectionTableData != null)
        {
            FGameRoot.Instance.levelMgr.DoEnterGame(true);
        }
        else
        {
            FDebug.LogError("FReplayManager, Load Level is null.");
        }
    }

    public void QuitReplay(bool  confirm)
    {
        // Resets only the global game mode; isReplay, isGameStart and the message queue keep their
        // values.
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.None;
    }
#endregion

    /// <summary>
    /// Looks npcResId up in the soldier base table and spawns its prefab from the Unit pool at the
    /// spawn point's position and rotation. It then configures the FPawn and FAIController found in
    /// the object's children before activating it and sending OnSpawn. It returns null for a zero
    /// or negative npcResId, a missing record or a pool that gives no object; an object without an
    /// FPawn is still activated, and null is returned.
    /// </summary>
    public FPawn UnitSpawn(UInt16 unitId, int npcResId, int level, FSpawnPoint spawnPoint)
    {
        if (npcResId > 0)
        {
            ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(npcResId);
            if (soldierBase != null)
            {
                string prefabPath = FTableMgr.Instance.ResourcePathIDToString(soldierBase.iPrefabPathID);
                GameObject realUnitObject = FPoolUtils.Spawn(prefabPath, spawnPoint.transform.position, spawnPoint.transform.rotation, EPoolType.Unit);

                if (realUnitObject != null)
                {
                    FPawn unitPawn = realUnitObject.GetComponentInChildren<FPawn>();
                    if (unitPawn != null)
                    {
                        unitPawn.teamNum = soldierBase.iTeamNum;
                        unitPawn.iDropItemTableId = soldierBase.iDropItemTableID;
                        unitPawn.UnitID = unitId;
                        unitPawn.level = level;
                        // The second argument is the local player's pawn level, not the level
                        // parameter stored just above, so FPlayerController.Instance.MyPawn must
                        // exist here.
                        unitPawn.SetResId(npcResId, FPlayerController.Instance.MyPawn.level);
                        unitPawn.SpawnCallback();
                    }

                    FAIController unitAIController = realUnitObject.GetComponentInChildren<FAIController>();
                    if (unitAIController != null)
                    {
                        unitAIController.CharactorId = unitId;
                        // When the soldier's iAIID has no config, the record with ID 0 is used
                        // instead; Init runs only after aiConfig is set.
                        unitAIController.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(soldierBase.iAIID);
                        if (unitAIController.aiConfig == null)
                        {
                            unitAIController.aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(0);
                        }

                        unitAIController.Init();
                    }

                    // The object is activated only after every field is set, so OnSpawn receivers
                    // see a configured unit; DontRequireReceiver means no error when nothing
                    // handles OnSpawn.
                    realUnitObject.SetActive(true);
                    realUnitObject.SendMessage("OnSpawn", realUnitObject, SendMessageOptions.DontRequireReceiver);
                    return unitPawn;
                }
                
            }
            else
            {
                FDebug.LogError("bot的prefab配置为空，请检查配置！");
            }
        }

        return null;
    }

    /// <summary>
    /// Accepts exactly three slash-separated integers, read as year, month and day, and builds a
    /// DateTime at midnight before converting it. A wrong part count (a trailing slash gives four
    /// parts) or a non-numeric part returns false. Numbers outside the calendar range make the
    /// DateTime constructor throw rather than return false.
    /// </summary>
    public static bool ParserDate(string dateText, out uint ticks)
    {
        ticks = 0;
        string[] parts = dateText.Split('/');
        if (parts.Length != 3)
        {
            return false;
        }
        
        int year;
        if(!int.TryParse(parts[0], out year))
        {
            return false;
        }

        int month;
        if (!int.TryParse(parts[1], out month))
        {
            return false;
        }

        int day;
        if (!int.TryParse(parts[2], out day))
        {
            return false;
        }

        DateTime dateTime = new DateTime(year, month, day);
        // The date as server time, in seconds.
        ticks = Utility.LocalTimeToServerTime(dateTime);
        return true;
    }
    /// <summary>
    /// Nothing is sent unless both bounds parse. The local startTime hides the field of the same
    /// name, so the replay start time is untouched.
    /// </summary>
    private bool SendListReplayFileReq(ulong roleId, string startTimeText, string endTimeText)
    {
        uint startTime;
        if(!ParserDate(startTimeText, out startTime))
        {
            FDebug.LogError("解析" + startTimeText + "失败!");
            return false;
        }

        uint endTime;
        if (!ParserDate(endTimeText, out endTime))
        {
            FDebug.LogError("解析" + endTimeText + "失败!");
            return false;
        }
        
        CSListReplayFileReq package = new CSListReplayFileReq();
        package.ullRoleId = roleId;
        package.dwStartTime = startTime;
        package.dwEndTime = endTime;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgType.MSG_CS_REVIEW_LIST_REPLAY_FILE_REQ, package);

        return true;
    }

    /// <summary>
    /// Sends a detail request only when the text parses as an unsigned 64-bit ID; negative or
    /// non-numeric text logs and returns false.
    /// </summary>
    bool SendGetReplayDetailReq(string replayIDText)
    {
        ulong replayID;
        if (!ulong.TryParse(replayIDText, out replayID))
        {
            FDebug.LogError("解析" + replayIDText + "失败!");
            return false;
        }
        
        CSGetReplayDetailReq package = new CSGetReplayDetailReq();
        package.ullReplayID = replayID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgType.MSG_CS_GET_REPLAY_DETAIL_REQ, package);

        return true;
    }

    /// <summary>
    /// Reads spawnPoints without a null check, so OnStartGame has to have run first.
    /// </summary>
    private FSpawnPoint FindValidSpawnPoint()
    {
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            for (int j = spawnPoints[i].attackPosSets.Length - 1; j >= 0; j--)
            {
                GameObject attackPositionObject = spawnPoints[i].attackPosSets[j].attackPositions[i];
                if (attackPositionObject != null)
                {
                    FAIAttackPosition fAIAttackPosition = attackPositionObject.GetComponent<FAIAttackPosition>();
                    if (fAIAttackPosition != null && !fAIAttackPosition.WillOccupied)
                    {

                    }
                }
            }
        }

        return null;
    }
}

/// <summary>
/// Starts the first scene from Awake and moves to the next when key 1 is pressed or GotoNextScene
/// is called; a new load is only requested while the previous one is not in flight when the caller
/// checks IsTeleporting.
/// </summary>
public class FDynamicSceneManager : MonoBehaviour
{
    /// <summary>
    /// Their order defines the ring; with an empty array no scene change ever happens.
    /// </summary>
    public string[] LevelNames;
    public string EnterPointName = "EnterPoint";
    public string LeavePointName = "LeavePoint";
    public GameObject PlayerPrefab;


    private string CurSceneName;
    [HideInInspector]
    public bool bNewSceneIn;
    /// <summary>
    /// True from the start of an async load until HandleTeleport sees it finish;
    /// FDynamicSceneTrigger refuses to start a load while it is set.
    /// </summary>
    [HideInInspector]
    public bool IsTeleporting;

    /// <summary>
    /// Set by loadScene and cleared by HandleTeleport once the load is done.
    /// </summary>
    private AsyncOperation async = null;
    /// <summary>
    /// Static, so the position in the ring survives the manager being recreated; -1 makes the first
    /// GetNextSceneName pick index 0.
    /// </summary>
    private static int CurSceneIndex = -1;

    private GameObject Player;

    // Use this for initialization
    void Awake()
    {
        // Loading is requested in Awake, before Start runs on objects in this scene.
        InitScene();
    }

    void Start () {
    }
	
	// Update is called once per frame
	void Update ()
	{
        // The order matters: input is read, then acted on, then the running load is checked for
        // completion, all in the same frame.
        GetInputs();
        HandleInputs();
        HandleTeleport();
    }

    void HandleTeleport()
    {
        if (!IsTeleporting)
        {
            return;
        }

        if(async == null)
        {
            return;
        }

        // When the async load reports done, the player controller is told about the new scene and
        // both flags reset so another change can begin.
        if (async.isDone)
        {
            if (FPlayerController.Instance != null)
            {
                FPlayerController.Instance.OnSceneChanged();
            }
            IsTeleporting = false;
            async = null;
        }
    }

    void GetInputs()
    {
        // GetKeyDown is true only on the frame key 1 goes down, so each press triggers one scene
        // change.
        bNewSceneIn = Input.GetKeyDown("1");
    }
    public void HandleInputs()
    {
        // Clearing the flag afterwards keeps a GotoNextScene request from firing twice if
        // HandleInputs runs again before GetInputs overwrites it.
        if(bNewSceneIn)
        {
            DestroyOldScene();
            CreateNewScene();
            bNewSceneIn = false;
        }
    }

    bool InitScene()
    {
        CreateNewScene();
        return true;
    }
    /// <summary>
    /// Advances the ring, marks "Player" and "ObleRo" to survive the load, and starts the loading
    /// coroutine; with no level names it returns false and loads nothing.
    /// </summary>
    bool CreateNewScene()
    {
        CurSceneName = GetNextSceneName();
        if (CurSceneName == string.Empty)
        {
            return false;
        }

        Player = GameObject.Find("Player");
        UnityEngine.Object.DontDestroyOnLoad(Player);

        GameObject levelDataManager = GameObject.Find("ObleRo");
        UnityEngine.Object.DontDestroyOnLoad(levelDataManager);

        StartCoroutine(loadScene());
        
        return true;
    }

    /// <summary>
    /// IsTeleporting is set before the load starts, so HandleTeleport begins polling async on the
    /// next Update.
    /// </summary>
    IEnumerator loadScene()
    {
        IsTeleporting = true;

        FFileLogger.Important("DynamicSceneManager loadScene:" + CurSceneName);
        async = Application.LoadLevelAsync(CurSceneName);
        yield return async;
    }

    /// <summary>
    /// Advances CurSceneIndex and wraps it to 0 past the end; e.g. with three names the index runs
    /// 0, 1, 2, 0. With no names it returns before touching the index.
    /// </summary>
    string GetNextSceneName()
    {
        if (LevelNames.Length == 0)
        {
            return string.Empty;
        }
        CurSceneIndex++;
        if (CurSceneIndex >= LevelNames.Length)
        {
            CurSceneIndex = 0;
        }

        return LevelNames[CurSceneIndex];
    }

    bool DestroyOldScene()
    {
        return true;
    }

    /// <summary>
    /// Changes scene at once rather than on the next Update; it does not check IsTeleporting, so
    /// callers such as FDynamicSceneTrigger do that first.
    /// </summary>
    public bool GotoNextScene()
    {
        bNewSceneIn = true;

        HandleInputs();

        return true;
    }
}

/*
 * 有一点需要注意，由跨场景带过来的new物体，在每次新场景加载完成之后的第一帧的初始化过程中接收不到任何OnStart等函数，
 * 但是从第二帧起，函数就正常执行了。所以对于跨场景对象的初始化需要注意这点
 */
public class FDynamicSceneTrigger : MonoBehaviour
{
    public GameObject PlayerPrefab;
    public string LeavePointName = "LeavePoint";

    void Awake () {
	}
    void Start () {
    }
    /// <summary>
    /// Acts only for colliders tagged Player and only on the object whose name equals
    /// LeavePointName. It skips the request if "ObleRo" or its manager is missing, or if a load is
    /// already under way.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        if (gameObject.name == LeavePointName)
        {
            GameObject obj = GameObject.Find("ObleRo");
            if (obj == null)
            {
                return;
            }
            FDynamicSceneManager manager = obj.GetComponent<FDynamicSceneManager>();
            if(manager == null)
            {
                return;
            }

            if(manager.IsTeleporting)
            {
                return;
            }

            manager.GotoNextScene();
        }

    }
}

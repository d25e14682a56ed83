/*
 * Base for game levels: it tracks must-kill vehicles and the alive bot count, listens for in-level
 * and game-start events, and sends in-level events through the root dispatcher. Start clears
 * isGameStart and registers, and the game-start event sets it. Subclasses override the virtual
 * hooks such as OnInLevelEvent, OnAIDied, IsFinishSpawn and ProceedToNextStage; the base versions
 * here do nothing or return false. Level event listeners added with AddEventListener are told when
 * a unit spawns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tsf4g_tdr_csharp;
public class FGameLevelBase : MonoBehaviour, IEventListener {

	/// <summary>
	/// Counter for tutorial wave event IDs. NotifySpawnNextTutorialWave pre-increments it, so the
	/// first wave event is 1001, then 1002.
	/// </summary>
	private int tutorialWaveEventID = 1000;
	public const int defaultBotTeamNum = 1;
   protected bool isGameStart = false;

    /// <summary>
    /// Kept as TssSdtInt; AliveBotCount converts it to and from int.
    /// </summary>
    public TssSdtInt aliveBotCount = (TssSdtInt)0;
    protected List<ILevelEventListener> eventListeners = new List<ILevelEventListener>();
    protected List<FVehicle> mustKillVehicles = new List<FVehicle>();
    public System.Collections.Generic.List<FVehicle> MustKillVehicles
    {
        get { return mustKillVehicles; }
        set { mustKillVehicles = value; }
    }
    public bool IsGameStart
    {
        get { return isGameStart; }
        set { isGameStart = value; }
    }
    public int AliveBotCount
    {
        get { return (int)aliveBotCount; }
        set { aliveBotCount = (TssSdtInt)value; }
    }

    /// <summary>
    /// The number of bot or vehicles which are still alive.
    /// (using to guide game UI)
    /// </summary>
    public int TotalAliveBots
    {
        get
        {
            int idx = 0;
            for (idx = 0; idx < mustKillVehicles.Count; idx++)
            {
                if (mustKillVehicles[idx] != null)
                {
                    FVehicleController ctrl = mustKillVehicles[idx].controller as FVehicleController;
                    if (ctrl != null && ctrl.LikeABot)
                    {
                        // Adds one if any must-kill vehicle's controller is LikeABot, so that
                        // vehicle counts as a bot. With aliveBotCount 3 and one or more such
                        // vehicles the result is 4; it returns at the first match, so several such
                        // vehicles still add only one.
                        return (int)aliveBotCount + 1;
                    }
                }
            }

            return (int)aliveBotCount;
        }
    }

    /*********************
     * Event
     *********************/
    uint[] eventKeyArray = { 
                             GameLogicEventDefs.TaskLevel_InLevelEvent,
                             FEventDefine.FGE_GameStart
                           };

	virtual protected void Start () 
    {
        isGameStart = false;
        AttachEvent();
	}

    protected virtual void OnDestroy()
    {
        DetachEvent();
        // Stopping coroutines drops any delayed in-level events still waiting in
        // DelaySendInLevelEvent when the level is destroyed.
        StopAllCoroutines();
    }

    public void AddEventListener(ILevelEventListener el)
    {
        eventListeners.Add(el);
    }

    public void ClearAllEventListener()
    {
        eventListeners.Clear();
    }

    public virtual void NotifySpawnNextTutorialWave()
    {
        SendInLevelEvent(++tutorialWaveEventID, 0);
    }
    public virtual void OnPlayerEvent(GameObject player, EPlayerEvent evtType)
    {
    }

    public virtual void OnAIDied(GameObject died)
    {
    }

    public virtual void OnVehicleDied(GameObject died)
    {
        FVehicle vehicle = died.GetComponent<FVehicle>();
        if (vehicle != null && (mustKillVehicles.Contains(vehicle)))
        {
            mustKillVehicles.Remove(vehicle);
        }
        if (vehicle != null)
        {
            // Removed from the shared vehicle list for any dying vehicle, whether must-kill or
            // not.
            FVehicle.VehicleList.Remove(vehicle);
        }
    }

    public virtual void TriggleEvent_OnUnitSpawn(GameObject newSpawn)
    {
        UnitSpawnEventArgs args = new UnitSpawnEventArgs();
        args.sender = FGameManager.GetGameManagerSlow().GameLevel.gameObject;
        args.spawnUnit = newSpawn;

		// Walks the listener list of the game manager's current level, not necessarily this
		// instance's, directly. The count is read once before the loop, so listeners added during
		// the loop are not called this time. Each listener gets this object as sender, while
		// args.sender holds the current level's object.
		List<ILevelEventListener> copyEventListeners =FGameManager.GetGameManagerSlow().GameLevel.eventListeners;
		int lengthCopyEventListeners = copyEventListeners.Count;
		for(int i = 0; i < lengthCopyEventListeners; i++)
        {
			ILevelEventListener listener = copyEventListeners[i];
            listener.OnUnitSpawn(gameObject, args);
        }
    }

    public virtual bool IsFinishSpawn()
    {
        return false;
    }

    public void AddMustKillVehicle(GameObject vehicle)
    {
        if (vehicle != null)
        {
            FVehicle fv = vehicle.GetComponentInChildren<FVehicle>();
            // GetComponentInChildren finds the FVehicle on the object or a child. Null objects,
            // objects without one, and vehicles already listed are ignored.
            if (fv != null && !(mustKillVehicles.Contains(fv)))
            {
                mustKillVehicles.Add(fv);
            }
        }
    }
    public bool IsVehiclesCleared()
    {
        return mustKillVehicles.Count <= 0;
    }

    #region IEventListener implementation

    /// <summary>
    /// 接收消息的源头(通常注册在这一个地方就可以了)
    /// </summary>
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.TaskLevel_InLevelEvent:
                InLevelEvent evt = param1 as InLevelEvent;
                // evt is null when param1 is not an InLevelEvent, and it is passed on as is, so
                // overrides of OnInLevelEvent must accept null.
                OnInLevelEvent(evt);
                break;
            case FEventDefine.FGE_GameStart:
                isGameStart = true; 
                break;
        }
        // Returns true for every key.
        return true;
    }
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual void AttachEvent()
    {
        // 逐个注册关注的消息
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
    #endregion

    public virtual void OnInLevelEvent(InLevelEvent param)
    {
    }

    public void SendInLevelEvent(int eventID, ushort unitId = 0)
    {
        InLevelEvent evt = new InLevelEvent(eventID, gameObject, unitId);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.TaskLevel_InLevelEvent, evt, null);
    }

    public void DelaySendInLevelEvent(int eventID, float delayTime,ushort ownerUnitId = 0)
    {
        StartCoroutine(RealDelaySendInLevelEvent(eventID, delayTime,ownerUnitId));
    }

    IEnumerator RealDelaySendInLevelEvent(int eventID, float delayTime, ushort ownerUnitId)
    {
        // Waits in scaled game time, then fires the same event SendInLevelEvent would.
        yield return new WaitForSeconds(delayTime);

        InLevelEvent evt = new InLevelEvent(eventID, gameObject, ownerUnitId);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.TaskLevel_InLevelEvent, evt, null);

        yield return null;
    }

    public int LiveVechileCount()
    {
        return mustKillVehicles.Count;
    }

    /// <summary>
    /// 跳到关卡的的下一阶段
    /// </summary>
    public virtual void ProceedToNextStage(FRoute entryRoute = null, ELevelType nextStageType = ELevelType.Pass)
    {
    }
}

/*
 * Runs one screen state at a time as a component on this GameObject, and keeps a static history of
 * state types with a parallel list of per-entry saved data. ReplaceState pushes a type, ExitState
 * pops back to the entry below, and RollBack and RollBackPrev unwind to a given type. Every switch
 * goes through OnExit (detach events, call the state's OnExit, destroy the component) and then
 * OnEnter (set paramEnter, attach events, call OnEnter). States keep their view across visits by
 * calling LoadCurStateData in OnEnter and SaveCurStateData in OnExit, and both act on whatever
 * entry is on top at that moment. Start enters the login state, and Update forwards each frame to
 * the active state.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class FFEStateManager : MonoBehaviour
{
    /// <summary>
    /// History cap: the 31st recorded entry pushes out index 0, so the oldest screen is forgotten.
    /// </summary>
    const int maxRecordCnt = 30;
    FFEStateBase stateActive = null;
    /// <summary>
    /// Type of the recorded entry below the newest push, or of the state that ExitState just left;
    /// stays null until one of those paths sets it.
    /// </summary>
    Type lastState = null;

    static FFEStateManager instance = null;
    public static FFEStateManager Instance { get { return instance; } }

    /// <summary>
    /// Static, so the history outlives this component; OnDestroy does not clear it, and only
    /// ClearState, ClearData and the pop paths shrink it. Index i here pairs with index i in
    /// stateDatas.
    /// </summary>
    static List<Type> stateRecord = new List<Type>();
    static List<object> stateDatas = new List<object>();

    /// <summary>
    /// The instance is published in Awake so other components' Start can already reach it.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Makes two start-up calls, but only when their managers exist, then opens the login screen.
    /// </summary>
    void Start()
    {
        if (FGameRoot.Instance.rechargeMgr != null)
        {
            FGameRoot.Instance.rechargeMgr.CheckAndShowSpecialMP();
        }

        if (FNetMsgManager.Instance != null)
        {
            FNetMsgManager.Instance.SendNetLagToDengTa();
        }

        ReplaceState(typeof(FFELoginState));
    }

    private void Update()
    {
        if (stateActive != null)
        {
            stateActive.OnUpdate();
        }
    }

    private void OnDestroy()
    {
        OnDestroyState();
        // The static record lists are left untouched here, so a later manager instance sees the
        // same history.
        instance = null;

        if (FChatLabel.symbols != null && FChatLabel.symbols.Count > 0)
        {
            FChatLabel.symbols.Clear();
        }
    }

    //切换状态
    public void ReplaceState(Type newState, object paramEnter = null, object paramExit = null)
    {
        if (stateActive != null)
        {
            OnExit(stateActive, paramExit);
            stateActive = null;
        }

        // The leaving state has already run OnExit while its own entry was still on top, so its
        // SaveCurStateData lands on its own record before the new type is pushed.
        FFEStateBase newStateScript = gameObject.AddComponent(newState) as FFEStateBase;
        if (newStateScript != null)
        {
            // lastState takes the previous top record; with an empty record it keeps its old
            // value.
            if (stateRecord.Count > 0)
            {
                lastState = stateRecord[stateRecord.Count - 1];
            }
            
            if (!(newStateScript is FFEMainPageState) &&
                !(newStateScript is FFELoginState)) //主界面和登录界面不记录堆栈
            {
                stateRecord.Add(newState);
                // A freshly pushed entry starts with no data, so LoadCurStateData returns null on
                // a first visit.
                stateDatas.Add(null);
            }
            
            // Trims from the front in step with stateDatas so the indexes of the two lists keep
            // matching.
            if (stateRecord.Count > maxRecordCnt)
            {
                stateRecord.RemoveAt(0);
                stateDatas.RemoveAt(0);
            }

            stateActive = newStateScript;
            OnEnter(newStateScript, paramEnter);
        }

        // Fired even when AddComponent did not yield an FFEStateBase.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UIPAGECHANGE_OPERATING, newState, null);
    }

	//改变当前状态
	public void ExitState(object paramExit = null, object paramEnter = null)
	{
		if (stateActive != null)
		{
			lastState = stateActive.GetType();
			OnExit(stateActive, paramExit);
			stateActive = null;
		}

        // The leaving state exited before this pop, so whatever it saved goes away with its entry.
        // Example: record [A,B,C] with C active pops C and re-enters B, and B then loads the data
        // it saved when it left.
        if (stateRecord.Count > 0)
        {
            stateRecord.RemoveAt(stateRecord.Count - 1);
            stateDatas.RemoveAt(stateDatas.Count - 1);
        }

        // With no entry left, control falls back to the main page, which is never recorded.
        if (stateRecord.Count <= 0)
        {
            ReplaceState(typeof(FFEMainPageState), paramEnter, paramExit);
            return;
        }

        // The type is already in the record, so it is entered without being pushed again.
        FFEStateBase newStateScript = gameObject.AddComponent(stateRecord[stateRecord.Count - 1]) as FFEStateBase;
        if (newStateScript != null)
        {
            stateActive = newStateScript;
            OnEnter(newStateScript, paramEnter);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UIPAGECHANGE_OPERATING, newStateScript.GetType(), null);
        }
	}

    /// <summary>
    /// Enters a type without touching the record; the RollBack methods use it when the wanted type
    /// is already on top.
    /// </summary>
    private void ReloadState(Type reloadState)
    {
        FFEStateBase reloadStateScript = gameObject.AddComponent(reloadState) as FFEStateBase;
        if (reloadStateScript != null)
        {
            stateActive = reloadStateScript;
            OnEnter(reloadStateScript);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UIPAGECHANGE_OPERATING, reloadStateScript.GetType(), null);
        }
    }

	//回到指定状态
	public void RollBack(Type state)
	{
        if (stateActive != null)
        {
            OnExit(stateActive);
            stateActive = null;
        }

        // Loops at most the original count, so the last pass checks the final entry and the list
        // never underflows. Example: [A,B,C] with RollBack(A) removes C and B, then reloads A with
        // no paramEnter.
        int count = stateRecord.Count;
        for (int i = 0; i < count; i++)
        {
            if (stateRecord[stateRecord.Count - 1] == state)
            {
                ReloadState(state);
                break;
            }
            stateRecord.RemoveAt(stateRecord.Count - 1);
            stateDatas.RemoveAt(stateDatas.Count - 1);
        }

        // Reached when the type was not in the record (the record is now empty) or when its
        // component could not be created; in both cases everything is cleared and the main page
        // opens.
        if (stateActive == null)
        {
			stateRecord.Clear();
			stateDatas.Clear();
			ReplaceState(typeof(FFEMainPageState));
		}
	}

    //回到某一个状态之前
    public void RollBackPrev(Type state)
    {
        if (stateActive != null)
        {
            OnExit(stateActive);
            stateActive = null;
        }

        int count = stateRecord.Count;
        for (int i = 0; i < count; i++)
        {
            // Unlike RollBack, ExitState also pops the matched entry and enters the one below it.
            // Example: [A,B,C] with RollBackPrev(B) removes C, then ExitState removes B and enters
            // A. Because no state is active by then, lastState is not updated.
            if (stateRecord[stateRecord.Count - 1] == state)
            {
                ExitState();
                break;
            }

            stateRecord.RemoveAt(stateRecord.Count - 1);
            stateDatas.RemoveAt(stateDatas.Count - 1);
        }

        if (stateActive == null)
        {
            stateRecord.Clear();
            stateDatas.Clear();
            ReplaceState(typeof(FFEMainPageState));
        }
    }

	//检查记录中是否存在某个状态
	public bool CheckIsExist(Type state)
	{
		// Linear scan of recorded types; ReplaceState never records the main page or login types,
		// so it returns false for them.
		int count = stateRecord.Count;
		for (int i = 0; i < count; i++)
		{
			if (stateRecord[i] == state)
			{
				return true;
			}
		}

		return false;
	}

    public bool CheckIsCurrent(Type state) 
    {
        // An exact type match, so a subclass of the given type does not count.
        if (stateActive != null && stateActive.GetType() == state) 
        {
            return true;
        }
        return false;
    }

    public void RemoveTopRecordState()
    {
        // Removes the top entry from both stateRecord and stateDatas so the two lists stay in
        // step.
        if (stateRecord.Count > 0)
        {
            // The active state is left alone, so a later ExitState skips one entry further back.
            stateRecord.RemoveAt(stateRecord.Count-1);
            stateDatas.RemoveAt(stateDatas.Count-1);
        }
    }

    public void ResetState()
    {
        // The login state is not recorded, so the history ends up empty.
        ClearState();
        ReplaceState(typeof(FFELoginState));
    }

    public void ResetState(Type newState)
    {
        ClearState();
        ReplaceState(newState);
    }

    public FFEStateBase GetCurrentState()
    {
        return stateActive;
    }

    public Type GetCurrentStateType()
    {
        if (null != stateActive)
        {
            return stateActive.GetType();
        }

        // With no active state this returns the main page type rather than null.
        return typeof(FFEMainPageState);
    }

	public Type GetPrevState()
	{
		// Second entry from the top: with [A,B] it returns A; with fewer than two entries it
		// returns the main page type.
		if (stateRecord.Count > 1)
		{
			return stateRecord[stateRecord.Count - 2];
		}

		return typeof(FFEMainPageState);
	}

	public Type GetLastState()
	{
		return lastState;
	}

    public object LoadCurStateData()
    {
        if (stateDatas.Count > 0)
        {
            return stateDatas[stateDatas.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// Overwrites the top entry's data; does nothing while the record is empty, for example on the
    /// main page or login screen after a reset.
    /// </summary>
    public void SaveCurStateData(object data)
    {
        if (stateDatas.Count > 0)
        {
            stateDatas[stateDatas.Count - 1] = data;
        }
    }

    //清除当前状态
    public void ClearState()
    {
        if (stateActive != null)
        {
            OnExit(stateActive);

        }

        // No new state is entered, so Update does nothing until the next ReplaceState.
        stateActive = null;
        stateRecord.Clear();
        stateDatas.Clear();
    }

    /// <summary>
    /// Only the history is emptied; the active state keeps running.
    /// </summary>
    public void ClearData()
    {
        stateRecord.Clear();
        stateDatas.Clear();
    }

    #region Private
    /// <summary>
    /// paramEnter is set before the events are attached and OnEnter is called, so the state can
    /// read it in OnEnter. The bool that OnEnter returns is not checked, so a false result does not
    /// stop the switch.
    /// </summary>
    void OnEnter(FFEStateBase state, object param = null)
    {
        if (state != null)
        {
            state.paramEnter = param;
            state.AttachEvent();
            state.AttachNetEvent();
            state.OnEnter();
        }
    }

    void OnExit(FFEStateBase state, object param = null)
    {
        if (state != null)
        {
            state.paramExit = param;
            state.DetachEvent();
            state.DetachNetEvent();
            state.OnExit();
            // Unity's Destroy removes the component at the end of the frame.
            Destroy(state);
        }
    }

    /// <summary>
    /// Unlike OnExit, this never calls the state's OnExit, so the state neither saves its data nor
    /// hides its panels on teardown.
    /// </summary>
    void OnDestroyState()
    {
        if (stateActive != null)
        {
            stateActive.DetachEvent();
            stateActive.DetachNetEvent();
            Destroy(stateActive);
        }
    }
    #endregion
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs delayed calls on the main thread: each frame it calls the operations whose time has come
/// and that were not cancelled. Its object is made on first use and kept across levels.
/// </summary>
public class OperationManager : MonoBehaviour
{
    private static OperationManager mInstance = null;
    private List<Operation> operations = new List<Operation>();

    private static OperationManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("_OperationManager");
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<OperationManager>();
            }
            return mInstance;
        }
    }

    private static long NowMs()
    {
        return (long)(Time.realtimeSinceStartup * 1000f);
    }

    /// <summary>Calls func on the main thread delayMs milliseconds from now.</summary>
    public static Operation DoVoidFuncOnMainThread(VFunc func, long delayMs, object param = null)
    {
        Operation op = new Operation();
        op.func = func;
        op.dueTime = NowMs() + delayMs;
        Instance.operations.Add(op);
        return op;
    }

    void Update()
    {
        long now = NowMs();
        // Copied first: a call may schedule or cancel other operations.
        Operation[] due = operations.FindAll(delegate(Operation o) { return o.isCancelled || o.dueTime <= now; }).ToArray();
        for (int i = 0; i < due.Length; i++)
        {
            operations.Remove(due[i]);
            if (due[i].isCancelled || due[i].func == null)
            {
                continue;
            }
            due[i].func();
        }
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }
}

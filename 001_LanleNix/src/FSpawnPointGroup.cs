/*
 * Holds spawn points indexed by wave stage, so several waves can reuse one group. GetCurSpawnPoint
 * picks the entry for the level's CurrentStage. Separately, curPushIdx counts PATH_MOVE_EVENT
 * fires while the component listens, from Start until OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 如果要重复使用同一批SpawnPoint, 弄一个组对象
/// 当多波使用相同的Spawnpoint时, 直接使用, push操作
/// </summary>
public class FSpawnPointGroup : MonoBehaviour, IEventListener
{
    //---事件监听器------------------------
    uint[] eventKeyArray = new uint[] {
                GameLogicEventDefs.PATH_MOVE_EVENT
    };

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

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.PATH_MOVE_EVENT:

                // 计数加一
                curPushIdx++;
                break;
        }

        return false;
    }

    public GameObject[] spawnPoints;
    int curPushIdx = 0;

    // Use this for initialization
    void Start()
    {
        curPushIdx = 0;//从0开始 
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    // 取出这波对应刷怪点
    public GameObject GetCurSpawnPoint(FGameLevelBase level)
    {
        // The level is cast with 'as', so it must be an FTaskLevel; a stage past the end of
        // spawnPoints gives null.
        int idx = (level as FTaskLevel).CurrentStage;
        if (idx < spawnPoints.Length)
        {
            return spawnPoints[idx]; 
        }

        return null;//有可能没配置
    }
}

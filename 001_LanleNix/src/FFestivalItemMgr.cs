/*
 * Refreshes every assigned FFestivalControl once at Start and again each time event 2731 arrives
 * through the root event dispatcher. The listener is attached in Start and detached in OnDestroy,
 * so the dispatcher keeps no reference to a destroyed component.
 */
using UnityEngine;

//节日管理类。

public class FFestivalItemMgr : MonoBehaviour, IEventListener
{
    private const uint FESTIVAL_NOTICE_EVENT = 2731;

    //节日控制列表 
    public FFestivalControl[] festivalItemList;

    private void Start()
    {
        UpdateFestivalItemList();
        AttachEvent();
    }

    private void OnDestroy()
    {
        DetachEvent();
    }

    #region EventDispatcher wappered functions
    public int GetListenerPriority(uint eventKey)
    {
        // The same priority, -1, is reported for every event key.
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FESTIVAL_NOTICE_EVENT);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FESTIVAL_NOTICE_EVENT);
    }
    #endregion

    #region EventHandlers

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // Only this key triggers a refresh; any other key is ignored.
            case FESTIVAL_NOTICE_EVENT:
                UpdateFestivalItemList();
                break;
        }

        return false;
    }
    #endregion

    #region FunctionCalls

    //更新节日礼包列表
    public void UpdateFestivalItemList()
    {
        if (festivalItemList == null)
        {
            return;
        }

        for (int iIndex = 0; iIndex < festivalItemList.Length; iIndex++)
        {
            // Empty slots in the assigned array are skipped.
            if (null == festivalItemList[iIndex])
            {
                continue;
            }
            festivalItemList[iIndex].UpdateState();
        }
    }
    #endregion
}

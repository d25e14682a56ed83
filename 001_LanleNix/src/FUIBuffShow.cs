/*
 * Mirrors the local player's buffs in a fixed row of FUIBuffItem slots by listening to buff events
 * from the root dispatcher. Listeners are attached in Awake and detached in OnDestroy, and Start
 * hides every slot. Events are acted on only in team PVE and the two challenge modes, and only
 * when the local player's pawn is among the event's targets. Add, remove and clean events then
 * fill, hide or clear slots.
 */
using UnityEngine;

public class FUIBuffShow : MonoBehaviour, IEventListener
{
    public FUIBuffItem[] buffItemList;
    
    void Awake()
    {
        AttachEvent();
    }

    void Start()
    {
        for (int i = 0; i < buffItemList.Length; i++)
        {
            buffItemList[i].HideBuff();
        }
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    #region IEventListener
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_ADD_EVENT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_REMOVE_EVENT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.BUFF_Update);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.BUFF_RemoveByModificationAttr);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_CLEAN_EVENT);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_ADD_EVENT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_REMOVE_EVENT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BUFF_Update);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BUFF_RemoveByModificationAttr);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_CLEAN_EVENT);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {

        if (!FGlobalMiscData.Instance.IsTeamPVEMode() && !FGlobalMiscData.Instance.IsChlgMode() && !FGlobalMiscData.Instance.IsChallengeNewMode())
        {    //在pve 生存模式和无尽模式中监听事件
            return false;
        }

        // 监听加buff和删除buff 遍历列表
       
        FPawn target = FPlayerController.Instance.MyPawn;
        if (null == target)
        {
            return false;
        }

        BuffDataMsg msg = param1 as BuffDataMsg;
        if (msg == null)
        {
            return false;
        }

        //查找击中的目标中是否有自己
        bool isPlayer = false;
        // The player is matched by reference against each target; a target that is not an FPawn
        // casts to null and so never matches.
        for (int i = 0, count = msg.targetList.Count; i < count; i++)
        {
            FPawn pawn = msg.targetList[i] as FPawn;
            if (target == pawn)
            {
                isPlayer = true;
                break;
            }
        }

        if (!isPlayer)
        {
            return false;
        }

        switch (key)
        { 
            case GameLogicEventDefs.BUFF_ADD_EVENT:
                UpdateShowBuff(msg.buffID);
                break;
            case GameLogicEventDefs.BUFF_REMOVE_EVENT:
                RemoveBuff(msg.buffID);
                break;
            case GameLogicEventDefs.BUFF_CLEAN_EVENT:
                CleanBuff();
                break;
            case FEventDefine.BUFF_RemoveByModificationAttr:
            case FEventDefine.BUFF_Update:
            default:
                break;
        }  

        return false;
    }
    #endregion

    //查找下一个可用的item 更新显示信息
    public void UpdateShowBuff(int bufferID)
    {

        // A buff is shown only when its config exists and its nIsShow is positive.
        tdrStruct.ResBuffCfg resBuffCfg = FTableMgr.Instance.buffCfgTable.FindRecord(bufferID);
        if(null == resBuffCfg)
        {
            return ;
        }
        if (resBuffCfg.nIsShow <= 0)
        {
            return;         //如果是不显示的buff,则不显示(不显示的有 独立 或者无标记的buff)
        }

        //如果是已经显示过了,更新buff信息
        for (int i = 0; i < buffItemList.Length; i++)
        {
            if (buffItemList[i].bufferID == resBuffCfg.iID)
            {
                buffItemList[i].ShowBuff(resBuffCfg);
                return ;            //返回 结束
            }
        }

        //遍历列表找出没有显示的 buff 显示
        for (int i = 0; i < buffItemList.Length; i++)
        {
            if (!buffItemList[i].IsShowing())
            {
                buffItemList[i].ShowBuff(resBuffCfg);
                return;
            }
        }
       
    }

    public void RemoveBuff(int bufferID)
    {
        //如果是已经显示过了,更新buff信息
        for (int i = 0; i < buffItemList.Length; i++)
        {
            // Only the first slot with the ID is hidden; an ID with no slot is ignored.
            if (buffItemList[i].bufferID == bufferID)
            {
                buffItemList[i].HideBuff();
                return ;            //返回 结束
            }
        }
    }

    public void CleanBuff()
    {
        for (int i = 0; i < buffItemList.Length; i++)
        {
            buffItemList[i].HideBuff();
        }
    }
}

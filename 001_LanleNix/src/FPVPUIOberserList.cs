/*
 * Observer-mode roster of blue and red slots, kept in step with players through dispatcher events
 * and used to choose whom to spectate. Awake hides the roster for non-observers, empties every
 * slot, wires slot clicks and attaches listeners; OnDestroy detaches them. Join events fill the
 * first free slot of the player's team, hurt and relive events refresh that slot's health, and
 * logout events free it; slots are matched by CharactorId. Selecting a player-controller target
 * fires an observe-change event; other targets have their id stored and the PVP scene reloaded one
 * second later through RealChange.
 */
using UnityEngine;

public class FPVPUIOberserList : MonoBehaviour,IEventListener 
{
    
    public FPVPUIOberserItem[] blueItemList;
    public FPVPUIOberserItem[] redItemList;
    //侧面需要隐藏的对象列表
    public GameObject[]  hideList;
    /// <summary>
    /// 切换观战对象时需要带上的参数
    /// </summary>
    private ushort changeId;
    /// <summary>
    /// Attached in AttachEvent and detached in DetachEvent; OnFireEvent handles hurt, relive, join
    /// and logout, and any other key falls to its default branch.
    /// </summary>
    public uint[] listenKeyList = new uint[]
    {
        FEventDefine.GOMK_PLAYER_ON_HURT,
        FEventDefine.GOMK_PLAYER_JOIN_TEAM,
        FEventDefine.GOMK_PLAYER_LOGOUT,
        FEventDefine.GOMK_PLAYER_ON_CARE,
        FEventDefine.GOMK_PLAYER_ON_OBJECT_RELIVE,
    };

    void Awake()
    {
        // Listeners are still attached below when the roster is hidden; OnFireEvent ignores events
        // unless the local player is an observer.
        if (!FPVPManger.Instance.RoomMgr.IsObserver())
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        for (int i = 0; i < blueItemList.Length; i++)
        {
            // A null controller marks the slot free for GetNullItemByTeamNum.
            blueItemList[i].controller = null;
            blueItemList[i].gameObject.SetActive(false);
            UIEventListener.Get(blueItemList[i].gameObject).onClick = SelectOberGameObject;
        }

        for (int i = 0; i < redItemList.Length; i++)
        {
            redItemList[i].controller = null;
            redItemList[i].gameObject.SetActive(false);
            UIEventListener.Get(redItemList[i].gameObject).onClick = SelectOberGameObject;
        }
        AttachEvent();
    }
    void Start()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            // Registers with the HUD, then hides every assigned side object.
            FPlayerController.Instance.myHUD.oberserList = this;
        }
        for (int i = 0; i < hideList.Length; i++)
        {
            if (hideList[i] != null)
            {
                hideList[i].SetActive(false);
            }
        }
        
    }
    void OnDestroy()
    {
        this.DetachEvent();
    }
    public void InitItemList()
    {

    }

    /// <summary>
    /// 观战状态下 观察目标死亡时获取当前获取可以观看的目标
    /// </summary>
    /// <param name="teamId"></param>
    /// <returns></returns>
    public FPVPUIOberserItem GetNullItemByTeamNum(int teamId)
    {
        FPVPUIOberserItem[] teamList;
        // Team 0 maps to blue and any other number to red. The method returns the first slot
        // without a controller, or null when the team is full, in which case AddItem shows
        // nothing.
        if (teamId == 0)
        {
            teamList = blueItemList;
        }
        else
        {
            teamList = redItemList;
        }
        
        for (int i = 0; i < teamList.Length; i++)
        {
            if (teamList[i].controller == null)
            {
                return teamList[i];
            }
        }
        FDebug.LogError("GetFPVPUIOberserItem is null");
        return null;
    }

    /// <summary>
    /// 玩家加入游戏时向当前观察者列表添加观战对象信息
    /// </summary>
    /// <param name="controller"></param>
    public void AddItem(FController controller)
    {
        if (controller == null)
        {
            FDebug.LogError("controller is null");
            return;
        }
        FPVPUIOberserItem tempItem = null;
        
        tempItem =  this.GetNullItemByTeamNum(controller.GetTeamNum());
        
        if (tempItem != null)
        {
            tempItem.controller = controller;
            tempItem.UpdateInfo();
            tempItem.gameObject.SetActive(true);
        }
        // The local player controller's slot is selected as soon as it is added.
        if (controller is FPlayerController && tempItem != null)
        {
            this.SelectOberGameObject(tempItem.gameObject);
        }
    }
    /// <summary>
    /// 获取对应角色遍历查找遍历查找
    /// </summary>
    /// <param name="controller"></param>
    /// <returns></returns>
    public FPVPUIOberserItem GetRoleItemByRoleId(FController controller)
    {
        if (controller == null)
        {
            FDebug.LogError("Fcontroller is null");
            return null;
        }
        // Blue is searched before red, and the first slot whose controller has the same
        // CharactorId is returned.
        for (int i = 0; i < blueItemList.Length; i++)
        {
            if (blueItemList[i].controller != null)
            {
                if (blueItemList[i].controller.CharactorId == controller.CharactorId)
                {
                    return blueItemList[i];
                }
            }
        }
        for (int i = 0; i < redItemList.Length; i++)
        {
            if (redItemList[i].controller != null)
            {
                if (redItemList[i].controller.CharactorId == controller.CharactorId)
                {
                    return redItemList[i];
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// 观战对象死亡或退出，去除对应角色信息
    /// </summary>
    /// <param name="controller"></param>
    public void DeleteItem(FController controller)
    {
        FPVPUIOberserItem tempItem = this.GetRoleItemByRoleId(controller);
        if (tempItem == null)
        {
            FDebug.LogError("GetRoleOberItem is null");
            return;
        }
        // The slot becomes free for later joins.
        tempItem.controller = null;
        tempItem.gameObject.SetActive(false);
    }
    /// <summary>
    /// 当目标收到伤害时刷新血条对象
    /// </summary>
    /// <param name="controller"></param>
    public void ChangeHpItem(FController controller)
    {
        FPVPUIOberserItem tempItem  = this.GetRoleItemByRoleId(controller);
        if (tempItem == null)
        {
            FDebug.LogError("GetRoleOberItem is null");
            return;
        }
        tempItem.UpdateHP();
    }
    /// <summary>
    /// 实际切换至目标角色
    /// </summary>
    public void RealChange()
    {
        // Runs through Invoke one second after a non-player target is selected.
        PlayerScoreData playerStat = FPVPManger.Instance.FindScoreData(this.changeId);
        if (playerStat == null)
        {
            FDebug.LogError("PlayerScoreData is nulll");
            return;
        }
        // Sets the look target and the change flag, then reloads the PVP map scene asynchronously
        // as a coroutine on this component.
        FPVPManger.Instance.lookRoleId = playerStat.roleId;
        FPVPManger.Instance.isChangeObPlayer = true;
        FLoadReq loadReq = FResourceMgr.CreateLoadReq(FPVPManger.Instance.PVPMapName, ELoadResType.MP_Scene);
        StartCoroutine(FResourceMgr.Instance.LoadLevelAsync(loadReq));
    }
    
    /// <summary>
    /// 当前点击的角色item
    /// </summary>
    /// <param name="oberObject"></param>
    public void SelectOberGameObject(GameObject oberObject)
    {
        FController oberController = null;
        // Every slot that was not clicked loses its arrow, and the clicked slot gets the arrow and
        // supplies the controller. If the clicked slot is empty, the method returns at once and
        // leaves the arrows of later slots unchanged.
        for (int i = 0; i < blueItemList.Length; i++)
        {
            if (oberObject != blueItemList[i].gameObject)
            {
                blueItemList[i].selectArrow.SetActive(false);
            }
            else
            {
                if (blueItemList[i].controller == null)
                {
                    return;
                }
                blueItemList[i].selectArrow.SetActive(true);
                oberController = blueItemList[i].controller;
            }
        }
        for (int i = 0; i < redItemList.Length; i++)
        {
            if (oberObject != redItemList[i].gameObject)
            {
                redItemList[i].selectArrow.SetActive(false);
            }
            else
            {
                if (redItemList[i].controller == null)
                {
                    return;
                }
                redItemList[i].selectArrow.SetActive(true);          
                oberController = redItemList[i].controller;
            }
        }
        //自动挑选目标角色
        if (oberObject == null)
        {
            for (int i = 0; i < blueItemList.Length; i++)
            {
                if (blueItemList[i].controller != null)
                {
                    blueItemList[i].selectArrow.SetActive(true);
                    oberController = blueItemList[i].controller;
                    break;
                }    
            }
            if (oberController == null)
            {
                for (int i = 0; i < redItemList.Length; i++)
                {
                    if (redItemList[i].controller != null)
                    {
                        redItemList[i].selectArrow.SetActive(true);
                        oberController = redItemList[i].controller;
                        break;
                    }
                }
            }
        }
        if (oberController == null)
        {
            FDebug.LogError("Fcontroller is null");
            return;
        }
        // Player-controller targets switch through a synchronous event; other targets are switched
        // by the delayed scene reload, with a popup shown meanwhile.
        if (!(oberController is FPlayerController))
        {
            changeId = oberController.CharactorId;
            this.Invoke("RealChange", 1f);
            FPopMsgMgr.Instance.Show(5f, null, null, false);
        }
        else
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GOMK_PLAYER_OBSER_CHANGE, oberController);
        }
    }
    /// <summary>
    /// 监听事件触发更新相应数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    /// <returns></returns>
    public bool OnFireEvent(uint key, object param1, object param2)
    {

        // Every path returns false; non-observers ignore all events.
        if (!FPVPManger.Instance.RoomMgr.IsObserver())
        {
            return false;
        }
        switch (key)
        {
            // Relive uses the hurt path so that health and the death marker update after a
            // respawn.
            case FEventDefine.GOMK_PLAYER_ON_HURT:
            case FEventDefine.GOMK_PLAYER_ON_OBJECT_RELIVE:

                FController tempControllerNow = param1 as FController;
                if (tempControllerNow != null)
                {
                    this.ChangeHpItem(tempControllerNow);
                }
                return false;
            case FEventDefine.GOMK_PLAYER_JOIN_TEAM:

                FController tempController = param1 as FController;
                if (tempController != null)
                {
                    this.AddItem(tempController);
                }
                return false;
            case FEventDefine.GOMK_PLAYER_LOGOUT:

                FController tempControllerNow1 = param1 as FController;
                if (tempControllerNow1 != null)
                {
                    this.DeleteItem(tempControllerNow1);
                }
                return false;
            default:
                return false;
        }
    }
    public int GetListenerPriority(uint eventKey)
    {
        // The same high priority is returned for every key.
        return (int)FEventPriority.High;
    }
    //========================================================
    //EVENT
    //========================================================
    public void AttachEvent()
    {
        for (int i = 0; i < listenKeyList.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, listenKeyList[i]);
        }
        
    }

    public void DetachEvent()
    {
        for (int i = 0; i < listenKeyList.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, listenKeyList[i]);
        }
    }
}

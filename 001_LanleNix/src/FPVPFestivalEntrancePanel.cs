/*
 * Entrance panel for festival PVP modes. It registers itself on FFrontEndHUD and hides on Awake.
 * Each time it is enabled it attaches its event, resets the match subtype to big head, clears the
 * challenge and festival flags, and sets the back button. Each mode button writes a
 * PVPMatchSubType into FPVPManger, then starts matching. Matching only goes ahead while the
 * current front-end state is FFEPVPFestivalEntranceState and the weapon check passes. Going back
 * is delayed by 0.2 seconds and cancelled if the panel is disabled first.
 */
using protocol;
using UnityEngine;

public class FPVPFestivalEntrancePanel : MonoBehaviour, IEventListener
{
    public GameObject gameModeSelectPart;      //游戏模式选择

    #region Mono Behaviour System

    private void Awake()
    {
        // Registering before hiding lets other code reach the panel through FFrontEndHUD while it
        // is inactive.
        FFrontEndHUD.Instance.pvpFestivalEntrancePanel = this;
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // The HUD may already be gone when this object is destroyed, so the reference is cleared
        // only if it still exists.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.pvpFestivalEntrancePanel = null;
        }
    }

    private void Start()
    {
    }

    #endregion

    #region IEventListener

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EnterRoomMatchState);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EnterRoomMatchState);
    }

    /// <summary>
    /// Returns false for every key without acting on the event.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        return false;
    }

    #endregion

    #region 帧事件

    private void OnEnable()
    {
        AttachEvent();
        // Every time the panel opens, the subtype is reset to big head, whatever was chosen
        // before.
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_MATCH_BIG_HEAD);
        FChallengeManager.IsChlging = false;
        FFestivalManager.IsFestivaling = false;

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBackToLastMenu, "PVP新玩法");
        }
    }

    private void Update()
    {
    }

    private void OnDisable()
    {
        DetachEvent();
        // Cancels a pending back call so a panel that is already disabled cannot exit the state
        // later.
        CancelInvoke("BackToLastMenu");
    }

    #endregion

    #region 面板功能

    private void OnBackToLastMenu()
    {
        // Repeated clicks within 0.2 seconds queue several calls. BackToLastMenu cancels the rest
        // as soon as the first one runs, so ExitState runs once.
        Invoke("BackToLastMenu", 0.2f);
    }

    private void BackToLastMenu()
    {
        CancelInvoke("BackToLastMenu");
        FFEStateManager.Instance.ExitState();
    }


    private bool IsInEnsteae()
    {
        // Guards matching against clicks that arrive after the front-end state has moved on.
        return FFEStateManager.Instance.GetCurrentState() is FFEPVPFestivalEntranceState;
    }


    public void OnClickBigHead()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_MATCH_BIG_HEAD);
        StartFindOpenonent(RoomType.ROOM_TYPE_FESTIVAL_PVP);
    }

    public void OnClickGetResMode()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_MATCH_GET_RES);
        StartFindOpenonent(RoomType.ROOM_TYPE_FESTIVAL_PVP);
    }

    public void OnClickNeutralUnit_Score()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_MATCH_NEUTRAL_UNIT_SCORE);
        StartFindOpenonent(RoomType.ROOM_TYPE_FESTIVAL_PVP);
    }

    public void OnClickNeutralUnit_Rocket()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_MATCH_NEUTRAL_UNIT_LAUNCH);
        StartFindOpenonent(RoomType.ROOM_TYPE_FESTIVAL_PVP);
    }

    public void OnClickNeutralUnit_DamageArea()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_MATCH_NEUTRAL_UNIT_DAMAGE);
        StartFindOpenonent(RoomType.ROOM_TYPE_FESTIVAL_PVP);
    }

    /// <summary>
    /// Unlike the other modes, this one matches in ROOM_TYPE_PVP rather than
    /// ROOM_TYPE_FESTIVAL_PVP.
    /// </summary>
    public void OnClickPKWithLans()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_MATCH_PROMOTE);
        StartFindOpenonent(RoomType.ROOM_TYPE_PVP);
    }

    public void OnClickSelectLansPK()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_MATCH_FIND_LANDMASTER);
        StartFindOpenonent(RoomType.ROOM_TYPE_FESTIVAL_PVP);
    }

    /// <summary>
    /// 开始寻找对手
    /// </summary>
    private void StartFindOpenonent(RoomType roomType)
    {
        //如果ui状态已经退出，则不进行任何操作
        if (!IsInEnsteae()) return;
        // If the weapon check fails, the method returns without touching FPVPManger's room
        // settings.
        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
        {
            return;
        }
        // The team flag and room type are set before the join call, so they are in place when it
        // runs.
        FPVPManger.Instance.IsTeamPVP = false;
        FPVPManger.Instance.roomType = roomType;
        FPVPManger.Instance.matchSubType = FPVPManger.Instance.matchSubType;

        if (FPVPManger.Instance.JoinPVPGameWrapper(0))
        {
        }
    }

    /// <summary>
    /// 设置比赛子类型
    /// </summary>
    private void SwitchPVPFestivalMode(PVPMatchSubType subType)
    {
        // The subtype stays in FPVPManger even when matching is refused afterwards.
        FPVPManger.Instance.matchSubType = subType;
    }


    /// <summary>
    /// 重置状态
    /// </summary>
    public void ResetPanel()
    {
    }

    #endregion 面板功能

    private void showInfotips(GameObject object1)
    {
    }
}

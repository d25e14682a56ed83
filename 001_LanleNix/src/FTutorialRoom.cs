/*
 * Runs a guided walkthrough of the PvP room screens: pick the room type, view the room list,
 * create a room, add a bot, choose difficulty, then start the game. Start prepares the shared
 * overlays (bubble tip, mask, finger pointer, assistant dialog) and shows the opening dialog. Each
 * step highlights one front-end control, cuts a hole in the mask around it and records
 * mCurrentPhase. OnFireEvent advances only when an event matches the current phase, clearing
 * overlays and scheduling the next step through TimeOutFunction. A missing or hidden control ends
 * the walkthrough through Tutorial_ErrorClose, which sets PHASE_end so later events reach only the
 * base handler.
 */
using UnityEngine;
/// <summary>
/// 房间使用教学
/// </summary>
public class FTutorialRoom : FTutorialPhase
{
	/// <summary>
	/// PHASE阶段ID
	/// </summary>
	private enum RoomUsagePhase
	{
		PHASE_START,				// 起始阶段

		PHASE_TipsStart,				// 解释框
		PHASE_TipsSelectRoomType,	// 提示选择房间类型
		PHASE_TipsChooseRoom,		// 提示选择房间
		PHASE_CreateRoom,			// 引导创建房间
		/// <summary>
		/// Set by OnFireEvent between the create-room click and the room-created event, so a
		/// repeated click event is ignored while the room is being made.
		/// </summary>
		PHASE_WaitCreateRoomEnd,	// 等创建房间成功
		PHASE_AddMachineMan,		// 引导邀请机器人
		PHASE_WaitAddMachineEnd,	// 等待邀请成功
		PHASE_ChooseHardLv,			// 引导选择难度等级
		PHASE_StartGame,			// 引导开始游戏
		
		PHASE_end		// 教学结束阶段
	}
	
	/// <summary>
	/// 提示框ID
	/// </summary>
	private enum TutorialTipsID
	{
		/// <summary>
		/// Each value is cast to int and passed to the dialog or bubble tip to choose the text
		/// shown for that step.
		/// </summary>
		ID_Start = 401016,
		ID_AddRoom = 401017,
		ID_CreateRoom = 401018,
		ID_AddMachineMan = 401019,
		ID_StartGame = 401020,
	}
	
	/// <summary>
	/// 当前教学PHASE
	/// </summary>
	private FTutorialRoom.RoomUsagePhase mCurrentPhase = RoomUsagePhase.PHASE_TipsStart;
	
	/// <summary>
	/// 前端界面
	/// </summary>
	private FFrontEndHUD mFrontEndHUD = null;
	/// <summary>
	/// State of a one-shot timer driven by Update: BeginDelayFuc arms it, StopDelayFuc clears it,
	/// and deltaTime adds up real seconds until it reaches delayTime.
	/// </summary>
	private bool isBeginDelay = false;
	private float delayTime = 0;
	private float deltaTime = 0;
	
	private delegate void VoidDelegateInner();
	
	/// <summary>
	/// Only one callback can be pending at a time; a new BeginDelayFuc call replaces it.
	/// </summary>
	private VoidDelegateInner callBackInner = null;
	
	/// <summary>
	/// 开始时调用
	/// </summary>
	public override void Start (GameObject gameLevelPrefab, FTutorialAsyn tutorial)
	{
		// Base setup runs first; the overlay helpers used below belong to the base class.
		base.Start (gameLevelPrefab, tutorial);
		
		Tutoriral_Ready ();
		// A null HUD here means Tutoriral_Ready has already run Tutorial_ErrorClose, so neither
		// the dialog nor the manager's ROOM phase is set.
		if (mFrontEndHUD == null)
		{
			return;
		}
		
		Tutorial_TipsStart ();

        // Marks the manager as being in the room walkthrough; Tutorial_End and Tutorial_ErrorClose
        // set it back to NULL.
        if (FTutorialManager.Instance)
            FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.ROOM;

	}
	
	/// <summary>
	/// 每帧更新
	/// </summary>
	public override void Update ()
	{
		base.Update ();
		
		if(isBeginDelay)
		{
			if(deltaTime < delayTime)
			{
				// NGUI's RealTime delta is used, so the count keeps running regardless of
				// Time.timeScale; a 5 s delay at 60 fps fires on about the 300th frame.
				deltaTime += RealTime.deltaTime;
				
				// The callback runs once, on the first frame the total reaches the delay, and the
				// timer is then disarmed and zeroed.
				if(deltaTime >= delayTime)
				{
					if(callBackInner!=null)
					{
						callBackInner();
					}
					// These resets come after the callback, so a callback that armed a new timer
					// would have it cleared here.
					isBeginDelay = false;
					deltaTime = 0;
				}
			}
		}
	}
	
	//================================================================================
	//================================================================================
	
	/// <summary>
	/// 开始做准备
	/// </summary>
	private void Tutoriral_Ready ()
	{
		// 隐藏 玩家游戏界面
		if (mFrontEndHUD == null)
		{
			// The HUD singleton is cached once; every step after this reads panels through
			// FFrontEndHUD.Instance directly.
			mFrontEndHUD = FFrontEndHUD.Instance;
		}
		
		if (mFrontEndHUD == null)
		{
			Tutorial_ErrorClose ();
			return;
		}
		
		// 气泡提示面板
		if (mUIPaopaoTips == null)
		{
			// Each overlay is created only once, then reset so the walkthrough begins with no
			// bubble, no mask hole, no pointer and no dialog.
			CreatePaopaoTips ();
		}
		if (mUIPaopaoTips)
		{
			mUIPaopaoTips.HidePaopao ();
		}
		
		// 背景遮罩
		if (mMaskPanel == null)
		{
			// The mask is parented to the NGUI main UI camera object.
			CreateMaskPanel (UICamera.mainCamera.gameObject);
		}
		if (mMaskPanel)
		{
			mMaskPanel.SetMaskNull ();
		}

		// 鼠标移除显示
		if (mUIFingerClick == null && mMaskPanel)
		{
			// The finger pointer lives under the mask panel, so it is only created when the mask
			// exists; without it every later pointer call is skipped by its null check.
			CreateUIFingerClick (mMaskPanel.gameObject);
		}
		if (mUIFingerClick)
		{
			mUIFingerClick.Hide ();
		}
		
		// 小助手对话框
		if (mAssisterDialog == null)
		{
			CreateTutorialDialog (UICamera.mainCamera.gameObject, true);
		}
		if (mAssisterDialog)
		{
			mAssisterDialog.CloseDialog ();
		}
	}
	

	//================================================================================
	//================================================================================
	
	/// <summary>
	/// 提示-开始默剧提示
	/// </summary>
	private void Tutorial_TipsStart ()
	{
		if (mAssisterDialog)
		{
			// OnDialogClickContinue is the continue callback, which is what moves the walkthrough
			// past this dialog.
			mAssisterDialog.ShowDialog ((int) TutorialTipsID.ID_Start, OnDialogClickContinue, null);
		}
		mCurrentPhase = RoomUsagePhase.PHASE_TipsStart;
	}
	
	/// <summary>
	/// 对白框中-点击继续
	/// </summary>
	private void OnDialogClickContinue ()
	{
		// Closing the dialog and clearing the mask before highlighting the room-type button leaves
		// no leftover hole from an earlier state.
		if (mAssisterDialog)
		{
			mAssisterDialog.CloseDialog ();
		}
		
		if (mMaskPanel)
		{
			mMaskPanel.SetMaskNull ();
		}
		
		Tutorial_SelectRoomType ();
	}
	
	//================================================================================
	//================================================================================
	/// <summary>
	/// 选择房间类型
	/// </summary>
	private void Tutorial_SelectRoomType ()
	{
		// Each guard requires the reference to exist and its object to be active; any failure ends
		// the walkthrough instead of pointing at a control the player cannot see.
		if (FFrontEndHUD.Instance.pvpEntrancePanel == null || FFrontEndHUD.Instance.pvpEntrancePanel.gameObject.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		if (FFrontEndHUD.Instance.pvpEntrancePanel.zhendiBtn == null || FFrontEndHUD.Instance.pvpEntrancePanel.zhendiBtn.gameObject.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		// HighlightUIWidget returning false also ends the walkthrough.
		if (HighlightUIWidget (FFrontEndHUD.Instance.pvpEntrancePanel.zhendiBtn.transform) == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		
		UIWidget tmpWidget = FFrontEndHUD.Instance.pvpEntrancePanel.zhendiBtn.GetComponent <UIWidget> ();
		if (mMaskPanel && tmpWidget != null)
		{
			// NGUI GetSides gives the left, top, right and bottom side midpoints in the mask's
			// space; padding by 20 on each side turns a button spanning x -50..50 and y -20..20
			// into a hole of left -70, top 40, right 70, bottom -40.
			Vector3[] corners = tmpWidget.GetSides (mMaskPanel.transform);
			int left = Mathf.RoundToInt (corners[0].x - 20);
			int top = Mathf.RoundToInt (corners[1].y + 20);
			int right = Mathf.RoundToInt (corners[2].x + 20);
			int buttom = Mathf.RoundToInt (corners[3].y - 20);
			mMaskPanel.SetMaskRect (left, top, right, buttom, 0, 0);
		}
		
		if (mUIFingerClick)
		{
			mUIFingerClick.Show (tmpWidget.gameObject);
		}
		
		// The phase is set last, so the ChooseRoomType event is accepted only once the highlight
		// is in place.
		mCurrentPhase = RoomUsagePhase.PHASE_TipsSelectRoomType;
	}
	
	
	//================================================================================
	//================================================================================
	/// <summary>
	/// 玩家选择房间
	/// </summary>
	private void Tutorial_ChooseRoom ()
	{
		// This step needs both the room list panel and its background visible after the 0.8 s
		// wait; otherwise the walkthrough ends.
		if (FFrontEndHUD.Instance.PvpRoomListPanel == null || FFrontEndHUD.Instance.PvpRoomListPanel.gameObject.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		if (FFrontEndHUD.Instance.PvpRoomListPanel.roomListBg == null || FFrontEndHUD.Instance.PvpRoomListPanel.roomListBg.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		
		if (mUIPaopaoTips)
		{
			// The bubble is placed from the background's local position, offset 20 right and 50
			// up, with its bottom-left corner as pivot.
			Vector3 tmpPos = FFrontEndHUD.Instance.PvpRoomListPanel.roomListBg.transform.localPosition;
			mUIPaopaoTips.ShowPaopao ((int) TutorialTipsID.ID_AddRoom, FUITutorialPaopao.Pivot.BottomLeft, new Vector3 (tmpPos.x + 20, tmpPos.y + 50, 0));
		}
		
		UIWidget bg = FFrontEndHUD.Instance.PvpRoomListPanel.roomListBg.GetComponent <UIWidget> ();
		if (mMaskPanel && bg != null)
		{
			// The hole has no side padding, and its bottom edge is raised by 50, so a list bottom
			// at -200 becomes -150 and the lowest strip stays masked.
			Vector3[] corners = bg.GetSides (mMaskPanel.transform);
			int left = Mathf.RoundToInt (corners[0].x);
			int top = Mathf.RoundToInt (corners[1].y);
			int right = Mathf.RoundToInt (corners[2].x);
			int buttom = Mathf.RoundToInt (corners[3].y + 50);
			mMaskPanel.SetMaskRect (left, top, right, buttom, 0, 0);
		}
		mCurrentPhase = RoomUsagePhase.PHASE_TipsChooseRoom;
		// No click ends this step: after 5 s the Update timer calls Tutorial_CreateRoom whatever
		// the player did.
		BeginDelayFuc (5f, Tutorial_CreateRoom);
	}
	
	/// <summary>
	/// Arms the timer and restarts the count from zero, dropping any callback that was still
	/// pending.
	/// </summary>
	void BeginDelayFuc (float time, VoidDelegateInner call)
	{
		isBeginDelay = true;
		delayTime = time;
		callBackInner = call;
		deltaTime = 0;
	}
	
	/// <summary>
	/// Cancels a pending callback; delayTime is left as is because the next BeginDelayFuc
	/// overwrites it.
	/// </summary>
	void StopDelayFuc ()
	{
		isBeginDelay = false;
		deltaTime = 0;
		callBackInner = null;
	}
	
	
	
	//================================================================================
	//================================================================================
	/// <summary>
	/// 玩家创建房间
	/// </summary>
	private void Tutorial_CreateRoom ()
	{
		// Reached from the 5 s timer, so the player may have left the list by now; if the panel or
		// button is gone, the walkthrough ends.
		if (FFrontEndHUD.Instance.PvpRoomListPanel == null || FFrontEndHUD.Instance.PvpRoomListPanel.gameObject.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		if (FFrontEndHUD.Instance.PvpRoomListPanel.createRoomBtn == null || FFrontEndHUD.Instance.PvpRoomListPanel.createRoomBtn.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		if (HighlightUIWidget (FFrontEndHUD.Instance.PvpRoomListPanel.createRoomBtn.transform) == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		
		// The same bubble is reused; ShowPaopao replaces the room-list text with the create-room
		// text.
		if (mUIPaopaoTips)
		{
			Vector3 tmpPos = FFrontEndHUD.Instance.PvpRoomListPanel.createRoomBtn.transform.localPosition;
			mUIPaopaoTips.ShowPaopao ((int) TutorialTipsID.ID_CreateRoom, FUITutorialPaopao.Pivot.BottomRight, new Vector3 (tmpPos.x + 20, tmpPos.y + 50, 0));
		}
		
		UIWidget tmpWidget = FFrontEndHUD.Instance.PvpRoomListPanel.createRoomBtn.GetComponent <UIWidget> ();
		if (mMaskPanel && tmpWidget != null)
		{
			Vector3[] corners = tmpWidget.GetSides (mMaskPanel.transform);
			int left = Mathf.RoundToInt (corners[0].x - 20);
			int top = Mathf.RoundToInt (corners[1].y + 20);
			int right = Mathf.RoundToInt (corners[2].x + 20);
			int buttom = Mathf.RoundToInt (corners[3].y - 20);
			mMaskPanel.SetMaskRect (left, top, right, buttom, 0, 0);
		}
		
		if (mUIFingerClick)
		{
			mUIFingerClick.Show (tmpWidget.gameObject);
		}
		
		// From here the CreateRoom event is accepted.
		mCurrentPhase = RoomUsagePhase.PHASE_CreateRoom;
	}
	
	//================================================================================
	//================================================================================
	/// <summary>
	/// 邀请机器人入局
	/// </summary>
	private void Tutorial_AddmachineMan ()
	{
		// Runs after the delay scheduled either from the create click (10.1 s) or from the
		// room-created event (2.1 s).
		if (FFrontEndHUD.Instance.PvpCreateRoomPanel == null || FFrontEndHUD.Instance.PvpCreateRoomPanel.gameObject.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		
		// An empty or missing red team list ends the walkthrough.
		if (FFrontEndHUD.Instance.PvpCreateRoomPanel.RedTeamItemList == null || FFrontEndHUD.Instance.PvpCreateRoomPanel.RedTeamItemList.Count <= 0)
		{
			Tutorial_ErrorClose ();
			return;
		}
		
		// Index 3 is read below, so fewer than four entries cannot hold the target slot.
		if (FFrontEndHUD.Instance.PvpCreateRoomPanel.RedTeamItemList.Count < 4)
		{			
            Tutorial_StartGame();//跳步，当开室动画时，会设置的加空位
		}
        else
        {
            // The fourth red slot's add-bot button is the control this step points at.
            FPVPUICreateRoomPlayerItem redSlot = FFrontEndHUD.Instance.PvpCreateRoomPanel.RedTeamItemList[3];

            if (redSlot == null || redSlot.gameObject.activeSelf == false)
            {
                Tutorial_StartGame();//跳步，当开室动画时，会设置的加空位
                return;
            }

            // A hidden slot, button or button parent skips to the start-game step rather than
            // ending, like the short list above.
            if (redSlot.addAIBtn == null || redSlot.addAIBtn.activeSelf == false ||redSlot.addAIBtn.transform.parent.gameObject.activeSelf==false)
            {
                Tutorial_StartGame();//跳步，当开室动画时，会设置的加空位
                return;
            }

           
			
			if (HighlightUIWidget (redSlot.addAIBtn.transform) == false)
			{
				Tutorial_ErrorClose ();
				return;
			}
			
			if (mUIPaopaoTips)
			{
                Vector3 tmpPos = redSlot.addAIBtn.transform.localPosition;
				mUIPaopaoTips.ShowPaopao ((int) TutorialTipsID.ID_AddMachineMan, FUITutorialPaopao.Pivot.BottomRight, new Vector3 (tmpPos.x + 20, tmpPos.y + 50, 0));
			}
			
			UIWidget tmpWidget = redSlot.addAIBtn.GetComponent <UIWidget> ();
			if (mMaskPanel && tmpWidget != null)
			{
				Vector3[] corners = tmpWidget.GetSides (mMaskPanel.transform);
				int left = Mathf.RoundToInt (corners[0].x - 20);
				int top = Mathf.RoundToInt (corners[1].y + 20);
				int right = Mathf.RoundToInt (corners[2].x + 20);
				int buttom = Mathf.RoundToInt (corners[3].y - 20);
				mMaskPanel.SetMaskRect (left, top, right, buttom, 0, 0);
			}
			
			if (mUIFingerClick)
			{
				mUIFingerClick.Show (tmpWidget.gameObject);
			}
			
			//邀请敌方机器人
			FGlobalMiscData.Instance.IsCreateTutorialRoom = false;
			
			// Only this branch sets PHASE_AddMachineMan; every skip jumps to PHASE_StartGame,
			// which also bypasses the difficulty step.
			mCurrentPhase = RoomUsagePhase.PHASE_AddMachineMan;
		}
	}
	/// <summary>
	/// 引导选择难度等级
	/// </summary>
	private void Tutorial_ChooseHard ()
	{
		if (FFrontEndHUD.Instance.PvpCreateRoomPanel == null || FFrontEndHUD.Instance.PvpCreateRoomPanel.gameObject.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		// The button's parent must be active as well, since an inactive parent hides the button
		// even when its own flag is on.
		if (FFrontEndHUD.Instance.PvpCreateRoomPanel.rightEasyBtn == null || FFrontEndHUD.Instance.PvpCreateRoomPanel.rightEasyBtn.transform.parent.gameObject.activeSelf == false || FFrontEndHUD.Instance.PvpCreateRoomPanel.rightEasyBtn.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		if (HighlightUIWidget (FFrontEndHUD.Instance.PvpCreateRoomPanel.rightEasyBtn.transform) == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		
		UIWidget tmpWidget = FFrontEndHUD.Instance.PvpCreateRoomPanel.rightEasyBtn.GetComponent <UIWidget> ();
		if (mMaskPanel && tmpWidget != null)
		{
			Vector3[] corners = tmpWidget.GetSides (mMaskPanel.transform);
			int left = Mathf.RoundToInt (corners[0].x - 20);
			int top = Mathf.RoundToInt (corners[1].y + 20);
			int right = Mathf.RoundToInt (corners[2].x + 20);
			int buttom = Mathf.RoundToInt (corners[3].y - 20);
			mMaskPanel.SetMaskRect (left, top, right, buttom, 0, 0);
		}
		
		if (mUIFingerClick)
		{
			mUIFingerClick.Show (tmpWidget.gameObject);
		}
		
		// From here the ChooseHardLevel event is accepted.
		mCurrentPhase = RoomUsagePhase.PHASE_ChooseHardLv;
	}
	
	
	//================================================================================
	//================================================================================
	/// <summary>
	/// 玩家创建房间_开始游戏指引
	/// </summary>
	private void Tutorial_StartGame ()
	{
		if (FFrontEndHUD.Instance.PvpCreateRoomPanel == null || FFrontEndHUD.Instance.PvpCreateRoomPanel.gameObject.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		if (FFrontEndHUD.Instance.PvpCreateRoomPanel.startButtonObject == null || FFrontEndHUD.Instance.PvpCreateRoomPanel.startButtonObject.activeSelf == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		if (HighlightUIWidget (FFrontEndHUD.Instance.PvpCreateRoomPanel.startButtonObject.transform) == false)
		{
			Tutorial_ErrorClose ();
			return;
		}
		
		if (mUIPaopaoTips)
		{
			Vector3 tmpPos = FFrontEndHUD.Instance.PvpCreateRoomPanel.startButtonObject.transform.localPosition;
			mUIPaopaoTips.ShowPaopao ((int) TutorialTipsID.ID_StartGame, FUITutorialPaopao.Pivot.BottomRight, new Vector3 (tmpPos.x + 20, tmpPos.y + 50, 0));
		}
		
		UIWidget tmpWidget = FFrontEndHUD.Instance.PvpCreateRoomPanel.startButtonObject.GetComponent <UIWidget> ();
		if (mMaskPanel && tmpWidget != null)
		{
			Vector3[] corners = tmpWidget.GetSides (mMaskPanel.transform);
			int left = Mathf.RoundToInt (corners[0].x - 20);
			int top = Mathf.RoundToInt (corners[1].y + 20);
			int right = Mathf.RoundToInt (corners[2].x + 20);
			int buttom = Mathf.RoundToInt (corners[3].y - 20);
			mMaskPanel.SetMaskRect (left, top, right, buttom, 0, 0);
		}
		
		if (mUIFingerClick)
		{
			mUIFingerClick.Show (tmpWidget.gameObject);
		}
		
		// This is the final step; the ClickStartGame or LeavePVPServer event then calls
		// Tutorial_End.
		mCurrentPhase = RoomUsagePhase.PHASE_StartGame;
	}
	
	/// <summary>
	/// 引导结束
	/// </summary>
	private void Tutorial_End ()
	{
		// Clears the step overlays, then hides the mask panel itself, which ResetUIPanelWidget
		// leaves visible.
		ResetUIPanelWidget ();
		// 隐藏蒙板
		if (mMaskPanel)
		{
			mMaskPanel.HidePanel ();
		}
		
        if (FTutorialManager.Instance)
            FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.NULL;

		
		FGlobalMiscData.Instance.IsCreateTutorialRoom = false;
		
		mCurrentPhase = RoomUsagePhase.PHASE_end;
		// Stopping the timer keeps a pending 5 s callback from reopening the create-room step
		// after the walkthrough has ended, for example when the player leaves during that wait.
		StopDelayFuc ();
	}

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    //================================================================================
    //================================================================================

    public override void AttachEvent()
    {
        // Registers the seven events that OnFireEvent handles; DetachEvent must list the same keys
        // so none keeps firing after detach.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVPRoom_CreateRoom);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVPRoom_AddMachineMan);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVPRoom_ChooseRoomType);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, PvpEventDefs.CREATE_PVPROOM_SUCCESS);		// 房间创建成功
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVPRoom_ClickStartGame);		// 点击退出房间按钮
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVPRoom_LeavePVPServer);		// 退出创建房间界面
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_PVPRoom_ChooseHardLevel);		// 选择难度界面
        base.AttachEvent();
    }

    /// <summary>
    /// Mirrors AttachEvent key for key; add or remove an event in both lists together.
    /// </summary>
    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVPRoom_CreateRoom);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVPRoom_AddMachineMan);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVPRoom_ChooseRoomType);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PvpEventDefs.CREATE_PVPROOM_SUCCESS);		// 房间创建成功
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVPRoom_ClickStartGame);		// 点击退出房间按钮
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVPRoom_LeavePVPServer);		// 退出创建房间界面
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_PVPRoom_ChooseHardLevel);		// 选择难度界面
        base.DetachEvent();
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        // Once ended, no step logic runs and events go only to the base handler.
        if (mCurrentPhase == RoomUsagePhase.PHASE_end)
        {
            return base.OnFireEvent(key, param1, param2);
        }

        // Each case acts only when the phase matches, so duplicate or out-of-order events fall
        // through to the base handler without effect.
        switch (key)
        {
            case TutorialEventDefs.Tutorial_PVPRoom_ChooseRoomType:
                {
                    if (mCurrentPhase == RoomUsagePhase.PHASE_TipsSelectRoomType)
                    {
                        // Overlays are cleared at once so the old hole and pointer do not linger
                        // during the 0.8 s wait.
                        ResetUIPanelWidget();
                        TimeOutFunction(0.8F, Tutorial_ChooseRoom, true);
                    }
                }
                break;
            case TutorialEventDefs.Tutorial_PVPRoom_CreateRoom:
                {
                    if (mCurrentPhase == RoomUsagePhase.PHASE_CreateRoom)
                    {
                        ResetUIPanelWidget();
                        // The wait phase is set immediately so a second CreateRoom event is
                        // ignored.
                        mCurrentPhase = RoomUsagePhase.PHASE_WaitCreateRoomEnd;
                        // Tutorial_AddmachineMan is scheduled here after 10.1 s, and again after
                        // 2.1 s when CREATE_PVPROOM_SUCCESS arrives, because that event is
                        // accepted while the phase is still PHASE_WaitCreateRoomEnd.
                        TimeOutFunction(10.1F, Tutorial_AddmachineMan, true);
						FGlobalMiscData.Instance.IsCreateTutorialRoom = false;
                    }
                }
                break;
			case PvpEventDefs.CREATE_PVPROOM_SUCCESS:		// 房间创建成功
				{
					if (mCurrentPhase == RoomUsagePhase.PHASE_WaitCreateRoomEnd)
					{
						ResetUIPanelWidget();
						TimeOutFunction(2.1F, Tutorial_AddmachineMan, true);
					}
				}
				break;
            case TutorialEventDefs.Tutorial_PVPRoom_AddMachineMan:
                {
                    if (mCurrentPhase == RoomUsagePhase.PHASE_AddMachineMan)
                    {
                        ResetUIPanelWidget();
						// Half a second after the bot is added, the difficulty button is
						// highlighted.
						TimeOutFunction(.5F, Tutorial_ChooseHard, true);
                    }
                }
                break;
			case TutorialEventDefs.Tutorial_PVPRoom_ChooseHardLevel:		// 选择难度界面
				{
					if (mCurrentPhase == RoomUsagePhase.PHASE_ChooseHardLv)
					{
						ResetUIPanelWidget();
						// Half a second after a difficulty is chosen, the start button is
						// highlighted.
						TimeOutFunction(.5F, Tutorial_StartGame, true);
					}
				}
				break;
            case TutorialEventDefs.Tutorial_PVPRoom_ClickStartGame:		// 点击退出房间按钮
                {
                    // Either ending event closes the walkthrough from any phase, not only from the
                    // start-game step.
                    if (mCurrentPhase != RoomUsagePhase.PHASE_end)
                    {
                        Tutorial_End();
                    }
                }
                break;
            case TutorialEventDefs.Tutorial_PVPRoom_LeavePVPServer:		// 退出创建房间界面
                {
                    if (mCurrentPhase != RoomUsagePhase.PHASE_end)
                    {
                        Tutorial_End();
                    }
                }
                break;

        }
        // The base handler sees every event, whether or not a step matched it.
        return base.OnFireEvent(key, param1, param2);
    }

	
	//================================================================================
	//================================================================================
	
	/// <summary>
	/// 还原面板上使用的组件
	/// </summary>
	private void ResetUIPanelWidget ()
	{
		// Clears one step's overlays: restores widgets, removes the mask hole, hides the bubble
		// and pointer, but leaves the mask panel shown for the next step.
		RestoreUIWidget ();
		
		if (mMaskPanel)
		{
			mMaskPanel.SetMaskNull ();
		}
		
		if (mUIPaopaoTips)
		{
			mUIPaopaoTips.HidePaopao ();
		}
		
		if (mUIFingerClick)
		{
			mUIFingerClick.Hide ();
		}
		
	}
	
	
	/// <summary>
	/// 提前结束教学
	/// </summary>
	private void Tutorial_ErrorClose ()
	{
		// Uses the same teardown as Tutorial_End; setting PHASE_end makes OnFireEvent skip every
		// later step, and stopping the timer stops a pending create-room callback.
		ResetUIPanelWidget ();
		// 隐藏蒙板
		if (mMaskPanel)
		{
			mMaskPanel.HidePanel ();
		}
		StopDelayFuc ();
		
        if (FTutorialManager.Instance)
            FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.NULL;

		FGlobalMiscData.Instance.IsCreateTutorialRoom = false;
		
		mCurrentPhase = RoomUsagePhase.PHASE_end;
	}
}

/*
 * Runs one of three skill lessons (heal, focus attack, RPG), chosen at Start from the global
 * tutorial phase. Update waits until the player controller, the HUD UI root and the task level all
 * exist. It then calls ReadyTutorial once and watches for that lesson's trigger, which can come
 * per frame (lost health, arrow tracking), from level spawn and death callbacks, or from
 * dispatcher events. Each lesson finishes in EndTutorial, which marks this phase ended, pauses and
 * disables the tutorial, moves the global phase to a wait state and refreshes system access.
 * mTopTips and mUIFingerClick are base-class members shared by all of these steps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class FTutorialHelp : FTutorialPhase
{
	/// <summary>
	/// Start sets only HT_USEHEAL, HT_USEFOCUSATTACK or HT_USERPG; if the global phase matches none
	/// of these, HT_NONE stays and no lesson logic fires.
	/// </summary>
	private enum HelpType
	{
		HT_NONE = 0,
		HT_SWITCHWEAPON,
		HT_USEHEAL,
		HT_USEFOCUSATTACK,
		HT_USERPG,
	}

	/// <summary>
	/// Keys passed to FTableMgr.GetPopMsgStr to fetch the popup text for each tip.
	/// </summary>
	private const int string_useHealID = 300069;
	private const int string_useHeal2ID = 300070;
	private const int string_useFocusattackID = 300064;
	private const int string_useRPGID = 300075;
	private const int string_useSwitchWeaponID = 300060;

	/// <summary>
	/// START lasts until ReadyTutorial, WAITING while triggers are watched, END after EndTutorial;
	/// once END is set, the event, spawn and per-frame handlers ignore further input.
	/// </summary>
	enum HelpUsagePhase
	{
		PHASE_START,
		PHASE_WAITING,
		PHASE_END,
	}
	// 当前阶段
	private HelpUsagePhase mCurrentPhase = HelpUsagePhase.PHASE_START;
	/// <summary>
	/// Only ReadyTutorial changes this in this class, setting it to PROCESSING; Update runs the
	/// per-lesson checks only in that state.
	/// </summary>
	private UsagePhaseStatus mCurPhaseStatus = UsagePhaseStatus.WAITING;

	private HelpType mCurHelpType = HelpType.HT_NONE;

	// 角色
	private FPlayerController mPlayer;
	// UI界面
	private FGameUICtrl mGameUICtrl;
	// 关卡
	private FTaskLevel mGameLevel;
	// 战士角色对象
	private FPlayerPawn mMainPlayerPawn;
	private FGameAssistantTips mUIAssistantTips;
	// 聚焦箭头
	private GameObject mUIArrowTips;
	// 锁定的怪物
	private GameObject mLockTipTargetPawn;
	private GameObject mTargetArrowLeft;
	private GameObject mTargetArrowRight;
	/// <summary>
	/// Both arrows anchor at the same height above the target's pivot; they differ only by the 180°
	/// turn given to the right arrow in ShowFocusAttackTarget.
	/// </summary>
	private Vector3 mTargetOffsetLeft = new Vector3(0.0f, 0.87836f, 0f);
	private Vector3 mTargetOffsetRight = new Vector3(0.0f, 0.87836f, 0f);
	// 关卡里怪物个数
	private int mCurLevelPawnCount;
	
	
	/// <summary>
	/// Any of player, UI root or level may still be missing here; CheckInitParamFinished keeps
	/// retrying them each frame. If the player owns no skill item of the lesson's subtype (heal 1,
	/// focus attack 4, RPG 2), the lesson ends at once without showing anything.
	/// </summary>
	public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
	{
		base.Start(gameLevelPrefab, tutorial);
		// 设置角色
		mPlayer = FPlayerController.Instance;
		if (mPlayer)
		{
			// Registers this phase on the player controller so the controller can reach the
			// running tutorial.
			mPlayer.mTutorialPhase = this;
			mMainPlayerPawn = mPlayer.GetComponentInChildren<FPlayerPawn>();
		}
		if (mGameUICtrl == null && mPlayer != null && mPlayer.myHUD != null)
		{
			mGameUICtrl = mPlayer.myHUD.obleRoUIRoot;
		}
		// 注册关卡事件
		if (mGameLevel == null)
		{
			mGameLevel = FTaskLevel.Instance;
			if (mGameLevel)
			{
				mGameLevel.AddEventListener(this);
			}
		}

		if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_HEALSKILL)
		{
			// 使用恢复药剂
			mCurHelpType = HelpType.HT_USEHEAL;
			if (!CheckPlayerSkill(1))
			{
				EndTutorial();
			}
		}
		else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_FOCUSATTACK)
		{
			// 使用聚集攻击技能
			mCurHelpType = HelpType.HT_USEFOCUSATTACK;
			if (!CheckPlayerSkill(4))
			{
				EndTutorial();
			}
		}
		else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_RPGSKILL)
		{
			// 使用闪电术
			mCurHelpType = HelpType.HT_USERPG;
			if (!CheckPlayerSkill(2))
			{
				EndTutorial();
			}
		}
	}

	public override void Update()
	{
		if (mCurPhaseStatus == UsagePhaseStatus.DONE)
		{
			return;
		}
		// The DONE check runs before base.Update, so a finished phase skips the base logic too.
		base.Update();

		// 等待数据初始化完成
		if (!CheckInitParamFinished())
		{
			return;
		}

		// 教程开始
		if (mCurrentPhase == HelpUsagePhase.PHASE_START
				&& mCurPhaseStatus == UsagePhaseStatus.WAITING)
		{
			// Returns right after setup, so triggers are first checked on the next frame.
			ReadyTutorial();
			return;
		}

		// The RPG lesson has no per-frame check; its tip waits for the cutscene-end event.
		if (mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
		{
			// 恢复药水
			if (mCurHelpType == HelpType.HT_USEHEAL)
			{
				HelpHeal_Update();
			}
			else if (mCurHelpType == HelpType.HT_USEFOCUSATTACK)
			{
				FocusAttack_Update();
			}
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Subscribes to the three events handled in OnFireEvent; DetachEvent must remove the same
	/// three.
	/// </summary>
	public override void AttachEvent()
	{
		base.AttachEvent();
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_CUTSCENES_END);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_UI_USESKILL);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, TutorialEventDefs.Tutorial_GAME_END);
	}
	public override void DetachEvent()
	{
		base.DetachEvent();
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_CUTSCENES_END);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_UI_USESKILL);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_GAME_END);
	}

	/// <summary>
	/// After END this returns true without forwarding to the base handler; otherwise it always
	/// forwards after its own handling.
	/// </summary>
	public override bool OnFireEvent(uint key, object param1, object param2)
	{
		if (mCurrentPhase == HelpUsagePhase.PHASE_END)
		{
			return true;
		}

		switch (key)
		{
			case TutorialEventDefs.Tutorial_CUTSCENES_END:
				// The RPG lesson shows its tip as soon as the cutscene ends and finishes
				// immediately.
				if (mCurHelpType == HelpType.HT_USERPG)
				{
					ShowUseSkillTips(FTableMgr.Instance.GetPopMsgStr(string_useRPGID));
					EndTutorial();
				}
				break;
			case TutorialEventDefs.Tutorial_UI_USESKILL:
				// In the heal lesson, pressing any skill closes the tip and pointer, but the
				// lesson is not ended here.
				if (mCurHelpType == HelpType.HT_USEHEAL)
				{
					if (mTopTips)
					{
						mTopTips.CloseTips();
					}
					if (mUIFingerClick)
					{
						mUIFingerClick.Hide();
					}
				}
				break;
			case TutorialEventDefs.Tutorial_GAME_END:
				// The game ending finishes any lesson, even one whose trigger never fired.
				EndTutorial();
				if (mTopTips)
				{
					mTopTips.CloseTips();
				}
				break;
		}
		return base.OnFireEvent(key, param1, param2);
	}

	public override void OnUnitSpawn(GameObject sender, EventArgs e)
	{
		if (mCurHelpType == HelpType.HT_USEHEAL)
		{
			// 这一阶段直接结束场景
			if (mCurrentPhase == HelpUsagePhase.PHASE_END)
			{
				return;
			}

			mCurLevelPawnCount++;
			// Each spawn adds one; the 12th spawn shows the second heal tip and ends the lesson.
			if (mCurLevelPawnCount >= 12)
			{
				ShowUseSkillTips(FTableMgr.Instance.GetPopMsgStr(string_useHeal2ID));
				EndTutorial();
			}
		}
		else if (mCurHelpType == HelpType.HT_USEFOCUSATTACK)
		{
			if (mCurrentPhase == HelpUsagePhase.PHASE_END)
			{
				return;
			}

			UnitSpawnEventArgs newArgs = e as UnitSpawnEventArgs;
			if (newArgs.spawnUnit)
			{
				// 教学怪物
				FBotPawn npc = newArgs.spawnUnit.GetComponentInChildren<FBotPawn>();
				// Only a spawned unit whose FBotPawn has npcResId 1010707 becomes the lesson
				// target that the arrows track.
				if (npc && npc.npcResId == 1010707)
				{
					mLockTipTargetPawn = newArgs.spawnUnit;
					ShowFocusAttackTarget();
				}
			}
		}
	}

	/// <summary>
	/// When the tracked target dies, the tips close, both arrows are hidden and destroyed after a
	/// one-second delay, the reference is cleared and the lesson ends.
	/// </summary>
	public override void OnUnitDead(GameObject sender, EventArgs e)
	{
		if (mCurHelpType == HelpType.HT_USEFOCUSATTACK)
		{
			if (mLockTipTargetPawn)
			{
				UnitDeadEventArgs deadArgs = e as UnitDeadEventArgs;
				if (mLockTipTargetPawn == deadArgs.deadUnit)
				{
					if (mUIAssistantTips && mUIAssistantTips.IsShowTipsTime())
					{
						mUIAssistantTips.CloseTipsContext();
					}
					if (mTargetArrowLeft != null)
					{
						mTargetArrowLeft.gameObject.SetActive(false);
						GameObject.DestroyObject(mTargetArrowLeft, 1.0f);
					}
					if (mTargetArrowRight != null)
					{
						mTargetArrowRight.gameObject.SetActive(false);
						GameObject.DestroyObject(mTargetArrowRight, 1.0f);
					}
					if (mUIArrowTips != null)
					{
						mUIArrowTips.gameObject.SetActive(false);
					}
					mLockTipTargetPawn = null;
					EndTutorial();
				}
			}
		}
	}
	#region Private Function
	// 初始化参数
	private bool CheckInitParamFinished()
	{
		if (mPlayer == null)
		{
			mPlayer = FPlayerController.Instance;
			if (mPlayer)
			{
				mPlayer.mTutorialPhase = this;
				mMainPlayerPawn = mPlayer.GetComponentInChildren<FPlayerPawn>();
			}
			else
			{
				return false;
			}
		}
		if (mGameUICtrl == null)
		{
			if (mPlayer != null && mPlayer.myHUD != null)
			{
				mGameUICtrl = mPlayer.myHUD.obleRoUIRoot;
			}
			if (mGameUICtrl == null)
			{
				return false;
			}
		}
		if (mGameLevel == null)
		{
			mGameLevel = FTaskLevel.Instance;
			if (mGameLevel)
			{
				mGameLevel.AddEventListener(this);
			}
			else
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Runs once, since it moves the phase to WAITING. Because of that, the 100-unit downward shift
	/// of the top tips is applied only once. It relies on mGameUICtrl being non-null, which
	/// CheckInitParamFinished ensures before this call.
	/// </summary>
	private void ReadyTutorial()
	{
		if (mTopTips == null)
		{
			CreateTutorialTopTips();
		}
		if (mTopTips)
		{
			mTopTips.transform.localPosition += new Vector3(0, -100, 0);
			mTopTips.CloseTips();
		}
		if (mUIFingerClick == null)
		{
			CreateUIFingerClick(mGameUICtrl.gameObject);
		}
		if (mUIFingerClick)
		{
			mUIFingerClick.Hide();
		}
		mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
		mCurrentPhase = HelpUsagePhase.PHASE_WAITING;
	}

	// 结束教学
	private void EndTutorial()
	{
		// Setting END first makes the other handlers ignore anything arriving after this point.
		mCurrentPhase = HelpUsagePhase.PHASE_END;
		FGlobalMiscData.TutorialDisabled = true;
		FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
		// Heal moves to BUYRPGSKILLWAIT, focus attack to BUYHEALSKILLWAIT, RPG to CHALLENGEWAIT.
		// ShowFocusAttackTarget has already set BUYHEALSKILLWAIT, so in that lesson no branch
		// matches and only the flags and the access refresh apply.
		if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_HEALSKILL)
		{
			FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT;
		}
		else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_FOCUSATTACK)
		{
			FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT;
		}
		else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_RPGSKILL)
		{
			FGlobalMiscData.TutorialDisabled = true;
			FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
			FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_CHALLENGEWAIT;
			FSysAccessController.Instance.RefreshAccessByTutorial();
		}

		if (FSysAccessController.Instance != null)
		{
			FSysAccessController.Instance.RefreshAccessByTutorial();
		}
	}

	// 使用恢复药水逻辑
	private void HelpHeal_Update()
	{
		// 这一阶段直接结束场景
		if (mCurrentPhase == HelpUsagePhase.PHASE_END)
		{
			return;
		}
		// Fires once missing health exceeds 20% of max. With max 1000, health 790 gives 210 > 200
		// and triggers the tip; health 800 gives exactly 200 and does not.
		if (mMainPlayerPawn != null && (mMainPlayerPawn.maxHealth - mMainPlayerPawn.Health) > (mMainPlayerPawn.maxHealth * 0.2f))
		{
			ShowUseSkillTips(FTableMgr.Instance.GetPopMsgStr(string_useHealID));
			EndTutorial();
		}
	}

	/// <summary>
	/// Each frame it projects the target position plus offset to screen space and zeroes z. It then
	/// converts that point into the NGUI camera's world space to place each arrow. With no UI
	/// camera, that arrow is hidden and the method returns, skipping the other arrow for that
	/// frame.
	/// </summary>
	private void FocusAttack_Update()
	{
		// 这一阶段直接结束场景
		if (mCurrentPhase == HelpUsagePhase.PHASE_END)
		{
			return;
		}

		// 箭头位置
		if (mLockTipTargetPawn != null)
		{
			if (mTargetArrowLeft)
			{
				Vector3 screenPos = Camera.main.WorldToScreenPoint((mLockTipTargetPawn.transform.position + mTargetOffsetLeft));
				screenPos.z = 0f;

				if (UICamera.currentCamera != null)
				{
					screenPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
				}
				else if (UICamera.mainCamera != null)
				{
					screenPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
				}
				else
				{
					mTargetArrowLeft.SetActive(false);
					return;
				}

				mTargetArrowLeft.transform.position = screenPos;
			}
			if (mTargetArrowRight)
			{
				Vector3 screenPos = Camera.main.WorldToScreenPoint((mLockTipTargetPawn.transform.position + mTargetOffsetRight));
				screenPos.z = 0f;

				if (UICamera.currentCamera != null)
				{
					screenPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
				}
				else if (UICamera.mainCamera != null)
				{
					screenPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
				}
				else
				{
					mTargetArrowRight.SetActive(false);
					return;
				}

				mTargetArrowRight.transform.position = screenPos;
			}
		}
	}

	/// <summary>
	/// Only the heal and RPG lessons look up a slot (subtypes 1 and 2). With a slot found, the
	/// button is enabled and the finger points at it. The 3-second tip is shown either way.
	/// </summary>
	private void ShowUseSkillTips(string context)
	{
		FTeamateUI skillSlot = null;
		if (mCurHelpType == HelpType.HT_USEHEAL)
		{
			skillSlot = GetSkillItemSlot(1);
		}
		else if (mCurHelpType == HelpType.HT_USERPG)
		{
			skillSlot = GetSkillItemSlot(2);
		}

		if (skillSlot != null && skillSlot.slotButton != null)
		{
			skillSlot.slotButton.isEnabled = true;
			if (mUIFingerClick)
			{
				mUIFingerClick.Show(skillSlot.slotButton.gameObject);
			}
			if (mTopTips)
			{
				mTopTips.ShowAssisterTips(context, 3f, OnCloseTipsTimeFinished);
			}
		}
		else if (mTopTips)
		{
			mTopTips.ShowAssisterTips(context, 3f, OnCloseTipsTimeFinished);
		}
	}

	/// <summary>
	/// Builds both arrows from one prefab, under the main panel if present, else the UI root. The
	/// right copy is turned 180° about up to mirror the left. The 10-second tip draws a line
	/// between the arrows' AttackLinePoint children, and the subtype-4 skill button is enabled and
	/// pointed at.
	/// </summary>
	private void ShowFocusAttackTarget()
	{
		if (mTargetArrowLeft == null)
		{
			GameObject tempUI = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTargetArrow"));
			if (mGameUICtrl.GameMainPanel != null)
			{
				mTargetArrowLeft = NGUITools.AddChild(mGameUICtrl.GameMainPanel.gameObject, tempUI);
			}
			else
			{
				mTargetArrowLeft = NGUITools.AddChild(mGameUICtrl.gameObject, tempUI);
			}
		}
		if (mTargetArrowRight == null)
		{
			GameObject tempUI = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTargetArrow"));
			if (mGameUICtrl.GameMainPanel != null)
			{
				mTargetArrowRight = NGUITools.AddChild(mGameUICtrl.GameMainPanel.gameObject, tempUI);
			}
			else
			{
				mTargetArrowRight = NGUITools.AddChild(mGameUICtrl.gameObject, tempUI);
			}
			mTargetArrowRight.transform.Rotate(Vector3.up, 180f);
		}

		if (mTargetArrowLeft != null && mTargetArrowRight != null)
		{
			mTargetArrowLeft.gameObject.SetActive(true);
			mTargetArrowRight.gameObject.SetActive(true);
			if (mTopTips)
			{
				Transform linePointLeft = mTargetArrowLeft.transform.FindChild("AttackLinePoint");
				Transform linePointRight = mTargetArrowRight.transform.FindChild("AttackLinePoint");
				mTopTips.ShowAssisterTips(FTableMgr.Instance.GetPopMsgStr(string_useFocusattackID), 10, OnCloseTipsTimeFinished);
				mTopTips.AttachTargetLine(linePointLeft.gameObject, linePointRight.gameObject);
			}
		}
		FTeamateUI skillSlot = GetSkillItemSlot(4);
		if (skillSlot != null && skillSlot.slotButton != null)
		{
			skillSlot.slotButton.isEnabled = true;
			if (mUIFingerClick)
			{
				mUIFingerClick.Show(skillSlot.slotButton.gameObject);
			}
		}

		// The global phase advances here, before the target dies; EndTutorial later sees this
		// value.
		FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT;
	}

	/// <summary>
	/// Timer callback of the tips. It only hides the finger and the arrows; the lesson phase is
	/// left unchanged.
	/// </summary>
	public void OnCloseTipsTimeFinished()
	{
		if (mUIFingerClick)
		{
			mUIFingerClick.Hide();
		}
		if (mTargetArrowLeft)
		{
			mTargetArrowLeft.SetActive(false);
		}
		if (mTargetArrowRight)
		{
			mTargetArrowRight.SetActive(false);
		}
	}

	/// <summary>
	/// First finds the skill ID of the first owned skill item with this subtype that maps to a
	/// skill. It then checks teammate UI slots 0 to itemIDs.Count-1 for one carrying that skill ID,
	/// returning null if none matches.
	/// </summary>
	private FTeamateUI GetSkillItemSlot(int type)
	{
		int skillResID = 0;
		List<int> itemIDs = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
		for (int i = 0; i < itemIDs.Count; i++)
		{
			tdrStruct.ResItemInfo resInfo = StorageModule.Instance.GetLocalItemDescByResID(itemIDs[i]);
			if (resInfo == null)
			{
				continue;
			}
			// 物品是技能并且有激活
			if (resInfo.iSubType == type)
			{
				tdrStruct.ResSkillBase skillInfo = FRoleManager.GetSkillByItemResId(resInfo.iItemResId);
				if (skillInfo != null)
				{
					skillResID = skillInfo.iSkillId;
					break;
				}
			}
		}

		for (int i = 0; i < itemIDs.Count; i++)
		{
			FTeamateUI skillSlot = mGameUICtrl.TeammateMenu.GetTeammateUI(i);
			if (skillSlot && skillSlot.SkillResID == skillResID)
			{
				return skillSlot;
			}
		}
		return null;
	}

	/// <summary>
	/// True when any skill item of the given subtype has a stored count of at least one.
	/// </summary>
	private bool CheckPlayerSkill(int nType)
	{
		List<int> itemIDs = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
		for (int i = 0; i < itemIDs.Count; i++)
		{
			tdrStruct.ResItemInfo resInfo = StorageModule.Instance.GetLocalItemDescByResID(itemIDs[i]);
			// 物品是技能并且有激活
			if (resInfo != null && resInfo.iSubType == nType)
			{
				FBaseProp propInfo = StorageModule.Instance.GetBasePropInfoByResID(resInfo.iItemResId);
				if (propInfo != null && propInfo.count >= 1)
				{
					return true;
				}
			}
		}
		return false;
	}
	#endregion
}

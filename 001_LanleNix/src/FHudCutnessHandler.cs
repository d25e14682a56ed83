/*
 * Toggles between the main HUD screen and its mask in response to dispatcher events. A
 * PLAYER_SHOW_UI event records whether the UI should show and clears eventIsDone, and the next
 * Update applies that choice once by activating one object and deactivating the other. Start
 * attaches and OnDestroy detaches the keys in eventKeyArray. Restart and reset events are passed
 * on to the stage transition mask.
 */
using UnityEngine;

public class FHudCutnessHandler : MonoBehaviour, IEventListener {
	public GameObject screenMainGO;
	public GameObject screenMaskGO;
	public FStageTransitionMask stageTransitionMask; // 关卡物体
	bool btnsIsReady = false;
	bool eventIsDone = false;
	/// <summary>
	/// Starts true with eventIsDone false, so the first Update shows the main screen before any
	/// event arrives.
	/// </summary>
	bool needShowUI = true;
	uint[] eventKeyArray = {GameLogicEventDefs.PLAYER_SHOW_UI,
					        FEventDefine.CameraFadeInEvent,
							FEventDefine.CameraFadeOutEvent,
					        FEventDefine.ExitInstanceUIEvent,
							FEventDefine.RestartInstanceUIEvent,
	};

	void Start () {
		AttachEvent();
	}

	void OnDestroy() {
		DetachEvent();
		stageTransitionMask = null;
	}

	void Update() {
		CollectBtns();
		UpdateUI();
	}

	void UpdateUI() {
		if (!btnsIsReady) {
			return;
		}

		if (eventIsDone) {
			return;
		}
		if (needShowUI) {
			eventIsDone = true;
			ShowUI(true);
		} else {
			eventIsDone = true;
			ShowUI(false);
		}
	}

	void ShowUI(bool yes) {
		// Main and mask are always set to opposite states, and either may be unassigned.
		if (screenMainGO != null) {
			screenMainGO.SetActive(yes);
		}

		if (screenMaskGO != null) {
			screenMaskGO.SetActive(!yes);
		}
	}

	void CollectBtns() {
		// Readiness is marked on the first Update, so UI changes start applying from that frame.
		if (btnsIsReady) {
			return;
		}

		btnsIsReady = true;
	}
	#region IEventListener implementation
	public virtual bool OnFireEvent (uint key, object param1, object param2)
	{
		switch (key) {
		case GameLogicEventDefs.PLAYER_SHOW_UI:
			PlayerShowUIEvent show1 = param1 as PlayerShowUIEvent;
			
			// Clearing eventIsDone lets UpdateUI apply the new flag once on the next frame.
			eventIsDone = false;
			if (show1.showUI) {
				needShowUI = true;
			} else {
				needShowUI = false;
			}
			break;
		case FEventDefine.CameraFadeInEvent:
			if (stageTransitionMask!=null) {
			}
			break;
		case FEventDefine.CameraFadeOutEvent:
			if (stageTransitionMask!=null) {
			}
			break;
		case FEventDefine.CameraResetEvent:
			if (stageTransitionMask!=null) {
				stageTransitionMask.gameObject.SetActive(false);
			}
			break;
		case FEventDefine.ExitInstanceUIEvent:
			
			break;
		case FEventDefine.RestartInstanceUIEvent:
			if (stageTransitionMask!=null) {
				stageTransitionMask.Restart();
			}
			break;
		}
		return false;
	}
	#endregion
	
	#region IEventListener implementation
	public virtual void AttachEvent () {
		for (int i = 0; i < eventKeyArray.Length; i++) {
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
		}
	}
	#endregion
	
	#region IEventListener implementation
	public virtual void DetachEvent () {
		for (int i = 0; i < eventKeyArray.Length; i++) {
			FGameRoot.rootEventDispatcher.DetachListenerNow (this, eventKeyArray[i]);
		}
	}
	#endregion
	
	#region IEventListener implementation
	public virtual int GetListenerPriority (uint eventKey)
	{
		return 0;
	}
	#endregion
}

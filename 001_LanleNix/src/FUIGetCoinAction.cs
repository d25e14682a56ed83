/*
 * Coin-pickup display shown only in award levels of either challenge mode; elsewhere it hides
 * itself and its target. Through the root event dispatcher, the coin-move event spawns coin icons,
 * each an FUICoinMovePath flying to MoveTarget after a random delay. Every arrival fires the
 * coin-get event, which pulses the target and redraws the gold label. The level-up event shows or
 * hides both objects. Listeners attach in Start and detach in OnDestroy.
 */
using UnityEngine;
public class FUIGetCoinAction : MonoBehaviour, IEventListener
{
	[Tooltip("旋转金币Prefab")]
	public GameObject TemplatePrefab;
	
	[Tooltip("金币移动的目标对象")]
	public Transform MoveTarget;
	
	[Tooltip("获得金币分数文本")]
	public UILabel LabelCoinScore;
	
	[Tooltip("Combo的特效")]
	public GameObject ComboEffect;
	
	int mCoinScore;
	// Use this for initialization
	void Start () 
	{
		
		FSubLevel curSubLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
		bool bShow = (FGlobalMiscData.Instance.IsChlgMode() && curSubLevel != null && curSubLevel.levelType == ELevelType.Award)
			|| (FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsCurrentAwardLevel());
		
		if(bShow)
		{
		}
		else
		{
			if(MoveTarget)
			{
				MoveTarget.gameObject.SetActive(false);
			}
			gameObject.SetActive(false);
		}
		
		// Listeners are attached even when the display was just hidden.
		AttachEvent();
	}
	
	void OnDestroy()
	{
		DetachEvent();
	}

	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UI_PLAY_COINMOVE);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UI_PLAY_COINGET);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.SHOW_LEVELUP);
	}


	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UI_PLAY_COINMOVE);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UI_PLAY_COINGET);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SHOW_LEVELUP);
	}
	
	public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
	{
		switch(key)
		{
		case GameLogicEventDefs.EVENT_UI_PLAY_COINMOVE:
			if(param1 != null)
			{
				// param2 must hold a boxed int count for either source type; for a Transform
				// source the position is read when each coin starts moving.
				if (param1 is Transform)
				{
					//撞击敌人
					PlayGetCoinAction((Transform)param1,(int)param2);
				}
				else if (param1 is Vector3)
				{
					PlayGetCoinAction((Vector3)param1, (int)param2);	
				}
			}
			break;
		//移动完成
		case GameLogicEventDefs.EVENT_UI_PLAY_COINGET:
				PlayGetCoin();
				break;
		case FEventDefine.SHOW_LEVELUP:
			PlayerShowUIEvent levelUpData = param1 as PlayerShowUIEvent;
			if(levelUpData != null)
			{
				if(MoveTarget)
				{
					MoveTarget.gameObject.SetActive(levelUpData.showUI);
				}
				
				gameObject.SetActive(levelUpData.showUI);
				if(levelUpData.showUI)
				{
					// Showing for level-up also hides the HUD's weapon icon group.
					HideMainUISwitchWeapon();
				}
			}
			break;
		}
		return false;
	}
	
	public void PlayGetCoinAction(Transform begin, int count)
	{
		for(int i = 0; i< count;i++)
		{
			GameObject goIcon = NGUITools.AddChild(gameObject,TemplatePrefab);
			FUICoinMovePath moveCoin = goIcon.GetComponent<FUICoinMovePath>();
			if(moveCoin)
			{
				// The random delay of 0.8 to 1.2 seconds staggers the coins.
				moveCoin.delay = Random.Range(0.8f, 1.2f);
				moveCoin.targetPos = MoveTarget;
				moveCoin.sourcePos = begin;
			}
		}
	}
	
	public void PlayGetCoinAction(Vector3 begin, int count = 5)
	{
		for(int i=0; i<count; i++)
		{
			GameObject goIcon = NGUITools.AddChild(gameObject,TemplatePrefab);
			FUICoinMovePath moveCoin = goIcon.GetComponent<FUICoinMovePath>();
			if(moveCoin)
			{
				moveCoin.delay = Random.Range(0.8f, 1.2f);
				moveCoin.targetPos = MoveTarget;
				// A null sourcePos makes the coin start from vsourcePos.
				moveCoin.sourcePos = null;
				moveCoin.vsourcePos = begin;
			}
		}
	}
	
	void PlayGetCoin()
	{
		if(MoveTarget)
		{
			mCoinScore ++;
			// The target pops from 1.5 scale back to 1 over 0.3 seconds on each arrival.
			TweenScale tweenscale = UITweener.Begin<TweenScale>(MoveTarget.gameObject,0.3f);
			if(tweenscale)
			{
				tweenscale.from = new Vector3(1.5f,1.5f,1.0f);
				tweenscale.to = Vector3.one;
			}
			
			if(LabelCoinScore)
			{
				// The label shows the gold count times 51, so 3 gold reads 153.
				int curGold = FGameManager.Instance.GoldCount * 51;
				LabelCoinScore.text = curGold.ToString();
			}
		}
	}
	
	//换武器的时候，要把这东西隐藏掉
	private void HideMainUISwitchWeapon()
	{
		FHUD newHud = FPlayerController.Instance.myHUD;
		if(newHud && newHud.weaponIcon && newHud.weaponIcon.transform.parent)
		{
			newHud.weaponIcon.transform.parent.gameObject.SetActive(false);
		}
	}
	
	private void PlayComboEffect()
	{
		if(ComboEffect)
		{
			// Turning it off first restarts the effect when it is already active.
			ComboEffect.SetActive(false);
			ComboEffect.SetActive(true);
		}
	}
}

/*
 * Batch decompose popup: lists the selected weapons, totals the gold cost, shows the expected
 * return items and sends the batch request. OnShowPopWeaponDecompose reads the selection from
 * FWeaponUtil, restarts the frame tweens, sums costs, binds the list and hides the top-left panel.
 * Events from the root dispatcher drive the rest. A decompose success starts a 6-second close
 * cooldown, slides the main frame out and arms a 3.8-second timer. Whichever comes first, tween
 * end or timer, runs OnConfireTweenFinished, which opens the Back popup and hides this one 0.1
 * seconds later. Update ticks both timers in unscaled real time.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopWeaponBatchDecompose : MonoBehaviour,IEventListener {
	//is awaked
	protected bool bAwaked;
	//is Finished
	protected bool bFinished;
	/// <summary>
	/// HStartPos is the target of the exit slide after success; VStartPos to VToPos is the entry
	/// path set by ResetTweenPos, dropping 606 units to y 0.
	/// </summary>
	protected Vector3 HStartPos = new Vector3(0, 0);
	protected Vector3 HToPos = new Vector3(-178, 0);
	protected Vector3 VStartPos = new Vector3(-178, 606);
	protected Vector3 VToPos = new Vector3(-178, 0);

	protected TweenPosition mainFrameTweenPos;
	public Transform mainFrame;

	public FScrollView scrollListView;
	public UIButton btnDecompose;
	public UIPopRetBatchItemShow retItemShow;
	public UILabel labelDecomposeGold;

	protected UITweener[] tweenList;
    private FFrontEndHUD mHud;

    private List<int> curList;
    private int needGold;

    private EventDelegate tweenEnd;

	private delegate void VoidDelegateInner();
	private VoidDelegateInner callBackInner;
	/// <summary>
	/// While isCloseCD is set, OnBtnConfirmClicked and OnHideDecomposePanel return at once; Update
	/// clears it when interCloseCDTime reaches cdCloseTime.
	/// </summary>
	private bool isCloseCD = false;
	private float cdCloseTime = 5f;
	private float interCloseCDTime = 0f;
	/// <summary>
	/// One-shot delay: Update calls callBackInner once after fucDelayTime seconds, then the flag
	/// stays off until BeginDelayFuc sets it again.
	/// </summary>
	private bool isBeginDelayFuc = false;
	private float fucDelayTime = 5f;
	float interDelayTime = 0f;


	private void Update()
	{
		if(isCloseCD)
		{
			// RealTime.deltaTime is unscaled, so the cooldown runs at the same pace when the time
			// scale changes.
			interCloseCDTime += RealTime.deltaTime;
			if( interCloseCDTime >= cdCloseTime)
			{
				isCloseCD = false;
				interCloseCDTime = 0;
			}

		}

		if(isBeginDelayFuc)
		{
			interDelayTime += RealTime.deltaTime;
			if(interDelayTime >= fucDelayTime)
			{
				isBeginDelayFuc = false;
				interDelayTime = 0;
				//Do Fuc
				if(callBackInner != null)
				{
					callBackInner();
				}
			}

		}

	}

	private void BeginDelayFuc(VoidDelegateInner callFuc, float delayTime)
	{
		callBackInner = callFuc;
		isBeginDelayFuc = true;
		interDelayTime = 0;
		fucDelayTime = delayTime;
	}

	private void StopDelayFuc()
	{
		callBackInner = null;
		isBeginDelayFuc = false;
		interDelayTime = 0;
	}

	private void BeginCloseCD(float cdTime)
	{
		isCloseCD = true;
		interCloseCDTime = 0;
		cdCloseTime = cdTime;
	}

	private void StopCloseCD()
	{
		isCloseCD = false;
		interCloseCDTime = 0;
	}

	private void Awake()
	{
		if(bAwaked)
		{
			return;
		}

		// Registers on the HUD; the Back popup registers there too, which is how
		// ShowPopWeaponDecompose reaches it.
		mHud = FFrontEndHUD.Instance;
		if (mHud)
		{
			mHud.weaponUIPopBatchDecompose = this;
		}

		tweenEnd = new EventDelegate(OnConfireTweenFinished);

		bAwaked = true;


		if (mainFrame != null)
		{
			tweenList = mainFrame.GetComponentsInChildren<UITweener>(true);

			mainFrameTweenPos = mainFrame.GetComponent<TweenPosition>();
		}

		// Hides itself on wake; later Awake calls return early, so the call in
		// OnShowPopWeaponDecompose only does work on a popup Unity has not yet awakened.
		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{
		// Listening starts on first activation and ends in OnDestroy.
		AttachEvent();
	}

	public void OnShowPopWeaponDecompose()
	{
		// Clears timers left from an earlier run so a pending handover or cooldown cannot act on
		// this show.
		StopDelayFuc();
		StopCloseCD();

		curList = FWeaponUtil.Instance.GetSelectedBatchWeaponList();
		if(curList == null)
		{
			return;
		}

		// A missing or empty selection shows nothing.
		if(curList.Count <= 0)
		{
			return;
		}

		Awake();

		bFinished = false;

		// Activation must come first: PlayFrameAnimTween does nothing while the object is
		// inactive.
		gameObject.SetActive(true);

        UpdateWeaponDecomposeShow();

		//Move Tween
		ResetTweenPos();

		if(FFrontEndHUD.Instance && FFrontEndHUD.Instance.leftTopPanel!=null)
		{
			FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);	
		}
	}

    protected void UpdateWeaponDecomposeShow()
    {
        PlayFrameAnimTween();
        UpdateWeaponDetailShow(true);
    }

	protected void ResetTweenPos()
	{
		if(mainFrameTweenPos)
		{
			mainFrameTweenPos.from = VStartPos;
			mainFrameTweenPos.to = VToPos;
		}
	}	

	private void PlayFrameAnimTween()
	{
		if (!gameObject.activeSelf)
		{
			return;
		}
		UITweener tempTweener = null;
		for (int i = 0; i < tweenList.Length; i++)
		{
			tempTweener = tweenList[i];
			if (tempTweener == null)
			{
				return;
			}
			tempTweener.ResetToBeginning();
			tempTweener.enabled = true;
		}
	}

	protected void UpdateWeaponDetailShow( bool isBuild=true)
	{
        if(curList == null)
        {
            return;
        }

        needGold = 0;
        for (int i = 0; i < curList.Count; i++)
        {
            WeaponDetail_TssSdt detailInfo = FWeaponUtil.Instance.GetWeaponDetail(curList[i]);
            if(detailInfo != null)
            {
                int resGold = 0;
                int res = 0;

                // The first weapon uses the method's default third argument and the rest pass
                // false; a non-zero result adds nothing. Example: costs 100 and 250, both with
                // result 0, give needGold 350.
                if(i==0)
                {
                    res = FWeaponUtil.Instance.HandleWeaponDecompos(detailInfo, out resGold);
                }
                else
                {
                    res = FWeaponUtil.Instance.HandleWeaponDecompos(detailInfo, out resGold, false);
                }
                
                if(res == 0)
                {
                    needGold += resGold;
                }
            }
        }

        labelDecomposeGold.text = needGold.ToString();

        if(scrollListView != null)
        {
            // A fresh show binds from index 0; DeleteItem passes false and only refreshes with the
            // new count.
            if(isBuild == true)
            {
                scrollListView.BindDataSource(curList.Count, UpdateItemByIndex, 0);
            }
            else
            {
                scrollListView.RefreshCurrent(curList.Count);
            }
        }
		if(retItemShow)
		{
			// Type 0 slides the return list from its first recorded position.
			retItemShow.OnShowRetItems(0);
		}
	}

    private void UpdateItemByIndex(Transform item, int dataIndex)
    {
        if(curList == null || dataIndex >= curList.Count)
        {
            return;
        }
        FUIStorageBatchSaleSlot slot = item.GetComponent<FUIStorageBatchSaleSlot>();
        if(slot != null)
        {
            slot.SetData(curList[dataIndex]);
        }
    }

    public void OnBtnConfirmClicked()
    {
		//is cd
		if(isCloseCD == true)
		{
			return;
		}
        if(curList == null)
        {
            return;
        }

        // An empty selection only shows a tip and sends nothing.
        if(curList.Count <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700357), 2.0f);
            return;
        }

        //No Gold,return
        if(!FGlobalPlayerData.Instance.CheckIsGoldEnough(needGold, true))
        {
            return;
        }

        // When this check with argument 3 is true, the request waits for the OK/NO popup and
        // ConfirmWithComposeWeapon sends it on OK; that path starts no cooldown.
        if(FWeaponUtil.Instance.IsBatchWeaponWithUpQuality(3))
        {
            //只要有一个显示红色,并提示
            FPopMsgMgr.Instance.Show
                (FTableMgr.Instance.GetPopMsgStr(700282),POPMSG_TYPE.OK_NO, "", ConfirmWithComposeWeapon);
        }
        else
        {
            FWeaponUtil.Instance.OnWeaponBatchDecomposeReq(curList);
			//close CD
			BeginCloseCD(2f);
        }
    }

    private void ConfirmWithComposeWeapon(bool confirm)
    {
        if(confirm)
        {
            FWeaponUtil.Instance.OnWeaponBatchDecomposeReq(curList);
        }
    }

	public void OnHideDecomposePanel()
	{
		//is cd
		if(isCloseCD == true)
		{
			return;
		}
		StopDelayFuc();
		StopCloseCD();
		//when press return show a frame
		if (bFinished)
		{
			FFEStateManager.Instance.ExitState(null);
		}
		bFinished = false;


		if(FFrontEndHUD.Instance && FFrontEndHUD.Instance.leftTopPanel!=null)
		{
			FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);	
		}

        // The storage pane refreshes its batch sale list when this popup closes.
        if (FFrontEndHUD.Instance._uiStorageSelectPane != null)
        {
            FFrontEndHUD.Instance._uiStorageSelectPane.RefreshWeaponBatchSale();
        }

        gameObject.SetActive(false);
	}


	protected void OnWeaponDecomposeSucess()
	{
		//time to give ui close CD
		BeginCloseCD(6f);
		// The return items slide back while the main frame moves from its live position to
		// HStartPos.
		if(retItemShow)
		{
			retItemShow.DoTweenPos(false);
		}
		if(mainFrameTweenPos)
		{
			mainFrameTweenPos.to = HStartPos;
			mainFrameTweenPos.from = mainFrame.localPosition;
			mainFrameTweenPos.ResetToBeginning();
			mainFrameTweenPos.enabled = true;
			// Clearing first leaves tweenEnd as the only finish handler, so one success triggers
			// one handover.
			mainFrameTweenPos.onFinished.Clear();
			mainFrameTweenPos.onFinished.Add(tweenEnd);
		}
		// Fallback: if the tween has not finished by 3.8 seconds, the timer runs the same
		// handover.
		BeginDelayFuc(OnConfireTweenFinished, 3.8f);
	}

	protected void OnConfireTweenFinished()
	{
		// Removing the handler and stopping the timer means whichever path arrives second finds
		// nothing to run.
		mainFrameTweenPos.RemoveOnFinished(tweenEnd);
		StopDelayFuc();

		//show back
		ShowPopWeaponDecompose();
	}

	protected void ShowPopWeaponDecompose()
	{
		// CancelInvoke keeps at most one pending OnHide; the Back popup is shown first, and this
		// one hides 0.1 seconds later.
		CancelInvoke("OnHide");
		Invoke("OnHide", 0.1f);

		if(mHud && mHud.weaponUIPopBatchDecomposeBack)
		{
			mHud.weaponUIPopBatchDecomposeBack.OnShowPopWeaponDecompose();
		}
	}

	public void OnHide()
	{
		//Forcely Hide for deacy time
		gameObject.SetActive(false);
		StopDelayFuc();
		StopCloseCD();

	}

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.STORAGE_WEAPON_DECOMPOSE_SUC);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.BATCH_DELETE_WEAPON);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.STORAGE_WEAPON_DECOMPOSE_SUC);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BATCH_DELETE_WEAPON);
	}

	public bool OnFireEvent (uint key, object param1 = null, object param2 = null)
	{
		// An inactive popup ignores events and returns false; otherwise it returns true, even for
		// keys it does not handle.
		if(!gameObject.activeSelf)
		{
			return false;
		}

		switch(key)
		{
		case FEventDefine.STORAGE_WEAPON_DECOMPOSE_SUC:		
			OnWeaponDecomposeSucess();
			break;	
		case FEventDefine.BATCH_DELETE_WEAPON:
			// param1 is unboxed as the weapon id to remove.
			DeleteItem((int)param1);
			break;
		default:
			break;
		}
		return true;
	}

	public void DeleteItem(int gid)
	{
		if (!gameObject.activeSelf)
		{
			return;
		}
		// After removing the weapon, the selection is re-read; an empty one also clears the local
		// return items so retItemShow shows no leftovers.
		FWeaponUtil.Instance.DelSingleBatchWeapon(gid);	

		curList = FWeaponUtil.Instance.GetSelectedBatchWeaponList();	

		//update retItems for zero weapon
		if (curList == null || curList.Count == 0)
		{
			FWeaponUtil.Instance.ClearLocalRetItem();
		}


		// False refreshes the scroll list rather than rebinding it.
		UpdateWeaponDetailShow(false);	
	}

	void OnDestroy()
	{
		DetachEvent();
		StopDelayFuc();
		StopCloseCD();
	}

	public int GetListenerPriority (uint eventKey)
	{
		return 0;
	}

}

/*
 * Drives the welfare screen. On enable it sets the top-left bar, attaches its event listeners,
 * sends the haul-back and shop requests, and then builds the activity menu from FWelfareMgr into
 * tabScrollView. UpdateWelfareMenuItem fills each row it is called for and records the row at
 * curMenuIndex in curTabGo, which SetMenuList then opens so welfareInfo shows that activity. Row
 * clicks go through OnTogWelfareMenuButtonCalsaria, and the reward and eligibility events re-show
 * the current row's details. CurSelsectActiveId keeps the chosen activity id so that a rebuilt
 * list reopens the same entry.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using protocol;


public class FWelfarePanel:MonoBehaviour,IEventListener
{
	/// <summary>
	/// Pop-message id of the text handed to the top-left bar in OnEnable.
	/// </summary>
	private const int WELFARE_PANEL_DESC = 551;
	/// <summary>
	/// UpdateCurShowWelfareInfo skips activities whose cfg.chType equals this, so event-driven
	/// refreshes leave their details as they are.
	/// </summary>
	private const byte ACTIVITY_TYPE_NO_REFRESH = 46;
	/// <summary>
	/// A row whose cfg.chType equals this opens an external page with the access token appended
	/// when it is clicked.
	/// </summary>
	private const byte ACTIVITY_TYPE_CDKEY = 99;
	public FScrollView tabScrollView;
	public FWelfareInfo welfareInfo;

	/// <summary>
	/// Selected menu row. UpdateWelfareMenuItem sets it during binding, the click handlers set it,
	/// and UpdateCurShowWelfareInfo reads it when events re-show details.
	/// </summary>
	private GameObject curTabGo;
    /// <summary>
    /// Index into welfareMenuList of the row to select; GetCurSelectItem recomputes it on every
    /// rebuild.
    /// </summary>
    private int curMenuIndex;
    /// <summary>
    /// Activity id of the last row opened through OnTogWelfareMenuButton. A value of 0 makes
    /// GetCurSelectItem fall back to row 0.
    /// </summary>
    private int curSelectActiveId;
    private List <WelfareMenu> welfareMenuList = new List<WelfareMenu>();

    public int CurSelsectActiveId
    {
        get
        {
            return curSelectActiveId;
        }

        set
        {
            curSelectActiveId = value;
        }
    }

    #region Unity回调
    /// <summary>
    /// Registers itself on the HUD and hides at once, so the attach-and-load work in OnEnable runs
    /// only when the panel is later shown.
    /// </summary>
    void Awake()
	{
		FFrontEndHUD.Instance.welfarePanel = this;
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		// The null check covers the case where the HUD instance is already gone during teardown.
		if (FFrontEndHUD.Instance != null)
		{
            FFrontEndHUD.Instance.welfarePanel = null;
		}
	}
	
	void Start()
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
		// The language event is attached with AttachListenerNext and the others with
		// AttachListenerNow. OnFireEvent has no case for CURLANGUAGE_SETTED, so that event only
		// returns false.
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.CURLANGUAGE_SETTED);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.SC_EVENT_RESOURCE);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.HAULBACK_MESSAGE);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.TASK_FINISHED_REWARD);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHECK_CAN_RECIVE_WELFARE);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CURLANGUAGE_SETTED);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SC_EVENT_RESOURCE);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.HAULBACK_MESSAGE);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.TASK_FINISHED_REWARD);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHECK_CAN_RECIVE_WELFARE);
	}

	/// <summary>
	/// Every path returns false, including the early returns in the haul-back branch.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		switch (key)
		{
			case FEventDefine.CHECK_CAN_RECIVE_WELFARE:
			{
				UpdateCurShowWelfareInfo();
			}
			break;
			case FEventDefine.SC_EVENT_RESOURCE:
			{
                if (FFrontEndHUD.Instance._propBagDetail && FFrontEndHUD.Instance._propBagDetail.gameObject.activeSelf)
                {
                    FFrontEndHUD.Instance._propBagDetail.RefreshData();
                }
			}
			break;
			case FEventDefine.HAULBACK_MESSAGE:
			{
                // Only a server-side haul-back update rebuilds the menu. It does so only while
                // backTime is positive and NowServerTime is at most backTime + sostenutoTime; for
                // example, with backTime 1000 and sostenutoTime 600 it rebuilds at 1500 and skips
                // at 1700.
                if (param1 != null && param1 is EHaulBackEvent && (EHaulBackEvent)param1 == EHaulBackEvent.EXE_UPDATE_FROM_SERVER)
				{
					if (FGameRoot.Instance.haulBackMgr.backTime <= 0)
					{
						return false;
					}
					if (FGameRoot.Instance.haulBackMgr.backTime + FGameRoot.Instance.haulBackMgr.sostenutoTime < FGlobalPlayerData.Instance.NowServerTime)
					{
						return false;
					}
                    SetMenuList();
				}
			}
			break;
			case FEventDefine.TASK_FINISHED_REWARD:
			{


				// param2 carries the finished task. Its award popup is queued first, and the
				// current activity's details are refreshed even when no task was passed.
				OneTask task = (protocol.OneTask)param2;
				if (task != null)
				{
					FGameRoot.Instance.popUIMgr.Enable();
					FGameRoot.Instance.popUIMgr.PushUI(new FPopUITaskAward(string.Empty, task));
				}
				UpdateCurShowWelfareInfo();

			}
			break;

		}
		return false;
	}
	
	#endregion

	void OnEnable()
	{
		if (FFrontEndHUD.Instance.leftTopPanel != null)
		{
			FFrontEndHUD.Instance.leftTopPanel.SetData(BtnPreClicked, FTableMgr.Instance.GetPopMsgStr(WELFARE_PANEL_DESC));
		}
		// Listeners are attached before ShowWelfarePanel sends its data requests.
		AttachEvent();
		ShowWelfarePanel();
		
	}
	

	void OnDisable()
	{
		// Detaches the same five events OnEnable attached, then frees unused assets.
		DetachEvent();
		FGameRoot.UnloadUnusedAssets();
	}

	//打开UI重置数据
	private void ShowWelfarePanel()
	{
		//回流系统服务器请求
        FGameRoot.Instance.haulBackMgr.HandleSavePlayerGetPlayerListReq();
        FGameRoot.Instance.haulBackMgr.HandleSaveGetSavedDataReq();
		FGameRoot.Instance.idipActiveMgr.CheckShopItemExist();
        // The menu is built right away from what FWelfareMgr holds now; a later HAULBACK_MESSAGE
        // server update rebuilds it.
        SetMenuList();
	}


    /// <summary>
    /// Rebuild order: fetch the list, resolve curMenuIndex, and bind the scroll view with
    /// UpdateWelfareMenuItem as the row callback, which sets curTabGo. Then store the list locally
    /// and open curTabGo. If curTabGo is null, OnTogWelfareMenuButton returns without doing
    /// anything.
    /// </summary>
    private void SetMenuList()
    {
        welfareMenuList = FWelfareMgr.Instance.GetWelfareMenuList();

        GetCurSelectItem();

        tabScrollView.BindDataSource(welfareMenuList.Count, UpdateWelfareMenuItem, curMenuIndex);
        FWelfareMgr.Instance.StoreWelfareActivityToLocal(welfareMenuList);
        OnTogWelfareMenuButton(curTabGo);
    }

    private void RefreshMenuList()
    {
        if(welfareMenuList != null)
        {
            tabScrollView.RefreshCurrent(welfareMenuList.Count);
        }
    }


    private void GetCurSelectItem()
    {
        // Scans linearly for the row whose idipAct.id matches CurSelsectActiveId. The last match
        // wins, and no match leaves index 0; for example, ids [5, 9, 12] with selection 9 give
        // index 1.
        curMenuIndex = 0;

        if (CurSelsectActiveId != 0)
        {
            for(int index = 0;index< welfareMenuList.Count;index++)
            {
                if(welfareMenuList[index].idipAct!= null && welfareMenuList[index].idipAct.id == CurSelsectActiveId)
                {
                    curMenuIndex = index;
                }
            }
        }
    }


    //初始化菜单条目的数据
    public void UpdateWelfareMenuItem(Transform tran, int index)
    {
		// Row callback for tabScrollView. It ignores transforms without FWelfareMenuItem and
		// otherwise fills the row from welfareMenuList[index].
		FWelfareMenuItem welfareMenuItem = tran.gameObject.GetComponent<FWelfareMenuItem>();
		if (null == welfareMenuItem)
        {
            return;
        }
		welfareMenuItem.SetWelfareMenuItem(welfareMenuList[index]);

		// The click handler is assigned only while the row has none, so a row object bound again
		// keeps a single handler.
		if(UIEventListener.Get(tran.gameObject).onClick == null)
		{
			UIEventListener.Get(tran.gameObject).onClick = OnTogWelfareMenuButtonCalsaria;
		}

		// Records the row object at the selected index so that SetMenuList can open it once
		// binding finishes.
		if (curMenuIndex == index)
        {
			curTabGo = tran.gameObject;
        }
    }


    void UpdateCurShowWelfareInfo()
    {
        if(null == curTabGo)
        {
            return;
        }
		FWelfareMenuItem welfareMenuItem = curTabGo.GetComponent<FWelfareMenuItem>();
		if (null == welfareMenuItem)
		{
			FFileLogger.LogError("FWelfarePanel::UpdateCurShowWelfareInfo() welfareMenuItem is null");
			return;
		}

        // Activities of type ACTIVITY_TYPE_NO_REFRESH keep their current details when events
        // arrive.
        if(welfareMenuItem.idipAct != null && welfareMenuItem.idipAct.cfg != null && welfareMenuItem.idipAct.cfg.chType == ACTIVITY_TYPE_NO_REFRESH)
        {
            return;
        }

        UpdateWelfareInfo(welfareMenuItem.idipAct);
    }

	/// <summary>
	/// Selects a row from code. It marks the row's toggle, shows its activity, remembers the
	/// activity id for later rebuilds, and asks the server for the activity state unless the row is
	/// isMidas or isLocal.
	/// </summary>
	public void OnTogWelfareMenuButton(GameObject go)
	{
		if (null == go)
		{
			return;
		}
		FWelfareMenuItem welfareMenuItem = go.GetComponent<FWelfareMenuItem>();
		if (null == welfareMenuItem)
		{
			FFileLogger.LogError("FWelfarePanel::OnTogWelfareButton() welfareMenuItem is null");
			return;
		}
        curTabGo = go;
		go.GetComponent<UIToggle>().value = true;
        UpdateWelfareInfo(welfareMenuItem.idipAct);      
        CurSelsectActiveId = welfareMenuItem.idipAct.id;
        // local activity no need request...
        if( !welfareMenuItem.isMidas && !welfareMenuItem.isLocal)
		{
			FGameRoot.Instance.idipActiveMgr.ReqGetActityState(welfareMenuItem.idipAct.id);
		}
    }

    public void UpdateWelfareInfo(FIdipAct idipAct)
    {
        welfareInfo.SetWelfareInfo(idipAct);
    }


	/// <summary>
	/// Back action handed to the top-left bar; it leaves the current front-end state.
	/// </summary>
	public void BtnPreClicked()
	{
		FFEStateManager.Instance.ExitState(null, null);
	}


	/// <summary>
	/// Click handler for menu rows. Unlike OnTogWelfareMenuButton, it leaves CurSelsectActiveId
	/// unchanged and requests the state for every row that is not isMidas, including isLocal rows.
	/// </summary>
	public void OnTogWelfareMenuButtonCalsaria(GameObject go)
	{
		FWelfareMenuItem welfareMenuItem = go.GetComponent<FWelfareMenuItem>();
		if (null == welfareMenuItem)
		{
			FFileLogger.LogError("FWelfarePanel::OnTogWelfareButton() welfareMenuItem is null");
			return;
		}
		curTabGo = go;
		go.GetComponent<UIToggle>().value = true;
		UpdateWelfareInfo(welfareMenuItem.idipAct);

		if( !welfareMenuItem.isMidas)
		{
			FGameRoot.Instance.idipActiveMgr.ReqGetActityState(welfareMenuItem.idipAct.id);
		}

		if(welfareMenuItem.idipAct == null || welfareMenuItem.idipAct.cfg == null)
		{
			FFileLogger.LogError("FWelfarePanel::OnTogWelfareMenuButton() ");
			return;
		}

		if(welfareMenuItem.idipAct.cfg.chType == ACTIVITY_TYPE_CDKEY)
		{
			//CDKEY,打开游戏url
			string url = string.Empty;
			// For the CDKEY type, the page address is the sandbox or the live CDN string,
			// depending on server config. The login access token is appended directly to its end.
			if(GMSDK.Instance.cdnConfig.serverInfo.isSandbox)
			{
				url = GMSDK.Instance.cdnStrings.URL_CDKEY_SANDBOX;
			}else
			{
				url = GMSDK.Instance.cdnStrings.URL_CDKEY;
			}
			GMSDKUtility.logLime("FWelfarePanel","OnTogWelfareButton","open url = " + url);
			url += MSDK.Instance.loginRetInfo.accessToken;
			
			Application.OpenURL (url);
		}
		
	}

}

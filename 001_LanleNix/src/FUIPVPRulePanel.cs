/*
 * Runs a PVP panel with two tabs, one for rules and one for battle records. While enabled, it
 * hides the HUD's top-left panel and listens for the record-loaded event, which rebinds the record
 * scroll view. OnDisable stops listening, and ClickClose restores the HUD panel. Choosing the
 * record tab requests the records, and each scroll item is then filled from the loaded list.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using System;

public class FUIPVPRulePanel : MonoBehaviour , IEventListener{
	
	public UIToggle ruleToggle;
	public UIToggle recordToggle;
		
	public FRuleInfoPanel rulePanel;

	public GameObject recordPanelGo;
	public FScrollView recordScrollView;

	GameObject curSelectGo;

	void Awake () {
		UIEventListener.Get(ruleToggle.gameObject).onClick = OnTitleToggle;
		UIEventListener.Get(recordToggle.gameObject).onClick = OnTitleToggle;
	}


	void Start () {
	 	
	}

	void OnEnable()
	{
		FFrontEndHUD.Instance.leftTopPanel.gameObject.SetActive(false);
		AttachEvent();
		UpdateRecordScrollView();
		
		// The first enable opens the rules tab, and later enables reopen whichever tab was chosen
		// last.
		if( null == curSelectGo)
			OnTitleToggle(ruleToggle.gameObject);
		else
			OnTitleToggle(curSelectGo);
	}

	void OnDisable()
	{
		DetachEvent();
	}


	public bool OnFireEvent(uint key, object param1, object param2)
	{

		switch(key)
		{
			case FEventDefine.LOAD_BATTLERED_SUC:
			{
				UpdateRecordScrollView();
				return true;
			}
		}
		return false;
	}

	public int GetListenerPriority(uint eventKey)
	{
		return -1;
	}

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNow(this,FEventDefine.LOAD_BATTLERED_SUC);
	}

	public void DetachEvent()
	{
		
		FGameRoot.rootEventDispatcher.DetachListenerNow(this,FEventDefine.LOAD_BATTLERED_SUC);
	}


	public void OnTitleToggle(GameObject go)
	{
		if(go == ruleToggle.gameObject)
		{
			rulePanel.Show(RulePanelType.PVP);
			recordPanelGo.SetActive(false);
			ruleToggle.value = true;
		}
		else if(go == recordToggle.gameObject)
		{
			//初始化历史记录
			FPVPManger.Instance.ResultMgr.GetBattleRecord();
			rulePanel.Hide();
			recordPanelGo.SetActive(true);
			recordToggle.value = true;
			
		}
		curSelectGo = go;
	}


	public void ClickClose()
	{
		this.gameObject.SetActive(false);
		FFrontEndHUD.Instance.leftTopPanel.gameObject.SetActive(true);
	}

	//更新战斗战报更新回调接口
	void UpdateRecordList(Transform tran,int index)
	{
		FUIPVPOneMatchItem battleRecordItem = tran.GetComponent<FUIPVPOneMatchItem>();
		List<PvpSingleBattleInfo> list = FPVPManger.Instance.ResultMgr.pvpBattleRecordList;
		battleRecordItem.battleRecordInfo = null; //默认值
		// Rows show the list in reverse order: with 3 records, row 0 shows list[2] and row 2 shows
		// list[0].
		int dataIndex = list.Count - index - 1;
		if (dataIndex < list.Count)
		{
			battleRecordItem.battleRecordInfo = list[dataIndex];
		}
		battleRecordItem.UpdateInfo();
	}

	//更新战报滚动浏览框
	public void UpdateRecordScrollView()
	{
		// The item count comes from the current list, so this is called again once the records
		// finish loading.
		recordScrollView.BindDataSource(FPVPManger.Instance.ResultMgr.pvpBattleRecordList.Count,
		                                UpdateRecordList, 0);
		
	}
}

/*
 * Shows the anniversary share page on the front end and reports finished shares to the
 * year-festival manager. Awake registers the panel with the HUD and freezes its tweens. Show
 * resets the base wait state, restarts the tweens, marks this panel as current and activates it.
 */
using UnityEngine;

public class FShareAnniversaryPanel : FSharePanelBase
{
	UITweener[] twns;
	
	public override void Awake() 
	{
		twns = this.gameObject.GetComponentsInChildren<UITweener>();
		if (twns != null) 
		{
			for (int i = 0; i < twns.Length; i++) 
			{
				twns[i].ResetToBeginning();
				twns[i].enabled = false;
			}
		}
		base.Awake();
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.shareAnniversary = this;
		}
		panelStyle = FShareManager.PanelStyle.MainPage;
		
		if (FShareManager.Instance != null)
			showTime = FShareManager.Instance.shareAnniversaryTime;
	}
	
	private void SetData()
	{
		ResetWaitAction();
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public void Show()
	{
		SetData();
		if (twns != null) 
		{
			for (int i = 0; i < twns.Length; i++) 
			{
				twns[i].ResetToBeginning();
				twns[i].enabled = true;
			}
		}
		FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.ANNIVERSARY;
		gameObject.SetActive (true);
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.shareAnniversary = null;
		}
	}
	
	public override void Hide()
	{
		// Hiding hands the object to the UI loader to unload, while the other panels here only
		// deactivate.
		FFrontEndUILoader.Instance.OnUnloadUI(gameObject);		
	}
	
	/// <summary>
	/// Friend sharing reports channel 0 and space sharing reports channel 1.
	/// </summary>
	public override void ShareFriendDone()
	{
		SetShareDone(0);
	}
	
	public override void ShareSpaceDone()
	{
		SetShareDone(1);
	}
	
	public void SetShareDone(int num = 0)
	{
		if(FGuildManager.Instance)
		{
			FYearFestivalMgr.Instance.SetAnniversaryShared(num);
		}
	}
}

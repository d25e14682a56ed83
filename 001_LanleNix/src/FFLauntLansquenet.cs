/*
 * Shows a popup revealing a newly obtained mercenary. SetData fills the name, body texture,
 * quality stars and type icon from the item and mercenary tables. Show then restarts the icon
 * tweens and hides the name and buttons, and 1.5 seconds later TweenOver reveals the name and lays
 * out the buttons. Awake registers the component on the front-end HUD and leaves it inactive, and
 * OnDestroy clears that reference. While the popup is visible, a lottery-show refresh event
 * re-runs the button layout, but only when the share manager's current panel is the mercenary one.
 */
using UnityEngine;
using System;
using tdrStruct;

public class FFLauntLansquenet : MonoBehaviour, IEventListener
{
	public UILabel labName;
	public UIWidget itemIcon;
	public UITexture texItem;
	public GameObject btnOK;
	public UISprite typeIcon;
	public UILabel typeName;
	public UISprite[] qualitys;
	public GameObject quality;
	public GameObject btnShare;
	public GameObject shareAward;
	
	public bool isTutorial;
	
	/// <summary>
	/// Tweeners on the icon widget. Awake disables them so they only play when Show rewinds and
	/// enables them.
	/// </summary>
	private UITweener[] tweens;
	
	private ResItemInfo res = null;
	
	/// <summary>
	/// Resting position of the quality row, captured once in Awake. SetQualtiy always offsets from
	/// this value, so repeated calls do not accumulate the shift.
	/// </summary>
	private Vector3 qualityPos;
	
	private int iquality;
	
	private int level  = 0;
	
	/// <summary>
	/// Body texture path from the last SetData that found a mercenary record. RefreshData reloads
	/// the texture from it.
	/// </summary>
	private String iconPath = string.Empty;
	
	void Awake()
	{
		FFrontEndHUD.Instance.FlauntLansquenet = this;
		
		AttachEvent();
		if(btnShare != null)
		{
			UIEventListener.Get(btnShare).onClick = OnClickShare;
		}
		UIEventListener.Get(btnOK).onClick = OnBtnOkClick;
		
		tweens = itemIcon.GetComponents<UITweener>();
		if(tweens != null)
		{
			for(int i = 0; i < tweens.Length; i++)
			{
				tweens[i].enabled = false;
			}
		}
		
		// The position is read and the listener and button handlers are attached before the object
		// deactivates itself, so the HUD can still reach and show the popup later.
		qualityPos = quality.transform.localPosition;
		gameObject.SetActive(false);
	}
	
	void OnDestroy()
	{
		DetachEvent();
		
		if(FFrontEndHUD.Instance !=null)
			FFrontEndHUD.Instance.FlauntLansquenet = null;
	}
	
	#region EventEngine
	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FRESH_LOTTERY_SHOW);
	}
	
	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FRESH_LOTTERY_SHOW);
	}
	
	public bool OnFireEvent(uint key, object param1, object param2)
	{	
		// Events are ignored while the popup is hidden. The method returns false in every case.
		if(!gameObject.activeSelf)
			return false;
		
		switch(key)
		{
		case FEventDefine.FRESH_LOTTERY_SHOW:
			if(FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.LANQUENET)
			{
				RefreshShowBtn();
			}
			break;
		}
		
		return false;
	}
	public int GetListenerPriority(uint eventKey)
	{
	 	return 0;
	}
	
	#endregion
	
	public void SetData(int resId, int quality, int level = 0)
	{
		iquality = quality;
		this.level = level;
			// If there is no item record, the method stops here with quality and level already
			// stored. The labels, texture, stars and type icon then keep whatever the previous
			// call set.
			res = FTableMgr.Instance.itemDescTable.FindRecord(resId);
			if (res == null)
				return;
		labName.text = FTableMgr.BytesToString(ref res.szItemName);
		
		ResLansquenetBase ltry = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resId);
		// The texture only loads when a mercenary base record exists for the same id. Otherwise
		// iconPath keeps its previous value.
		if(ltry != null)
		{
			iconPath = FTableMgr.BytesToString(ref ltry.szBodyPath);
				
			FResourceMgr.Instance.LoadTexture(texItem, iconPath);
				
		}

		// The quality is first mapped to a color index, and that index is then looked up to get
		// the name color.
		labName.color = StorageModule.Instance.GetColorVaule(StorageModule.Instance.GetColorIndexByQuality(quality));

		SetQualtiy(quality);
		SetItemTypeIconName();
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		if(FShareManager.Instance != null)
		{
			FShareManager.Instance.ResetState();
		}
		if(tweens != null)
		{
			for(int i = 0; i < tweens.Length; i++)
			{
				tweens[i].ResetToBeginning();
				tweens[i].enabled = true;
			}
		}
		
		labName.gameObject.SetActive(false);
		
		btnOK.SetActive(false);
		btnShare.SetActive(false);
		
		isTutorial = false;
		
		RefreshShareAward();
		
		// TweenOver is scheduled by name after a fixed 1.5 seconds. This delay is not tied to how
		// long the tweens actually run.
		Invoke("TweenOver", 1.5f);
	}
		
	private void RefreshShareAward()
	{
		if(shareAward)
		{
			if(FShareManager.Instance.CheckActiveState(FShareManager.AWARDTYPE.AWARD_WEAPON) || FShareManager.Instance.CheckActiveState(FShareManager.AWARDTYPE.AWARD_TUTORIAL))
			{
				shareAward.SetActive(true);
			}
			else
			{
				shareAward.SetActive(false);
			}
		}
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);	
	}
	
	public void RefreshData()
	{
		if(iconPath != null)
		{
			FResourceMgr.Instance.LoadTexture(texItem, iconPath);
		}
	}
	
	public void TweenOver()
	{
		labName.gameObject.SetActive(true);
		RefreshShowBtn();
	}
	
	private void RefreshShowBtn()
	{
		// Share appears only when the session is not in review mode, is not a guest login, still
		// has shares left, and is not in tutorial. In that case OK moves to x = -200 to sit beside
		// Share; otherwise OK is centered at x = 0.
		if(!FGlobalMiscData.Instance.isAppleReview && !FGlobalMiscData.Instance.IsGuestLogin && !FShareManager.Instance.IsShareAllDone() && !isTutorial)
        {
			btnOK.SetActive(true);
            btnOK.transform.localPosition = new Vector3(-200, btnOK.transform.localPosition.y, btnOK.transform.localPosition.z);
			btnShare.SetActive(true);
        }
        else
        {
			btnShare.SetActive(false);
			btnOK.SetActive(true);
            btnOK.transform.localPosition = new Vector3(0, btnOK.transform.localPosition.y, btnOK.transform.localPosition.z);
        }
	}
	
	void OnBtnOkClick(GameObject btn)
	{
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PT_SERVER_CLIENT_CHANGESTATEINFO, null, null);
		gameObject.SetActive(false);
		// The popup manager is updated after this view deactivates, so it sees the popup as
		// closed.
		FGameRoot.Instance.popUIMgr.Update();
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CHANGE_MIAN_BOTTOM_TWEEN_POS, null, null);
		
	}
	
	void OnClickShare(GameObject btn)
	{
		if(FFrontEndHUD.Instance.shareLotteryLanquenetPanel != null)
		{
			if(res != null)
			{
				FFrontEndHUD.Instance.shareLotteryLanquenetPanel.Show(res.iItemResId, level, iquality);
			}
		}
	}
	
	private void SetItemTypeIconName()
	{
		if(res != null)
		{
			typeIcon.gameObject.SetActive(true);
			typeName.gameObject.SetActive(true);
			// A sub-type outside the icon array falls back to the entries at index 0.
			if((res.iSubType >= 0) && (res.iSubType < StorageModule.mItemSubTypeIcon.Length))
			{
				if(typeIcon)typeIcon.spriteName = StorageModule.mItemSubTypeIcon[res.iSubType];
				if(typeName)typeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemLansqTypeStr[res.iSubType]);
			}
			else
			{
				if(typeName)typeIcon.spriteName = StorageModule.mItemSubTypeIcon[0];
				if(typeName)typeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemLansqTypeStr[0]);
			}
			
		}
		else
		{
			typeIcon.gameObject.SetActive(false);
			typeName.gameObject.SetActive(false);
		}
	}
	
	private void SetQualtiy(int qualtiy)
	{
		if(qualtiy < 0)
		{
			return;
		}
		
		int flag = 0;
		int num = 0;
		
		// The quality is split into a flag tier and a star count. For example, quality 7 gives
		// flag 1 and 2 stars. With 5 star sprites, 3 are hidden and the row shifts right by 3 / 2
		// × 40 = 60 to stay centered.
		GetWeaponQualtiyFlagInfo(qualtiy, out flag, out num);
		
		string img = StorageModule.Instance.GetQualityFlagImg(flag, false);
		for(int i = 0; i < qualitys.Length; i++)
		{
			if(i < num)
			{
				qualitys[i].spriteName = img;
				qualitys[i].gameObject.SetActive(true);
			}
			else
			{
				qualitys[i].gameObject.SetActive(false);
			}
		}
		
		num = qualitys.Length - num;
		if(num > 0)
		{
			quality.transform.localPosition = qualityPos + new Vector3(num / 2f * 40, 0);
		}
		else
		{
			quality.transform.localPosition = qualityPos;
		}
		
	}
	
	/// <summary>
	/// Qualities 1–5 map to flag 0, 6–10 to flag 1, and so on. Multiples of five stay in the lower
	/// tier with five stars: 10 gives flag 1 and 5 stars, while 11 gives flag 2 and 1 star.
	/// </summary>
	private void GetWeaponQualtiyFlagInfo(int qualtiy, out int flag, out int num)
	{
		if(qualtiy % 5 == 0)
		{
			flag = qualtiy / 5 - 1;
			num = 5;
		}
		else
		{
			flag = qualtiy / 5;
			num = qualtiy % 5;
		}
	}
	
	private void HideShareBtn()
	{
			btnShare.SetActive(false);
            btnOK.transform.localPosition = new Vector3(0, btnOK.transform.localPosition.y, btnOK.transform.localPosition.z);	
	}
}

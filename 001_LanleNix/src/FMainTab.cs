/*
 * Drives one tab button in the store's main tab bar. SetData sets it up for a tab type and store
 * kind: new and hot markers from storeTipsMgr, a red marker for a free lottery, a caption on two
 * stacked labels, and a normal or highlighted gradient. For the PropNewer tab it can also start a
 * countdown. Update ticks that countdown, because SetData disables the component and only
 * SetNewerTime turns it back on. A click clears the markers and, unless tabDown shows the tab as
 * already selected, asks the store main panel to switch; SetSelect is what toggles tabDown.
 */
using UnityEngine;

public class FMainTab : MonoBehaviour 
{
	public GameObject tabDown;
	public GameObject newFlag;
	public GameObject hotFlag;
	public GameObject redFlag;
	public UIWidget widget;
	public UILabel labUp;
	public UILabel labDown;
	public UILabel newerTime;
	
	private EShopTabType _tabType;
	private bool isVipStore;
	private float curNewrTime;
	/// <summary>
	/// Slots 0–3 hold the labels' gradients as captured in Awake, so SetColor can restore them.
	/// Slots 4 and 5 are the fixed highlight pair.
	/// </summary>
	private Color[] colors = new Color[6];
	
	public EShopTabType tabType
	{
		get{ return _tabType;}
	}
	
	void Awake()
	{
		UIEventListener.Get(gameObject).onClick = OnItemClick;
		
		colors[0] = labUp.gradientTop;
		colors[1] = labUp.gradientBottom;
		colors[2] = labDown.gradientTop;
		colors[3] = labDown.gradientBottom;
		
		colors[4] = new Color(0.988f, 0.698f, 0.322f);
		colors[5] = new Color(1f, 0.957f, 0.592f);
	}
	
	void OnItemClick(GameObject go)
	{
		// The markers are cleared even on the selected tab, so a click consumes them in
		// storeTipsMgr and not only on screen.
		if(newFlag.activeSelf || hotFlag.activeSelf)
		{
			if(isVipStore)
			{
				FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StoreVIP, (int)_tabType);
			}
			else
			{
				FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StorePVE, (int)_tabType);
			}
			newFlag.SetActive(false);
			if(isVipStore)
			{
				FGameRoot.Instance.storeTipsMgr.RemoveHot(EStoreTipsType.StoreVIP, (int)_tabType);
			}
			else
			{
				FGameRoot.Instance.storeTipsMgr.RemoveHot(EStoreTipsType.StorePVE, (int)_tabType);
			}
			hotFlag.SetActive(false);
		}
		
		// An active tabDown marks the current tab, and clicking it again goes no further.
		if(tabDown.activeSelf)
		{
			return;
		}
		
		if(FFrontEndHUD.Instance._storeMainPanel)
		{
			FFrontEndHUD.Instance._storeMainPanel.OnMainTabChange(tabType);
		}
	}
	
	public void SetData(EShopTabType type, bool isVipStore = false)
	{
		_tabType = type;
		this.isVipStore = isVipStore;
		// These resets make sure a reused tab carries no countdown or label layout from its
		// previous type.
		curNewrTime = 0;
		newerTime.gameObject.SetActive(false);
		labDown.transform.localPosition = new Vector3(0, 5);
		labUp.transform.localPosition = new Vector3(0, -7);
		
		if(isVipStore)
		{
			newFlag.SetActive(FGameRoot.Instance.storeTipsMgr.CheckIsNew(EStoreTipsType.StoreVIP, (int)_tabType));
			// Hot is shown only when new is not, so at most one of the two markers appears.
			hotFlag.SetActive(!newFlag.activeSelf && FGameRoot.Instance.storeTipsMgr.CheckIsHot(EStoreTipsType.StoreVIP, (int)_tabType));
		}
		else
		{
			newFlag.SetActive(FGameRoot.Instance.storeTipsMgr.CheckIsNew(EStoreTipsType.StorePVE, (int)_tabType));
			hotFlag.SetActive(!newFlag.activeSelf && FGameRoot.Instance.storeTipsMgr.CheckIsHot(EStoreTipsType.StorePVE, (int)_tabType));
		}
		
		SetRedFlag(false);
		// Update stays off unless SetNewerTime starts a countdown.
		enabled = false;
		
		switch(_tabType)
		{
		case EShopTabType.PropNewer:
			SetNewerTime();
			labUp.text = labDown.text = FTableMgr.Instance.GetPopMsgStr(700538);
			break;
		case EShopTabType.Lottery:
			SetRedFlag(FGameRoot.Instance.lotteryMgr.CheckLotteryFree());
			labUp.text = labDown.text = FTableMgr.Instance.GetPopMsgStr(540);
			break;
		case EShopTabType.PropWeapon:
			labUp.text = labDown.text = FTableMgr.Instance.GetPopMsgStr(500);
			break;
		case EShopTabType.PropLansquent:
			labUp.text = labDown.text = FTableMgr.Instance.GetPopMsgStr(246);
			break;
		case EShopTabType.PropSkin:
			labUp.text = labDown.text = FTableMgr.Instance.GetPopMsgStr(276);
			break;
		case EShopTabType.Prop:
			labUp.text = labDown.text = FTableMgr.Instance.GetPopMsgStr(514);
			break;
		case EShopTabType.PropBag:
			labUp.text = labDown.text = FTableMgr.Instance.GetPopMsgStr(510);
			break;
		}
		
		tabDown.SetActive(false);
		
		SetColor();
		
		widget.ResizeCollider();
	}
	
	public void SetSelect(bool isSelected)
	{
		tabDown.SetActive(isSelected);
		
		// The countdown label is moved only while a countdown runs.
		if(curNewrTime > 0)
		{
			if(isSelected)
			{
				newerTime.transform.localPosition = new Vector3(0, -19);
			}
			else
			{
				newerTime.transform.localPosition = new Vector3(0, -31);
			}
		}
	}
	
	public void SetRedFlag(bool isSet = false)
	{
		redFlag.SetActive(isSet);
	}
	
	private void SetNewerTime()
	{
		uint nowTime = FGlobalPlayerData.Instance.NowServerTime;
		
		tdrStruct.ResGlobalCfg r1 = FTableMgr.Instance.globalCfg.FindRecord(50084);
		// The countdown ends at role creation time plus the config value. A missing record, or a
		// time already past, leaves the label hidden.
		if(r1 != null && nowTime < (FGlobalPlayerData.Instance.roleCreateTime + r1.iValue))
		{
			newerTime.gameObject.SetActive(true);
			labDown.transform.localPosition = new Vector3(0, 19);
			labUp.transform.localPosition = new Vector3(0, 0);
			// Example: created at 1000, config 7200, now 5000 gives 3200 seconds left.
			curNewrTime = FGlobalPlayerData.Instance.roleCreateTime + r1.iValue - nowTime;
			SetTime((uint)curNewrTime);
			enabled = true;
		}
	}
	
	private void SetTime(uint time)
	{
		// Uses the largest unit strictly exceeded, with integer division. 90000 s shows 1 through
		// the day string, while exactly 3600 s falls to the minute branch and shows 60.
		if(time > 86400)
		{
			newerTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005005), time/86400);
		}
		else if(time > 3600)
		{
			newerTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005006), time/3600);
		}
		else if(time > 60)
		{
			newerTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005007), time/60);
		}
		else
		{
			newerTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005008), time);
		}
	}
	
	void Update()
	{
		if(curNewrTime > 0)
		{
			// RealTime.deltaTime is unscaled, so the countdown runs even while Time.timeScale is
			// 0.
			curNewrTime -= RealTime.deltaTime;
			if(curNewrTime < 0)
			{
				newerTime.gameObject.SetActive(false);
				labDown.transform.localPosition = new Vector3(0, 0);
				labUp.transform.localPosition = new Vector3(0, 0);
			}
			else if(curNewrTime < 3600)
			{
				SetTime((uint)curNewrTime);
			}
		}
	}
	
	private void SetColor()
	{
		// PropNewer is always highlighted. Other tabs ask idipActiveMgr, using the code from
		// GetStoreLabelValue.
		if(_tabType == EShopTabType.PropNewer || FGameRoot.Instance.idipActiveMgr.CheckStoreLabelColorState(GetStoreLabelValue()))
		{
			// The highlight runs in opposite directions on the two labels: labDown goes from
			// colors 4 to 5 top to bottom, labUp from 5 to 4.
			labDown.gradientTop = colors[4];
			labDown.gradientBottom = colors[5];
			labUp.gradientBottom = colors[4];
			labUp.gradientTop = colors[5];
		}
		else
		{
			labUp.gradientTop = colors[0];
			labUp.gradientBottom = colors[1];
			labDown.gradientTop = colors[2];
			labDown.gradientBottom = colors[3];
		}
	}
	
	/// <summary>
	/// Codes 1–6 cover the normal store and 7–10 the VIP store. Any other pair, such as a VIP
	/// Lottery or PropBag tab, or PropNewer, gives 0.
	/// </summary>
	private int GetStoreLabelValue()
	{
		if(!isVipStore)
		{
			switch(_tabType)
			{
			case EShopTabType.Lottery:
				return 1;
			case EShopTabType.PropWeapon:
				return 2;
			case EShopTabType.PropLansquent:
				return 3;
			case EShopTabType.PropBag:
				return 4;
			case EShopTabType.Prop:
				return 5;
			case EShopTabType.PropSkin:
				return 6;
			}
		}
		else
		{
			switch(_tabType)
			{
			case EShopTabType.PropWeapon:
				return 7;
			case EShopTabType.PropLansquent:
				return 8;
			case EShopTabType.Prop:
				return 9;
			case EShopTabType.PropSkin:
				return 10;
			}
		}
		return 0;
	}
}

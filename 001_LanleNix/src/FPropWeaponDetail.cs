/*
 * Shows a weapon shop item: name, price, icon, quality steps, current and max-level stats, and
 * skill text. It also lets the player pick a quantity to buy. Show or RefreshData runs
 * ShowBaseInfo, which resets the quantity cap to 50 and reads the item from cfg or from idip. An
 * idip item may narrow that cap through its purchase limits, or close the panel if it has expired
 * or sold out. After that, the shared display is filled and the quantity is clamped. The buy
 * button and the slider both feed curBuyNum, which goes into the purchase request together with
 * the unit price.
 */
using UnityEngine;

public class FPropWeaponDetail : MonoBehaviour
{
	public UILabel nameLabel;

	public UILabel desc;

	public UILabel price;

	public UITexture icon;

	public UISprite priceIcon;

	public UILabel skillDesc;

	public UISprite skillIcon;

	public UISprite[] baseSteps;

	public UISprite[] maxSteps;

	public GameObject btnBuy;

	public GameObject btnClose;

	public UILabel[] propteryName;

	public UILabel[] baseValue;

	public UILabel[] maxValue;

	public UISprite qualityLine;

	[Tooltip("购买数量")]
	public UILabel BuyNum;

	[Tooltip("数量滑动条")]
	public UISlider sliderNum;

	private FShopItemInfo info;

	/// <summary>
	/// The fields from here to nprice are copied from cfg or idip by the Set*Info methods and later
	/// sent in HandleBuyReq.
	/// </summary>
	private sbyte shopType;

	private int id;

	private int resID;

	private int revID;

	private sbyte priceType;

	private int nprice;

	/// <summary>
	/// True while a plus or minus button is changing the count, so the slider callback does not
	/// write its own value back.
	/// </summary>
	private bool isOnAddOrSub;

	private int curBuyNum = 1;

	private int maxBuyNum = 1;

	private void Awake()
	{
		// Registers itself before the checks below. If any array is too short, it returns before
		// the buttons are wired: 11 labels for battle power plus 10 attributes, and 5 step
		// sprites.
		FFrontEndHUD.Instance.PropWeaponDetail = this;
		if (propteryName == null || propteryName.Length < 11)
		{
			FDebug.Log("propteryName is error!!");
			return;
		}
		if (baseValue == null || baseValue.Length < 11)
		{
			FDebug.Log("baseValue is error!!");
			return;
		}
		if (maxValue == null || maxValue.Length < 11)
		{
			FDebug.Log("maxValue is error!!");
			return;
		}
		if (baseSteps == null || baseSteps.Length < 5)
		{
			FDebug.Log("baseSteps is error!!");
			return;
		}
		if (maxSteps == null || maxSteps.Length < 5)
		{
			FDebug.Log("maxSteps is error!!");
			return;
		}
		UIEventListener.Get(btnBuy).onClick = OnBtnBuyClick;
		UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
		// Clicking the panel's own background also closes it.
		UIEventListener.Get(base.gameObject).onClick = OnBtnCloseClick;
	}

	private void OnDestroy()
	{
		// Releases the icon texture that LoadTexture placed on the UITexture.
		Resources.UnloadAsset(icon.mainTexture);
		icon.mainTexture = null;
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.PropWeaponDetail = null;
		}
	}

	public void Show(FShopItemInfo info)
	{
		base.gameObject.SetActive(true);
		this.info = info;
		// Each newly shown item starts at a quantity of 1; RefreshData keeps the current quantity.
		curBuyNum = 1;
		ShowBaseInfo();
	}

	public void RefreshData()
	{
		if (info == null)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			ShowBaseInfo();
		}
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void OnBtnBuyClick(GameObject btn)
	{
		if (FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip))
		{
			FGameRoot.Instance.businessMgr.HandleBuyReq(shopType, id, nprice, priceType, curBuyNum);
		}
	}

	private void OnBtnCloseClick(GameObject btn)
	{
		Hide();
	}

	private void ShowBaseInfo()
	{
		// Reset must come before SetIDIPInfo, which may lower it; without the reset, a cap from a
		// previous item would carry over.
		maxBuyNum = 50;
		SetCfgInfo();
		SetIDIPInfo();
		SetCommInfo();
		OnChangeBuyNum(curBuyNum);
	}

	private void SetCfgInfo()
	{
		// Runs only for items without idip data, so cfg and idip never both write the fields
		// below.
		if (info.idip == null && info.cfg != null)
		{
			SetPriceType(info.cfg.chPriceType);
			nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.cfg.szName) + " ]";
			price.text = info.cfg.iPrice.ToString();
			nprice = info.cfg.iPrice;
			shopType = info.cfg.chShopType;
			id = info.cfg.iID;
			resID = info.cfg.astItems[0].iResID;
			revID = info.cfg.astItems[0].iRevID;
		}
	}

	private void SetIDIPInfo()
	{
		if (info.idip != null)
		{
			if (CheckIsRemove())
			{
				base.gameObject.SetActive(false);
				return;
			}
			SetPriceType(info.idip.chPriceType);
			nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref info.idip.szName) + " ]";
			// A discount price that differs from the list price becomes the unit price used for
			// display and purchase.
			if (info.idip.iDiscountPrice == info.idip.iPrice)
			{
				price.text = info.idip.iPrice.ToString();
				nprice = info.idip.iPrice;
			}
			else
			{
				price.text = info.idip.iDiscountPrice.ToString();
				nprice = info.idip.iDiscountPrice;
			}
			shopType = info.idip.chShopType;
			id = info.idip.iID;
			resID = info.idip.astItems[0].iResID;
			revID = info.idip.astItems[0].iRevID;
		}
	}

	/// <summary>
	/// Items whose end time is set and already past are removed. Type 1 caps by the total stock,
	/// type 2 by the player's remaining personal limit, and type 3 by the smaller of the two.
	/// Example for type 3: a stock of 10, a personal limit of 5 and 2 already bought give a cap of
	/// min(10, 3) = 3. A cap of 0 or less removes the item. Other types keep the cap of 50.
	/// </summary>
	private bool CheckIsRemove()
	{
		if (info.idip.dwTimeEnd != 0 && info.idip.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
		{
			return true;
		}
		switch (info.idip.chType)
		{
		case 3:
		{
			if (info.idip.iLimitCount <= 0)
			{
				return true;
			}
			int shopCountLimitCurCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
			if (info.idip.iIndividualLimitCount - shopCountLimitCurCount <= 0)
			{
				return true;
			}
			maxBuyNum = Mathf.Min(info.idip.iLimitCount, info.idip.iIndividualLimitCount - shopCountLimitCurCount);
			break;
		}
		case 1:
			if (info.idip.iLimitCount <= 0)
			{
				return true;
			}
			maxBuyNum = info.idip.iLimitCount;
			break;
		case 2:
		{
			int shopCountLimitCurCount = FBusinessMgr.Instance.GetShopCountLimitCurCount(info.idip.iID);
			if (info.idip.iIndividualLimitCount - shopCountLimitCurCount <= 0)
			{
				return true;
			}
			maxBuyNum = info.idip.iIndividualLimitCount - shopCountLimitCurCount;
			break;
		}
		}
		return false;
	}

	private void SetPriceType(sbyte type)
	{
		priceType = type;
		if (type == 1)
		{
			priceIcon.spriteName = "T_Icon_Gold_01_50x40";
		}
		else
		{
			priceIcon.spriteName = "T_Icon_Diamond_01";
		}
	}

	private void SetCommInfo()
	{
		SetBuyVipAndLevelLimitDesc(info.idip);
		int quality = -1;
		tdrStruct.ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(resID);
		// Without a weapon type record or icon path, the method stops before quality, stats and
		// skill text are drawn, so they keep the previous item's values.
		if (resWeaponType == null || resWeaponType.stWeaponIconPath == null)
		{
			FFileLogger.Log("[FPropWeaponDetail]::SetCommInfo weapon == null || weapon.stWeaponIconPath == null");
			return;
		}
		FResourceMgr.Instance.LoadTexture(icon, FTableMgr.BytesToString(ref resWeaponType.stWeaponIconPath.szItemIconPath2));
		tdrStruct.ResItemRevInfo resItemRevInfo = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
		// The quality in the rev table takes precedence over the weapon's base quality.
		if (resItemRevInfo != null)
		{
			quality = resItemRevInfo.iQuality;
		}
		else
		{
			quality = resWeaponType.iWeaponQuality;
		}
		SetQuality(quality, baseSteps);
		// Base steps show the unfilled slots as masked sprites; max steps hide them.
		SetQuality(resWeaponType.iWeaponQualityLimit, maxSteps, false);
		qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(StorageModule.Instance.GetColorIndexByQuality(quality));
		ShowPropertyInfo();
		if ((bool)skillDesc && info.res != null)
		{
			if (info.res != null)
			{
				skillDesc.text = "[3f8dbf]" + FTableMgr.Instance.GetPopMsgStr(447) + "：" + FTableMgr.BytesToString(ref info.res.szDescription) + "[-]\n";
			}
			else
			{
				skillDesc.text = "[3f8dbf]" + FTableMgr.Instance.GetPopMsgStr(447) + "： " + FTableMgr.Instance.GetPopMsgStr(658) + "[-]\n";
			}
		}
		tdrStruct.ResParallel resParallel = FTableMgr.Instance.parallelTable.FindRecord(resID);
		// The parallel line is appended to the skill text only when the quality does not exceed
		// the number of parallel entries.
		if (!(skillDesc == null) && resParallel != null && quality <= resParallel.iTotal)
		{
			// quality is 1-based; Mathf.Max keeps quality 0 on the first entry.
			tdrStruct.Parallels parallels = resParallel.astParallels[Mathf.Max(1, quality) - 1];
			tdrStruct.ResParallelAttr resParallelAttr = FTableMgr.Instance.parallelAttrTable.FindRecord(parallels.ParallelIDs[0]);
			UILabel uILabel = skillDesc;
			uILabel.text = uILabel.text + "[ff8400]" + FTableMgr.Instance.GetPopMsgStr(446) + "：" + FTableMgr.BytesToString(ref resParallelAttr.szDesc) + "[-]";
		}
	}

	private void SetQuality(int quality, UISprite[] steps, bool mask = true)
	{
		if (quality >= 0 && steps != null)
		{
			GetWeaponQualtiyFlagInfo(quality, out var flag, out var num);
			for (int i = 0; i < steps.Length; i++)
			{
				if (i < num)
				{
					steps[i].gameObject.SetActive(true);
					steps[i].spriteName = StorageModule.Instance.GetQualityFlagImg(flag);
				}
				else
				{
					steps[i].gameObject.SetActive(mask);
					if (mask)
					{
						steps[i].spriteName = StorageModule.Instance.GetQualityFlagImg(flag, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Every 5 quality points make up one flag tier. Example: quality 7 gives flag 1 with 2 steps;
	/// quality 10 gives flag 1 with 5 steps, not flag 2 with 0.
	/// </summary>
	private void GetWeaponQualtiyFlagInfo(int quality, out int flag, out int num)
	{
		if (quality % 5 == 0)
		{
			flag = quality / 5 - 1;
			num = 5;
		}
		else
		{
			flag = quality / 5;
			num = quality % 5;
		}
	}

	private void ShowPropertyInfo()
	{
		propteryName[0].text = FTableMgr.Instance.GetPopMsgStr(130) + "：";
		float attrValue = 0f;
		ValueType type;
		// Slot 0 holds battle power, so the attribute count is one less than the number of labels,
		// and is also limited by the name list.
		int attrCount = Mathf.Min(propteryName.Length - 1, FWeaponUtil.propertyNameList.Length);
		WeaponDetail_TssSdt weaponLevelDetail = FWeaponUtil.Instance.GetWeaponLevelDetail(info.res.iItemResId, 1, 0, false);
		tdrStruct.ResItemRevInfo resItemRevInfo = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
		if (weaponLevelDetail == null)
		{
			return;
		}
		// Stats are revised for the rev id only when a rev record exists; if the revision fails,
		// the stats are left as they were.
		if (resItemRevInfo != null && !FWeaponUtil.Instance.ReviseWeaponDetail(weaponLevelDetail, revID))
		{
			return;
		}
		baseValue[0].text = FWeaponUtil.Instance.GetWeaponBattlePower(weaponLevelDetail).ToString();
		for (int i = 1; i <= attrCount; i++)
		{
			propteryName[i].text = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[i - 1]);
			attrValue = FWeaponUtil.Instance.GetWeaponAttrValue(weaponLevelDetail, i, out type);
			baseValue[i].text = FWeaponUtil.Instance.GetFormatValueString(attrValue, type);
		}
		// The max-level stats use the level limit derived from the level-1 detail.
		FWeaponUtil.Instance.GetWeaponMaxLevelLimit(weaponLevelDetail, out var level, out var _);
		WeaponDetail_TssSdt maxLevelDetail = FWeaponUtil.Instance.GetWeaponLevelDetail(info.res.iItemResId, level, 0, false);
		if (maxLevelDetail == null)
		{
			return;
		}
		maxValue[0].text = FWeaponUtil.Instance.GetWeaponLimitBattlePower(maxLevelDetail).ToString();
		type = ValueType.VALUE_TYPE_INT;
		float att = 0f;
		float fat = 0f;
		string maxText = string.Empty;
		// Ten limit values are filled in, and any index past the end of maxValue is skipped.
		for (int j = 0; j < 10; j++)
		{
			FWeaponUtil.Instance.GetWeaponAttrLimitValue(maxLevelDetail, j + 1, out att, out fat, out type);
			maxText = FWeaponUtil.Instance.GetFormatValueString(att, type);
			if (j + 1 < maxValue.Length)
			{
				maxValue[j + 1].text = maxText;
			}
		}
		attrValue = FWeaponUtil.Instance.GetWeaponAttrValue(weaponLevelDetail, maxValue.Length - 1, out type);
		maxValue[maxValue.Length - 1].text = FWeaponUtil.Instance.GetFormatValueString(attrValue, type);
	}

	private void SetBuyVipAndLevelLimitDesc(protocol.ShopCfg idip)
	{
		UIButton buyButton = btnBuy.GetComponent<UIButton>();
		if ((bool)buyButton)
		{
			// Only idip items are checked against level and VIP; a failing item gets a gray
			// button, while cfg-only items stay white.
			if (idip == null || FBusinessMgr.Instance.CheckIsLevelAndVipEnable(idip, false))
			{
				buyButton.defaultColor = Color.white;
				buyButton.UpdateColor(true, true);
			}
			else
			{
				buyButton.defaultColor = Color.gray;
				buyButton.UpdateColor(true, true);
			}
		}
	}

	private void OnChangeBuyNum(int curNum)
	{
		// With no quantity available, the slider is zeroed and the labels are left unchanged.
		if (maxBuyNum <= 0)
		{
			sliderNum.value = 0f;
			return;
		}
		if (curNum <= 0)
		{
			curNum = 1;
		}
		if (curNum > maxBuyNum)
		{
			curNum = maxBuyNum;
		}
		curBuyNum = curNum;
		// Slider position is the fraction of the cap, e.g. 3 of 50 gives 0.06, and the displayed
		// total is unit price times quantity.
		sliderNum.value = curBuyNum / (float)maxBuyNum;
		if ((bool)price)
		{
			price.text = (nprice * curBuyNum).ToString();
		}
		if ((bool)BuyNum)
		{
			BuyNum.text = curBuyNum.ToString();
		}
	}

	public void OnBtnAddNum()
	{
		isOnAddOrSub = true;
		OnChangeBuyNum(curBuyNum + 1);
		isOnAddOrSub = false;
	}

	public void OnBtnSubNum()
	{
		isOnAddOrSub = true;
		OnChangeBuyNum(curBuyNum - 1);
		isOnAddOrSub = false;
	}

	public void OnBuyNumSliderChange()
	{
		if (!isOnAddOrSub)
		{
			// Maps the slider back to a count by truncation, e.g. 0.06 × 50 = 3; OnChangeBuyNum
			// then raises 0 to 1 and clamps to the cap.
			OnChangeBuyNum((int)(sliderNum.value * maxBuyNum));
		}
	}
}

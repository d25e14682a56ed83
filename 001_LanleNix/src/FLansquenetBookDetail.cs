/*
 * Fills a detail panel for one mercenary record with values at its maximum quality: the name, the
 * body texture, the quality steps, the quality line sprites, eight maximum stat values and the
 * talent text. Show runs Init only until Init succeeds. Init checks the UI arrays, builds a
 * level-1 template record and makes both the close button and the panel itself hide the panel.
 * SetLansquenetBookItemInfo then fills the widgets using the record that Show stored. OnDestroy
 * unloads the loaded texture and clears the HUD's PropRoleDetail reference.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FLansquenetBookDetail : MonoBehaviour
{
	public UILabel nameLabel;
	public UITexture icon;
	public UILabel skillDesc;
	public UISprite[] maxSteps;
	public GameObject btnClose;

	public UILabel[] propteryName;
	public UILabel[] maxValue;
	public UISprite qualityLine;
	public UISprite qualityLineAngle;

	/// <summary>
	/// Set only after Init succeeds, so a failed Init is tried again on the next Show and the panel
	/// stays hidden until then.
	/// </summary>
	private bool isInit = false;

	//属性数据
	FTempLansquenetData proterty;
	/// <summary>
	/// Template built once in Init with every equipment and attribute level at 1. ShowPropertyInfo
	/// writes the level, quality and id into it before each use.
	/// </summary>
	LansquenetDetail detail;

	private ResLansquenetBase lansquenetInfo = null;


	void OnDestroy()
	{
        Resources.UnloadAsset(icon.mainTexture);
        icon.mainTexture = null;
        // The HUD may already be gone during teardown, so its reference is cleared only when an
        // instance exists.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PropRoleDetail = null;
        }
    }
	/// <summary>
	/// 初始化最大属性
	/// </summary>
	private bool Init()
	{
		// These minimum sizes match later indexing: ShowPropertyInfo writes slots 0 to 7 of both
		// label arrays, and GetWeaponQualtiyFlagInfo never lights more than five steps.
		if (propteryName == null || propteryName.Length < 8)
		{
			FDebug.Log("propteryName is error!!");
			return false;
		}
		if (maxValue == null || maxValue.Length < 8)
		{
			FDebug.Log("maxValue is error!!");
			return false;
		}
		if (maxSteps == null || maxSteps.Length < 5)
		{
			FDebug.Log("maxSteps is error!!");
			return false;
		}

		proterty = new FTempLansquenetData();
		detail = new LansquenetDetail();
		detail.wHelmetLevel = 1;
		detail.wJacketLevel = 1;
		detail.wTrousersLevel = 1;
		detail.wGlovesLevel = 1;
		detail.wShoesLevel = 1;
		detail.wAttr1Level = 1;
		detail.wAttr2Level = 1;
		detail.wAttr3Level = 1;
		detail.wAttr4Level = 1;
		detail.wAttr5Level = 1;
		detail.wAttr6Level = 1;
		detail.wAttr7Level = 1;
		detail.wAttr8Level = 1;

		UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
		// Clicking anywhere on the panel's own object closes it, not only the button.
		UIEventListener.Get(gameObject).onClick = OnBtnCloseClick;
		return true;
	}

	/// <summary>
	/// 显示雇佣兵细节
	/// </summary>
	/// <param name="lansInfo"></param>
	public void Show(ResLansquenetBase lansInfo)
	{
		if (!isInit)
		{
			if (!Init())
			{
				return;
			}
			this.isInit = true;
		}

		lansquenetInfo = lansInfo;

		SetLansquenetBookItemInfo();


		this.gameObject.SetActive(true);
	}

	public void RefreshShowData()
	{

	}

	private void OnBtnCloseClick(GameObject btn)
	{
		this.gameObject.SetActive(false);
	}


	#region 设置Book显示项info
	private void SetLansquenetBookItemInfo()
	{
		if (lansquenetInfo == null)
		{
			return;
		}

		if (nameLabel)
		{
			nameLabel.text = "[-][ " + FTableMgr.BytesToString(ref lansquenetInfo.szDisplayName) + " ]";
		}

		if (icon != null)
		{
			// The texture path comes from the record's body path. The texture is replaced only
			// when the load yields an asset; otherwise the previous texture stays.
			FLoadReq loadReq = FResourceMgr.CreateLoadReq(FTableMgr.BytesToString(ref lansquenetInfo.szBodyPath));
			FResourceMgr.Instance.Load(loadReq, false);
			if (loadReq != null && loadReq.asset != null)
			{
				icon.mainTexture = loadReq.asset as Texture;
			}

		}
		// With mask false, steps past the lit count are hidden rather than shown dimmed.
		SetQuality(lansquenetInfo.iMaxQuality, maxSteps, false);
		qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(StorageModule.Instance.GetColorIndexByQuality(lansquenetInfo.iMaxQuality));
		qualityLineAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(StorageModule.Instance.GetColorIndexByQuality(lansquenetInfo.iMaxQuality));

		ShowPropertyInfo(lansquenetInfo.iMaxQuality);

		SetSkill(lansquenetInfo.iMaxQuality);

	}

	void SetSkill(int baseQuality)
	{
		if (skillDesc != null)
		{
            //【天赋技能】
            ResItemInfo item = FTableMgr.Instance.itemDescTable.FindRecord(lansquenetInfo.iID);
            // When the item description table has no entry for this id, message 445 is formatted
            // into the same talent template instead.
            if (item != null)
            {
                skillDesc.text = "[3f8dbf]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000024), FTableMgr.BytesToString(ref item.szDescription)) + "[-]\n";
            }
            else
            {
                skillDesc.text = "[3f8dbf]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000024), FTableMgr.Instance.GetPopMsgStr(445))+"[-]\n";
            }
		}

		ResParallel parallel = FTableMgr.Instance.parallelTable.FindRecord(lansquenetInfo.iID);
		// On any of these early returns only the first line set above remains. A quality above the
		// record's iTotal has no parallel entry to show.
		if (skillDesc == null || parallel == null || baseQuality > parallel.iTotal)
		{
			return;
		}

		// Maps a 1-based quality to an array index, so quality 3 reads astParallels[2]. A quality
		// of 0 or less is clamped to the first entry.
		Parallels curParallel = parallel.astParallels[Mathf.Max(1, baseQuality) - 1];
		// Only the first parallel id of that entry supplies the description.
		ResParallelAttr parallelAttr = FTableMgr.Instance.parallelAttrTable.FindRecord(curParallel.ParallelIDs[0]);

        //【天赋技能】
		skillDesc.text +="[ff8400]"+ string.Format(FTableMgr.Instance.GetPopMsgStr(1000025), FTableMgr.BytesToString(ref parallelAttr.szDesc))+"[-]";
	}

	private void SetQuality(int quality, UISprite[] steps, bool mask)
	{
		if (quality < 0) return;
		int flag, num;
		flag = 0;
		num = 0;
		GetWeaponQualtiyFlagInfo(quality, out flag, out num);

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

	/// <summary>
	/// 获取星标的颜色类型和闪亮点数量
	/// </summary>
	/// <param name="quality">品质</param>
	/// <param name="flag">颜色类型</param>
	/// <param name="num">闪亮点数量</param>
	private void GetWeaponQualtiyFlagInfo(int quality, out int flag, out int num)
	{
		// For quality 10 the result is flag 1 and num 5. For quality 7 it is flag 1 and num 2, so
		// 7 lights two steps using the flag-1 sprite.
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

	private void ShowPropertyInfo(int maxQuality)
	{
		// Label slot 0 holds battle power. Slots 1 to 7 show AttrDescList entries 0, 1, 2, 3, 6, 7
		// and 8, which skips entries 4 and 5.
		int[] AttrIndex = new int[7] { 0, 1, 2, 3, 6, 7, 8 };
		propteryName[0].text = FTableMgr.Instance.GetPopMsgStr(131) + ":";
		for (int i = 0; i < AttrIndex.Length; i++)
		{
			// A name is skipped when its index falls outside AttrDescList or its label is
			// unassigned.
			if (AttrIndex[i] < FUIActorUtil.AttrDescList.Length && propteryName[i+1] != null)
			{
				propteryName[i + 1].text = FTableMgr.Instance.GetPopMsgStr(FUIActorUtil.AttrDescList[AttrIndex[i]]);
			}
		}
		detail.wLevel = 1;
		// The template starts at level 1 with the record's initial quality. The displayed numbers
		// come from GetMaxData called on it, and maxValue[0] shows that result's battle power.
		detail.bQuality = (byte)lansquenetInfo.iInitQuality;
		detail.iResId = lansquenetInfo.iID;
		proterty.Init(detail);
		FTempLansquenetData maxProproty = proterty.GetMaxData();
		maxValue[0].text = maxProproty.attrCalculator.BattlePower.ToString();
		for (int i = 0; i < AttrIndex.Length; i++)
		{
			if (maxValue[i + 1] != null)
			{
				maxValue[i + 1].text = FUIActorUtil.Instance.GetActorValueDescByindex(maxProproty.attrCalculator, AttrIndex[i]);
			}
		}
	}

	#endregion
}

/*
 * Lets the player buy one armor item for a chosen duration. Show groups the item's shop configs by
 * lease time in minutes, found through the rev record of each config's first item. It then sorts
 * each group by price type and selects the first duration. Setting CurSelectDayIndex lights the
 * matching day marker and rebuilds up to two price-and-buy layouts from that duration's group: the
 * left one for the first config and the right one for the second. The buy buttons send a request
 * for the config at index 0 or 1 of that group. RefreshData rebuilds the cache and layouts for the
 * armor already shown, and Hide clears the cache, the armor and the selection.
 */
using UnityEngine;
using System;
using tdrStruct;
using System.Text;
using protocol;
using System.Collections.Generic;

public class FBuyArmorPanel : MonoBehaviour {

    /// <summary>
    /// 当前界面上正在显示的皮肤信息
    /// </summary>
    public ArmorInfo _armorInfo = null;

    /// <summary>
    /// 是否显示着
    /// </summary>
    private bool _isShow = false;
    /// <summary>
    /// 当前是否显示着
    /// </summary>
	public bool IsShow {
		get {
			return _isShow;
		}	
	}

    /// <summary>
    /// 购买时长
    /// </summary>
    private int[] _selectTimes = new int[] { 1440, 4320, 10080, 43200 };

    #region 右方信息面板
    /// <summary>
    /// Right-hand info area, filled by Show from the armor's ExInfo: the name tinted by quality
    /// level, the description and the icon.
    /// </summary>
    public UITexture BigIconTexture;
    public UISprite ItemLevelSprite;
    public UILabel NameLabel;
    public UILabel DescriptionLabel;
    public UILabel ModeLabel;
    /// <summary>
    /// One highlight object per entry of _selectTimes, in the same order; RefreshDaySelect
    /// activates only the one at the selected index.
    /// </summary>
    public GameObject[] DaySelectGameObjects;
    #endregion

    #region 底部按钮和描述
    /// <summary>
    /// Both prompt labels are formatted with the current action text, which is empty for states
    /// other than Relet and Rent.
    /// </summary>
    public UILabel ChooseDayLabel;
    public UILabel ChooseBuyLabel;
    public UILabel PKBILabel;
    /// <summary>
    /// Each side shows one shop config of the selected duration: the icon of its currency, its
    /// price and a buy text. A side with no config is deactivated.
    /// </summary>
    public GameObject PriceAndBuyLayout_Left;
    public GameObject DiamondBuyIcon_Left;
    public GameObject GoldBuyIcon_Left;
    public GameObject PKBiBuyIcon_Left;
    public UILabel PriceLabel_Left;
    public UILabel BuyText_Left;
    public GameObject PriceAndBuyLayout_Right;
    public GameObject DiamondBuyIcon_Right;
    public GameObject GoldBuyIcon_Right;
    public GameObject PKBiBuyIcon_Right;
    public UILabel PriceLabel_Right;
    public UILabel BuyText_Right;
    #endregion

    /// <summary>
    /// 当前被选择的购买时长
    /// </summary>
    private int _curSelectDayIndex = -1;
    /// <summary>
    /// 当前被选择的购买时长
    /// </summary>
    private int CurSelectDayIndex
    {
        get
        {
            return _curSelectDayIndex;
        }
        set
        {
            // Reassigning the same index is ignored, so Show sets the field to -1 first to force a
            // refresh.
            if (value == _curSelectDayIndex)
            {
                return;
            }
            _curSelectDayIndex = value;
            // Every real change of the index redraws the markers and layouts, so callers only need
            // to assign the property.
            RefreshDaySelect(_curSelectDayIndex);
        }
    }

    /// <summary>
    /// 购买选项缓存，Key为分钟时间，Value为该时长下的商店配置。
    /// 针对不同购买时长进行分组
    /// </summary>
    private Dictionary<int, List<ResShopCfg>> _shopCfgDict = new Dictionary<int, List<ResShopCfg>>();

    /// <summary>
    /// 设置引导模式，可能显示当前系统的界面时引用
    /// </summary>
    /// <param name="isTutorialMode"></param>
    public void SetTutorialMode(bool isTutorialMode)
    {
        _isTutorialMode = isTutorialMode;
    }
    /// <summary>
    /// Read only by Show, which returns before touching any state while this is true.
    /// </summary>
    private bool _isTutorialMode = false;

	/// <summary>
    /// 显示本面板
	/// </summary>
    /// <param name="armorInfo">要显示哪个服装的信息</param>
	public void Show(ArmorInfo armorInfo)
	{
        //引导当前禁止打开
        if (_isTutorialMode)
        {
            return;
        }
        // The cache is rebuilt each time, so configs of a previously shown armor never remain.
        _shopCfgDict.Clear();
		_isShow = true;
		gameObject.SetActive(true);
		_armorInfo = armorInfo;
		ArmorExInfo exInfo = armorInfo.ExInfo;
		NameLabel.text = exInfo.Name;
        NameLabel.color = ArmorUIHelper.GetColorByLevel(exInfo.ItemLevel);
		DescriptionLabel.text = exInfo.Description;
        ArmorUIHelper.LoadTexture(BigIconTexture, exInfo.SmallIconPath);
        //填充选择选项
        FillShopCfgDict();
        // Reset to -1 so the assignment of 0 below is seen as a change and triggers a redraw,
        // even if the panel was shown before without Hide.
        _curSelectDayIndex = -1;
        // This assignment runs RefreshDaySelect, which reads _armorInfo and the filled cache, so
        // it has to stay after FillShopCfgDict.
        CurSelectDayIndex = 0;
        //附赠的信息
        PKBILabel.text = FGlobalPlayerData.Instance.PVPMoney.ToString();
	}
	
	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide()
	{
        // Writing the field directly skips the setter, so nothing is redrawn on the hidden panel;
        // the next Show forces index 0 again.
        _shopCfgDict.Clear();
		_isShow = false;
		gameObject.SetActive(false);
        _armorInfo = null;
        _curSelectDayIndex = -1;
	}

    /// <summary>
    /// 刷新数据
    /// 如这个界面显示着，回来后刷新数据要
    /// </summary>
    public void RefreshData()
    {
        // Rebuilds the cache for the armor already shown and redraws the current duration with the
        // same steps as RefreshPriceAndBuyLayout, plus the PVP money label. It reads the selected
        // index, so it needs a prior Show.
        _shopCfgDict.Clear();
        FillShopCfgDict();
        List<tdrStruct.ResShopCfg> currentList = null;
        // selectCopy is the selected lease length in minutes, e.g. index 2 gives 10080.
        int selectCopy = _selectTimes[CurSelectDayIndex];
        if (_shopCfgDict.ContainsKey(selectCopy))
        {
            currentList = _shopCfgDict[selectCopy];
        }
        if (currentList == null || currentList.Count == 0)
        {
            InitPriceAndBuyLayout_Left(false, null, BuyBtnState.None);
            InitPriceAndBuyLayout_Right(false, null, BuyBtnState.None);
            return;
        }
        int count = currentList.Count;
        // One button state is used for both sides, and it is derived from the armor rather than
        // from a config.
        BuyBtnState nextBtnState = ArmorUIHelper.GetCurBuyBtnState(_armorInfo);
        // With one config only the left side shows; with two, the first in sorted order goes left
        // and the second goes right.
        if (count == 1)
        {
            InitPriceAndBuyLayout_Left(true, currentList[0], nextBtnState);
            InitPriceAndBuyLayout_Right(false, null, BuyBtnState.None);
        }
        if (count == 2)
        {
            InitPriceAndBuyLayout_Left(true, currentList[0], nextBtnState);
            InitPriceAndBuyLayout_Right(true, currentList[1], nextBtnState);
        }

        #region 购买描述信息 赋值
        string buyActionDesc = string.Empty;
        // Only Relet and Rent give action text; any other state leaves it empty inside the
        // formatted prompts.
        switch (nextBtnState)
        {
            case BuyBtnState.Relet:
                buyActionDesc = FTableMgr.Instance.GetPopMsgStr(900);
                break;
            case BuyBtnState.Rent:
                buyActionDesc = FTableMgr.Instance.GetPopMsgStr(899);
                break;
        }
        //选择一个时长进行[续费]
        ChooseDayLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(906), buyActionDesc);
        //选择一个方式进行[续费]
        ChooseBuyLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(907), buyActionDesc);
        //附赠的信息
        PKBILabel.text = FGlobalPlayerData.Instance.PVPMoney.ToString();
        #endregion
    }

    /// <summary>
    /// 是否需要关闭本界面
    /// 服装为赛季不可购买，永久拥有时都会关闭。
    /// </summary>
    /// <returns></returns>
    public Boolean IsNeedClose()
    {
        // Returns false whenever the panel is hidden, so it can be polled at any time.
        if (!_isShow)
        {
            return false;
        }
        // Armor no longer on sale, or armor already owned without a time limit, reports true.
        if (!ArmorDataSource.Instance.IsArmorOnSell(_armorInfo))
        {
            return true;
        }
        if (_armorInfo.UserHave && _armorInfo.IsUnlimitedTime)
        {
            return true;
        }
        return false;
    }

    #region 点击事件
    /// <summary>
    /// 点击的购买按钮
    /// </summary>
    public void OnClickBuyBtn_Left()
    {
        //尝试开始购买
        BuyArmor(0);
    }
    /// <summary>
    /// 点击的购买按钮
    /// </summary>
    public void OnClickBuyBtn_Right()
    {
        //尝试开始购买
        BuyArmor(1);
    }
    /// <summary>
    /// 尝试开始购买
    /// </summary>
    /// <param name="cfgIndex"></param>
    private void BuyArmor(int cfgIndex)
    {
        //拿到当前选择的时长，此时长下的所有配置
        int currentDayMin = _selectTimes[CurSelectDayIndex];
        // cfgIndex follows the sorted group order, so it matches the side the player clicked: 0 is
        // left and 1 is right.
        if (_shopCfgDict.ContainsKey(currentDayMin))
        {
            List<ResShopCfg> shopCfgList = _shopCfgDict[currentDayMin];
            // A cfgIndex beyond the group, e.g. 1 when only one config exists, is logged and sends
            // nothing.
            if (shopCfgList.Count <= cfgIndex)
            {
                FFileLogger.LogError(string.Format("FBuyArmorPanel::BuyArmor\tshopCfgList.Count <= cfgIndex cfgIndex:{0}", cfgIndex));
                return;
            }
            ResShopCfg currentCfg = shopCfgList[cfgIndex];
            // The request carries the config's shop type, id, price and price type, so the price
            // shown on that side is the one sent.
            FBusinessMgr.Instance.HandleBuyReq(currentCfg.chShopType, currentCfg.iID, currentCfg.iPrice, currentCfg.chPriceType, 1, 0);
        }
        else
        {
            // Reached when no config has the selected lease time; both layouts are hidden in that
            // case.
            FFileLogger.LogError(string.Format("FBuyArmorPanel::BuyArmor\t!_shopCfgDict.ContainsKey CurSelectDayIndex:{0}, cfgIndex:{1}",CurSelectDayIndex, cfgIndex));
        }
    }
    /// <summary>
    /// 点击的隐藏界面按钮
    /// </summary>
    public void OnClickHideBtn()
    {
        Hide();
    }
    #endregion
    #region 购买时长按钮点击事件
    /// <summary>
    /// _selectTimes holds minutes, 1440 per day, so 1440, 4320, 10080 and 43200 are 1, 3, 7 and 30
    /// days. Each day button sets the index of its entry, and clicking the selected button again
    /// does nothing.
    /// </summary>
    public void OnClickDay_1()
    {
        CurSelectDayIndex = 0;
    }

    public void OnClickDay_3()
    {
        CurSelectDayIndex = 1;
    }

    public void OnClickDay_7()
    {
        CurSelectDayIndex = 2;
    }

    public void OnClickDay_30()
    {
        CurSelectDayIndex = 3;
    }
    #endregion

    #region 私有函数
    /// <summary>
    /// 填充购买时长所需的时长
    /// 填充：ShopCfg，以及通过ShopCfg衔接ItemRevInfo拿到的时长来分组。
    /// </summary>
    private void FillShopCfgDict()
    {
        // Requires _armorInfo; Show assigns it before this call, and RefreshData reuses it.
        List<ResShopCfg> allCfgList = _armorInfo.ShopCfgList;
        RecordTable<ResItemRevInfo> revTable = FTableMgr.Instance.itemIDRevTable;
        //取得所有的商店配置
        if (allCfgList != null)
        {
            for (int i = 0, count = allCfgList.Count; i < count; i++)
            {
                ResShopCfg shopCfg = allCfgList[i];
                //找出当前配置时间
                ResItemRevInfo revInfo = revTable.FindRecord(shopCfg.astItems[0].iRevID);
                if (revInfo == null)
                {
                    FFileLogger.LogError(string.Format("FBuyArmorPanel::FillShopCfgDict\tNot Found ResItemRevInfo!!!revID:{0}", shopCfg.astItems[0].iRevID));
                    continue;
                }
                // Groups are keyed by the record's lease time, so only times equal to an entry of
                // _selectTimes can be shown. For example, a 4320 lease appears under the 3-day
                // button, while a 2880 lease appears under none.
                int time = revInfo.iLeaseTime;
                //进行分组
                List<ResShopCfg> list = null;
                // Configs with the same lease time share one list, in ShopCfgList order until
                // sorted.
                if (!_shopCfgDict.ContainsKey(time))
                {
                    list = new List<ResShopCfg>();
                    _shopCfgDict.Add(time, list);
                }
                else
                {
                    list = _shopCfgDict[time];
                }
                list.Add(shopCfg);
            }
        }
        //进行排序
        SortShopCfgDict();
    }
    /// <summary>
    /// 对当前购买时间组内的配置进行排序
    /// </summary>
    private void SortShopCfgDict()
    {
        // Sorting each list in place inside foreach is allowed, since the dictionary itself is not
        // modified.
        foreach (KeyValuePair<int, List<ResShopCfg>> pair in _shopCfgDict)
        {
            pair.Value.Sort(ComparisonShopCfg);
        }
    }
    /// <summary>
    /// 进入排序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private int ComparisonShopCfg(ResShopCfg x, ResShopCfg y)
    {
        // Orders by ascending chPriceType, so the lower price type takes the left side. Equal
        // types compare as 0, and List.Sort is not stable, so their relative order may change.
        if (x.chPriceType == y.chPriceType)
        {
            return 0;
        }
        if (x.chPriceType > y.chPriceType)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// 在界面上刷新选择购买时长后的变化效果
    /// </summary>
    /// <param name="index"></param>
    private void RefreshDaySelect(int index)
    {
        // Index -1 deactivates every marker.
        for (int i = 0, count = DaySelectGameObjects.Length; i < count; i++)
        {
            DaySelectGameObjects[i].SetActive(i == index);
        }
        //时长改变也改变购买方式
        RefreshPriceAndBuyLayout();
    }
    /// <summary>
    /// 刷新购买方式的显示
    /// </summary>
    private void RefreshPriceAndBuyLayout()
    {
        // No group for the selected lease time hides both sides and leaves the prompt labels as
        // they were.
        if (!_shopCfgDict.ContainsKey(_selectTimes[CurSelectDayIndex]))
        {
            InitPriceAndBuyLayout_Left(false, null,  BuyBtnState.None);
            InitPriceAndBuyLayout_Right(false, null, BuyBtnState.None);
            return;
        }
        List<tdrStruct.ResShopCfg> currentList = _shopCfgDict[_selectTimes[CurSelectDayIndex]];
        if (currentList == null || currentList.Count == 0)
        {
            InitPriceAndBuyLayout_Left(false, null, BuyBtnState.None);
            InitPriceAndBuyLayout_Right(false, null, BuyBtnState.None);
            return;
        }
        int count = currentList.Count;
        BuyBtnState nextBtnState = ArmorUIHelper.GetCurBuyBtnState(_armorInfo);
        if (count == 1)
        {
            InitPriceAndBuyLayout_Left(true, currentList[0], nextBtnState);
            InitPriceAndBuyLayout_Right(false, null, BuyBtnState.None);
        }
        if (count == 2)
        {
            InitPriceAndBuyLayout_Left(true, currentList[0], nextBtnState);
            InitPriceAndBuyLayout_Right(true, currentList[1], nextBtnState);
        }

        #region 购买描述信息 赋值
        string buyActionDesc = string.Empty;
        switch (nextBtnState)
        {
            case BuyBtnState.Relet:
                buyActionDesc = FTableMgr.Instance.GetPopMsgStr(900);
                break;
            case BuyBtnState.Rent:
                buyActionDesc = FTableMgr.Instance.GetPopMsgStr(899);
                break;
        }
        //选择一个时长进行[续费]
        ChooseDayLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(906), buyActionDesc);
        //选择一个方式进行[续费]
        ChooseBuyLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(907), buyActionDesc);
        #endregion
    }
    /// <summary>
    /// 初始化购买方式
    /// </summary>
    /// <param name="shopCfg"></param>
    private void InitPriceAndBuyLayout_Left(bool isShow, ResShopCfg shopCfg, BuyBtnState btnState)
    {
        // A hidden side reads no config, so callers pass null with isShow false.
        if (!isShow)
        {
            PriceAndBuyLayout_Left.SetActive(false);
            return;
        }
        StringBuilder strBuilder = new StringBuilder();
        //创建
        PriceAndBuyLayout_Left.SetActive(true);
        // chPriceType, cast to YSResType, picks the one currency icon to show and the currency
        // text that starts the buy text.
        switch ((protocol.YSResType)shopCfg.chPriceType)
        {
            case YSResType.YSResType_Gold:
                {
                    GoldBuyIcon_Left.SetActive(true);
                    DiamondBuyIcon_Left.SetActive(false);
                    PKBiBuyIcon_Left.SetActive(false);
                    strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(546));
                    break;
                }
            case YSResType.YSResType_Diamond:
                {
                    DiamondBuyIcon_Left.SetActive(true);
                    GoldBuyIcon_Left.SetActive(false);
                    PKBiBuyIcon_Left.SetActive(false);
                    strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(776));
                    break;
                }
            case YSResType.YSResType_PKBi:
                {
                    PKBiBuyIcon_Left.SetActive(true);
                    GoldBuyIcon_Left.SetActive(false);
                    DiamondBuyIcon_Left.SetActive(false);
                    strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(700445));
                    break;
                }
            // An unknown price type shows no icon and no currency text, but the price is still
            // written.
            default:
                {
                    PKBiBuyIcon_Left.SetActive(false);
                    GoldBuyIcon_Left.SetActive(false);
                    DiamondBuyIcon_Left.SetActive(false);
                    break;
                }
        }
        PriceLabel_Left.text = shopCfg.iPrice.ToString();
        // The action text is appended after the currency text, e.g. the gold text plus the Relet
        // text; other states append nothing.
        switch (btnState)
        {
            case BuyBtnState.Relet: strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(900)); break;
            case BuyBtnState.Rent: strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(899)); break;
        }
        BuyText_Left.text = strBuilder.ToString();
    }

    /// <summary>
    /// 初始化购买方式
    /// </summary>
    /// <param name="shopCfg"></param>
    private void InitPriceAndBuyLayout_Right(bool isShow, ResShopCfg shopCfg, BuyBtnState btnState)
    {
        // Same steps as the left version, applied to the right-hand widgets.
        if (!isShow)
        {
            PriceAndBuyLayout_Right.SetActive(false);
            return;
        }
        StringBuilder strBuilder = new StringBuilder();
        //创建
        PriceAndBuyLayout_Right.SetActive(true);
        switch ((protocol.YSResType)shopCfg.chPriceType)
        {
            case YSResType.YSResType_Gold:
                {
                    GoldBuyIcon_Right.SetActive(true);
                    DiamondBuyIcon_Right.SetActive(false);
                    PKBiBuyIcon_Right.SetActive(false);
                    strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(546));
                    break;
                }
            case YSResType.YSResType_Diamond:
                {
                    DiamondBuyIcon_Right.SetActive(true);
                    GoldBuyIcon_Right.SetActive(false);
                    PKBiBuyIcon_Right.SetActive(false);
                    strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(776));
                    break;
                }
            case YSResType.YSResType_PKBi:
                {
                    PKBiBuyIcon_Right.SetActive(true);
                    GoldBuyIcon_Right.SetActive(false);
                    DiamondBuyIcon_Right.SetActive(false);
                    strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(700445));
                    break;
                }
            default:
                {
                    PKBiBuyIcon_Right.SetActive(false);
                    GoldBuyIcon_Right.SetActive(false);
                    DiamondBuyIcon_Right.SetActive(false);
                    break;
                }
        }
        PriceLabel_Right.text = shopCfg.iPrice.ToString();
        switch (btnState)
        {
            case BuyBtnState.Relet: strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(900)); break;
            case BuyBtnState.Rent: strBuilder.Append(FTableMgr.Instance.GetPopMsgStr(899)); break;
        }
        BuyText_Right.text = strBuilder.ToString();
    }
    #endregion
}

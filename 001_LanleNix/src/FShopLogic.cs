using UnityEngine;
using tdrStruct;
using tsf4g_tdr_csharp;
using protocol;

/// <summary>
/// Shop entry built from either the editor config, IDIP and tips, or from a daily PVP config. The
/// other source's fields are left null.
/// </summary>
public class FShopItemInfo
{
    /// <summary>The daily stores a shop screen asks for (protocol STORE_TYPE_*).</summary>
    public enum EShopFightType
    {
        PVE = protocol.protocolMacros.STORE_TYPE_PVE,
        PVP = protocol.protocolMacros.STORE_TYPE_PVP,
    }

    /// <summary>The shop channel of an entry (its chShopType); prop bags are the gift packages.</summary>
    public enum EShopChannelType
    {
        PropBag = tdrStruct.ShopType.SHOP_TYPE_GIFT_PACKAGE,
    }

    /// <summary>The random prop bags (a gift package's chGiftPackageType) whose contents the bag award view shows.</summary>
    public enum EPropBagType
    {
        Lottery = 1,
        DailyBox,
        WeekyBox,
        WeekyXBox,
        MonthBox,
        PVPRankBox,
        CrusadeTaskBox,
        CrusadeRankBox,
    }

	/// <summary>
	/// cfg-id  = res-id, 都为唯一标识的ID, pvp商店的配置为pvp表
    /// Config为编辑器配置数据
	/// </summary>
	public ResShopCfg cfg;
	public ResItemInfo res;

    /// <summary>
    /// IDIP config.
    /// IDIP数据更新后，实时生效
    /// </summary>
	public ShopCfg idip;

    /// <summary>
    /// Tips config.
    /// tips上面数据由Config和 IDIP共同生成
    /// </summary>
    public ShopTipsCfg tips;

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="FShopItemInfo"/> in shelf.
	/// 货架可见.
	/// </summary>
	/// <value><c>true</c> if in shelf; otherwise, <c>false</c>.</value>
	public bool inShelf;

	public bool isVIP;

    public DailyPvpShopItemInfo dailyCfg;

	public FShopItemInfo(ResShopCfg cfg, ResItemInfo res, ShopCfg idip = null, ShopTipsCfg tips = null)
	{
		this.cfg        = cfg;
		this.res        = res;
		this.idip       = idip;
        this.tips = tips;

		this.inShelf    = false;
		this.isVIP      = false;
        this.dailyCfg   = null;
	}

    /// <summary>
    /// Daily PVP items carry no cfg, idip or tips, so code that reads cfg must check for null.
    /// </summary>
    public FShopItemInfo(DailyPvpShopItemInfo dailyCfg, ResItemInfo res)
    {
        this.dailyCfg   = dailyCfg;
        this.res        = res;
        cfg             = null;
        idip            = null;
        tips            = null;
        inShelf         = false;
        isVIP           = false;
    }
}

/// <summary>
/// The two-argument constructor leaves the refresh count and cost-money fields at 0.
/// </summary>
public class FPVPDailyShopRemainInfo
{
    public int dwLastUpdateTime = 0;
    public int iUpdateCostGem = 0;
    public int iUpdateCostPvpMoney = 0;
    public int refreshTimes = 0;
    public int iUpdateCostMoneyType = 0;
    public int iUpdateCostMoneyValue = 0;
    public FPVPDailyShopRemainInfo()
    {
    }
    public FPVPDailyShopRemainInfo(int dwLastUpdateTime, int iUpdateCostGem, int iUpdateCostPvpMoney)
    {
        this.dwLastUpdateTime = dwLastUpdateTime;
        this.iUpdateCostGem = iUpdateCostGem;
        this.iUpdateCostPvpMoney = iUpdateCostPvpMoney;
    }
}

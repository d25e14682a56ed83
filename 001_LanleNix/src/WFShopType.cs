/// <summary>Shop kinds of the welfare goods.</summary>
public enum WFShopType
{
    WFSHOP_TYPE_ALL = 0,
    WFSHOP_TYPE_LEVELQUICK = 1,
    WFSHOP_TYPE_FIRSTPAY_CARD = 2,
}

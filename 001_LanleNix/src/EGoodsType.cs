/// <summary>Item types of goods: compounds and compose crystals.</summary>
public enum EGoodsType
{
    ItmeType_ComposeCrytal = 2,
}

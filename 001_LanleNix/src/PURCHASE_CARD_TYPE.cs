/// <summary>
/// The week and month cards (protocol WEEK_CARD, MONTH_CARD).
/// </summary>
public enum PURCHASE_CARD_TYPE
{
    PURCHASE_CARD_TYPE_WEEK = protocol.protocolMacros.WEEK_CARD,
    PURCHASE_CARD_TYPE_MONTH = protocol.protocolMacros.MONTH_CARD,
}

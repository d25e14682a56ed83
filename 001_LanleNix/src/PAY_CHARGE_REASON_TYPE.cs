using protocol;

/// <summary>
/// Why the server answered a charge request as it did (PayChargeInfo.bReason), with the protocol's
/// PAY_RELATED_CHARGE_REASON_* codes.
/// </summary>
public enum PAY_CHARGE_REASON_TYPE
{
    PAY_CHARGE_REASON_NONE = protocolMacros.PAY_RELATED_CHARGE_REASON_NA,
    PAY_CHARGE_REASON_HAVE_CARD = protocolMacros.PAY_RELATED_CHARGE_REASON_CARD_OWNED,
    PAY_CHARGE_REASON_OVERTIME = protocolMacros.PAY_RELATED_CHARGE_REASON_TIMEOUT,
}

/// <summary>
/// Config keys of the exchange activity.
/// </summary>
public enum WFActiveExchangeCfg
{
    EN_WFACTIVITY_EXCHANGE_GOLD = 1,
    EN_WFACTIVITY_EXCHANGE_DIAMOND = 2,
}

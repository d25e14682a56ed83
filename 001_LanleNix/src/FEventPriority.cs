/// <summary>
/// Listener priorities above the common priority 0.
/// </summary>
public enum FEventPriority
{
    High = EListenerPriority.COMMON + 10,
}

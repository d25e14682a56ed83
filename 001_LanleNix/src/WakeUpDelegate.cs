/// <summary>
/// Callback signature that takes one WakeupRetInfo and returns nothing.
/// </summary>
public delegate void WakeupCallbackDelegate(WakeupRetInfo result);

/// <summary>Told the result of an MSDK login.</summary>
public delegate void LoginCallbackDelegate(LoginRetInfo ret);

/// <summary>Receives the platform SDK's login result.</summary>
public delegate void GLoginCallbackDelegate(GLoginRetInfo info);

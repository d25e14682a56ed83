/// <summary>Receives the platform SDK's share result.</summary>
public delegate void GShareCallbackDelegate(GShareRetInfo info);

/// <summary>Receives the platform SDK's payment result.</summary>
public delegate void GPayCallbackDelegate(GPayRetInfo info);

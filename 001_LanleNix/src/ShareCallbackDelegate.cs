/// <summary>Told the result of an MSDK share.</summary>
public delegate void ShareCallbackDelegate(ShareRetInfo ret);

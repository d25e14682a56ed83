/// <summary>Told the result of an MSDK location report.</summary>
public delegate void LocationCallbackDelegate(LocationRetInfo ret);

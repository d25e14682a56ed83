/// <summary>Told the player's location MSDK found.</summary>
public delegate void GetLocationCallbackDelegate(LocationRetInfo ret);

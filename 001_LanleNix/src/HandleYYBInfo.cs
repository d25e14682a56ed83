/// <summary>Told the result of the app store's update check.</summary>
public delegate void HandleYYBInfo(YYBUpdateInfo info);

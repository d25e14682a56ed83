/// <summary>Told the state of an app store download (isYYB: of the store app itself).</summary>
public delegate void HandleYYBState(bool isYYB, int state, int errorCode);

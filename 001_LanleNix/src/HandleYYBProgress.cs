/// <summary>Told the progress of an app store download (isYYB: of the store app itself).</summary>
public delegate void HandleYYBProgress(bool isYYB, int nowSize, int totalSize);

/// <summary>Told how far a version update stage (download, extract) has come.</summary>
public delegate void UpdateProgressDelegate(int stage, uint doneSize, uint totalSize);

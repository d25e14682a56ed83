/// <summary>Told how far an unzip task has come.</summary>
public delegate void HandleExtractProgress(uint taskID, uint doneSize, uint totalSize);

/// <summary>Told that an unzip task has ended, and whether it succeeded.</summary>
public delegate void HandleExtractFinish(uint taskID, bool successed, string errorMsg);

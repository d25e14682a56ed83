/// <summary>
/// Callback signatures for a version check's failure or success, and for APK download progress as
/// total and done sizes.
/// </summary>
public delegate void CheckVersionFailedDelegate(uint errorCode, string strErrorInfo);
public delegate void CheckVersionSucceededDelegate(bool needUpdate, bool needBaseRes, FVersionConfig.Patch patch, FVersionConfig.BaseResInfo baseRes);
public delegate void DownloadApkDelegate(uint eventType, uint totalSize, uint doneSize);

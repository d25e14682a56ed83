/// <summary>
/// Callback type with no parameters and no result.
/// </summary>
public delegate void DownlaodFinish_CallBack();

/// <summary>Told that the channel list has been read (with the result code it was asked for).</summary>
public delegate void GetChnFromJsonCallbackDelegate(int ret);

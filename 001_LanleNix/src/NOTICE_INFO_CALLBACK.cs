/// <summary>Called when the last start-up notice has been shown.</summary>
public delegate void NOTICE_INFO_CALLBACK();

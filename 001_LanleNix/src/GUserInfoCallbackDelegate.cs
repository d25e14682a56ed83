/// <summary>Receives the platform SDK's user info.</summary>
public delegate void GUserInfoCallbackDelegate(GMSDKUserInfo info);

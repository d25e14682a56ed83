using protocol;

/// <summary>
/// A handler of a received message; true when it has dealt with the message, so the handlers
/// after it are not called.
/// </summary>
public delegate bool HandlePackage(ushort msgID, ref CSMsgBody pkg);

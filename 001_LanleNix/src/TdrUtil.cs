/*
 * Converts between message objects and wire bytes using two static CSPKG instances, one for
 * sending and one for receiving. Sending packs the body into the package's body buffer, fills the
 * header with ID, sequence and body length, then packs the whole package into the caller's buffer.
 * Receiving reverses this and decodes the body by the header's message ID. Exceptions are logged
 * and returned as code -1000. AssignProtoBytesSafely writes a zero-terminated UTF-8 string into a
 * fixed byte array.
 */
using System;
using System.Text;

public class TdrUtil
{
	/// <summary>
	/// Each call overwrites these shared packages, so the contents from a previous call do not
	/// survive the next one.
	/// </summary>
	protected static protocol.CSPKG _sendCSPkg = new protocol.CSPKG();
	protected static protocol.CSPKG _recvCSPkg = new protocol.CSPKG();
	//msg must be protocal
	public static tsf4g_tdr_csharp.TdrError.ErrorType MsgToBuffer(SendInfo pkginfo,byte[] buffer, ref int usedSize)
	{
		try
		{
		    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			int usedSizeBuf = 0;
			// The body is packed first because its size is needed for dwBodyLen in the header.
			ret = pkginfo.pkg.pack(ref _sendCSPkg.szBodyBuffer, _sendCSPkg.szBodyBuffer.Length, ref usedSizeBuf, 0);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			
			_sendCSPkg.stHead.wMsgID = pkginfo.msgID;
			_sendCSPkg.stHead.dwSeq = pkginfo.seq;
			_sendCSPkg.stHead.dwBodyLen = (uint)usedSizeBuf;
			ret = _sendCSPkg.pack(ref buffer, buffer.Length, ref usedSize, 0);
			return ret;
		}
		catch (Exception e)
		{
            FFileLogger.LogError("TdrUtil.MsgToBuffer exception: " + e);
            return (tsf4g_tdr_csharp.TdrError.ErrorType)(-1000);
		}
	}
	
	//convert data to proto
	public static tsf4g_tdr_csharp.TdrError.ErrorType BufferToMsg(ref UInt16 msgID, ref protocol.CSMsgBody msgBody, byte[] buffer, int bufferLen)
	{
		try
		{
			int usedSize = 0;
			tsf4g_tdr_csharp.TdrError.ErrorType ret = _recvCSPkg.unpack(ref buffer, bufferLen, ref usedSize, 0);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			msgID = _recvCSPkg.stHead.wMsgID;
			// The header's message ID selects which body member is decoded.
			ret = msgBody.unpack(_recvCSPkg.stHead.wMsgID, ref _recvCSPkg.szBodyBuffer, _recvCSPkg.szBodyBuffer.Length, ref usedSize, 0);
			return ret;
		}
		catch (Exception e)
		{
            FFileLogger.LogError("TdrUtil.BufferToMsg exception: " + e);
            return (tsf4g_tdr_csharp.TdrError.ErrorType)(-1000);
		}
	}
	
	//assign string to proto
	public static void AssignProtoBytesSafely(ref byte[] protoBytes, string val)
	{
		// A null or empty value leaves protoBytes untouched, including any old contents.
		if(String.IsNullOrEmpty(val))
		{
		    return;	
		}

        byte[] temp = UTF8Encoding.UTF8.GetBytes(val);

        if (temp == null)
        {
            return; 
        }

        // One byte is always reserved for the terminator. With an 8-byte array, a 10-byte or
        // 8-byte string is cut to 7 bytes plus a 0, while a 7-byte string fits as 7 bytes plus a
        // 0.
        if (temp.Length >= protoBytes.Length)
        {
            FFileLogger.LogError("AssignProtoBytesSafely: string is too long, cut off!\n \t\t  Limit length:" + protoBytes.Length + "    string:" + val);  
            Array.Copy(temp, protoBytes, protoBytes.Length - 1);  
            protoBytes[protoBytes.Length - 1] = 0; 
        }
        else
        {
            Array.Copy(temp, protoBytes, temp.Length);  
            protoBytes[temp.Length] = 0; 
        }
	}
}

/*
 * Writes and reads a notification whose only payload is one unsigned 64-bit value, ullRoleID. The
 * byte-array pack and unpack check the array, wrap it in a TDR buffer and call the buffer
 * overloads. Those overloads clamp cutVer to CURRVERSION and then move the single field.
 */
using System.Security;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChatRemoveUsrChatMsgNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		return _error;
	}

	public CSChatRemoveUsrChatMsgNotify()
	{
	}


	/// <summary>
	/// Sent as eight bytes by writeUInt64, so the full ulong range survives a round trip.
	/// </summary>
	public ulong ullRoleID;		/* 玩家 */

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{		
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
	
			// pack reassigns the caller's buffer from getBeginPtr and sets usedSize only when
			// writing succeeded.
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}
	
	    return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

    	// A cutVer of 0 means use the current version. With CURRVERSION at 1, any nonzero value
    	// above it is also reduced to 1.
    	if (cutVer==0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
    
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt64(ullRoleID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.unpack(ref srcBuf, cutVer);

		// Unlike pack, unpack sets usedSize even when an error is returned.
		usedSize = srcBuf.getUsedSize();

	    return iRet;
	}

	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

    	if (cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
    
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt64(ref this.ullRoleID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
}
}

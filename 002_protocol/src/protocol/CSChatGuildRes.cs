/*
 * Serializes and parses a response made of two 32-bit integers, iEno then iMsgId, through the TDR
 * read and write buffers. The byte-array overloads validate the caller's array and wrap it, and
 * the buffer overloads normalize cutVer before touching any field. Since CURRVERSION is 1 here,
 * every accepted cutVer ends up as 1, so the layout does not vary by version.
 */
using System.Security;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChatGuildRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		return _error;
	}

	public CSChatGuildRes()
	{
	}


	public int iEno;		/* 错误码: TipsID 聊天提示 */
	public int iMsgId;		/* 消息Id */

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{		
		// Rejects a null or empty array, or a size larger than the array, before any buffer object
		// is made.
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
	
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}
	
	    return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

    	if (cutVer==0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
    
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Each write stops at the first error, so iMsgId is not attempted when writing iEno fails.
		iRet = destBuf.writeInt32(iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iMsgId);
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

		// usedSize is set whether or not unpacking succeeded, so on error it reflects the read
		// buffer's position where it stopped.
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

		iRet = srcBuf.readInt32(ref this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iMsgId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
}
}

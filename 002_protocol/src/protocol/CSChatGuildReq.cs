/*
 * Serializes and parses a request carrying a 32-bit message id followed by a nested ChatBody,
 * using the TDR buffer library. Each byte-array overload checks the buffer, wraps it in a
 * TdrWriteBuf or TdrReadBuf and hands off to the buffer overload. The buffer overload clamps
 * cutVer and then handles fields in a fixed order: iMsgId first, then stChatBody. pack and unpack
 * must keep this same order for the bytes to round-trip.
 */
using System.Security;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChatGuildReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Highest version this type knows. A cutVer of 0 or anything above 508 is replaced by it,
	/// while 300 stays 300 and reaches ChatBody unchanged.
	/// </summary>
	public static readonly uint CURRVERSION = 508;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		return _error;
	}

	public CSChatGuildReq()
	{
		// Created up front so pack and unpack can call into stChatBody without a null check.
		stChatBody = new ChatBody();
	}


	public int iMsgId;		/* 消息Id */
	public ChatBody stChatBody;		/* 玩家输入的聊天内容 */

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
	
			// buffer and usedSize are only reassigned on success, so on failure the caller's
			// usedSize keeps its previous value.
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

		iRet = destBuf.writeInt32(iMsgId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stChatBody.pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readInt32(ref this.iMsgId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stChatBody.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
}
}

/*
 * Converts MTT game requests, responses and notifications to and from TDR byte buffers, plus a
 * small auth request that carries one 64-bit role id. Each outer message writes its fixed header
 * fields, ending with the operation code, and passes that code as a selector to a union-like data
 * class. The data class lazily creates the body object for that selector and hands pack or unpack
 * on to it. Every pack and unpack has a byte-array overload that checks the buffer, wraps it and
 * calls the buffer overload. The byte layout is set by field order alone, so both sides must write
 * and read fields in the same order.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// Union of request bodies keyed by operation code: at most one body is encoded per call, chosen by
/// the selector passed in, and the selector itself is not written here; the enclosing message
/// writes it.
/// </summary>
public class CSMttDataReq
{
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Highest layout version this union knows; a requested cut version of 0 or above this value is
	/// replaced by it before encoding.
	/// </summary>
	public static readonly uint CURRVERSION = 280;
	public CSMttGetListReq stMttGetListReq;
	public CSMttSignupReq stMttSignupReq;
	public CSMttSignoutReq stMttSignoutReq;
	public CSMttStartReq stMttStartReq;
	public CSMttResultReq stMttResultReq;
	public CSMttGetHistoryReq stMttGetHistoryReq;
	/// <summary>
	/// Maps a selector to its body, creating the body on first use and returning the same instance
	/// afterwards, so repeated unpacks overwrite one object; for example 3 yields stMttSignupReq.
	/// Codes other than 1, 3, 4, 5, 6 and 10 give null.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		switch(selector)
		{
		case 1:
			if (stMttGetListReq == null) {
				stMttGetListReq = new CSMttGetListReq();
			}
			return stMttGetListReq;
		case 3:
			if (stMttSignupReq == null) {
				stMttSignupReq = new CSMttSignupReq();
			}
			return stMttSignupReq;
		case 4:
			if (stMttSignoutReq == null) {
				stMttSignoutReq = new CSMttSignoutReq();
			}
			return stMttSignoutReq;
		case 5:
			if (stMttStartReq == null) {
				stMttStartReq = new CSMttStartReq();
			}
			return stMttStartReq;
		case 6:
			if (stMttResultReq == null) {
				stMttResultReq = new CSMttResultReq();
			}
			return stMttResultReq;
		case 10:
			if (stMttGetHistoryReq == null) {
				stMttGetHistoryReq = new CSMttGetHistoryReq();
			}
			return stMttGetHistoryReq;
		default:
			return null;
		}
	}
    /// <summary>
    /// Calling this also creates the selected body through select; for an unknown selector nothing
    /// is created and no error is reported.
    /// </summary>
    public TdrError.ErrorType construct(long selector)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectObj = select(selector);
        if (selectObj != null) {
            return selectObj.construct();
        }
        return ret;
    }

	/// <summary>
	/// size is the number of usable bytes and may not exceed the array length; an empty array is
	/// rejected before any wrapping.
	/// </summary>
	public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(selector, ref hostWriteBuf, cutVer);
		
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// The caller's array reference and used byte count are only updated when encoding
			// succeeded, so on error usedSize keeps its earlier value.
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}
	
	/// <summary>
	/// Example: cutVer 0 or 300 becomes 280, while 100 is kept and passed on to the body unchanged.
	/// </summary>
	public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectObj = select(selector);
        // An unknown selector writes nothing and still returns TDR_NO_ERROR, so only the enclosing
        // operation byte reaches the buffer.
        if (selectObj != null) {
            return selectObj.pack( ref destBuf, cutVer);
        }
        return iRet;
	}


	/// <summary>
	/// Unlike pack, usedSize is always written from the read buffer, even when decoding failed, so
	/// it shows how far reading got.
	/// </summary>
	public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf ntohReadBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType iRet = unpack(selector, ref ntohReadBuf, cutVer);
		
		usedSize = ntohReadBuf.getUsedSize();
		
		return iRet;
	}
	
	/// <summary>
	/// Applies the same version clamp as pack; with an unknown selector it reads no bytes and
	/// reports success.
	/// </summary>
	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectObj = select(selector);
        if (selectObj != null) {
            return selectObj.unpack( ref srcBuf, cutVer);
        }
        return iRet;
		
	}
}

/// <summary>
/// Union of response bodies with the same selector codes as the request union, but with its own
/// current version of 505, so cut versions up to 505 are kept instead of being clamped to 280.
/// </summary>
public class CSMttDataRsp
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 505;
	public CSMttGetListRsp stMttGetListRsp;
	public CSMttSignupRsp stMttSignupRsp;
	public CSMttSignoutRsp stMttSignoutRsp;
	public CSMttStartRsp stMttStartRsp;
	public CSMttResultRsp stMttResultRsp;
	public CSMttGetHistoryRsp stMttGetHistoryRsp;
	/// <summary>
	/// Each code 1, 3, 4, 5, 6 or 10 returns the matching response body, made on first use; all
	/// other codes give null and thus an empty body.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		switch(selector)
		{
		case 1:
			if (stMttGetListRsp == null) {
				stMttGetListRsp = new CSMttGetListRsp();
			}
			return stMttGetListRsp;
		case 3:
			if (stMttSignupRsp == null) {
				stMttSignupRsp = new CSMttSignupRsp();
			}
			return stMttSignupRsp;
		case 4:
			if (stMttSignoutRsp == null) {
				stMttSignoutRsp = new CSMttSignoutRsp();
			}
			return stMttSignoutRsp;
		case 5:
			if (stMttStartRsp == null) {
				stMttStartRsp = new CSMttStartRsp();
			}
			return stMttStartRsp;
		case 6:
			if (stMttResultRsp == null) {
				stMttResultRsp = new CSMttResultRsp();
			}
			return stMttResultRsp;
		case 10:
			if (stMttGetHistoryRsp == null) {
				stMttGetHistoryRsp = new CSMttGetHistoryRsp();
			}
			return stMttGetHistoryRsp;
		default:
			return null;
		}
	}
    public TdrError.ErrorType construct(long selector)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectObj = select(selector);
        if (selectObj != null) {
            return selectObj.construct();
        }
        return ret;
    }

	public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(selector, ref hostWriteBuf, cutVer);
		
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}
	
	/// <summary>
	/// The enclosing response has already written iEno and the operation byte before this call adds
	/// the body.
	/// </summary>
	public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectObj = select(selector);
        if (selectObj != null) {
            return selectObj.pack( ref destBuf, cutVer);
        }
        return iRet;
	}


	public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf ntohReadBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType iRet = unpack(selector, ref ntohReadBuf, cutVer);
		
		usedSize = ntohReadBuf.getUsedSize();
		
		return iRet;
	}
	
	/// <summary>
	/// Reads the body for the selector taken from the operation byte that was decoded just before.
	/// </summary>
	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectObj = select(selector);
        if (selectObj != null) {
            return selectObj.unpack( ref srcBuf, cutVer);
        }
        return iRet;
		
	}
}

/// <summary>
/// Notification union with a single case; its current version is 385.
/// </summary>
public class CSMttDataNotify
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 385;
	public CSMttRemindNtf stMttRemindtNtf;
	public tsf4g_csharp_interface select(long selector)
	{
		switch(selector)
		{
		// Only code 7 is known here, so every other operation code gives a notification with no
		// body.
		case 7:
			if (stMttRemindtNtf == null) {
				stMttRemindtNtf = new CSMttRemindNtf();
			}
			return stMttRemindtNtf;
		default:
			return null;
		}
	}
    public TdrError.ErrorType construct(long selector)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectObj = select(selector);
        if (selectObj != null) {
            return selectObj.construct();
        }
        return ret;
    }

	public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(selector, ref hostWriteBuf, cutVer);
		
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}
	
	public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectObj = select(selector);
        if (selectObj != null) {
            return selectObj.pack( ref destBuf, cutVer);
        }
        return iRet;
	}


	public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf ntohReadBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType iRet = unpack(selector, ref ntohReadBuf, cutVer);
		
		usedSize = ntohReadBuf.getUsedSize();
		
		return iRet;
	}
	
	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectObj = select(selector);
        if (selectObj != null) {
            return selectObj.unpack( ref srcBuf, cutVer);
        }
        return iRet;
		
	}
}

/// <summary>
/// Request envelope: one 8-bit operation code followed by the request body that the code selects.
/// </summary>
public class CSMttGameReq : tsf4g_csharp_interface ,IPackable,IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 280;
	public sbyte chOperation;
	public CSMttDataReq stMttDataReq;

	/// <summary>
	/// The union is created up front so pack and unpack can call it directly; its bodies are only
	/// made when selected.
	/// </summary>
	public CSMttGameReq()
	{
		stMttDataReq = new CSMttDataReq();
	}

    /// <summary>
    /// Returns success without touching any field; the union's bodies are not prepared by this
    /// call.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }
	
	/// <summary>
	/// Unlike the union's overload, this one also rejects a null array before building the write
	/// buffer.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
		
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		// Clamped here and again in the union with the same limit of 280, so both levels see the
		// same value.
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		// The operation code goes first because the reader needs it to choose which body to decode
		// next.
		iRet = destBuf.writeInt8( chOperation);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}
		
		long selector;
		// The sbyte is sign-extended, so a negative code such as -1 becomes selector -1, matches
		// no case and adds no body.
		selector = chOperation;
		iRet = stMttDataReq.pack(selector, ref destBuf, cutVer);
		
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}
		
		return iRet;
	}
	
	
	/// <summary>
	/// usedSize is filled in after decoding whether or not it succeeded.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf ntohReadBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType iRet = unpack(ref ntohReadBuf, cutVer);
		
		usedSize = ntohReadBuf.getUsedSize();
		
		return iRet;
	}
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		// Reads the code into chOperation before the body, since the body's type depends on it.
		iRet = srcBuf.readInt8( ref chOperation);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		long selector;
		selector = chOperation;
		iRet = stMttDataReq.unpack(selector, ref srcBuf, cutVer);
		
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		
		return iRet;
	}
}


/// <summary>
/// Response envelope: a 32-bit iEno, then the operation code, then the response body chosen by that
/// code.
/// </summary>
public class CSMttGameRsp : tsf4g_csharp_interface ,IPackable,IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 505;
	public Int32 iEno;
	public sbyte chOperation;
	public CSMttDataRsp stMttDataRes;

	public CSMttGameRsp()
	{
		stMttDataRes = new CSMttDataRsp();
	}

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
		
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		// iEno comes before the operation code; unpack reads in this same order, so changing one
		// side needs the same change on the other.
		iRet = destBuf.writeInt32( iEno);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}

		iRet = destBuf.writeInt8( chOperation);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}
		
		long selector;
		selector = chOperation;
		// The clamped cutVer, at most 505, is handed down to the union and from there to the
		// chosen body.
		iRet = stMttDataRes.pack(selector, ref destBuf, cutVer);
		
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}
		
		return iRet;
	}
	
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf ntohReadBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType iRet = unpack(ref ntohReadBuf, cutVer);
		
		usedSize = ntohReadBuf.getUsedSize();
		
		return iRet;
	}
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		// Reading iEno first keeps the byte offsets lined up with what pack wrote.
		iRet = srcBuf.readInt32( ref iEno);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		iRet = srcBuf.readInt8( ref chOperation);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		long selector;
		selector = chOperation;
		// If the body fails to decode, iEno and chOperation stay filled in from this call even
		// though the error is returned.
		iRet = stMttDataRes.unpack(selector, ref srcBuf, cutVer);
		
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		
		return iRet;
	}
}


/// <summary>
/// Notification envelope: an operation code followed by the body for that code, which exists only
/// for code 7.
/// </summary>
public class CSMttGameNotify : tsf4g_csharp_interface ,IPackable,IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 385;
	public sbyte chOperation;
	public CSMttDataNotify stMttDataNotify;

	public CSMttGameNotify()
	{
		stMttDataNotify = new CSMttDataNotify();
	}

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
		
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}
	
	/// <summary>
	/// The notification limit of 385 caps cutVer here before it goes down to the body.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		iRet = destBuf.writeInt8( chOperation);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}
		
		long selector;
		selector = chOperation;
		// For any code other than 7 only the operation byte is written and the call still
		// succeeds.
		iRet = stMttDataNotify.pack(selector, ref destBuf, cutVer);
		
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}
		
		return iRet;
	}
	
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf ntohReadBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType iRet = unpack(ref ntohReadBuf, cutVer);
		
		usedSize = ntohReadBuf.getUsedSize();
		
		return iRet;
	}
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		iRet = srcBuf.readInt8( ref chOperation);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		long selector;
		selector = chOperation;
		// Decodes the body for the code just read; unknown codes consume no more bytes.
		iRet = stMttDataNotify.unpack(selector, ref srcBuf, cutVer);
		
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		
		return iRet;
	}
}


/// <summary>
/// Fixed-size message whose only field is an unsigned 64-bit role id; versions 1 to 1 mean every
/// accepted cut version becomes 1.
/// </summary>
public class CSWxSwiftAuthReq : tsf4g_csharp_interface ,IPackable,IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public UInt64 ullRoleId;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
		
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			// Since CURRVERSION is 1, any cutVer other than 1 is replaced by 1.
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		// The whole encoded message is this one 64-bit value, so a successful pack reports the
		// number of bytes the write buffer used for it.
		iRet = destBuf.writeUInt64( ullRoleId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}
		
		return iRet;
	}
	
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf ntohReadBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType iRet = unpack(ref ntohReadBuf, cutVer);
		
		usedSize = ntohReadBuf.getUsedSize();
		
		return iRet;
	}
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		
		if(cutVer < BASEVERSION)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		// On a read failure the error is returned at once and ullRoleId may keep its earlier
		// value.
		iRet = srcBuf.readUInt64( ref ullRoleId);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		
		return iRet;
	}
}
} // protocol

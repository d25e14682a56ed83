/*
 * Serializes mail request and response messages to and from byte buffers through the
 * tsf4g_tdr_csharp read and write buffers. MailReq and MailRes each write a signed byte chOp
 * first, then hand that value, widened to Int64, to MailReqData or MailResData as the selector for
 * the single member that follows. MailRes also places a 32-bit iCode between the two when the
 * version allows it. The data classes never write the selector themselves, and every method
 * normalizes cutVer to its own range before passing it on, so reader and writer must share one
 * cutVer.
 */
using System;

namespace protocol
{


/// <summary>
/// Union of request payloads keyed by the selector taken from MailReq.chOp. Selectors 1, 6, 8 and 9
/// map to message objects, selector 4 maps to the plain byte bIsSysMail, and any other selector
/// carries no bytes.
/// </summary>
public class MailReqData
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 589;

	public MailGetAttachReq stMailGetAttachReq;
	/// <summary>
	/// Only meaningful when the selector is 4, where it is stored as one unsigned byte.
	/// </summary>
	public byte bIsSysMail;
	public MailBatchGetAttachReq stMailBatchGetAttachReq;
	public MailMarkReadReq stMailMarkReadReq;
	public static readonly uint VERSION_stMailBatchGetAttachReq = 133;
	public static readonly uint VERSION_stMailMarkReadReq = 500;
	public MailSetReadByTypeReq stMailSetReadByTypeReq;
	public static readonly uint VERSION_stMailSetReadByTypeReq = 503;

	/// <summary>
	/// Members are created lazily on first selection and then reused, so a MailReqData reused
	/// across messages keeps earlier objects. Selector 4 is absent here because its member is a
	/// byte, handled directly in construct, pack and unpack.
	/// </summary>
	public tsf4g_csharp_interface select(Int64 selector)
	{
		switch (selector)
		{
		case (6):
			{
				if (stMailBatchGetAttachReq == null)
					stMailBatchGetAttachReq = new MailBatchGetAttachReq();
					return stMailBatchGetAttachReq;
			}
		case (8):
			{
				if (stMailMarkReadReq == null)
					stMailMarkReadReq = new MailMarkReadReq();
					return stMailMarkReadReq;
			}
		case (9):
			{
				if (stMailSetReadByTypeReq == null)
					stMailSetReadByTypeReq = new MailSetReadByTypeReq();
					return stMailSetReadByTypeReq;
			}
		case (1):
			{
				if (stMailGetAttachReq == null)
					stMailGetAttachReq = new MailGetAttachReq();
					return stMailGetAttachReq;
			}
		default:
		   return null;
		}
	}

	/// <summary>
	/// Object members are constructed through select and return early; only when select finds
	/// nothing does selector 4 reset bIsSysMail to 0.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector)
	{
		 tsf4g_tdr_csharp.TdrError.ErrorType ret  = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface attr = select(selector);
	
		if (attr != null)
			return attr.construct();

		if (selector == 4)
		{
			bIsSysMail = 0;
		}	
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
	
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
	
		return iRet;
	}

	/// <summary>
	/// Object members pack themselves and the method returns; the selector 4 branch is reached only
	/// because select returns null for it. For example, selector 4 with bIsSysMail 1 writes exactly
	/// one byte, while selector 5 writes nothing and still reports no error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		if (cutVer == 0 || CURRVERSION < cutVer)
			cutVer = CURRVERSION;
					
		if (BASEVERSION > cutVer)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
	
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface attr = select(selector);
	
		if (attr != null)
			return attr.pack(ref destBuf, cutVer);
	
		if (selector == 4)
		{
			ret = destBuf.writeUInt8(bIsSysMail);
	
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		}
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);
	
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Must be called with the same selector the writer used; otherwise bytes written for one
	/// member are interpreted as another.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
		
		if (BASEVERSION > cutVer)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 

		tsf4g_tdr_csharp.TdrError.ErrorType ret  = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface attr = select(selector);
	
		if (attr != null)
			return attr.unpack(ref srcBuf, cutVer);

		if (selector == 4)
		{
			// Overwrites bIsSysMail only on this branch; for other selectors it keeps whatever
			// value it had.
			ret = srcBuf.readUInt8(ref bIsSysMail);

			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		}
		return ret;
	}
}

/// <summary>
/// Union of response payloads keyed by MailRes.chOp: selectors 1, 2, 3 and 7 have members, and
/// every other selector writes and reads nothing.
/// </summary>
public class MailResData
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 682;

	public MailBagFullNotify stMailFullNotify;
	public static readonly uint VERSION_stMailFullNotify = 507;
	public MailListNotify stMailListNotify;
	public MailDelete stMailDelete;
	public BatchMailDelete stBatchMailDelete;
	public static readonly uint VERSION_stBatchMailDelete = 133;

	/// <summary>
	/// Creates the selected member on first use. An unlisted selector yields null, which the
	/// callers treat as an empty payload rather than an error.
	/// </summary>
	public tsf4g_csharp_interface select(Int64 selector)
	{
		switch (selector)
		{
		case (1):
			{
				if (stMailFullNotify == null)
					stMailFullNotify = new MailBagFullNotify();
					return stMailFullNotify;
			}
		case (2):
			{
				if (stMailListNotify == null)
					stMailListNotify = new MailListNotify();
					return stMailListNotify;
			}
		case (3):
			{
				if (stMailDelete == null)
					stMailDelete = new MailDelete();
					return stMailDelete;
			}
		case (7):
			{
				if (stBatchMailDelete == null)
					stBatchMailDelete = new BatchMailDelete();
					return stBatchMailDelete;
			}
		default:
		   return null;
		}
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector)
	{
		 tsf4g_tdr_csharp.TdrError.ErrorType ret  = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface attr = select(selector);
	
		if (attr != null)
			return attr.construct();

		return ret;
	}
	
	/// <summary>
	/// Wraps the first size bytes in a writer and reports the written length through usedSize only
	/// on success.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
	
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
	
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		if (cutVer == 0 || CURRVERSION < cutVer)
			cutVer = CURRVERSION;
					
		if (BASEVERSION > cutVer)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
	
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface attr = select(selector);
	
		if (attr != null)
			return attr.pack(ref destBuf, cutVer);

		return ret;
	}
	
	/// <summary>
	/// usedSize is reported whether or not the nested unpack succeeded.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);
	
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
		
		if (BASEVERSION > cutVer)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 

		tsf4g_tdr_csharp.TdrError.ErrorType ret  = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface attr = select(selector);
	
		if (attr != null)
			return attr.unpack(ref srcBuf, cutVer);

		return ret;
	}
}

/// <summary>
/// Request message: chOp followed by the stDataReq member it selects, so chOp also acts as the tag
/// for the payload.
/// </summary>
public class MailReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 589;

	public sbyte chOp;
	public MailReqData stDataReq;

	/// <summary>
	/// stDataReq is created up front because pack and unpack dereference it without a null check.
	/// </summary>
	public MailReq()
	{
		stDataReq = new MailReqData();
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	
		return iRet;
	}
	
	/// <summary>
	/// Requires buffer to be non-null and non-empty with a length of at least size, and packs into
	/// its first size bytes. buffer and usedSize are updated only when packing succeeds.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize,uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0|| size > buffer.GetLength(0) )
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
	
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
	
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer)
			cutVer = CURRVERSION;
					
		if (BASEVERSION > cutVer)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 

		ret = destBuf.writeInt8(chOp);

		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 
		{
			return ret;
		}

		// Widening the signed byte keeps its sign, so chOp 8 selects MailMarkReadReq and chOp 4
		// selects the bIsSysMail byte, while a negative chOp selects nothing.
		Int64 selector = chOp;
		ret = stDataReq.pack(selector, ref destBuf, cutVer);
		
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 	
		{
			return ret;
		}

		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	{
		if (null == buffer  || buffer.GetLength(0) == 0|| size > buffer.GetLength(0) )
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
	
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{	
		tsf4g_tdr_csharp.TdrError.ErrorType ret  = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
		
		if (BASEVERSION > cutVer)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 

		// chOp has to be read first because it chooses which stDataReq member the remaining bytes
		// belong to.
		ret = srcBuf.readInt8(ref chOp);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 	
		{
			return ret;
		}

		Int64 selector = chOp;
		ret = stDataReq.unpack(selector, ref srcBuf, cutVer);
		
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 	
		{
			return ret;
		}

		return ret;
	}
}

/// <summary>
/// Response message laid out as chOp, then iCode when cutVer is at least VERSION_iCode, then the
/// stDataRes member selected by chOp.
/// </summary>
public class MailRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 682;

	public sbyte chOp;
	public int iCode;
	/// <summary>
	/// Version from which iCode appears on the wire; below it, the field is neither written nor
	/// read.
	/// </summary>
	public static readonly uint VERSION_iCode = 50;
	public MailResData stDataRes;

	public MailRes()
	{
		stDataRes = new MailResData();
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize,uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0|| size > buffer.GetLength(0) )
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
	
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
	
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer)
			cutVer = CURRVERSION;
					
		if (BASEVERSION > cutVer)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 

		ret = destBuf.writeInt8(chOp);

		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 
		{
			return ret;
		}
		// cutVer is already normalized here, so 0 has become 682 and iCode is written. For
		// example, cutVer 682 with chOp 3 gives one byte for chOp, four for iCode, then the
		// MailDelete bytes, while cutVer 40 omits the four iCode bytes.
		if (VERSION_iCode <= cutVer)
		{
			ret = destBuf.writeInt32(iCode);

			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
			
		}

		Int64 selector = chOp;
		ret = stDataRes.pack(selector, ref destBuf, cutVer);
		
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 	
		{
			return ret;
		}

		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	{
		if (null == buffer  || buffer.GetLength(0) == 0|| size > buffer.GetLength(0) )
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
	
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{	
		tsf4g_tdr_csharp.TdrError.ErrorType ret  = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
		
		if (BASEVERSION > cutVer)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 

		ret = srcBuf.readInt8(ref chOp);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 	
		{
			return ret;
		}
		// Mirrors the pack condition, so both sides include or skip the same four bytes.
		if (VERSION_iCode <= cutVer)
		{
			ret = srcBuf.readInt32(ref iCode);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 	
			{
				return ret;
			}
		}
		else
		{
			// When iCode is not on the wire, the field is reset to 0 so no value from an earlier
			// unpack survives.
			iCode = 0;
		
		}

		// stDataRes is read last, after chOp and the optional iCode, matching the write order in
		// pack.
		Int64 selector = chOp;
		ret = stDataRes.unpack(selector, ref srcBuf, cutVer);
		
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 	
		{
			return ret;
		}

		return ret;
	}
}

}

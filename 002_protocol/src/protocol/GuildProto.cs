/*
 * Serializes two messages to and from byte buffers through the tsf4g_tdr_csharp read and write
 * buffers. CSGuideReq carries only the signed byte chOp. CSGuideRes writes chOp and then uses that
 * same value to pick which member of GuildResData follows. Each type has two kinds of entry point:
 * one wraps a raw byte array, and one works on an already open TdrWriteBuf or TdrReadBuf so that
 * nested members append to the same stream. Every pack and unpack first normalizes cutVer against
 * its own version range and passes the result down, so writer and reader must agree on cutVer for
 * the layout to line up.
 */
using System;

namespace protocol
{

public class CSGuideReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Version range for the cutVer clamp below; a cutVer of 0, or any value above CURRVERSION, is
	/// replaced with CURRVERSION.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// Written and read as a single signed byte, and nothing else follows it in this message.
	/// </summary>
	public sbyte chOp;

	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	
		return iRet;
	}
	
	/// <summary>
	/// Rejects a null or empty array, and a size larger than the array, before wrapping the first
	/// size bytes in a TdrWriteBuf. On success, buffer and usedSize are refreshed from that writer;
	/// on failure, both are left as passed in.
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
	
	/// <summary>
	/// Appends this message to an open writer, so an enclosing message can call it while packing
	/// into the same stream.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		// A cutVer of 0 means current, and anything newer than this type knows is capped; for
		// example, cutVer 5 becomes 1 here.
		if (0 == cutVer || CURRVERSION < cutVer)
			cutVer = CURRVERSION;
					
		if (BASEVERSION > cutVer)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 

		ret = destBuf.writeInt8(chOp);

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
	
		// Assigned whether or not unpack succeeded, unlike pack, which only reports usedSize on
		// success.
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

		return ret;
	}
}

/// <summary>
/// Holds the alternative payloads that follow chOp in CSGuideRes; the caller supplies the selector,
/// and these methods never write the selector themselves.
/// </summary>
public class GuildResData
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 674;

	public CSRoleEnterData stExitGuide;

	/// <summary>
	/// Maps a selector to its member, creating the member on first use so later calls reuse the
	/// same object; only selector 1 has a member, and every other value yields null.
	/// </summary>
	public tsf4g_csharp_interface select(Int64 selector)
	{
		switch (selector)
		{
		case (1):
			{
				if (stExitGuide == null)
					stExitGuide = new CSRoleEnterData();
					return stExitGuide;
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
	/// Writes only the selected member's bytes. With any selector other than 1, nothing is written
	/// and no error is returned, so the reader must use the same selector to stay aligned.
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
	/// Mirror of pack: selector 1 fills stExitGuide from the stream, and any other selector
	/// consumes no bytes.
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

		return ret;
	}
}

/// <summary>
/// Response message: one signed byte chOp, followed by whatever member of stData that byte selects.
/// </summary>
public class CSGuideRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 674;

	public sbyte chOp;
	public GuildResData stData;

	/// <summary>
	/// stData is created here because pack and unpack call into it without a null check.
	/// </summary>
	public CSGuideRes()
	{
		stData = new GuildResData();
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

		// chOp must be written before stData because the reader reads it first to choose the
		// branch. For example, chOp 1 yields one byte plus the CSRoleEnterData bytes, while chOp 2
		// yields the single byte only. A negative chOp widens to a negative selector, which
		// matches no member.
		Int64 selector = chOp;
		ret = stData.pack(selector, ref destBuf, cutVer);
		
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

		// The just-read chOp picks which member stData fills, so both sides depend on the same
		// select mapping in GuildResData.
		Int64 selector = chOp;
		ret = stData.unpack(selector, ref srcBuf, cutVer);
		
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) 	
		{
			return ret;
		}

		return ret;
	}
}

}

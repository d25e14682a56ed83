/*
 * Moves one signed 8-bit field, chNotUsed, between the object and a byte array through the TDR
 * pack and unpack pair. The byte-array overloads validate the array and size, wrap them in a
 * TdrWriteBuf or TdrReadBuf, and delegate to the buffer overloads, which normalise cutVer and then
 * transfer the single byte. Errors come back as TdrError.ErrorType values.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSNewSkillBreakSkillData : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSNewSkillBreakSkillData()
	{
	}
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	#region pack
	public TdrError.ErrorType pack(
	ref byte[] buffer
	, int size 
	, ref int usedSize 
	, UInt32 cutVer)
	{
		// Fails with TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or when size is
		// larger than the array's length.
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size); 
		TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			// Reached only on success; on any error the caller's buffer and usedSize keep their
			// earlier values.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Zero or a version newer than CURRVERSION falls back to CURRVERSION; for example, a
		// cutVer of 3 becomes 1.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
				
		iRet = destBuf.writeInt8(chNotUsed);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	
	}
	
	#endregion

	
	#region unpack
	public TdrError.ErrorType unpack(
	ref byte[] buffer
	, int size 
	, ref int usedSize 
	, UInt32 cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	

		
		
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
				
		// The byte is read straight into the field, so a failed read returns the error without
		// touching anything else.
		iRet = srcBuf.readInt8(ref chNotUsed);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	
	}
	
	#endregion

	public SByte chNotUsed ;

}

}

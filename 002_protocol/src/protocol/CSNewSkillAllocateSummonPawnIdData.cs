/*
 * Moves one unsigned 16-bit value, wSummonPawnId, between the object and a byte array using the
 * TDR reader and writer. The byte-array overloads check the caller's array, wrap it in a
 * TdrWriteBuf or TdrReadBuf and pass it to the buffer overloads, which settle the version and then
 * write or read the field. Results come back as TdrError.ErrorType codes, not exceptions.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSNewSkillAllocateSummonPawnIdData : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSNewSkillAllocateSummonPawnIdData()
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
	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array, before any writing; buffer
	/// and usedSize are reassigned only when the inner pack returns TDR_NO_ERROR.
	/// </summary>
	public TdrError.ErrorType pack(
	ref byte[] buffer
	, int size 
	, ref int usedSize 
	, UInt32 cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size); 
		TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 or above CURRVERSION is replaced by CURRVERSION, so both 0 and 5 become 1
		// here.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
				
		iRet = destBuf.writeUInt16(wSummonPawnId);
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
		// usedSize is copied from the reader whether or not the inner unpack succeeded.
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
	
				
		iRet = srcBuf.readUInt16(ref wSummonPawnId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	
	}
	
	#endregion

	/// <summary>
	/// The only field on the wire, so pack and unpack each handle just this value.
	/// </summary>
	public UInt16 wSummonPawnId ;

}

}

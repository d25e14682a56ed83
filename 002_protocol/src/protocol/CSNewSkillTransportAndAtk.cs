/*
 * Serialises a list of up to five 16-bit target ids, preceded by a signed 32-bit count. The array
 * overloads validate the caller's buffer and delegate to the buffer overloads, which normalise
 * cutVer, handle the count, check it against the 0 to 5 range, and then loop over TargetList.
 * iTargetCount, not TargetList.Length, decides how many ids are written, so both must be kept
 * consistent before packing.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSNewSkillTransportAndAtk : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSNewSkillTransportAndAtk()
	{
		// Pre-sized to the maximum of 5 so any legal count can be packed without reallocating.
		TargetList = new UInt16[5];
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
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
				
		// The count is written first, and the range checks follow it.
		iRet = destBuf.writeInt32(iTargetCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// A negative count returns TDR_ERR_MINUS_REFER_VALUE and a count above 5, say 6, returns
		// TDR_ERR_REFER_SURPASS_COUNT.
		if (0 > iTargetCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (5 < iTargetCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Fails when the array holds fewer ids than claimed, for example a 3-element TargetList
		// with iTargetCount set to 4.
		if (TargetList.Length < iTargetCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;			
		}
		for( int i0=0; i0<iTargetCount; ++i0)
		{
		iRet = destBuf.writeUInt16(TargetList[i0]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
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
	
				
		iRet = srcBuf.readInt32(ref iTargetCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Validating before the allocation caps the new array at 5 entries even for a bad count
		// read from the buffer.
		if (0 > iTargetCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (5 < iTargetCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
      	// TargetList is replaced with an array of exactly iTargetCount entries; a count of 0 gives
      	// an empty array.
      	TargetList = new UInt16[(Int32)iTargetCount];
		for( int i0=0; i0<iTargetCount; ++i0)
		{
		iRet = srcBuf.readUInt16(ref TargetList[i0]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		}
		return iRet;
	
	}
	
	#endregion

	/// <summary>
	/// Controls how many TargetList entries pack writes and unpack reads.
	/// </summary>
	public Int32 iTargetCount ;
	public UInt16[] TargetList ; 

}

}

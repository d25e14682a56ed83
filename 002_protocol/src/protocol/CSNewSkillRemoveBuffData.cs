/*
 * Serialises a counted list of up to three 32-bit buff values: a 16-bit count, then that many
 * entries. The array overloads validate the buffer and delegate to the buffer overloads, which
 * normalise cutVer, handle the count, range-check it, then loop over BuffList. The count, not the
 * array length, decides how many entries travel, so the two must agree before pack.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSNewSkillRemoveBuffData : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSNewSkillRemoveBuffData()
	{
		// Starts at the maximum capacity of 3 so pack works for any legal count without further
		// allocation.
		BuffList = new Int32[3];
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
	
				
		// The count is written before it is validated, so the checks below run after that write.
		iRet = destBuf.writeInt16(nBuffCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Counts outside 0 to 3 are rejected; for example, a count of 4 returns
		// TDR_ERR_REFER_SURPASS_COUNT.
		if (0 > nBuffCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (3 < nBuffCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Catches an array shorter than the count, such as a 1-element BuffList from an earlier
		// unpack with nBuffCount later raised to 2.
		if (BuffList.Length < nBuffCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;			
		}
		// Only the first nBuffCount entries are written; any extra array slots are ignored.
		for( int i0=0; i0<nBuffCount; ++i0)
		{
		iRet = destBuf.writeInt32(BuffList[i0]);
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
	
				
		iRet = srcBuf.readInt16(ref nBuffCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// These range checks run before allocating, so a bad count never allocates more than 3
		// entries.
		if (0 > nBuffCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (3 < nBuffCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
      	// The array is replaced with one exactly the count's length, so after reading a count of
      	// 2, BuffList holds 2 entries, not 3.
      	BuffList = new Int32[(Int32)nBuffCount];
		for( int i0=0; i0<nBuffCount; ++i0)
		{
		iRet = srcBuf.readInt32(ref BuffList[i0]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		}
		return iRet;
	
	}
	
	#endregion

	/// <summary>
	/// Governs how many BuffList entries pack writes and unpack reads.
	/// </summary>
	public Int16 nBuffCount ;
	public Int32[] BuffList ; 

}

}

/*
 * Serialises a summoned unit's record: a 16-bit character id, an 8-bit destroy flag, resource id,
 * maximum HP, a CSVector3s position and a cover id. The array overloads check the buffer and
 * delegate to the buffer overloads, which normalise cutVer and then handle the six fields in a
 * fixed order, stopping at the first error. The field order in pack and unpack must match exactly
 * for the bytes to decode.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSNewSkillSummonPawnData : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSNewSkillSummonPawnData()
	{
		// The position is allocated up front because both pack and unpack call its methods on the
		// existing instance.
		stPosition = new CSVector3s();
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
		// 0 or too-new versions are clamped to CURRVERSION; the normalised cutVer is then also
		// passed to the nested position.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
				
		// The wire order is wCharactorId, chIsDestroy, iResId, iMaxHP, stPosition, iCoverId;
		// unpack below follows the same sequence.
		iRet = destBuf.writeUInt16(wCharactorId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeInt8(chIsDestroy);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeInt32(iResId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = destBuf.writeInt32(iMaxHP);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// The position is packed between iMaxHP and iCoverId, so its encoded length shifts where
		// iCoverId lands in the buffer.
		iRet = stPosition.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// Reached only when every earlier field was written; a failure anywhere above returns that
		// step's code instead.
		iRet = destBuf.writeInt32(iCoverId);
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
	
				
		// On an early failure, later fields keep whatever values they already held, since each
		// read stores straight into its field.
		iRet = srcBuf.readUInt16(ref wCharactorId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readInt8(ref chIsDestroy);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readInt32(ref iResId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readInt32(ref iMaxHP);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// Decoded into the existing position object, matching the pack order.
		iRet = stPosition.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readInt32(ref iCoverId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	
	}
	
	#endregion

	public UInt16 wCharactorId ;
	public SByte chIsDestroy ;
	public Int32 iResId ;
	public Int32 iMaxHP ;
	public CSVector3s stPosition ; ///Vector3s类型，表示游戏内的坐标类型
	/// <summary>
	/// Final field in the record on both the pack and the unpack side.
	/// </summary>
	public Int32 iCoverId ;

}

}

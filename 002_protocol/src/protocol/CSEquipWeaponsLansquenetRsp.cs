/*
 * Moves a response of four ints, iEno, iTarget, iWeaponId1 and iWeaponId2, between this object and
 * TDR buffers in that fixed order. The byte-array pack and unpack check the buffer, wrap it in a
 * writer or reader and call the buffer overloads. Those overloads clamp cutVer to the single
 * supported version and then handle each field, returning the first non-success code. The same
 * field order must hold on both sides, since no field is skipped or tagged.
 */
using tsf4g_tdr_csharp;

namespace protocol {
public class CSEquipWeaponsLansquenetRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iEno;
	public int iTarget;
	public int iWeaponId1;
	public int iWeaponId2;

	/// <summary>
	/// Nothing is set here, so every field is zero until assigned.
	/// </summary>
	public CSEquipWeaponsLansquenetRsp ()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public  TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// A null or empty buffer, or a size beyond its length, returns at once with no writer
		// created.
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);

		if (terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// Reached only on success; on failure the caller's buffer and usedSize are untouched.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return terr;
	}

	/** 
	 * 打包公有成员和联合体内容
	 */
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		
		// cutVer 0, or anything above CURRVERSION such as 3, falls back to 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		terr = destBuf.writeInt32(this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
		    return terr;
		}

		terr = destBuf.writeInt32(this.iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
		    return terr;
		}

		// iWeaponId1 is written before iWeaponId2, and unpack must read them in that order.
		terr = destBuf.writeInt32(this.iWeaponId1);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
		    return terr;
		}

		terr = destBuf.writeInt32(this.iWeaponId2);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
		    return terr;
		}

		return terr;
	}
	
	
	
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
	
		// Unlike pack, this wrapper writes usedSize on failure as well.
		usedSize = srcBuf.getUsedSize();
	
		return terr;
	}
	
	/** 
	 * 解包公有成员和联合体内容
	 */
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
			
	
	
		
		
		// Each read writes directly into a field, so a failure midway leaves a mix of new and old
		// values.
		terr = srcBuf.readInt32(ref this.iEno);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 
	
		terr = srcBuf.readInt32(ref this.iTarget);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 
	
		terr = srcBuf.readInt32(ref this.iWeaponId1);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 
	
		terr = srcBuf.readInt32(ref this.iWeaponId2);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 

	


		return terr;
	}
	

}
}

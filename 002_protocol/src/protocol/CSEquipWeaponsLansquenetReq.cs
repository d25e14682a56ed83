/*
 * Encodes a request of two 32-bit integers, iTarget then iWeaponId, into a TDR write buffer and
 * decodes it back in the same order. The byte-array overloads validate the buffer and size, wrap
 * the array, and delegate to the buffer overloads. Those normalise cutVer against BASEVERSION and
 * CURRVERSION, both 1, before touching the fields.
 */
using tsf4g_tdr_csharp;

namespace protocol {
public class CSEquipWeaponsLansquenetReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iTarget;
	public int iWeaponId;

	/// <summary>
	/// Both fields start at zero.
	/// </summary>
	public CSEquipWeaponsLansquenetReq ()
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
		// A size larger than the array, or a null or empty array, fails before any writing.
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);

		if (terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// Only a successful pack takes back the writer's array and its used size.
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
		
		// Zero and any version above 1 both become 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		terr = destBuf.writeInt32(this.iTarget);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
		    return terr;
		}

		// iWeaponId follows iTarget, and unpack reads them in this same order.
		terr = destBuf.writeInt32(this.iWeaponId);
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
	
		// usedSize is set even when unpack returned an error.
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
		
			
	
	
		
		
		terr = srcBuf.readInt32(ref this.iTarget);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 
	
		// If this read fails, iTarget already holds the new value while iWeaponId keeps its old
		// one.
		terr = srcBuf.readInt32(ref this.iWeaponId);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 

	


		return terr;
	}
	

}
}

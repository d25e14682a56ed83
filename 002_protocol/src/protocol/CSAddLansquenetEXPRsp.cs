/*
 * Serialises a response of four 32-bit integers, iEno, iTarget, iExp and iLevel, to and from the
 * TDR buffers in that fixed order. The byte-array pack and unpack check the buffer and wrap it in
 * a TdrWriteBuf or TdrReadBuf before calling the buffer-level overloads. Those overloads clamp
 * cutVer to CURRVERSION, then move the fields one by one and return the first error they meet.
 * Reading must follow the same order as writing, because only the bare values are written.
 */
using tsf4g_tdr_csharp;

namespace protocol {
public class CSAddLansquenetEXPRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iEno;
	public int iTarget;
	public int iExp;
	public int iLevel;

	/// <summary>
	/// The empty constructor leaves all four ints at zero until unpack or the caller sets them.
	/// </summary>
	public CSAddLansquenetEXPRsp ()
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
		// An invalid buffer is reported before any writer is made, leaving buffer and usedSize
		// untouched.
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);

		if (terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer is taken back from the writer only on success, and usedSize then tells how
			// many bytes the four fields used.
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
		
		// Zero or any cutVer above CURRVERSION is treated as the current version; with both bounds
		// at 1, every call goes on with cutVer 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		


		// A failed write returns at once, so the later fields are not written.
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

		terr = destBuf.writeInt32(this.iExp);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
		    return terr;
		}

		terr = destBuf.writeInt32(this.iLevel);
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
	
		// usedSize is reported whether or not unpacking succeeded.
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
		
			
	
	
		
		
		// Fields are read straight into this object, so a read that fails partway leaves the
		// earlier fields updated and the later ones unchanged.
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
	
		terr = srcBuf.readInt32(ref this.iExp);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 
	
		terr = srcBuf.readInt32(ref this.iLevel);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 

	


		return terr;
	}
	

}
}

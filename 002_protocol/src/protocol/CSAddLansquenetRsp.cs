/*
 * Carries iEno and a list of up to fifty LansquenetDetail entries, and converts them to and from
 * TDR buffers. The byte-array wrappers check the buffer and delegate to the buffer overloads.
 * Those overloads write or read iEno, then the count iCnt, then exactly iCnt entries, each of
 * which packs or unpacks itself with the same cutVer. Unlike the other messages here, CURRVERSION
 * is above BASEVERSION, so a caller can request an older layout and that choice is passed down to
 * every entry.
 */
using tsf4g_tdr_csharp;

namespace protocol {
public class CSAddLansquenetRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iEno;
	public int iCnt;
	/// <summary>
	/// Holds fifty ready entries after construction; unpack replaces it with an array of exactly
	/// iCnt entries.
	/// </summary>
	public LansquenetDetail[] astList;

	public CSAddLansquenetRsp ()
	{
		astList = new LansquenetDetail[50];
		for (int i=0; i<50; ++i)
		{
			 astList[i] = new LansquenetDetail();
		}
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// With CURRVERSION at 152, cutVer may select any version from 1 through 152.
	/// </summary>
	public static readonly uint CURRVERSION = 152;
	public  TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);

		if (terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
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
		
		// For example, cutVer 0 or 200 becomes 152, while 100 stays 100 and reaches every entry's
		// pack.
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

		terr = destBuf.writeInt32(this.iCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
		    return terr;
		}
		if (0 > this.iCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		// Caps the count at the fifty slots the constructor creates.
		if (50 < this.iCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		
		// After unpack with iCnt 3 the array holds three entries, so raising iCnt to 10 before
		// packing returns this error instead of going past the end.
		if (this.astList.Length < this.iCnt)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i=0; (i<this.iCnt); ++i)
		{
		    // Each entry appends itself to the same writer after the count; the first failing
		    // entry stops the loop.
		    terr = this.astList[i].pack(ref destBuf, cutVer);
		    if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		    {
		        return terr;
		    }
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
	
		// usedSize is filled even on error, reflecting how much the reader consumed before
		// stopping.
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
		
			
	
	
		
		
		terr = srcBuf.readInt32(ref this.iEno);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 
	
		terr = srcBuf.readInt32(ref this.iCnt);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 

		// Checked before allocation, so a negative count or one over fifty never sizes the array.
		if (0 > this.iCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (50 < this.iCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Drops the earlier entries; a count of zero yields an empty array and no entry reads.
		this.astList = new LansquenetDetail[this.iCnt];
		for(int i=0; i < this.iCnt; ++i)
		{
			this.astList[i] = new LansquenetDetail();
		}
		
		for (int i=0; (i < this.iCnt); ++i)
		{
		    // If one entry fails, the later ones stay freshly constructed and the error is
		    // returned.
		    terr = this.astList[i].unpack(ref srcBuf, cutVer);
		    if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		    {
		        return terr;
		    }
		}




		return terr;
	}
	

}
}

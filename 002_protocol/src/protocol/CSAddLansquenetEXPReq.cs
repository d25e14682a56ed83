/*
 * Holds a request with a target and up to six item entries, and converts it to and from a byte
 * stream through the TDR read and write buffers. Each direction has a byte-array wrapper that
 * checks the buffer, builds a TdrWriteBuf or TdrReadBuf and hands it to the buffer-level method.
 * That method clamps the version, then writes or reads iTarget, iItemCnt and the first iItemCnt
 * entries, in that order. iItemCnt links the two directions: it is written before the entries, and
 * on reading it decides how many entries to allocate and unpack.
 */
using tsf4g_tdr_csharp;

namespace protocol {
public class CSAddLansquenetEXPReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iTarget;
	public int iItemCnt;
	/// <summary>
	/// Only the first iItemCnt entries go on the wire. The constructor fills six so pack can index
	/// any count up to six, but unpack replaces the array with one exactly iItemCnt long.
	/// </summary>
	public CSItemEntry[] astItemList;

	public CSAddLansquenetEXPReq ()
	{
		astItemList = new CSItemEntry[6];
		for (int i=0; i<6; ++i)
		{
			 astItemList[i] = new CSItemEntry();
		}
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Does no setup and always reports success; the defaults come from the constructor.
	/// </summary>
	public  TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Rejects a null or empty array and a size larger than the array. A size of zero on a
		// non-empty array passes this check.
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);

		// On failure, buffer and usedSize are left as the caller passed them.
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
		
		// A cutVer of zero or above CURRVERSION means the current version; for example, 0 and 7
		// both become 1 here.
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

		terr = destBuf.writeInt32(this.iItemCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != terr)
		{
		    return terr;
		}
		// These range checks run after the count is written, so on failure destBuf already holds
		// iTarget and iItemCnt.
		if (0 > this.iItemCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		if (6 < this.iItemCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		
		// Guards against an array shortened by unpack: after unpacking a count of 2 the array has
		// length 2, so setting iItemCnt to 4 fails here instead of indexing past the end.
		if (this.astItemList.Length < this.iItemCnt)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i=0; (i<this.iItemCnt); ++i)
		{
		    terr = this.astItemList[i].pack(ref destBuf, cutVer);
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
	
		// usedSize is set even when unpacking failed, giving the reader's used size at the point
		// it stopped.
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
	
		terr = srcBuf.readInt32(ref this.iItemCnt);
		if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		{
		    return terr;
		} 

		// Counts outside 0..6 are refused before any allocation, so an out-of-range count never
		// sizes the array.
		if (0 > this.iItemCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (6 < this.iItemCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Allocates exactly iItemCnt fresh entries and drops the previous array; a count of zero
		// gives an empty array and no entries are read.
		this.astItemList = new CSItemEntry[this.iItemCnt];
		for(int i=0; i < this.iItemCnt; ++i)
		{
			this.astItemList[i] = new CSItemEntry();
		}
		
		for (int i=0; (i < this.iItemCnt); ++i)
		{
		    terr = this.astItemList[i].unpack(ref srcBuf, cutVer);
		    if( TdrError.ErrorType.TDR_NO_ERROR != terr )
		    {
		        return terr;
		    }
		}




		return terr;
	}
	

}
}

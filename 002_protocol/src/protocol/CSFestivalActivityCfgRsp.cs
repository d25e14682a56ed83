/*
 * Packs and unpacks a response made of an error number, one nested FestivalCfg and a counted list
 * of at most 16 FestivalIndexCfg entries. On the wire these come in order: iErrNo, the FestivalCfg
 * bytes, the count, then exactly count entries. Unpack reads them back in that same order. The
 * nested types pack and unpack themselves with the cutVer given here. Each step stops at the first
 * non-success TdrError, leaving bytes already written or fields already read in place.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSFestivalActivityCfgRsp: tsf4g_csharp_interface, IPackable, IUnpackable 
{
	public int iErrNo; 
	public FestivalCfg stFActivityCfg = new FestivalCfg();
	public int iFActivityCount; 
	/// <summary>
	/// The capacity of 16 matches the count limit checked in both pack and unpack.
	/// </summary>
	public FestivalIndexCfg[] astFActivityInfo = new FestivalIndexCfg[16];

	/// <summary>
	/// Fills every slot, so pack never meets a null entry for any count from 0 to 16.
	/// </summary>
	public CSFestivalActivityCfgRsp()
	{
		for (int i=0; i<16; ++i)
		{
			astFActivityInfo[i] = new FestivalIndexCfg();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 591;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// 公有函数
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.pack(ref destBuf, cutVer);

		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{		
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// cutVer goes on unchanged to the nested types, which clamp it again to their own
		// CURRVERSION. For example, 591 reaches FestivalIndexCfg and is lowered there to 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32((int)this.iErrNo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		iRet = this.stFActivityCfg.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

 
		// The count is written before it is range-checked, so a bad count fails after its four
		// bytes are already in destBuf.
		iRet = destBuf.writeInt32((int)this.iFActivityCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if ((int)this.iFActivityCount < 0)
    	{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if ((int)this.iFActivityCount > 16)
    	{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

        // After an unpack the array holds exactly the unpacked count. Raising iFActivityCount
        // above that length without replacing the array therefore fails here.
        if (this.astFActivityInfo.Length < (int)this.iFActivityCount)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }

		for (int i=0; i< this.iFActivityCount; ++i)
		{		

			iRet = this.astFActivityInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.unpack(ref srcBuf,cutVer);

		usedSize = srcBuf.getUsedSize();

		return iRet;

	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref this.iErrNo);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		iRet = this.stFActivityCfg.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		} 

		iRet = srcBuf.readInt32(ref this.iFActivityCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if ((int)this.iFActivityCount < 0)
    	{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if ((int)this.iFActivityCount > 16)
    	{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Replaces the array with one sized to the count, so a count of 0 leaves an empty array
		// and any earlier entries are dropped.
		this.astFActivityInfo = new FestivalIndexCfg[(int)this.iFActivityCount];

        for (int i = 0; i < (int)this.iFActivityCount; ++ i)
        {
            this.astFActivityInfo[i] = new FestivalIndexCfg();
        }

		for (int i=0; i< this.iFActivityCount; ++i)
		{		

			iRet = this.astFActivityInfo[i].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		return iRet;
	}
};

}

/*
 * Packs and unpacks a request naming an activity, a section and a sub level. It also carries a
 * counted list of at most 10 PlayListDetail entries, a counted list of at most 5 CSItemEntry
 * items, a 64-bit unsigned id and a 32-bit unsigned client start time. Pack writes the fields in
 * declaration order, each list preceded by its count, and unpack reads that same order back, so
 * the two must change together. Each list follows one pattern: write or read the count, reject
 * negative or over-capacity counts, then handle exactly count elements, passing cutVer to each.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSFestivalStartChlgReq: tsf4g_csharp_interface, IPackable, IUnpackable 
{
	public int iFActivityId; 
	public int iSectionId; 
	public int iSubLevelId; 
	public int iPlayListCount; 
	/// <summary>
	/// The capacity of 10 is repeated as the limit in pack and unpack. Changing one without the
	/// others breaks the checks.
	/// </summary>
	public PlayListDetail[] astPlayList = new PlayListDetail[10];
	/// <summary>
	/// This count is an sbyte, so it goes on the wire as a single byte and can hold -128 to 127
	/// before the range checks.
	/// </summary>
	public sbyte chItemCnt; 
	public CSItemEntry[] astItems = new CSItemEntry[5];
	public ulong ullFriendGid; 
	public uint dwClientStartTime; 

	/// <summary>
	/// Creates all 10 play list slots and all 5 item slots, so a freshly built request can be
	/// packed with any count up to capacity.
	/// </summary>
	public CSFestivalStartChlgReq()
	{
		for (int i=0; i<10; ++i)
		{
			astPlayList[i] = new PlayListDetail();
		}
		for (int i=0; i<5; ++i)
		{
			astItems[i] = new CSItemEntry();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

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

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32((int)this.iFActivityId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		iRet = destBuf.writeInt32((int)this.iSectionId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		iRet = destBuf.writeInt32((int)this.iSubLevelId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		// The count takes 4 bytes ahead of the entries. The range checks come after the write, so
		// a failed check still leaves those bytes in destBuf.
		iRet = destBuf.writeInt32((int)this.iPlayListCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if ((int)this.iPlayListCount < 0)
    	{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if ((int)this.iPlayListCount > 10)
    	{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

        if (this.astPlayList.Length < (int)this.iPlayListCount)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }

		for (int i=0; i< this.iPlayListCount; ++i)
		{		

			iRet = this.astPlayList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		iRet = destBuf.writeInt8((sbyte)this.chItemCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// For example, a chItemCnt of 6 is written and then fails with
		// TDR_ERR_REFER_SURPASS_COUNT, while -1 fails with TDR_ERR_MINUS_REFER_VALUE.
		if ((int)this.chItemCnt < 0)
    	{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if ((int)this.chItemCnt > 5)
    	{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

        // Catches an array shorter than the count. This happens when unpack has shrunk astItems
        // and the count is raised afterwards.
        if (this.astItems.Length < (int)this.chItemCnt)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }

		for (int i=0; i< this.chItemCnt; ++i)
		{		

			iRet = this.astItems[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		// The last two fields have fixed widths of 8 and 4 bytes and need no check beyond the
		// write result.
		iRet = destBuf.writeUInt64((ulong)this.ullFriendGid);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		iRet = destBuf.writeUInt32((uint)this.dwClientStartTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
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

		iRet = srcBuf.readInt32(ref this.iFActivityId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iSectionId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iSubLevelId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iPlayListCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if ((int)this.iPlayListCount < 0)
    	{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if ((int)this.iPlayListCount > 10)
    	{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The array is rebuilt at exactly the read count, and each element is created before its
		// unpack, so entries from earlier use are discarded.
		this.astPlayList = new PlayListDetail[(int)this.iPlayListCount];

        for (int i = 0; i < (int)this.iPlayListCount; ++ i)
        {
            this.astPlayList[i] = new PlayListDetail();
        }

		for (int i=0; i< this.iPlayListCount; ++i)
		{		

			iRet = this.astPlayList[i].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}


		iRet = srcBuf.readInt8(ref this.chItemCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if ((int)this.chItemCnt < 0)
    	{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if ((int)this.chItemCnt > 5)
    	{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The sbyte is widened to int for the array size. The negative check above keeps that size
		// from going below zero.
		this.astItems = new CSItemEntry[(int)this.chItemCnt];

        for (int i = 0; i < (int)this.chItemCnt; ++ i)
        {
            this.astItems[i] = new CSItemEntry();
        }

		for (int i=0; i< this.chItemCnt; ++i)
		{		

			iRet = this.astItems[i].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}


		iRet = srcBuf.readUInt64(ref this.ullFriendGid);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref this.dwClientStartTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
};

}

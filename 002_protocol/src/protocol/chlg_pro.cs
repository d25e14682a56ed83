/*
 * Defines five challenge-mode messages that convert between public fields and the binary layout
 * read and written through the TDR buffer types. Each class pairs a byte-array pack or unpack
 * wrapper with a buffer overload. The wrapper checks the array, builds a TdrWriteBuf or TdrReadBuf
 * over it, and delegates to the overload. The overload handles fields in a fixed order and returns
 * at the first error code that is not TDR_NO_ERROR. A cut version chooses which versioned fields
 * take part, so both sides must pass the same cutVer for the layouts to match. Variable arrays
 * travel as a count followed by that many elements.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
//interface class
public class CSChlgStartGame2Res : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// Preallocates the arrays at their caps, 64 skip entries and 128 grades, so pack can index up
	/// to the count. Unpack later replaces both arrays with ones sized exactly to the decoded
	/// count.
	/// </summary>
	public CSChlgStartGame2Res()
	{
		stChlgDropList = new ChlgDropList();
		astSkipChlgInfo = new SkipChlgInfo [(int)(64)];
		for( int i = 0; i < 64; ++i)
		{
			astSkipChlgInfo[i] = new SkipChlgInfo();
		}
		LevelBaseGrade = new int [(int)(128)];
		stChlgEliteDrop = new ChlgEliteDrop();
		stChlgGoblinDrop = new ChlgGoblinDrop();
	}

	public int iEno;
	public ulong ullTCPSequency;
	public ChlgDropList stChlgDropList;
	public int iSkipChlgScore;
	/// <summary>
	/// Number of leading entries in astSkipChlgInfo that are sent. Pack requires it to be between 0
	/// and 64 and no larger than the array's Length.
	/// </summary>
	public int iSkipChlgInfoCount;
	public SkipChlgInfo[] astSkipChlgInfo;
	public int iSkipChlgScoreCrit;
	public int iSkipChlgLevelID;
	/// <summary>
	/// Element count for LevelBaseGrade. Being a byte it can hold up to 255, but pack and unpack
	/// reject anything above 128.
	/// </summary>
	public byte bLevelCnt;
	public int[] LevelBaseGrade;
	public ChlgEliteDrop stChlgEliteDrop;
	public ChlgGoblinDrop stChlgGoblinDrop;

	/// <summary>
	/// BASEVERSION is the lowest accepted cut version and CURRVERSION the one used by default. Each
	/// VERSION_ constant is the first cut version that carries that field. For example, cutVer 584
	/// includes bLevelCnt and LevelBaseGrade but leaves out stChlgEliteDrop (585) and
	/// stChlgGoblinDrop (586).
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 624;
	public static readonly uint VERSION_bLevelCnt = 583;
	public static readonly uint VERSION_LevelBaseGrade = 583;
	public static readonly uint VERSION_stChlgEliteDrop = 585;
	public static readonly uint VERSION_stChlgGoblinDrop = 586;

	/// <summary>
	/// Returns success without touching any field. Unpack calls construct on nested members whose
	/// fields are absent at an older cut version.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	/// <summary>
	/// Rejects a null or empty array and a size larger than the array. buffer and usedSize are
	/// updated only when packing succeeds, so after a failure usedSize keeps the caller's value.
	/// </summary>
	public TdrError.ErrorType pack(
		 ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		iRet = pack(ref destBuf, cutVer);
		if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			// buffer is passed by ref, so it is reassigned to whatever the write buffer reports as
			// its start before the used byte count is read.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(
		ref TdrWriteBuf destBuf
		,uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0, or one above CURRVERSION, means "current". For example, 0 or 1000 both
		// become 624, which includes every versioned field below.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(iEno);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Unlike the end-game request, the sequence number here sits in the base layout and is
		// written at every cut version.
		iRet = destBuf.writeUInt64(ullTCPSequency);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stChlgDropList.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSkipChlgScore);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count is written before its range is checked. If the check then fails, the count's
		// bytes are already in destBuf and the error is returned.
		iRet = destBuf.writeInt32(iSkipChlgInfoCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if(0 > iSkipChlgInfoCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(64 < iSkipChlgInfoCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Guards against a count larger than the current array. For example, after an unpack that
		// decoded 3 entries the array has Length 3, so setting the count to 5 and packing gives
		// TDR_ERR_VAR_ARRAY_CONFLICT.
		if(astSkipChlgInfo.Length < iSkipChlgInfoCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		// Only the first iSkipChlgInfoCount entries are written; any entries beyond the count are
		// ignored.
		for(int i0 = 0; i0 < iSkipChlgInfoCount; ++i0)
		{
			iRet = astSkipChlgInfo[i0].pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeInt32(iSkipChlgScoreCrit);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iSkipChlgLevelID);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count byte exists only from cut version 583, which is also the version where the
		// grades it counts first appear.
		if(cutVer >= VERSION_bLevelCnt)
		{
			iRet = destBuf.writeUInt8(bLevelCnt);
			if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// Writes bLevelCnt grades as int32 values straight after the count byte. For example,
		// bLevelCnt 3 writes LevelBaseGrade[0..2]; a count of 129 or more fails.
		if(cutVer >= VERSION_LevelBaseGrade)
		{
			if(128 < bLevelCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if(LevelBaseGrade.Length < bLevelCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for(int i0 = 0; i0 < bLevelCnt; ++i0)
			{
				iRet = destBuf.writeInt32(LevelBaseGrade[i0]);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		}

		// The elite and goblin drop structures are appended only at cut versions 585 and 586 and
		// later. With cutVer 585, the message ends after stChlgEliteDrop.
		if(cutVer >= VERSION_stChlgEliteDrop)
		{
			iRet = stChlgEliteDrop.pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if(cutVer >= VERSION_stChlgGoblinDrop)
		{
			iRet = stChlgGoblinDrop.pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		return iRet;
	}

	/// <summary>
	/// Performs the same array checks as pack. Unlike pack, it sets usedSize even when decoding
	/// fails, so the caller sees how far reading got before the error.
	/// </summary>
	public TdrError.ErrorType unpack(
		ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(
		ref TdrReadBuf srcBuf
		,uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Applies the same cut-version clamp as pack, so the reader expects the same optional
		// fields the writer produced for that cutVer.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref iEno);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt64(ref ullTCPSequency);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stChlgDropList.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSkipChlgScore);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSkipChlgInfoCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The count is a signed int32 read from the stream. Negative values, and values above the
		// 64 cap, are rejected before any array is allocated from them.
		if(0 > iSkipChlgInfoCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(64 < iSkipChlgInfoCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Replaces the array with one of exactly the decoded count and fills it with fresh objects
		// before unpacking into them. A count of 0 yields an empty array.
		astSkipChlgInfo = new SkipChlgInfo [(int)(iSkipChlgInfoCount)];
		for(int i0 = 0; i0 < iSkipChlgInfoCount; ++i0)
		{
			astSkipChlgInfo[i0] = new SkipChlgInfo();
		}
		for(int i0 = 0; i0 < iSkipChlgInfoCount; ++i0)
		{
			iRet = astSkipChlgInfo[i0].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readInt32(ref iSkipChlgScoreCrit);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iSkipChlgLevelID);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if(cutVer >= VERSION_bLevelCnt)
		{
			iRet = srcBuf.readUInt8(ref bLevelCnt);
			if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// Below cut version 583 the count is absent from the stream and is set to 0.
			bLevelCnt = 0;
		}


		if(cutVer >= VERSION_LevelBaseGrade)
		{
			if(128 < bLevelCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// The grade array is resized to the decoded count, so its Length afterwards equals
			// bLevelCnt rather than 128.
			LevelBaseGrade = new int [(int)(bLevelCnt)];
			for(int i0 = 0; i0 < bLevelCnt; ++i0)
			{
				iRet = srcBuf.readInt32(ref LevelBaseGrade[i0]);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		}
		else
		{
			if(128 < bLevelCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
		}


		if(cutVer >= VERSION_stChlgEliteDrop)
		{
			iRet = stChlgEliteDrop.unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// When the stream predates this field, nothing is read. Instead, construct is called
			// on the existing nested object and its result is passed back.
			iRet = stChlgEliteDrop.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if(cutVer >= VERSION_stChlgGoblinDrop)
		{
			iRet = stChlgGoblinDrop.unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			iRet = stChlgGoblinDrop.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		return iRet;
	}



} // end of class CSChlgStartGame2Res

//interface class
public class CSChlgEndGameReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// Creates the nested brief and record objects that pack and unpack delegate to. A null member
	/// would fail at its pack or unpack call.
	/// </summary>
	public CSChlgEndGameReq()
	{
		stBattleBrief = new BattleBrief();
		stBattleRecord = new BattleRecord();
	}

	public int iNo;
	public BattleBrief stBattleBrief;
	public BattleRecord stBattleRecord;
	/// <summary>
	/// The only versioned field in this message. It sits last in the layout, so older cut versions
	/// simply end earlier.
	/// </summary>
	public ulong ullTCPSequency;

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION 681 is the default after clamping. VERSION_ullTCPSequency marks cut version 98
	/// as the first to carry the sequence number.
	/// </summary>
	public static readonly uint CURRVERSION = 681;
	public static readonly uint VERSION_ullTCPSequency = 98;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(
		 ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		iRet = pack(ref destBuf, cutVer);
		if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(
		ref TdrWriteBuf destBuf
		,uint cutVer
		)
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

		// Field order is iNo, brief, record, then the optional sequence number, and unpack reads
		// them back in that same order.
		iRet = destBuf.writeInt32(iNo);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stBattleBrief.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stBattleRecord.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// For example, cutVer 97 stops after stBattleRecord, while 98 or 0 appends the 64-bit
		// sequence number.
		if(cutVer >= VERSION_ullTCPSequency)
		{
			iRet = destBuf.writeUInt64(ullTCPSequency);
			if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		return iRet;
	}

	public TdrError.ErrorType unpack(
		ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(
		ref TdrReadBuf srcBuf
		,uint cutVer
		)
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

		iRet = srcBuf.readInt32(ref iNo);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stBattleBrief.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stBattleRecord.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if(cutVer >= VERSION_ullTCPSequency)
		{
			iRet = srcBuf.readUInt64(ref ullTCPSequency);
			if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// When the stream predates version 98, the sequence number is set to 0 rather than
			// left at its previous value.
			ullTCPSequency = 0;
		}



		return iRet;
	}



} // end of class CSChlgEndGameReq

//interface class
public class CSChlgEndGameRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// Preallocates all 100 reward slots so that any count up to the cap can be packed without
	/// growing the array.
	/// </summary>
	public CSChlgEndGameRes()
	{
		astRewards = new CSItemEntry [(int)(100)];
		for( int i = 0; i < 100; ++i)
		{
			astRewards[i] = new CSItemEntry();
		}
	}

	public int iEno;
	public int iScore;
	/// <summary>
	/// Signed byte count of the rewards that are sent. Pack and unpack accept only 0 to 100, though
	/// the type itself spans -128 to 127.
	/// </summary>
	public sbyte chRewardCnt;
	public CSItemEntry[] astRewards;

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// With both versions at 1, every cutVer clamps to 1, so this message has no optional fields.
	/// </summary>
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(
		 ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		iRet = pack(ref destBuf, cutVer);
		if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(
		ref TdrWriteBuf destBuf
		,uint cutVer
		)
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

		iRet = destBuf.writeInt32(iEno);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iScore);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// As with the other counts, this one is written first and validated afterwards. A value of
		// -1 or 101 returns an error after the count byte is already in destBuf.
		iRet = destBuf.writeInt8(chRewardCnt);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if(0 > chRewardCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(100 < chRewardCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Fails when the count exceeds the array's Length. This can happen after an unpack has
		// shrunk astRewards to a smaller decoded count.
		if(astRewards.Length < chRewardCnt)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for(int i0 = 0; i0 < chRewardCnt; ++i0)
		{
			iRet = astRewards[i0].pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		return iRet;
	}

	public TdrError.ErrorType unpack(
		ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(
		ref TdrReadBuf srcBuf
		,uint cutVer
		)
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

		iRet = srcBuf.readInt32(ref iEno);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iScore);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt8(ref chRewardCnt);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if(0 > chRewardCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(100 < chRewardCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Decoding sizes astRewards to the count, so a message with 2 rewards leaves an array of
		// Length 2 instead of 100.
		astRewards = new CSItemEntry [(int)(chRewardCnt)];
		for(int i0 = 0; i0 < chRewardCnt; ++i0)
		{
			astRewards[i0] = new CSItemEntry();
		}
		for(int i0 = 0; i0 < chRewardCnt; ++i0)
		{
			iRet = astRewards[i0].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		return iRet;
	}



} // end of class CSChlgEndGameRes

//interface class
public class CSChlgDisableItemsFlagRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// Both fields are value types, so nothing needs allocating and they start at 0.
	/// </summary>
	public CSChlgDisableItemsFlagRes()
	{
	}

	public int iEno;
	/// <summary>
	/// The 64-bit flag is written and read as a single UInt64 immediately after the error code.
	/// </summary>
	public ulong ullDisableItemsFlag;

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(
		 ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		iRet = pack(ref destBuf, cutVer);
		if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(
		ref TdrWriteBuf destBuf
		,uint cutVer
		)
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

		// The whole layout is the int32 error code followed by the 64-bit flag, identical at every
		// cut version.
		iRet = destBuf.writeInt32(iEno);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt64(ullDisableItemsFlag);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		return iRet;
	}

	public TdrError.ErrorType unpack(
		ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(
		ref TdrReadBuf srcBuf
		,uint cutVer
		)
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

		iRet = srcBuf.readInt32(ref iEno);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt64(ref ullDisableItemsFlag);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		return iRet;
	}



} // end of class CSChlgDisableItemsFlagRes

//interface class
public class CSChlgItemInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// Allocates both item lists, since pack and unpack call into them directly without checking
	/// for null.
	/// </summary>
	public CSChlgItemInfo()
	{
		stDropList = new CSItemList();
		stUseBagItemList = new CSItemList();
	}

	/// <summary>
	/// Serialized as a plain int32 ahead of the lists. This class's code does not use it as an
	/// element count for stDropList.
	/// </summary>
	public int iDropItemNum;
	public CSItemList stDropList;
	public CSItemList stUseBagItemList;

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(
		 ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		iRet = pack(ref destBuf, cutVer);
		if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(
		ref TdrWriteBuf destBuf
		,uint cutVer
		)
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

		iRet = destBuf.writeInt32(iDropItemNum);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The drop list comes before the bag-item list. Both are packed with the same cutVer, so
		// nested versioned fields follow the caller's choice.
		iRet = stDropList.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stUseBagItemList.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		return iRet;
	}

	public TdrError.ErrorType unpack(
		ref byte[] buffer
		,int size
		,ref int usedSize
		,uint cutVer
		)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
		 	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(
		ref TdrReadBuf srcBuf
		,uint cutVer
		)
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

		iRet = srcBuf.readInt32(ref iDropItemNum);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The lists are read in the same order they were written. A failure inside stDropList
		// stops decoding before stUseBagItemList is touched.
		iRet = stDropList.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stUseBagItemList.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		return iRet;
	}



} // end of class CSChlgItemInfo




}

/*
 * Defines five record types that the tsf4g TDR library packs into and unpacks from versioned
 * binary layouts. Each type has a byte-array pack/unpack wrapper that checks the buffer and then
 * calls a stream overload working on TdrWriteBuf or TdrReadBuf. The stream overload resolves
 * cutVer against the type's version constants, then writes or reads fields in one fixed order,
 * skipping any field whose VERSION_ constant is above cutVer. RoleLevelScore nests arrays of
 * LevelScore, LevelTimes and MultiPveDailyLimit behind count fields and passes the resolved cutVer
 * down to every element. Pack and unpack must list fields in the same order, or every later field
 * shifts.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// LevelTimes holds an Int32 level id followed by two Int16 counters; nResetTimes is the only field
/// whose presence depends on the version.
/// </summary>
[Serializable, CLSCompliant(true)]
public class LevelTimes : tsf4g_csharp_interface , IPackable , IUnpackable 
{
	public int iLevelId;
	public Int16 nTimes;
	public Int16 nResetTimes;

    /// <summary>
    /// 实例化一个对象。
    /// </summary>
	public LevelTimes()
	{
	}

	/// <summary>
	/// VERSION_nResetTimes equals CURRVERSION, so nResetTimes appears only when the resolved cutVer
	/// is 20; any lower cutVer drops it from the layout.
	/// </summary>
	public const uint BASEVERSION = 1;
	public const uint CURRVERSION = 20;
	public const uint VERSION_nResetTimes = 20;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
	}

	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
	/// replaced only when packing succeeds, so after an error usedSize still holds the caller's
	/// value.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		// The write buffer is limited to the first size bytes of the array, so packing past that
		// limit ends in an error from the write calls, which is passed back unchanged.
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if(ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// The caller's array reference is replaced with the write buffer's start array, so
			// callers should read the packed bytes from the returned buffer.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 or any value above 20 is treated as 20. A cutVer of 5 is kept, and
		// nResetTimes is then skipped below.
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The field order here (iLevelId, nTimes, nResetTimes) must match unpack exactly, because
		// the layout carries no field tags.
		ret = destBuf.writeInt32(this.iLevelId);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeInt16(this.nTimes);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		if(cutVer >= VERSION_nResetTimes)
		{
			ret = destBuf.writeInt16(this.nResetTimes);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		return ret;
	}

	/// <summary>
	/// Unlike pack, usedSize is set even when unpack fails, and then reports how many bytes were
	/// read before the error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// cutVer is resolved the same way as in pack, so a reader and writer that pass the same
		// cutVer agree on whether nResetTimes is present.
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref this.iLevelId);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt16(ref this.nTimes);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		if(cutVer >= VERSION_nResetTimes)
		{
			ret = srcBuf.readInt16(ref this.nResetTimes);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else
		{
			// Zeroing the missing field keeps a value from an earlier unpack into this same object
			// from surviving an older-version read.
			this.nResetTimes = 0;
		}

		return ret;
	}
} // LevelTimes

/// <summary>
/// MultiPveDailyLimit is two unsigned bytes with a single version, so cutVer only passes the
/// BASEVERSION check and changes nothing in the layout.
/// </summary>
[Serializable, CLSCompliant(true)]
public class MultiPveDailyLimit : tsf4g_csharp_interface , IPackable , IUnpackable 
{
	public byte bDifficultLvl;
	public byte bCurrPlayTimes;

    /// <summary>
    /// 实例化一个对象。
    /// </summary>
	public MultiPveDailyLimit()
	{
	}

	public const uint BASEVERSION = 1;
	public const uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if(ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// bDifficultLvl and bCurrPlayTimes are each written as one UInt8, so their range is 0 to
		// 255.
		ret = destBuf.writeUInt8(this.bDifficultLvl);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeUInt8(this.bCurrPlayTimes);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readUInt8(ref this.bDifficultLvl);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readUInt8(ref this.bCurrPlayTimes);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}
} // MultiPveDailyLimit

/// <summary>
/// RoleLevelScore holds three variable-length arrays, each sent as a count field followed by that
/// many elements, plus scalar totals and credit values, several of them gated by version.
/// </summary>
[Serializable, CLSCompliant(true)]
public class RoleLevelScore : tsf4g_csharp_interface , IPackable , IUnpackable 
{
	/// <summary>
	/// nCnt is the number of astLeves entries in use and must lie within 0..512 for pack or unpack
	/// to succeed.
	/// </summary>
	public Int16 nCnt;
	public LevelScore[] astLeves;
	public int iLastFreshTime;
	/// <summary>
	/// nTimesNum is the number of astTimesList entries in use, also limited to 0..512.
	/// </summary>
	public Int16 nTimesNum;
	public LevelTimes[] astTimesList;
	public int iTotalScore;
	public int iTotalStar;
	public int iPreWeekHighestCredit;
	public int iWeekHighestCredit;
	public int iMaxLevelId;
	public int iHisHighestCredit;
	public int iLastCreditFreshTime;
	/// <summary>
	/// iDifficultyCnt is the number of astDailyLimitDetail entries in use, limited to 0..8, and is
	/// stored as an Int32 rather than an Int16.
	/// </summary>
	public int iDifficultyCnt;
	public MultiPveDailyLimit[] astDailyLimitDetail;

    /// <summary>
    /// 实例化一个对象。
    /// </summary>
	public RoleLevelScore()
	{
		// The constructor fills every array to its full capacity, so a new object can take any
		// in-range count and have its elements set in place without allocating.
		astLeves = new LevelScore[512];
		for(int i=0; i<512; ++i)
		{
			astLeves[i] = new LevelScore();
		}
		astTimesList = new LevelTimes[512];
		for(int i=0; i<512; ++i)
		{
			astTimesList[i] = new LevelTimes();
		}
		astDailyLimitDetail = new MultiPveDailyLimit[8];
		for(int i=0; i<8; ++i)
		{
			astDailyLimitDetail[i] = new MultiPveDailyLimit();
		}
	}

	public const uint BASEVERSION = 1;
	public const uint CURRVERSION = 451;
	/// <summary>
	/// With cutVer 33 the layout includes iLastFreshTime, nTimesNum, astTimesList, iTotalScore and
	/// iTotalStar, but not iLastCreditFreshTime (77) or the difficulty fields (451).
	/// </summary>
	public const uint VERSION_iLastFreshTime = 16;
	public const uint VERSION_nTimesNum = 16;
	public const uint VERSION_astTimesList = 16;
	public const uint VERSION_iTotalScore = 33;
	public const uint VERSION_iTotalStar = 33;
	public const uint VERSION_iLastCreditFreshTime = 77;
	public const uint VERSION_iDifficultyCnt = 451;
	public const uint VERSION_astDailyLimitDetail = 451;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if(ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The count is written before it is range-checked, so an out-of-range nCnt returns an
		// error after its two bytes are already in destBuf.
		ret = destBuf.writeInt16(this.nCnt);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		if(this.nCnt < 0)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(512 < this.nCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// After unpack, astLeves is exactly nCnt long. Raising nCnt later without reallocating the
		// array fails here with TDR_ERR_VAR_ARRAY_CONFLICT.
		if (this.astLeves.Length < this.nCnt)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for(int i=0; i<this.nCnt; ++i)
		{
			// Each element receives the already resolved cutVer, so nested records use a layout
			// version that matches their parent.
			ret = this.astLeves[i].pack(ref destBuf, cutVer);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		// Fields gated by version are written in declaration order. A field is skipped when cutVer
		// is below its constant, so a reader must use the same cutVer to stay aligned.
		if(cutVer >= VERSION_iLastFreshTime)
		{
			ret = destBuf.writeInt32(this.iLastFreshTime);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		if(cutVer >= VERSION_nTimesNum)
		{
			ret = destBuf.writeInt16(this.nTimesNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		// astTimesList shares version 16 with nTimesNum, so the count and its elements are always
		// written together or skipped together.
		if(cutVer >= VERSION_astTimesList)
		{
			if(this.nTimesNum < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if(512 < this.nTimesNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (this.astTimesList.Length < this.nTimesNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for(int i=0; i<this.nTimesNum; ++i)
			{
				ret = this.astTimesList[i].pack(ref destBuf, cutVer);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
		}

		if(cutVer >= VERSION_iTotalScore)
		{
			ret = destBuf.writeInt32(this.iTotalScore);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		if(cutVer >= VERSION_iTotalStar)
		{
			ret = destBuf.writeInt32(this.iTotalStar);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		// These four credit fields have no version gate and sit between the version-16/33 fields
		// and iLastCreditFreshTime, so they are present at every version.
		ret = destBuf.writeInt32(this.iPreWeekHighestCredit);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeInt32(this.iWeekHighestCredit);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeInt32(this.iMaxLevelId);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeInt32(this.iHisHighestCredit);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		if(cutVer >= VERSION_iLastCreditFreshTime)
		{
			ret = destBuf.writeInt32(this.iLastCreditFreshTime);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		if(cutVer >= VERSION_iDifficultyCnt)
		{
			ret = destBuf.writeInt32(this.iDifficultyCnt);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		// Only the first iDifficultyCnt elements are written, at most 8, and only when cutVer
		// reaches 451.
		if(cutVer >= VERSION_astDailyLimitDetail)
		{
			if(this.iDifficultyCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if(8 < this.iDifficultyCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (this.astDailyLimitDetail.Length < this.iDifficultyCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for(int i=0; i<this.iDifficultyCnt; ++i)
			{
				ret = this.astDailyLimitDetail[i].pack(ref destBuf, cutVer);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// As in the other types, usedSize is updated even when unpack fails, which gives the read
	/// position at the failing field.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	/// <summary>
	/// Fields are read in the same order pack writes them, and each count is range-checked before
	/// its array is allocated.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt16(ref this.nCnt);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		if(this.nCnt < 0)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(512 < this.nCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The array is replaced with one exactly nCnt long, which drops the constructor's 512
		// preallocated objects. For nCnt 3, the new array holds 3 fresh LevelScore objects.
		this.astLeves = new LevelScore[this.nCnt];
		for(int i=0; i<this.nCnt; ++i)
		{
			this.astLeves[i] = new LevelScore();
		}
		// All elements are allocated before any is read, so if element i fails, the elements from
		// i onward remain freshly constructed objects.
		for(int i=0; i<this.nCnt; ++i)
		{
			ret = this.astLeves[i].unpack(ref srcBuf, cutVer);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		// Each else branch zeroes a field the older layout lacks, so a reused object never keeps
		// values from a newer read.
		if(cutVer >= VERSION_iLastFreshTime)
		{
			ret = srcBuf.readInt32(ref this.iLastFreshTime);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else
		{
			this.iLastFreshTime = 0;
		}

		if(cutVer >= VERSION_nTimesNum)
		{
			ret = srcBuf.readInt16(ref this.nTimesNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else
		{
			this.nTimesNum = 0;
		}

		// The count has already been read by this point, so the negative and 512 checks guard the
		// allocation against a bad count in the stream.
		if(cutVer >= VERSION_astTimesList)
		{
			if(this.nTimesNum < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if(512 < this.nTimesNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			this.astTimesList = new LevelTimes[this.nTimesNum];
			for(int i=0; i<this.nTimesNum; ++i)
			{
				this.astTimesList[i] = new LevelTimes();
			}
			for(int i=0; i<this.nTimesNum; ++i)
			{
				ret = this.astTimesList[i].unpack(ref srcBuf, cutVer);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
		}
		else
		{
			// This branch runs only when cutVer is below 16, where nTimesNum was just set to 0.
			// The checks pass and the construct loop runs zero times, leaving astTimesList as it
			// was.
			if(this.nTimesNum < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if(512 < this.nTimesNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			for(int i=0; i<this.nTimesNum; ++i)
			{
				ret = this.astTimesList[i].construct();
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

		}

		// iTotalScore and iTotalStar both appear from version 33, so a cutVer between 16 and 32
		// reads them as 0.
		if(cutVer >= VERSION_iTotalScore)
		{
			ret = srcBuf.readInt32(ref this.iTotalScore);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else
		{
			this.iTotalScore = 0;
		}

		if(cutVer >= VERSION_iTotalStar)
		{
			ret = srcBuf.readInt32(ref this.iTotalStar);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else
		{
			this.iTotalStar = 0;
		}

		// These four Int32 credit reads are unconditional and must stay in the same order as in
		// pack.
		ret = srcBuf.readInt32(ref this.iPreWeekHighestCredit);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iWeekHighestCredit);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iMaxLevelId);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref this.iHisHighestCredit);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		// iLastCreditFreshTime appears from version 77 and reads as 0 below that.
		if(cutVer >= VERSION_iLastCreditFreshTime)
		{
			ret = srcBuf.readInt32(ref this.iLastCreditFreshTime);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else
		{
			this.iLastCreditFreshTime = 0;
		}

		// iDifficultyCnt and astDailyLimitDetail both start at version 451, so the count and its
		// array appear together or not at all.
		if(cutVer >= VERSION_iDifficultyCnt)
		{
			ret = srcBuf.readInt32(ref this.iDifficultyCnt);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}
		else
		{
			this.iDifficultyCnt = 0;
		}

		if(cutVer >= VERSION_astDailyLimitDetail)
		{
			if(this.iDifficultyCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if(8 < this.iDifficultyCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The daily-limit array is resized to exactly iDifficultyCnt entries, for example 2
			// entries for a count of 2, replacing the constructor's 8.
			this.astDailyLimitDetail = new MultiPveDailyLimit[this.iDifficultyCnt];
			for(int i=0; i<this.iDifficultyCnt; ++i)
			{
				this.astDailyLimitDetail[i] = new MultiPveDailyLimit();
			}
			for(int i=0; i<this.iDifficultyCnt; ++i)
			{
				ret = this.astDailyLimitDetail[i].unpack(ref srcBuf, cutVer);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
		}
		else
		{
			// Reached only for cutVer below 451, where iDifficultyCnt was just zeroed, so the
			// checks pass and no element is touched.
			if(this.iDifficultyCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if(8 < this.iDifficultyCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			for(int i=0; i<this.iDifficultyCnt; ++i)
			{
				ret = this.astDailyLimitDetail[i].construct();
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

		}

		return ret;
	}
} // RoleLevelScore

/// <summary>
/// RoleSectionScore is a count followed by up to 12 LevelScore elements, with no fields gated by
/// version at its own level.
/// </summary>
[Serializable, CLSCompliant(true)]
public class RoleSectionScore : tsf4g_csharp_interface , IPackable , IUnpackable 
{
	public Int16 nCnt;
	public LevelScore[] astLevels;

    /// <summary>
    /// 实例化一个对象。
    /// </summary>
	public RoleSectionScore()
	{
		// The constructor preallocates all 12 slots, so pack's Length check passes for any nCnt
		// from 0 to 12 on a new object.
		astLevels = new LevelScore[12];
		for(int i=0; i<12; ++i)
		{
			astLevels[i] = new LevelScore();
		}
	}

	public const uint BASEVERSION = 1;
	public const uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if(ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt16(this.nCnt);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		if(this.nCnt < 0)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		// The limit here is 12, not the 512 used by RoleLevelScore, so a count of 13 is rejected
		// with TDR_ERR_REFER_SURPASS_COUNT.
		if(12 < this.nCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astLevels.Length < this.nCnt)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for(int i=0; i<this.nCnt; ++i)
		{
			// Although this type has only version 1, cutVer is still passed to each LevelScore,
			// which resolves it against its own constants.
			ret = this.astLevels[i].pack(ref destBuf, cutVer);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt16(ref this.nCnt);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		if(this.nCnt < 0)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(12 < this.nCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// After unpack astLevels is exactly nCnt long, so a later pack with a larger nCnt needs a
		// larger array first.
		this.astLevels = new LevelScore[this.nCnt];
		for(int i=0; i<this.nCnt; ++i)
		{
			this.astLevels[i] = new LevelScore();
		}
		for(int i=0; i<this.nCnt; ++i)
		{
			ret = this.astLevels[i].unpack(ref srcBuf, cutVer);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
		}

		return ret;
	}
} // RoleSectionScore

/// <summary>
/// ExtraCreditInfo carries a single Int32, iHisHighestCredit, with no version-gated fields.
/// </summary>
[Serializable, CLSCompliant(true)]
public class ExtraCreditInfo : tsf4g_csharp_interface , IPackable , IUnpackable 
{
	public int iHisHighestCredit;

    /// <summary>
    /// 实例化一个对象。
    /// </summary>
	public ExtraCreditInfo()
	{
	}

	public const uint BASEVERSION = 1;
	public const uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if(ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The whole layout is this one Int32, so a successful pack adds only this one field to
		// destBuf.
		ret = destBuf.writeInt32(this.iHisHighestCredit);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || cutVer > CURRVERSION)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// A read error here leaves iHisHighestCredit as returned by readInt32, and the byte-array
		// wrapper still reports the bytes used.
		ret = srcBuf.readInt32(ref this.iHisHighestCredit);
		if(ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}
} // ExtraCreditInfo

}

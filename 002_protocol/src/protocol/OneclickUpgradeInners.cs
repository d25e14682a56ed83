/*
 * Serializes a fixed record of experience, potion, gold, gem and count values that has a
 * variable-length list of OneclickHaveLansInner entries in the middle. pack writes seven 32-bit
 * integers, a 16-bit entry count, that many entries and three more 32-bit integers, and unpack
 * reads them back in the same order. Each inner entry is packed and unpacked by its own methods in
 * the same stream. The count is capped at 50 on both sides, and unpack resizes the array to match
 * it.
 */
using System;using System.Collections.Generic;
using tsf4g_tdr_csharp;
namespace protocol{
//   等级提升附加信息
public class OneclickUpgradeInners : tsf4g_csharp_interface , IPackable , IUnpackable 
{
	/// <summary>
	/// Creates 50 empty entries so that pack can run with any wCount up to 50 on a new object
	/// without extra allocation.
	/// </summary>
	public OneclickUpgradeInners()
	{
		astOneclickHaveLansInner = new OneclickHaveLansInner[(int)50];
		for( int i = 0; i < 50; i++)
		{
			astOneclickHaveLansInner[i] = new OneclickHaveLansInner();
		}
	}
///所需经验值
	public int iNeedConsumExp;
///最大经验药剂数量
	public int iMaxExpHaveNum;
///中级经验药剂数量
	public int iMiddleExpHaveNum;
///小级经验药剂数量
	public int iSmallExpHaveNum;
///所需药剂数量
	public int iNeedSmallExpNum;
///返回的经验值
	public int iReturnExp;
///已有佣兵总数量
	public int iConsumLansCount;
///已有佣兵计数
	public ushort wCount;
///已有佣兵信息
	public OneclickHaveLansInner[] astOneclickHaveLansInner;
///需要消耗的佣兵数量
	public int iNeedLansNum;
///所需金币
	public int iNeedGold;
///所需兵贝
	public int iNeedGem;
	/// <summary>
	/// Both versions are 1, so the clamping in pack and unpack turns any cutVer, including 0, into
	/// 1 before any field is handled.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Does nothing and returns no error; the field values are left as they are.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// Rejects a null or empty buffer, or a size larger than the buffer. usedSize is set only on
	/// success, so a failed pack leaves the caller's count unchanged.
	/// </summary>
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (( buffer == null ) || (buffer.GetLength(0) == 0) ||  (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
// A cutVer of 0 or above CURRVERSION becomes CURRVERSION; for example, 7 becomes 1.
give_cutVer_default_value:
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
check_version_cut:
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iNeedConsumExp);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iMaxExpHaveNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iMiddleExpHaveNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iSmallExpHaveNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iNeedSmallExpNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iReturnExp);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iConsumLansCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt16((System.UInt16)this.wCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// This check runs after the count has been written, so an oversized count still fails the
		// call.
		if (50 < this.wCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// After an unpack with wCount 3 the array has only 3 elements, so raising wCount to 4
		// without replacing the array ends here with TDR_ERR_VAR_ARRAY_CONFLICT.
		if (this.astOneclickHaveLansInner.Length < this.wCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		// Only the first wCount entries go on the wire; with wCount 2, entries 0 and 1 are written
		// and the other 48 are ignored.
		for (int i = 0; i < this.wCount; i++)
		{
			iRet = this.astOneclickHaveLansInner[i].pack( ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		iRet = destBuf.writeInt32((System.Int32)this.iNeedLansNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iNeedGold);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iNeedGem);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}
	/// <summary>
	/// Unlike pack, this sets usedSize even when the read fails, so it then reports how far parsing
	/// got.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (( buffer == null ) || (buffer.GetLength(0) == 0) ||  (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref  buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf,  cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
give_cutVer_default_value:
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
check_version_cut:
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readInt32(ref this.iNeedConsumExp);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iMaxExpHaveNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iMiddleExpHaveNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iSmallExpHaveNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iNeedSmallExpNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iReturnExp);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iConsumLansCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readUInt16(ref this.wCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// A count above 50 stops the read before any array is allocated.
		if (50 < this.wCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Replaces the 50-element array with one of exactly wCount elements, so a count of 0
		// leaves an empty array.
		this.astOneclickHaveLansInner = new OneclickHaveLansInner[(int)this.wCount];
		for( int i = 0; i < this.wCount; i++)
		{
			this.astOneclickHaveLansInner[i] = new OneclickHaveLansInner();
		}
		for (int i = 0; i < this.wCount; i++)
		{
			iRet = this.astOneclickHaveLansInner[i].unpack( ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		// These three values follow the entry list, so they can be read only after every entry has
		// been consumed.
		iRet = srcBuf.readInt32(ref this.iNeedLansNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iNeedGold);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iNeedGem);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}
}
}

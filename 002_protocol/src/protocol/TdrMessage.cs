/*
 * Defines six request and response messages for a crusade start, report and end exchange, each
 * able to write itself into a TDR write buffer and read itself back from a TDR read buffer in one
 * fixed field order. The byte-array pack and unpack overloads check the array, wrap it in a
 * TdrWriteBuf or TdrReadBuf and hand off to the buffer overloads, which do the field-by-field
 * work. Every buffer overload first normalizes cutVer: 0 or anything above the class's CURRVERSION
 * becomes CURRVERSION, and anything below BASEVERSION is rejected. Fields with a VERSION_ constant
 * are on the wire only when cutVer reaches that value, and on unpack an absent field is reset to
 * zero or rebuilt through construct(). Nested structures receive the same normalized cutVer, and
 * the first failing step returns its error at once.
 */
using tsf4g_tdr_csharp;
using protocol;

namespace protocol{
/// <summary>
/// Wire order is ullFriendGid, stItemList, iPlayListCount, then exactly iPlayListCount
/// PlayListDetail entries. It has no version-gated fields, so BASEVERSION and CURRVERSION are both
/// 257 and the only cutVer accepted after normalization is 257.
/// </summary>
public class CSCrusadeStartReq: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public ulong ullFriendGid;
	public CSItemList stItemList;
	public int iPlayListCount;
	/// <summary>
	/// The constructor gives this array 10 slots, but only the first iPlayListCount entries are
	/// packed. Unpack replaces it with an array of exactly iPlayListCount entries, so after an
	/// unpack it can hold fewer than 10 slots.
	/// </summary>
	public PlayListDetail[] astPlayList;
	/// <summary>
	/// BASEVERSION is the lowest cutVer the buffer overloads accept, and CURRVERSION is the value
	/// that replaces a cutVer of 0 or one that is too high.
	/// </summary>
	public static readonly uint BASEVERSION = 257;
	public static readonly uint CURRVERSION = 257;
	public CSCrusadeStartReq()
	{
		stItemList = new CSItemList();
		// Ten slots matches the upper bound that pack and unpack enforce on iPlayListCount, so a
		// freshly built request can send any legal count without resizing.
		astPlayList = new PlayListDetail[10] ;
		for (int i = 0 ; i < 10 ; i++)
		{
			astPlayList[i] = new PlayListDetail();
		}
	}
	/// <summary>
	/// Does no work and always returns TDR_NO_ERROR.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array. Otherwise it wraps the first
	/// size bytes and delegates to the buffer overload. buffer and usedSize are assigned only when
	/// packing succeeds, so on any error usedSize keeps whatever value the caller passed in.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// On success the caller's buffer reference is set from the write buffer's begin
			// pointer, and usedSize gets the number of bytes written.
			buffer = destBuf.getBeginPtr();
	    usedSize = destBuf.getUsedSize();
    }
		return ret;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    // Worked example for this class: cutVer 0 or 900 becomes 257. Because both bounds are 257, any
    // cutVer from 1 to 256 fails with TDR_ERR_CUTVER_TOO_SMALL.
    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


		// Fields are written in declaration order, and unpack reads them in the same order.
		// Reordering a write here without the matching read would misalign every later field.
		ret = (destBuf.writeUInt64((ulong)(this.ullFriendGid)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stItemList.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		// The count is written before it is range-checked. A rejected count therefore returns an
		// error after the friend id, item list and count bytes have already gone into destBuf.
		ret = (destBuf.writeInt32((int)(this.iPlayListCount)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		// The count must lie in 0..10 and must not exceed the current array length. For example, 3
		// with the default 10-slot array passes, 11 gives TDR_ERR_REFER_SURPASS_COUNT, and 5 after
		// an unpack that left a 2-entry array gives TDR_ERR_VAR_ARRAY_CONFLICT.
		if (0 > this.iPlayListCount)
    {
    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }
		if (10 < this.iPlayListCount)
		{
		return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
    if (this.astPlayList.Length < this.iPlayListCount)
    {
     return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
    }
		for (int i = 0 ; i < this.iPlayListCount ; i++)
		{
    ret = this.astPlayList[i].pack(ref destBuf,cutVer);
	  if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		return ret;
	}
	/// <summary>
	/// Applies the same array checks as pack. Unlike pack, it always sets usedSize from the read
	/// buffer, even when unpacking fails, so the caller can see how far reading got.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

		ret = srcBuf.readUInt64(ref this.ullFriendGid);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stItemList.unpack(ref srcBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		// The count is validated to 0..10 before anything is allocated, so an out-of-range value
		// from the wire never sizes the array.
		ret = srcBuf.readInt32(ref this.iPlayListCount);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		if (0 > this.iPlayListCount)
    {
    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }
		if (10 < this.iPlayListCount)
		{
    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    // Any previous entries are discarded. A count of 0 leaves an empty array, and each new entry
    // is constructed before being filled from the buffer.
    this.astPlayList = new PlayListDetail[this.iPlayListCount] ;
		for (int i = 0 ; i < this.iPlayListCount ; i++)
		{
			this.astPlayList[i] = new PlayListDetail();
		}
		for (int i = 0 ; i < this.iPlayListCount ; i++)
		{
    ret = this.astPlayList[i].unpack(ref srcBuf, cutVer);
	  if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		return ret;
	}
}


/// <summary>
/// Response carrying an error code, item list, two unit-info records, two byte ratios, a sequence
/// number and a progress value. Fields appear on the wire according to cutVer. At 300, only iEno,
/// stItemList and ullTCPSequency are sent. At 660, the two unit records and the two bytes are
/// added. From 670, iProgress follows as well.
/// </summary>
public class CSCrusadeStartRes: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iEno;
	public CSItemList stItemList;
  /// <summary>
  /// Each VERSION_ constant is the lowest normalized cutVer at which the field that follows it is
  /// written and read.
  /// </summary>
  public static readonly uint VERSION_stUnitInfo = 651;
	public CrusadeUnitInfo stUnitInfo;
  public static readonly uint VERSION_stUnitFullHpRec = 651;
	public CrusadeUnitInfo stUnitFullHpRec;
  public static readonly uint VERSION_bPlayerBloodAddRadio = 651;
	public byte bPlayerBloodAddRadio;
  public static readonly uint VERSION_bLansBloodAddRadio = 651;
	public byte bLansBloodAddRadio;
	public ulong ullTCPSequency;
  public static readonly uint VERSION_iProgress = 670;
	public int iProgress;
	public static readonly uint BASEVERSION = 257;
	/// <summary>
	/// CURRVERSION is 673 while the highest field version is 670, so every cutVer from 670 through
	/// 673 gives the same field set here.
	/// </summary>
	public static readonly uint CURRVERSION = 673;
	public CSCrusadeStartRes()
	{
		stItemList = new CSItemList();
		stUnitInfo = new CrusadeUnitInfo();
		stUnitFullHpRec = new CrusadeUnitInfo();
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
	    usedSize = destBuf.getUsedSize();
    }
		return ret;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    // cutVer 0 or anything above 673 becomes 673, which includes every versioned field. A value
    // from 1 to 256 is rejected.
    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


		ret = (destBuf.writeInt32((int)(this.iEno)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stItemList.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		// The four 651 fields share one threshold, so they are either all present or all absent.
		// They are still checked one by one, and any one of them can fail on its own.
		if (VERSION_stUnitInfo <= cutVer)
    {
		ret = this.stUnitInfo.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		if (VERSION_stUnitFullHpRec <= cutVer)
    {
		ret = this.stUnitFullHpRec.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		if (VERSION_bPlayerBloodAddRadio <= cutVer)
    {
		ret = (destBuf.writeUInt8((byte)(this.bPlayerBloodAddRadio)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		if (VERSION_bLansBloodAddRadio <= cutVer)
    {
		ret = (destBuf.writeUInt8((byte)(this.bLansBloodAddRadio)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		// ullTCPSequency is always written, but its byte position depends on cutVer. Below 651 it
		// comes straight after stItemList. From 651 it comes after both unit records and the two
		// ratio bytes. Reader and writer must therefore use the same cutVer.
		ret = (destBuf.writeUInt64((ulong)(this.ullTCPSequency)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		// iProgress is the only field gated at 670, so a cutVer from 651 to 669 ends the message
		// at ullTCPSequency.
		if (VERSION_iProgress <= cutVer)
    {
		ret = (destBuf.writeInt32((int)(this.iProgress)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		return ret;
	}
	/// <summary>
	/// Same wrapper as pack's counterpart: the array is checked, a TdrReadBuf covers size bytes,
	/// and usedSize is reported whatever the result.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

		ret = srcBuf.readInt32(ref this.iEno);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stItemList.unpack(ref srcBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		// This mirrors pack exactly. When a gated struct is absent, construct() is called on it
		// instead of leaving it untouched, and its error is propagated like an unpack error.
		if (VERSION_stUnitInfo <= cutVer)
    {
		ret = this.stUnitInfo.unpack(ref srcBuf, cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
    else
		{
		ret = this.stUnitInfo.construct();
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		if (VERSION_stUnitFullHpRec <= cutVer)
    {
		ret = this.stUnitFullHpRec.unpack(ref srcBuf, cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
    else
		{
		ret = this.stUnitFullHpRec.construct();
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		if (VERSION_bPlayerBloodAddRadio <= cutVer)
    {
		ret = srcBuf.readUInt8(ref this.bPlayerBloodAddRadio);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
    else
		{
		// Absent scalars are set to 0, so a reused object does not keep values from a previous
		// message read at a higher cutVer.
		bPlayerBloodAddRadio = (0);
		}
		if (VERSION_bLansBloodAddRadio <= cutVer)
    {
		ret = srcBuf.readUInt8(ref this.bLansBloodAddRadio);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
    else
		{
		bLansBloodAddRadio = (0);
		}
		// Read unconditionally, at the position pack used for the same cutVer.
		ret = srcBuf.readUInt64(ref this.ullTCPSequency);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		if (VERSION_iProgress <= cutVer)
    {
		ret = srcBuf.readInt32(ref this.iProgress);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
    else
		{
		// With cutVer below 670 the message carries no progress value, so it reads back as 0.
		iProgress = (0);
		}
		return ret;
	}
}


/// <summary>
/// Report request whose first five fields are always present, followed by chResultType and
/// stStatData, which appear only from cutVer 684. That value is also CURRVERSION, so normalizing 0
/// or any higher value to 684 always includes both.
/// </summary>
public class CSCrusadeReportReq: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iGoldNum;
	public CSItemList stUseItemInfo;
	public CrusadeUnitInfo stUnitInfo;
	public CSChlgBattlInfo stBattlInfo;
	public ulong ullTCPSequency;
  /// <summary>
  /// Both gated fields share 684, so a reader at 683 sees the message end right after
  /// ullTCPSequency.
  /// </summary>
  public static readonly uint VERSION_chResultType = 684;
	public sbyte chResultType;
  public static readonly uint VERSION_stStatData = 684;
	public CrusadeStasticData stStatData;
	public static readonly uint BASEVERSION = 257;
	public static readonly uint CURRVERSION = 684;
	public CSCrusadeReportReq()
	{
		stUseItemInfo = new CSItemList();
		stUnitInfo = new CrusadeUnitInfo();
		stBattlInfo = new CSChlgBattlInfo();
		stStatData = new CrusadeStasticData();
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	/// <summary>
	/// Rejects a bad array or size. Otherwise it packs through a TdrWriteBuf and, only on success,
	/// updates buffer and usedSize.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
	    usedSize = destBuf.getUsedSize();
    }
		return ret;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    // cutVer 0 or above 684 becomes 684, and 1..256 is rejected before any byte is written.
    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


		// The nested structures are packed in place between scalars with the normalized cutVer.
		// Each one's own version rules therefore decide how many bytes it adds, and that shifts
		// the position of ullTCPSequency.
		ret = (destBuf.writeInt32((int)(this.iGoldNum)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stUseItemInfo.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stUnitInfo.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stBattlInfo.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeUInt64((ulong)(this.ullTCPSequency)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		if (VERSION_chResultType <= cutVer)
    {
		// chResultType is written as a signed byte, matching the signed read in unpack.
		ret = (destBuf.writeInt8((sbyte)(this.chResultType)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		if (VERSION_stStatData <= cutVer)
    {
		ret = this.stStatData.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		return ret;
	}
	/// <summary>
	/// usedSize is set from the read buffer whether or not unpacking succeeds.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

		// The read order matches pack: gold, item list, unit info, battle info, sequence, then the
		// 684 fields.
		ret = srcBuf.readInt32(ref this.iGoldNum);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stUseItemInfo.unpack(ref srcBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stUnitInfo.unpack(ref srcBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stBattlInfo.unpack(ref srcBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readUInt64(ref this.ullTCPSequency);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		if (VERSION_chResultType <= cutVer)
    {
		ret = srcBuf.readInt8(ref this.chResultType);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
    else
		{
		// Below 684 the result type reads as 0, and stStatData is rebuilt through construct()
		// rather than keeping older contents.
		chResultType = (0);
		}
		if (VERSION_stStatData <= cutVer)
    {
		ret = this.stStatData.unpack(ref srcBuf, cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
    else
		{
		ret = this.stStatData.construct();
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		}
		return ret;
	}
}


/// <summary>
/// Flat response of an int progress followed by a 64-bit sequence number. It has no nested types
/// and no gated fields, so cutVer only goes through the BASEVERSION check.
/// </summary>
public class CSCrusadeReportRes: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iProgress;
	public ulong ullTCPSequency;
	public static readonly uint BASEVERSION = 257;
	public static readonly uint CURRVERSION = 257;
	public CSCrusadeReportRes()
	{
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	/// <summary>
	/// Same checked wrapper as the other messages: failure leaves buffer and usedSize untouched.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
	    usedSize = destBuf.getUsedSize();
    }
		return ret;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    // Both bounds are 257, so after normalization the only accepted cutVer is 257.
    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


		ret = (destBuf.writeInt32((int)(this.iProgress)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeUInt64((ulong)(this.ullTCPSequency)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		return ret;
	}
	/// <summary>
	/// usedSize is reported even if a read fails partway.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

		// The order is progress then sequence, the reverse of how the report request lays out its
		// sequence relative to other fields.
		ret = srcBuf.readInt32(ref this.iProgress);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readUInt64(ref this.ullTCPSequency);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		return ret;
	}
}


/// <summary>
/// End request with gold, item info, battle info and sequence number, none of them gated.
/// CURRVERSION 681 therefore matters only through normalization: cutVer 0 or above 681 is passed to
/// the nested item and battle structures as 681.
/// </summary>
public class CSCrusadeEndReq: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iGoldNum;
	public CSChlgItemInfo stItemInfo;
	public CSChlgBattlInfo stBattlInfo;
	public ulong ullTCPSequency;
	public static readonly uint BASEVERSION = 257;
	public static readonly uint CURRVERSION = 681;
	public CSCrusadeEndReq()
	{
		stItemInfo = new CSChlgItemInfo();
		stBattlInfo = new CSChlgBattlInfo();
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	/// <summary>
	/// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or a size past its end.
	/// Otherwise it delegates to the buffer overload.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
	    usedSize = destBuf.getUsedSize();
    }
		return ret;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    // For example, cutVer 700 becomes 681 before it reaches stItemInfo and stBattlInfo, and cutVer
    // 200 fails without writing.
    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


		ret = (destBuf.writeInt32((int)(this.iGoldNum)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		// Nested structures are packed with the normalized cutVer, so their sizes can vary with it
		// and shift ullTCPSequency.
		ret = this.stItemInfo.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stBattlInfo.pack(ref destBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeUInt64((ulong)(this.ullTCPSequency)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		return ret;
	}
	/// <summary>
	/// Always reports usedSize from the read buffer, including after an error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

		// Reads in the same order pack writes, with the normalized cutVer passed to both nested
		// structures.
		ret = srcBuf.readInt32(ref this.iGoldNum);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stItemInfo.unpack(ref srcBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = this.stBattlInfo.unpack(ref srcBuf,cutVer);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readUInt64(ref this.ullTCPSequency);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		return ret;
	}
}


/// <summary>
/// Flat end-of-crusade result: six 32-bit integers followed by three bytes, with no nested types
/// and no gated fields. A cutVer of 257 after normalization is the only one accepted.
/// </summary>
public class CSCrusadeEndRes: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iScore;
	public int iTotalScore;
	public int iWeekMaxScore;
	public int iMaxScore;
	public int iGoldNum;
	public int iTotalGold;
	public byte bPlatVip;
	public byte bAddFacor;
	public byte bIsGoldNumMax;
	public static readonly uint BASEVERSION = 257;
	public static readonly uint CURRVERSION = 257;
	public CSCrusadeEndRes()
	{
	}
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	/// <summary>
	/// Checks the array, then packs through a TdrWriteBuf. buffer and usedSize change only on
	/// success.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
	    usedSize = destBuf.getUsedSize();
    }
		return ret;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	{
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    // Both bounds are 257, so 0 or any larger value becomes 257 and 1..256 is rejected.
    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


		// Written as the scores, then the gold values, then the three byte flags. unpack must keep
		// this exact order.
		ret = (destBuf.writeInt32((int)(this.iScore)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeInt32((int)(this.iTotalScore)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeInt32((int)(this.iWeekMaxScore)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeInt32((int)(this.iMaxScore)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeInt32((int)(this.iGoldNum)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeInt32((int)(this.iTotalGold)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeUInt8((byte)(this.bPlatVip)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeUInt8((byte)(this.bAddFacor)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = (destBuf.writeUInt8((byte)(this.bIsGoldNumMax)));
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		return ret;
	}
	/// <summary>
	/// usedSize is assigned from the read buffer whether or not the body unpacked fully.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer,  int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    if(cutVer == 0 || cutVer>CURRVERSION)
    {
      cutVer = CURRVERSION;
    }
    if (BASEVERSION > cutVer)
    {
    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

		// A read that fails partway leaves the fields before it updated and the later ones holding
		// their old values.
		ret = srcBuf.readInt32(ref this.iScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readInt32(ref this.iTotalScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readInt32(ref this.iWeekMaxScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readInt32(ref this.iMaxScore);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readInt32(ref this.iGoldNum);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readInt32(ref this.iTotalGold);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readUInt8(ref this.bPlatVip);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readUInt8(ref this.bAddFacor);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		ret = srcBuf.readUInt8(ref this.bIsGoldNumMax);
    if (TdrError.ErrorType.TDR_NO_ERROR != ret) {return ret;};
		return ret;
	}
}

}

/*
 * Encodes and decodes the challenge-mode response messages to and from TDR binary buffers. Each
 * message class writes its fields in a fixed order. Fields with a VERSION_ constant are written
 * only when the cut version is at least that constant, so pack and unpack must use the same cutVer
 * to agree on layout. The byte-array overloads wrap the array in a TdrWriteBuf or TdrReadBuf and
 * delegate to the buffer overloads. CSChlgResData is a union: select maps a selector to one lazily
 * created member, and construct, pack and unpack forward to that member.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// Response carrying five always-present 32-bit ints followed by fields that are version-gated. The
/// unpack order must mirror the pack order exactly.
/// </summary>
public class CSChlgReportRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// pack and unpack call straight into the three nested drop objects, so they are created here
	/// and must not be set to null afterwards.
	/// </summary>
	public CSChlgReportRes ()
	{
		stChlgDropList = new ChlgDropList();
		stChlgEliteDrop = new ChlgEliteDrop();
		stChlgGoblinDrop = new ChlgGoblinDrop();
	}

	/// <summary>
	/// cutVer is clamped to at most CURRVERSION; a request of 0 also means CURRVERSION.
	/// </summary>
	public static readonly uint BASEVERSION = 1; 
	public static readonly uint CURRVERSION = 686;
	/// <summary>
	/// A field is on the wire only when cutVer is at least its VERSION_ value. For example, cutVer
	/// 100 includes the four byte flags and ullTCPSequency but not stChlgDropList (120) or anything
	/// later.
	/// </summary>
	public static readonly uint VERSION_bPlatVip = 76;
	public static readonly uint VERSION_bAddFacor = 76;
	public static readonly uint VERSION_bIsGoldNumMax = 77;
	public static readonly uint VERSION_bIsChlgMoneyMax = 77;
	public static readonly uint VERSION_ullTCPSequency = 98;
	public static readonly uint VERSION_stChlgDropList = 120;
	public static readonly uint VERSION_stChlgEliteDrop = 585;
	public static readonly uint VERSION_stChlgGoblinDrop = 586;
	public static readonly uint VERSION_bPlatLoginAddFactor = 686;
	public int iScore;
	public int iGoldNum;
	public int iChlgMoney;
	public int iTotalScore;
	public int iProgress;
	public byte bPlatVip;
	public byte bAddFacor;
	public byte bIsGoldNumMax;
	public byte bIsChlgMoneyMax;
	public UInt64 ullTCPSequency;
	public ChlgDropList stChlgDropList;
	public ChlgEliteDrop stChlgEliteDrop;
	public ChlgGoblinDrop stChlgGoblinDrop;
	public byte bPlatLoginAddFactor;
	/// <summary>
	/// Reports success without touching any field; it does not reset the object.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
	/// written back only on success, so a failed pack leaves usedSize as the caller passed it.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		// Writing is limited to the first size bytes, so a message longer than that makes a write
		// call fail.
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}	
	
		return ret;
	}

	/// <summary>
	/// Example of the clamping: cutVer 0 or 900 becomes 686, while cutVer 80 is kept and drops
	/// every field added after 80.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		// These five ints have no version gate and are written for every cutVer, in this order.
		ret = destBuf.writeInt32(iScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iGoldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iChlgMoney);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iTotalScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iProgress);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		// The gated fields follow in ascending version order, so a lower cutVer only cuts fields
		// off the end.
		if (VERSION_bPlatVip <= cutVer)
		{		
			ret = destBuf.writeUInt8(bPlatVip);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_bAddFacor <= cutVer)
		{		
			ret = destBuf.writeUInt8(bAddFacor);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_bIsGoldNumMax <= cutVer)
		{		
			ret = destBuf.writeUInt8(bIsGoldNumMax);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_bIsChlgMoneyMax <= cutVer)
		{		
			ret = destBuf.writeUInt8(bIsChlgMoneyMax);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_ullTCPSequency <= cutVer)
		{		
			ret = destBuf.writeUInt64(ullTCPSequency);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		// Nested structs receive the same cutVer, so their own gated fields are trimmed against
		// the same version.
		if (VERSION_stChlgDropList <= cutVer)
		{		
			ret = stChlgDropList.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_stChlgEliteDrop <= cutVer)
		{		
			ret = stChlgEliteDrop.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_stChlgGoblinDrop <= cutVer)
		{		
			ret = stChlgGoblinDrop.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_bPlatLoginAddFactor <= cutVer)
		{		
			ret = destBuf.writeUInt8(bPlatLoginAddFactor);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		
		return ret;
	}

	/// <summary>
	/// usedSize is set even when unpack fails, giving the number of bytes consumed before the
	/// failing read.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	/// <summary>
	/// Reads fields in the same order and under the same version gates as pack. Any read error
	/// returns at once, leaving earlier fields updated and later ones unchanged.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = srcBuf.readInt32(ref iScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iGoldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iChlgMoney);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iTotalScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iProgress);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		if (VERSION_bPlatVip <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bPlatVip);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			// A field absent at this cutVer is zeroed so it doesn't keep a value from an earlier
			// use of this object. The other else branches below do the same.
			bPlatVip = 0;
		}
		if (VERSION_bAddFacor <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bAddFacor);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			bAddFacor = 0;
		}
		if (VERSION_bIsGoldNumMax <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bIsGoldNumMax);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			bIsGoldNumMax = 0;
		}
		if (VERSION_bIsChlgMoneyMax <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bIsChlgMoneyMax);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			bIsChlgMoneyMax = 0;
		}
		if (VERSION_ullTCPSequency <= cutVer)
		{		
			ret = srcBuf.readUInt64(ref ullTCPSequency);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			ullTCPSequency = 0;
		}
		if (VERSION_stChlgDropList <= cutVer)
		{		
			ret = stChlgDropList.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			// When the drop list is absent at this version, the nested object's construct is
			// called instead of reading bytes for it.
			ret = stChlgDropList.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_stChlgEliteDrop <= cutVer)
		{		
			ret = stChlgEliteDrop.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			ret = stChlgEliteDrop.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_stChlgGoblinDrop <= cutVer)
		{		
			ret = stChlgGoblinDrop.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			ret = stChlgGoblinDrop.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_bPlatLoginAddFactor <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bPlatLoginAddFactor);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			bPlatLoginAddFactor = 0;
		}
		
		return ret;
	}
}

/// <summary>
/// End-of-challenge response with seven fixed ints, then a count-prefixed reward array of at most
/// 100 entries, then version-gated byte flags.
/// </summary>
public class CSChlgEndRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSChlgEndRes ()
	{
		// Preallocates the full 100 entries so pack can index any count up to the maximum. unpack
		// later replaces this array with one sized to the decoded count.
		astRewards = new CSItemEntry[100];
		for (int i = 0; i < 100; ++i)
		{
			astRewards[i] = new CSItemEntry();
		}
	}

	public static readonly uint BASEVERSION = 1; 
	public static readonly uint CURRVERSION = 686;
	public static readonly uint VERSION_chRewardCnt = 39;
	public static readonly uint VERSION_astRewards = 39;
	public static readonly uint VERSION_bPlatVip = 76;
	public static readonly uint VERSION_bAddFacor = 76;
	public static readonly uint VERSION_bIsGoldNumMax = 77;
	public static readonly uint VERSION_bIsChlgMoneyMax = 77;
	public static readonly uint VERSION_bPlatLoginAddFactor = 686;
	public int iScore;
	public int iTotalScore;
	public int iWeekMaxScore;
	public int iMaxScore;
	public int iGoldNum;
	public int iChlgMoney;
	public int iTotalGold;
	public sbyte chRewardCnt;//个数
	public CSItemEntry[] astRewards;
	public byte bPlatVip;
	public byte bAddFacor;
	public byte bIsGoldNumMax;
	public byte bIsChlgMoneyMax;
	public byte bPlatLoginAddFactor;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}	
	
		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = destBuf.writeInt32(iScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iTotalScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iWeekMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iGoldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iChlgMoney);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(iTotalGold);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		// The count goes out as a signed byte and is followed directly by that many reward
		// entries.
		if (VERSION_chRewardCnt <= cutVer)
		{				
			ret = destBuf.writeInt8(chRewardCnt);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_astRewards <= cutVer)
		{			
			// The count is checked before any entry is written. A negative count or one above 100
			// is rejected, as is a count above the current array length. For example, after
			// unpacking 3 rewards the array has length 3, so setting chRewardCnt to 5 and packing
			// returns TDR_ERR_VAR_ARRAY_CONFLICT.
			if (0 > chRewardCnt)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (100 < chRewardCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (astRewards.Length < chRewardCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Only the first chRewardCnt entries are written; later slots are ignored.
			for (int i = 0; i < chRewardCnt; ++i)
			{
				ret = astRewards[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
				{
					return ret;
				}
			}

		}
		if (VERSION_bPlatVip <= cutVer)
		{		
			ret = destBuf.writeUInt8(bPlatVip);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_bAddFacor <= cutVer)
		{		
			ret = destBuf.writeUInt8(bAddFacor);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_bIsGoldNumMax <= cutVer)
		{		
			ret = destBuf.writeUInt8(bIsGoldNumMax);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_bIsChlgMoneyMax <= cutVer)
		{		
			ret = destBuf.writeUInt8(bIsChlgMoneyMax);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		if (VERSION_bPlatLoginAddFactor <= cutVer)
		{		
			ret = destBuf.writeUInt8(bPlatLoginAddFactor);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		
		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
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
		
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		// Same field order as pack: seven ints, count, rewards, then the byte flags.
		ret = srcBuf.readInt32(ref iScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iTotalScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iWeekMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iGoldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iChlgMoney);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iTotalGold);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		if (VERSION_chRewardCnt <= cutVer)
		{				
			ret = srcBuf.readInt8(ref chRewardCnt);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			// Below version 39 no count is on the wire, so it becomes 0.
			chRewardCnt = 0;
		}
		if (VERSION_astRewards <= cutVer)
		{			
			// A negative count read from the wire is rejected here, before it is used as an array
			// size.
			if (0 > chRewardCnt)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (100 < chRewardCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// The array is reallocated at exactly the decoded count, so after a successful unpack
			// astRewards.Length equals chRewardCnt. A count of 0 gives an empty array.
			astRewards = new CSItemEntry[chRewardCnt];
			for (int i = 0; i < chRewardCnt; ++i)
			{
				astRewards[i] = new CSItemEntry();
			}

			for (int i = 0; i < chRewardCnt; ++i)
			{
				ret = astRewards[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
				{
					return ret;
				}
			}

		}
		else
		{
			// This branch runs only when cutVer is below 39. chRewardCnt has already been zeroed
			// above because both gates are 39, so these checks pass and the loop runs no times.
			if (0 > chRewardCnt)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (100 < chRewardCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			for (int i = 0; i < chRewardCnt; ++i)
			{
				ret = astRewards[i].construct();
				if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
				{
					return ret;
				}
			}

		}
		if (VERSION_bPlatVip <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bPlatVip);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			bPlatVip = 0;
		}
		if (VERSION_bAddFacor <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bAddFacor);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			bAddFacor = 0;
		}
		if (VERSION_bIsGoldNumMax <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bIsGoldNumMax);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			bIsGoldNumMax = 0;
		}
		if (VERSION_bIsChlgMoneyMax <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bIsChlgMoneyMax);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			bIsChlgMoneyMax = 0;
		}
		if (VERSION_bPlatLoginAddFactor <= cutVer)
		{		
			ret = srcBuf.readUInt8(ref bPlatLoginAddFactor);
			if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
			{
				return ret;
			}
		}
		else
		{
			bPlatLoginAddFactor = 0;
		}
		
		return ret;
	}
}

/// <summary>
/// Response holding a single int. Its CURRVERSION is 1 and it has no gated fields, so every
/// accepted cutVer yields the same four bytes.
/// </summary>
public class CSChlgNextRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSChlgNextRes ()
	{
	}

	public static readonly uint BASEVERSION = 1; 
	public static readonly uint CURRVERSION = 1;
	public int iCurProcess;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}	
	
		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = destBuf.writeInt32(iCurProcess);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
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
		
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = srcBuf.readInt32(ref iCurProcess);
		if (TdrError.ErrorType.TDR_NO_ERROR!= ret)
		{
			return ret;
		}
		
		return ret;
	}
}

/// <summary>
/// Union of challenge responses. It puts no selector or tag on the wire, so the caller must supply
/// the same selector to pack and unpack.
/// </summary>
public class CSChlgResData
{
	public CSChlgResData ()
	{
	}

	public static readonly uint BASEVERSION = 1; 
	public static readonly uint CURRVERSION = 686;
	public static readonly uint VERSION_stChlgStartGame = 98;
	public static readonly uint VERSION_stChlgGetDisableItemsFlag = 198;
	public static readonly uint VERSION_stChlgStartGame2 = 300;
	public static readonly uint VERSION_stChlgStateExRes = 623;
	public ChlgState stGetStat;
	public CSChlgStartGameRes stChlgStartGame;
	public CSChlgReBornRes stChlgReBornRes;
	public CSChlgReportRes stChlgReportRes;
	public CSChlgEndRes stChlgEndRes;
	public CSChlgNextRes stChlgNextRes;
	public ChlgLevelList stGetLevelList;
	public CSChlgDisableItemsFlagRes stChlgGetDisableItemsFlag;
	public CSChlgStartGame2Res stChlgStartGame2;
	public CSChlgStateExRes stChlgStateExRes;
	/// <summary>
	/// Maps selectors 1 through 11 to cases 0 through 10. For example, selector 4 gives case 3 and
	/// returns stChlgReportRes. The member is created on first request and the same instance is
	/// reused afterwards. Selector 8 (case 7) and any value outside 1..11 return null.
	/// </summary>
	public tsf4g_csharp_interface select(Int64 selector)
	{
		Int64 selectorValue = selector;
		if (selectorValue >= 1 && selectorValue <= 11)
		{
			switch( (int)(selectorValue - 1))
			{
				case 0:
				{
					if (stGetStat == null)
					{
						stGetStat = new ChlgState();
					}

					return stGetStat;
				}
				case 1:
				{
					if (stChlgStartGame == null)
					{
						stChlgStartGame = new CSChlgStartGameRes();
					}

					return stChlgStartGame;
				}
				case 2:
				{
					if (stChlgReBornRes == null)
					{
						stChlgReBornRes = new CSChlgReBornRes();
					}

					return stChlgReBornRes;
				}
				case 3:
				{
					if (stChlgReportRes == null)
					{
						stChlgReportRes = new CSChlgReportRes();
					}

					return stChlgReportRes;
				}
				case 4:
				{
					if (stChlgEndRes == null)
					{
						stChlgEndRes = new CSChlgEndRes();
					}

					return stChlgEndRes;
				}
				case 5:
				{
					if (stChlgNextRes == null)
					{
						stChlgNextRes = new CSChlgNextRes();
					}

					return stChlgNextRes;
				}
				case 6:
				{
					if (stGetLevelList == null)
					{
						stGetLevelList = new ChlgLevelList();
					}

					return stGetLevelList;
				}
				case 8:
				{
					if (stChlgGetDisableItemsFlag == null)
					{
						stChlgGetDisableItemsFlag = new CSChlgDisableItemsFlagRes();
					}

					return stChlgGetDisableItemsFlag;
				}
				case 9:
				{
					if (stChlgStartGame2 == null)
					{
						stChlgStartGame2 = new CSChlgStartGame2Res();
					}

					return stChlgStartGame2;
				}
				case 10:
				{
					if (stChlgStateExRes == null)
					{
						stChlgStateExRes = new CSChlgStateExRes();
					}

					return stChlgStateExRes;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// For a selector that select maps to null, nothing is constructed and success is returned.
	/// </summary>
	public TdrError.ErrorType construct(Int64 selector)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface formerr = select(selector);
		if (formerr != null)
		{
			return formerr.construct();
		}
		return ret;
	}

	/// <summary>
	/// Same wrapping as the message classes: buffer and usedSize are updated only when pack
	/// succeeds.
	/// </summary>
	public TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(selector, ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}	
	
		return ret;
	}

	/// <summary>
	/// cutVer is clamped against this union's CURRVERSION and then passed on, where the member
	/// clamps it again against its own. For example, selector 6 passes 686 to CSChlgNextRes, which
	/// reduces it to 1.
	/// </summary>
	public TdrError.ErrorType pack(Int64 selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface formerr = select(selector); 
		// A selector with no member writes no bytes and still returns TDR_NO_ERROR.
		if (formerr != null)
		{
			return formerr.pack(ref destBuf, cutVer);
		}
		return ret;
	}

	/// <summary>
	/// usedSize is taken from the read buffer whether or not unpack succeeded.
	/// </summary>
	public TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	/// <summary>
	/// Decodes into the member chosen by the selector, creating it if needed. A selector with no
	/// member reads nothing and returns TDR_NO_ERROR.
	/// </summary>
	public TdrError.ErrorType unpack(Int64 selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface formerr = select(selector); 
		if (formerr != null)
		{
			return formerr.unpack(ref srcBuf, cutVer);
		}
		return ret;
	}
}

}

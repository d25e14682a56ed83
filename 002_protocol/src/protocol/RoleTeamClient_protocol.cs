/*
 * Defines message and configuration records that turn into bytes through TdrWriteBuf and come back
 * through TdrReadBuf. Fields go in declaration order, and work stops at the first error code that
 * is not TDR_NO_ERROR. Each class has a byte-array pack/unpack pair, which checks the array and
 * wraps it, and a buffer-level pair, which does the real work and is also how records nest, as
 * LmCommCfg does with its StepOpenTime entries. Every buffer-level method first resolves the cut
 * version: zero or anything above CURRVERSION becomes CURRVERSION, and a result below BASEVERSION
 * is rejected. Reader and writer must use the same cut version, since pack writes only field
 * values and no tags.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	//CSRoleSetOBFlagReq
	public class CSRoleSetOBFlagReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// With BASEVERSION and CURRVERSION both 1, every incoming cutVer resolves to 1, so
		/// TDR_ERR_CUTVER_TOO_SMALL cannot actually be returned by this class.
		/// </summary>
		public readonly static  uint BASEVERSION = 1;
		public readonly static  uint CURRVERSION = 1;
		/// <summary>
		/// Sent as one signed byte with no range check, so any sbyte value round-trips unchanged.
		/// </summary>
		public sbyte chOBForBidFlag; 

		public CSRoleSetOBFlagReq()
		{
		}

		/// <summary>
		/// Does no work and always reports success; field defaults come from the constructor and
		/// field initializers instead.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}


		/// <summary>
		/// Byte-array entry point: a null or empty array, or a size larger than the array, gives
		/// TDR_ERR_INVALID_BUFFER_PARAMETER before anything is written. Only the first size bytes
		/// are handed to the write buffer.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// Runs only on success, so after a failed pack the caller's buffer reference and
				// usedSize keep the values they had before the call.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			// Cut version 0 means latest, and a version newer than this class knows is clamped
			// down; for example, 7 becomes 1 here.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// chOBForBidFlag
			ret = destBuf.writeInt8((sbyte)chOBForBidFlag);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
		{
			// Same argument checks as pack, applied to the array being read.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			// Unlike pack, usedSize is assigned even when unpack fails, giving the read buffer's
			// used size at the point unpack returned.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// chOBForBidFlag
			ret = srcBuf.readInt8(ref chOBForBidFlag);
			// On a short or failed read the error from the read buffer is passed straight back;
			// chOBForBidFlag may then hold whatever value it had before.
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}
	}

	//CSRoleSetOBFlagRsp
	public class CSRoleSetOBFlagRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Like the request, both versions are 1, so every cutVer resolves to 1.
		/// </summary>
		public readonly static  uint BASEVERSION = 1;
		public readonly static  uint CURRVERSION = 1;
		/// <summary>
		/// On the wire this 32-bit error number comes first, then the one-byte flag; unpack must
		/// read them in the same order.
		/// </summary>
		public int iErrNo; 
		public sbyte chCurrOBForBidFlag; 

		public CSRoleSetOBFlagRsp()
		{
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}


		public TdrError.ErrorType pack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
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

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iErrNo
			ret = destBuf.writeInt32((Int32)iErrNo);
			// If writing the error number fails, the flag is never written and that write error is
			// returned.
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// chCurrOBForBidFlag
			ret = destBuf.writeInt8((sbyte)chCurrOBForBidFlag);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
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

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iErrNo
			ret = srcBuf.readInt32(ref iErrNo);
			// A failure here leaves chCurrOBForBidFlag untouched, since it is read only after
			// iErrNo succeeds.
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// chCurrOBForBidFlag
			ret = srcBuf.readInt8(ref chCurrOBForBidFlag);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}
	}

	//StepOpenTime
	public class StepOpenTime : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Two unsigned 32-bit values, begin then end. Neither pack nor unpack compares them, so an
		/// end earlier than the begin passes through unchanged.
		/// </summary>
		public readonly static  uint BASEVERSION = 1;
		public readonly static  uint CURRVERSION = 1;
		public uint dwDayBeginTime; /* 从某天的某个时间开始 */
		public uint dwDayEndTime; /* 到某天的某时间 */

		public StepOpenTime()
		{
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}


		public TdrError.ErrorType pack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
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

		/// <summary>
		/// Also called directly by LmCommCfg for each array entry, with LmCommCfg's
		/// already-resolved cut version; a value such as 529 is clamped back to 1 here.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// dwDayBeginTime
			ret = destBuf.writeUInt32((UInt32)dwDayBeginTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// dwDayEndTime
			ret = destBuf.writeUInt32((UInt32)dwDayEndTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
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

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// dwDayBeginTime
			ret = srcBuf.readUInt32(ref dwDayBeginTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// dwDayEndTime
			ret = srcBuf.readUInt32(ref dwDayEndTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}
	}

	//LmCommCfg
	public class LmCommCfg : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public readonly static  uint BASEVERSION = 1;
		/// <summary>
		/// CURRVERSION 529 is the default cut version when callers pass 0, so by default both
		/// version-gated fields below are written and read.
		/// </summary>
		public readonly static  uint CURRVERSION = 529;
		/// <summary>
		/// A gated field is packed and unpacked only when the resolved cutVer is at least this
		/// value. For example, cutVer 524 to 528 includes szAwardDescription but not iFreshGodTime,
		/// and 1 to 523 includes neither.
		/// </summary>
		public readonly static  uint VERSION_szAwardDescription = 524;
		public readonly static  uint VERSION_iFreshGodTime = 529;
		/// <summary>
		/// Each LENGTH is the array capacity including the terminating zero. Pack rejects a text
		/// length equal to or above it, so szLmName carries at most 63 bytes of text; unpack
		/// rejects a length prefix above it.
		/// </summary>
		public readonly static  uint LENGTH_szLmName = 64;
		public readonly static  uint LENGTH_szNamePicture = 255;
		public readonly static  uint LENGTH_szRewardPicture = 255;
		public readonly static  uint LENGTH_szAwardDescription = 256;
		public byte[] szLmName; 
		public uint dwBeginTime; 
		public uint dwEndTime; 
		public uint dwRewardTime; /* 领取奖励时间 */
		public uint dwApplyBeginTime; /* 除了战斗力直接参赛外，战斗力不够的可以申请参赛的时间 */
		public uint dwApplyEndTime; 
		/// <summary>
		/// Number of astStepOpenTime entries actually sent; it must be 0 to 5 and not more than the
		/// array's current length.
		/// </summary>
		public int iCount; 
		public StepOpenTime[] astStepOpenTime; /* 可参赛的时间设置，可有多个时间段 */
		public int iPlaceCount; /* 最多可以选择多少个据点0 */
		public int iMilitaryRankLevel; /* 默认军衔宝箱 奖励在具体的城堡宝箱中设置 */
		/// <summary>
		/// These initializers run before the constructor, which then replaces each of these arrays
		/// with a new one of the same size.
		/// </summary>
		public byte[] szNamePicture = new byte[LENGTH_szNamePicture]; 
		public byte[] szRewardPicture = new byte[LENGTH_szRewardPicture]; 
		public byte[] szAwardDescription = new byte[LENGTH_szAwardDescription]; /* 奖励说明 */
		public int iFreshGodTime; /* 建筑开放时间到该界面更新玩家城主 */

		/// <summary>
		/// Prepares every string as zero-filled, so cstrlen gives 0 and an untouched instance packs
		/// each string as a length prefix of 1 followed by a single zero byte. It also creates five
		/// StepOpenTime entries, so a caller can fill up to five and set iCount without allocating.
		/// </summary>
		public LmCommCfg()
		{
			szLmName = new byte[64];
			for (int i=0; i<64; i++)
			{
				szLmName[i] = (byte)0;
			}
			// Five matches the hard upper bound that pack and unpack check on iCount.
			astStepOpenTime = new StepOpenTime[5];
			for (int i=0; i<astStepOpenTime.Length; i++)
			{
				astStepOpenTime[i] = new StepOpenTime();
			}
			szNamePicture = new byte[255];
			for (int i=0; i<255; i++)
			{
				szNamePicture[i] = (byte)0;
			}
			szRewardPicture = new byte[255];
			for (int i=0; i<255; i++)
			{
				szRewardPicture[i] = (byte)0;
			}
			szAwardDescription = new byte[256];
			for (int i=0; i<256; i++)
			{
				szAwardDescription[i] = (byte)0;
			}
			// Zero is the same value unpack assigns when the cut version is below
			// VERSION_iFreshGodTime.
			iFreshGodTime = (int)0;
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}


		public TdrError.ErrorType pack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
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

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// szLmName
			int stringLenPos = destBuf.getUsedSize();
			// String layout: remember the current offset, reserve four bytes for a length prefix,
			// write the text and a zero byte, then patch the prefix with the bytes written after
			// it. For example, "abc" has cstrlen 3, writes 3 bytes plus the terminator, so
			// stringSize is 4 and the field takes 8 bytes in all.
			ret = destBuf.reserve(sizeof(uint));
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			int stringBeginPos = destBuf.getUsedSize();
			int cstringLen = TdrTypeUtil.cstrlen(szLmName);
			// cstrlen stops at the first zero byte, so anything after it in the array is never
			// sent. Text of 64 bytes is rejected and 63 is accepted, leaving room for the
			// terminator.
			if (cstringLen >= LENGTH_szLmName)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			ret = destBuf.writeCString(szLmName, cstringLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeUInt8((byte)0);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			int stringSize = destBuf.getUsedSize() - stringBeginPos;
			// This overload takes a position and fills the slot reserved earlier with the size now
			// known.
			ret = destBuf.writeUInt32((UInt32)stringSize, stringLenPos);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// dwBeginTime
			ret = destBuf.writeUInt32((UInt32)dwBeginTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// dwEndTime
			ret = destBuf.writeUInt32((UInt32)dwEndTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// dwRewardTime
			ret = destBuf.writeUInt32((UInt32)dwRewardTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// dwApplyBeginTime
			ret = destBuf.writeUInt32((UInt32)dwApplyBeginTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// dwApplyEndTime
			ret = destBuf.writeUInt32((UInt32)dwApplyEndTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// iCount
			ret = destBuf.writeInt32((Int32)iCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// The count is written before its range is checked. A rejected count therefore returns
			// an error after four bytes already went into destBuf; the byte-array pack then leaves
			// the caller's buffer and usedSize unchanged.
			if (0 > iCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (5 < iCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Catches an array shorter than iCount, for example after unpack has reallocated it to
			// two entries and a caller then sets iCount to 3.
			if (astStepOpenTime.Length < iCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// astStepOpenTime
			for (int cunt = 0; cunt < iCount; cunt++)
			{
				// Only the first iCount entries are written; any later entries in the array are
				// ignored.
				ret = astStepOpenTime[cunt].pack(ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// iPlaceCount
			ret = destBuf.writeInt32((Int32)iPlaceCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// iMilitaryRankLevel
			ret = destBuf.writeInt32((Int32)iMilitaryRankLevel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// szNamePicture
			stringLenPos = destBuf.getUsedSize();
			// Same layout as szLmName, with a limit of 255, so at most 254 bytes of text.
			ret = destBuf.reserve(sizeof(uint));
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			stringBeginPos = destBuf.getUsedSize();
			cstringLen = TdrTypeUtil.cstrlen(szNamePicture);
			if (cstringLen >= LENGTH_szNamePicture)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			ret = destBuf.writeCString(szNamePicture, cstringLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeUInt8((byte)0);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			stringSize = destBuf.getUsedSize() - stringBeginPos;
			ret = destBuf.writeUInt32((UInt32)stringSize, stringLenPos);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// szRewardPicture
			stringLenPos = destBuf.getUsedSize();
			// Same layout again for szRewardPicture, also limited to 254 bytes of text.
			ret = destBuf.reserve(sizeof(uint));
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			stringBeginPos = destBuf.getUsedSize();
			cstringLen = TdrTypeUtil.cstrlen(szRewardPicture);
			if (cstringLen >= LENGTH_szRewardPicture)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			ret = destBuf.writeCString(szRewardPicture, cstringLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeUInt8((byte)0);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			stringSize = destBuf.getUsedSize() - stringBeginPos;
			ret = destBuf.writeUInt32((UInt32)stringSize, stringLenPos);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// szAwardDescription
			if (VERSION_szAwardDescription <= cutVer)
			{
				// Below version 524 nothing for this field is written, not even a length prefix,
				// so iFreshGodTime or the end of the record follows szRewardPicture directly.
				stringLenPos = destBuf.getUsedSize();
				ret = destBuf.reserve(sizeof(uint));
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				stringBeginPos = destBuf.getUsedSize();
				cstringLen = TdrTypeUtil.cstrlen(szAwardDescription);
				if (cstringLen >= LENGTH_szAwardDescription)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}

				ret = destBuf.writeCString(szAwardDescription, cstringLen);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				ret = destBuf.writeUInt8((byte)0);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				stringSize = destBuf.getUsedSize() - stringBeginPos;
				ret = destBuf.writeUInt32((UInt32)stringSize, stringLenPos);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

			}

			// iFreshGodTime
			if (VERSION_iFreshGodTime <= cutVer)
			{
				// Only from version 529 do these four extra bytes follow the description.
				ret = destBuf.writeInt32((Int32)iFreshGodTime);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

			}


			return ret;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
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
			// Fields are assigned as they are read, so a failure part-way leaves earlier fields
			// updated and later fields untouched.
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// szLmName
			uint szLmNameStrLen = 0;
			ret = srcBuf.readUInt32(ref szLmNameStrLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}

			// The prefix must fit in the bytes still unread before any array is grown or filled,
			// so a prefix claiming more data than exists fails here.
			if (szLmNameStrLen > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			// The array is only grown, to exactly the prefix size, and never shrunk; a prefix
			// above 64 is rejected. Because the constructor already allocates 64, growth happens
			// only if a caller has put a shorter array in the field.
			if (szLmNameStrLen > szLmName.GetLength(0))
			{
				if (szLmNameStrLen <= LENGTH_szLmName)
				{
					szLmName = new byte[szLmNameStrLen];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}

			}

			// A zero prefix is refused because every packed string carries at least its
			// terminating zero.
			if (1 > szLmNameStrLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

			ret = srcBuf.readCString(ref szLmName, (int)szLmNameStrLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// Two checks follow: the last byte must be zero, and the first zero must be that last
			// byte. For example, prefix 4 with bytes "ab", 0, 0 passes the first check, but
			// cstrlen 2 plus 1 gives 3, not 4, so TDR_ERR_STR_LEN_CONFLICT is returned.
			if (szLmName[szLmNameStrLen - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			int cstringszLmNameStrLen = TdrTypeUtil.cstrlen(szLmName) + 1;
			if (szLmNameStrLen != cstringszLmNameStrLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// dwBeginTime
			ret = srcBuf.readUInt32(ref dwBeginTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// dwEndTime
			ret = srcBuf.readUInt32(ref dwEndTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// dwRewardTime
			ret = srcBuf.readUInt32(ref dwRewardTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// dwApplyBeginTime
			ret = srcBuf.readUInt32(ref dwApplyBeginTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// dwApplyEndTime
			ret = srcBuf.readUInt32(ref dwApplyEndTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// iCount
			ret = srcBuf.readInt32(ref iCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// Same bounds as pack. The count has already been consumed from the buffer when either
			// check fails.
			if (0 > iCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (5 < iCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Replaces the array with exactly iCount new entries and drops the old ones. After
			// unpack, Length can be below 5, so a later pack with a larger iCount returns
			// TDR_ERR_VAR_ARRAY_CONFLICT unless the array is enlarged first.
			astStepOpenTime = new StepOpenTime[iCount];
			for (int i=0; i<iCount; i++)
			{
				astStepOpenTime[i] = new StepOpenTime();
			}
			// astStepOpenTime
			for (int cunt = 0; cunt < iCount; cunt++)
			{
				// Each entry reads with LmCommCfg's resolved cut version, which StepOpenTime
				// clamps to its own version 1.
				ret = astStepOpenTime[cunt].unpack(ref srcBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// iPlaceCount
			ret = srcBuf.readInt32(ref iPlaceCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// iMilitaryRankLevel
			ret = srcBuf.readInt32(ref iMilitaryRankLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// szNamePicture
			uint szNamePictureStrLen = 0;
			ret = srcBuf.readUInt32(ref szNamePictureStrLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}

			// szNamePicture follows the same prefix, growth, terminator and embedded-zero checks
			// as szLmName, with a limit of 255.
			if (szNamePictureStrLen > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			if (szNamePictureStrLen > szNamePicture.GetLength(0))
			{
				if (szNamePictureStrLen <= LENGTH_szNamePicture)
				{
					szNamePicture = new byte[szNamePictureStrLen];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}

			}

			if (1 > szNamePictureStrLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

			ret = srcBuf.readCString(ref szNamePicture, (int)szNamePictureStrLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			if (szNamePicture[szNamePictureStrLen - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			int cstringszNamePictureStrLen = TdrTypeUtil.cstrlen(szNamePicture) + 1;
			if (szNamePictureStrLen != cstringszNamePictureStrLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// szRewardPicture
			uint szRewardPictureStrLen = 0;
			ret = srcBuf.readUInt32(ref szRewardPictureStrLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}

			// szRewardPicture follows the same string checks, also limited to 255.
			if (szRewardPictureStrLen > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			if (szRewardPictureStrLen > szRewardPicture.GetLength(0))
			{
				if (szRewardPictureStrLen <= LENGTH_szRewardPicture)
				{
					szRewardPicture = new byte[szRewardPictureStrLen];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}

			}

			if (1 > szRewardPictureStrLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

			ret = srcBuf.readCString(ref szRewardPicture, (int)szRewardPictureStrLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			if (szRewardPicture[szRewardPictureStrLen - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			int cstringszRewardPictureStrLen = TdrTypeUtil.cstrlen(szRewardPicture) + 1;
			if (szRewardPictureStrLen != cstringszRewardPictureStrLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// szAwardDescription
			if (VERSION_szAwardDescription <= cutVer)
			{
				// Below version 524 this block is skipped and szAwardDescription keeps whatever it
				// held before, unlike iFreshGodTime, which is reset below.
				uint szAwardDescriptionStrLen = 0;
				ret = srcBuf.readUInt32(ref szAwardDescriptionStrLen);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
				{
					return ret;
				}

				if (szAwardDescriptionStrLen > srcBuf.getLeftSize())
				{
					return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
				}

				if (szAwardDescriptionStrLen > szAwardDescription.GetLength(0))
				{
					if (szAwardDescriptionStrLen <= LENGTH_szAwardDescription)
					{
						szAwardDescription = new byte[szAwardDescriptionStrLen];
					}
					else
					{
						return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
					}

				}

				if (1 > szAwardDescriptionStrLen)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
				}

				ret = srcBuf.readCString(ref szAwardDescription, (int)szAwardDescriptionStrLen);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				if (szAwardDescription[szAwardDescriptionStrLen - 1] != 0)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}

				int cstringszAwardDescriptionStrLen = TdrTypeUtil.cstrlen(szAwardDescription) + 1;
				if (szAwardDescriptionStrLen != cstringszAwardDescriptionStrLen)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}

			}

			// iFreshGodTime
			if (VERSION_iFreshGodTime <= cutVer)
			{
				// Read only from version 529, matching the four bytes pack adds at that version.
				ret = srcBuf.readInt32(ref iFreshGodTime);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}

			} 
			else 
			{
				// For older cut versions the field is reset to 0, so a value from an earlier
				// unpack does not linger.
				iFreshGodTime = (int)0;
			}


			return ret;
		}
	}

	//LmReward
	public class LmReward : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Three signed 32-bit values, iID, iRevID and iNum in that order, with no range checks;
		/// both versions are 1, so every cutVer resolves to 1.
		/// </summary>
		public readonly static  uint BASEVERSION = 1;
		public readonly static  uint CURRVERSION = 1;
		public int iID; 
		public int iRevID; 
		public int iNum; 

		public LmReward()
		{
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}


		public TdrError.ErrorType pack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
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

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iID
			ret = destBuf.writeInt32((Int32)iID);
			// A failed write of iID stops before iRevID and iNum, and the byte-array pack then
			// reports the error without touching usedSize.
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// iRevID
			ret = destBuf.writeInt32((Int32)iRevID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// iNum
			ret = destBuf.writeInt32((Int32)iNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, 
			ref int usedSize, uint cutVer)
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
			// As in the other classes, fields read before a failure keep their new values.
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iID
			ret = srcBuf.readInt32(ref iID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// iRevID
			ret = srcBuf.readInt32(ref iRevID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// iNum
			ret = srcBuf.readInt32(ref iNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}
	}
}

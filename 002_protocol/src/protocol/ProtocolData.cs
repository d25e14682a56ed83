/*
 * These classes turn match result, reminder and history messages to and from a flat byte stream
 * using the tsf4g_tdr_csharp read and write buffers. Each class pairs two pack overloads and two
 * unpack overloads. The byte[] overload checks the array, wraps it in a TdrWriteBuf or TdrReadBuf,
 * and hands off to the buffer overload, which does the field-by-field work. Both directions first
 * clamp cutVer against the class's version constants. They then visit fields in the same fixed
 * order and stop at the first error code, so any change to the field order must be made in pack
 * and unpack together. Strings go out with a 4-byte length prefix and a trailing zero. Arrays go
 * out after a count that is checked against a fixed cap.
 */
using System;

namespace protocol{
	/// <summary>
	/// One player's result entry. On the wire it is a UInt64 id, seven Int32 values, one byte, one
	/// Int16, two length-prefixed strings, the nested award info, and finally iWeaponSkinAvatarId,
	/// which is present only for version 505 or higher.
	/// </summary>
	public class MttResultItem : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public UInt64 ullRoleID;
		public Int32 iLevel;
		public Int32 iVipLevel;
		public Int32 iMttState;
		public Int32 iMttScore;
		public Int32 iRankResult;
		public Int32 iAvatarResId;
		public Int32 iWeaponResID;
		public Byte bWeaponQuality;
		public Int16 nWeaponLevel;
		/// <summary>
		/// These are zero-terminated byte buffers, not .NET strings. The constructor sizes them to
		/// their LENGTH_ limits. Unpack may swap in a new array whose length is exactly the
		/// received length, including the terminator.
		/// </summary>
		public byte[]	szPlayerName;
		public byte[]	szPicture;
		public MttAwardInfo stAwardInfo;
		public Int32 iWeaponSkinAvatarId;
		/// <summary>
		/// Everything is preallocated so that pack works on a freshly built instance without null
		/// checks. An all-zero name packs as an empty string.
		/// </summary>
		public MttResultItem()
		{
			szPlayerName = new byte[(int)(LENGTH_szPlayerName)];
			szPicture = new byte[(int)(LENGTH_szPicture)];
			stAwardInfo = new MttAwardInfo();
		}
		/// <summary>
		/// These bounds limit the cutVer argument of pack and unpack. A caller's cutVer of 0, or
		/// anything above CURRVERSION, is treated as CURRVERSION.
		/// </summary>
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)505;
		/// <summary>
		/// The skin field is written and read only when the effective cutVer is at least 505. For
		/// example, cutVer 400 leaves it out of the stream, and unpack then sets it to 0. cutVer 0
		/// clamps to 505, so the field is included.
		/// </summary>
		public static readonly uint VERSION_iWeaponSkinAvatarId = (uint)505;
		/// <summary>
		/// These caps include the terminator. pack therefore accepts at most 31 name bytes and 255
		/// picture bytes before the zero.
		/// </summary>
		public static readonly uint LENGTH_szPlayerName = (uint)(32);
		public static readonly uint LENGTH_szPicture = (uint)(256);
		/// <summary>
		/// This method performs no work and always reports success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// It rejects a null or empty array, or a size larger than the array. Only on success are
		/// buffer (from getBeginPtr) and usedSize written back. On any error, usedSize keeps the
		/// caller's value.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0
				|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// It writes the fields in declaration order. Every write returns its error code at once,
		/// so a failure partway leaves a partly filled buffer.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// The version is clamped before anything is written. For example, 0 becomes 505 and
			// 9999 becomes 505, while 300 stays 300.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeUInt64(ullRoleID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32((Int32)(iLevel));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32((Int32)(iVipLevel));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32((Int32)(iMttState));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32((Int32)(iMttScore));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32((Int32)(iRankResult));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32((Int32)(iAvatarResId));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32((Int32)(iWeaponResID));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8(bWeaponQuality);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt16((Int16)(nWeaponLevel));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// A 4-byte slot is reserved for the name's length. The string has to be written before
			// its byte count is known. iSelectOff marks the slot, and iLenOff marks where the
			// string bytes begin.
			int iSelectOff = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			int iLenOff = destBuf.getUsedSize();
			// The length that cstrlen reports must stay below 32, which leaves room for the
			// terminator written below. A 32-byte name with no zero in it fails here with
			// TDR_ERR_STR_LEN_TOO_BIG.
			Int64 iRefed = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPlayerName);
			if (iRefed >= (Int64)LENGTH_szPlayerName)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			// Only iRefed bytes are copied. The zero after the name is not part of this write.
			iRet = destBuf.writeCString(szPlayerName, (int)(iRefed));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The terminator is written on its own. Unpack requires the last counted byte to be
			// zero and rejects the message otherwise.
			iRet = destBuf.writeUInt8(0);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The prefix counts the string bytes plus the terminator and is written back into the
			// reserved slot. For example, "Bob" gives 3 + 1 = 4, so the stream holds 4, 'B', 'o',
			// 'b', 0.
			int iUsedLen = destBuf.getUsedSize() - iLenOff;
			iRet = destBuf.writeUInt32((UInt32)iUsedLen, iSelectOff);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The picture string uses the same reserve, write, and backfill sequence, with its
			// limit of 256.
			int iSelectOff1 = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			int iLenOff7 = destBuf.getUsedSize();
			Int64 iRefed9 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPicture);
			if (iRefed9 >= (Int64)LENGTH_szPicture)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szPicture, (int)(iRefed9));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8(0);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			int iUsedLen10 = destBuf.getUsedSize() - iLenOff7;
			iRet = destBuf.writeUInt32((UInt32)iUsedLen10, iSelectOff1);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The nested award info receives the already clamped cutVer, so its own version checks
			// see the same effective version.
			iRet = stAwardInfo.pack(ref destBuf, cutVer);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// This field comes last, which lets an older layout without it simply end one Int32
			// earlier.
			if (VERSION_iWeaponSkinAvatarId <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(iWeaponSkinAvatarId));
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

			}

			return iRet;
		}

		/// <summary>
		/// usedSize is set whether or not unpack succeeds. After a failure, it reports how far
		/// reading got before stopping.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{

			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		/// <summary>
		/// It reads fields in exactly the order pack writes them. Each read fills the field in
		/// place, so on an error the fields read so far keep their new values.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readUInt64(ref ullRoleID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iLevel);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iVipLevel);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iMttState);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iMttScore);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iRankResult);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iAvatarResId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iWeaponResID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt8(ref bWeaponQuality);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt16(ref nWeaponLevel);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// This reads the 4-byte prefix that pack backfilled for the name.
			UInt32 iLen = (UInt32)0;
			iRet = srcBuf.readUInt32(ref iLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The length is checked against the bytes left before any allocation. A corrupt prefix
			// then fails with TDR_ERR_SHORT_BUF_FOR_READ and does not allocate a large array.
			if (iLen > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			// A new array is allocated only when the received length exceeds the current array.
			// Lengths above 32 are refused. For example, 20 received into the 32-byte array reuses
			// it, while 40 fails with TDR_ERR_STR_LEN_TOO_BIG.
			if (iLen > szPlayerName.GetLength(0))
			{
				if (iLen <= LENGTH_szPlayerName)
				{
					szPlayerName = new byte[(int)(iLen)];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A length of 0 cannot hold the required terminator, so it is rejected before iLen - 1
			// is used as an index below.
			if (1 > iLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szPlayerName, (int)(iLen));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// Two checks must both pass. The last counted byte must be zero, and the first zero
			// must be exactly that byte. For example, a length of 4 with bytes 'B','o',0,0 gives
			// cstrlen 2 + 1 = 3, which is not 4, so the result is TDR_ERR_STR_LEN_CONFLICT.
			if (0 != szPlayerName[iLen - 1])
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			Int64 iRefed = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPlayerName) + 1;
			if (iLen != iRefed)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// The picture string is checked the same way, with its 256-byte cap.
			UInt32 iLen2 = (UInt32)0;
			iRet = srcBuf.readUInt32(ref iLen2);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			if (iLen2 > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			if (iLen2 > szPicture.GetLength(0))
			{
				if (iLen2 <= LENGTH_szPicture)
				{
					szPicture = new byte[(int)(iLen2)];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > iLen2)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szPicture, (int)(iLen2));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			if (0 != szPicture[iLen2 - 1])
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			Int64 iRefed7 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPicture) + 1;
			if (iLen2 != iRefed7)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// The nested award info is read with the same clamped cutVer that pack used for it.
			iRet = stAwardInfo.unpack(ref srcBuf, cutVer);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// When the version is below 505 the field is absent from the stream. It is set to 0 so
			// that a value from an earlier unpack into this object does not carry over.
			if (VERSION_iWeaponSkinAvatarId <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iWeaponSkinAvatarId);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

			}
			else
			{
				iWeaponSkinAvatarId = (Int32)0;
			}

			return iRet;
		}
	}

	/// <summary>
	/// A result response holds a round id, a count, and then that many MttResultItem entries, up to
	/// 12. Each entry carries the same cutVer.
	/// </summary>
	public class CSMttResultRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public UInt64 ullRoundID;
		public Int32 iItemCnt;
		public MttResultItem[] astResultItemList;
		/// <summary>
		/// Twelve items are preallocated so that any iItemCnt from 0 to 12 can be packed on a new
		/// instance.
		/// </summary>
		public CSMttResultRsp()
		{
			astResultItemList = new MttResultItem[12];
			for (int i = 0; i < 12; i++)
			{
				astResultItemList[i] = new MttResultItem();
			}
		}
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)505;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0
				|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeUInt64(ullRoundID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32((Int32)(iItemCnt));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The count is written first and checked afterwards. It must be between 0 and 12, and
			// it must not exceed the current array length.
			if (0 > iItemCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (12 < iItemCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// This check matters after unpack, which shrinks the array to the received count. For
			// example, after receiving 3 items, raising iItemCnt to 5 makes pack return
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astResultItemList.Length < iItemCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Only the first iItemCnt entries are written. Any further preallocated entries are
			// ignored.
			for (int i = 0; i < iItemCnt; i++)
			{
				iRet = astResultItemList[i].pack(ref destBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{

			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readUInt64(ref ullRoundID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iItemCnt);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// These range checks come before the array is rebuilt. A negative count or a count
			// above 12 is refused without allocating anything.
			if (0 > iItemCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (12 < iItemCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// The array is replaced by one of exactly iItemCnt new items. Earlier contents are
			// dropped even if a later item fails to unpack.
			astResultItemList = new MttResultItem[iItemCnt];
			for (int i = 0; i < iItemCnt; i++)
			{
				astResultItemList[i] = new MttResultItem();
			}

			for (int i = 0; i < iItemCnt; i++)
			{
				iRet = astResultItemList[i].unpack(ref srcBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

			}

			return iRet;
		}
	}

	/// <summary>
	/// A reminder notification holds two Int32 values followed by the nested round info. Its
	/// CURRVERSION is 385, so a caller's cutVer of 505 is cut to 385 before the nested type sees
	/// it.
	/// </summary>
	public class CSMttRemindNtf : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public Int32 iReason;
		public Int32 iServerTime;
		public CSMttRoundInfo stMttRoundInfo;
		public CSMttRemindNtf()
		{
			stMttRoundInfo = new CSMttRoundInfo();
		}
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)385;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0
				|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The order here is reason, server time, then the round info, and unpack must read in
			// the same order.
			iRet = destBuf.writeInt32((Int32)(iReason));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32((Int32)(iServerTime));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = stMttRoundInfo.pack(ref destBuf, cutVer);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{

			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// The clamp means the nested round info is never unpacked with a version above 385,
			// whatever the caller passes.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iReason);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iServerTime);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = stMttRoundInfo.unpack(ref srcBuf, cutVer);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}
	}

	/// <summary>
	/// A history request carries a single Int32. Because both version constants are 1, every cutVer
	/// clamps to 1 and the layout is always this one field.
	/// </summary>
	public class CSMttGetHistoryReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public Int32 iCount;
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0
				|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeInt32((Int32)(iCount));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{

			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iCount);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}
	}

	/// <summary>
	/// A history response holds a count followed by up to 10 MttHistory entries. It follows the
	/// same count-and-array rules as the result response, with a cap of 10.
	/// </summary>
	public class CSMttGetHistoryRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public Int32 iHistoryNum;
		public MttHistory[] astHistories;
		/// <summary>
		/// Ten entries are preallocated so that any iHistoryNum from 0 to 10 can be packed straight
		/// away.
		/// </summary>
		public CSMttGetHistoryRsp()
		{
			astHistories = new MttHistory[10];
			for (int i = 0; i < 10; i++)
			{
				astHistories[i] = new MttHistory();
			}
		}
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0
				|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeInt32((Int32)(iHistoryNum));
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The count is validated after it has been written. It must be between 0 and 10 and
			// must not exceed the array, which unpack may have shrunk.
			if (0 > iHistoryNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (10 < iHistoryNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (astHistories.Length < iHistoryNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for (int i = 0; i < iHistoryNum; i++)
			{
				iRet = astHistories[i].pack(ref destBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{

			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iHistoryNum);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The range is checked before the array is rebuilt. A count of 11 fails with
			// TDR_ERR_REFER_SURPASS_COUNT and leaves the old array in place.
			if (0 > iHistoryNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (10 < iHistoryNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// The array is rebuilt at exactly iHistoryNum entries. For example, a response with 0
			// histories leaves an empty array, and packing later with a larger count fails with
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			astHistories = new MttHistory[iHistoryNum];
			for (int i = 0; i < iHistoryNum; i++)
			{
				astHistories[i] = new MttHistory();
			}

			// Each history is read with the same clamped cutVer, and the loop stops at the first
			// failing entry.
			for (int i = 0; i < iHistoryNum; i++)
			{
				iRet = astHistories[i].unpack(ref srcBuf, cutVer);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

			}

			return iRet;
		}
	}
}

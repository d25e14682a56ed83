/*
 * Serializes a player's attached display data: a weapon id and quality, two VIP bytes, a sex byte,
 * a level, and a head image URL of up to 256 bytes including its terminator. Fields go on the wire
 * in declaration order, with the 32-bit integers as 4 bytes each and the byte fields as 1 byte
 * each. The record ends with the URL as a 4-byte length prefix followed by the zero-terminated
 * bytes. The array-based pack and unpack check the caller's array and delegate to the buffer-based
 * overloads, which do the field work. Unpack fills the fields as it goes, so a failure leaves
 * earlier fields updated and later ones unchanged.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class LmPlayerAttachInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iWeaponResId;
		public byte bWeaponQuality;
		public byte bGameVip;
		public byte bPlatVip;
		public byte bSex;
		public int iLevel;
		/// <summary>
		/// Zero-terminated URL bytes. Pack refuses 256 or more bytes before the first zero, so at
		/// most 255 characters plus the terminator are sent.
		/// </summary>
		public byte[] szHeadImgUrl;

		public LmPlayerAttachInfo()
		{
			szHeadImgUrl = new byte[256];
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Largest wire size unpack accepts for the URL, and the most the array is regrown to.
		/// </summary>
		public static readonly uint LENGTH_szHeadImgUrl = 256;

		/**
		* @brief 参数初始化函数.
		*
		* LmPlayerAttachInfo成员函数
		**/
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
			return error;
		}

		/**
		* @brief 将数据打包到缓冲区,缓冲区由外部提供.
		*
		* LmPlayerAttachInfo成员函数
		* @param buffer[in]    缓冲区
		* @param size[in]  缓冲区大小
		* @param usedSize[out]  缓冲区已使用的大小
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Refuses a null or empty array, and a size beyond its length.
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			var destBuf = new TdrWriteBuf(ref buffer, size);

			var error = pack(ref destBuf, cutVer);

			// On failure the caller's buffer reference and usedSize stay as they were.
			if (error == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return error;
		}

		/**
		* @brief 将数据打包到缓冲区.
		*
		* LmPlayerAttachInfo成员函数
		* @param destBuf[in]    目的缓冲区
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			var error = TdrError.ErrorType.TDR_NO_ERROR;

			// cutVer 0, or any value above CURRVERSION, falls back to CURRVERSION. With both
			// versions at 1, the effective version is always 1.
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The first six fields form a fixed 12-byte block: 4 + 1 + 1 + 1 + 1 + 4.
			error = destBuf.writeInt32(iWeaponResId);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeUInt8(bWeaponQuality);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeUInt8(bGameVip);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeUInt8(bPlatVip);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeUInt8(bSex);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeInt32(iLevel);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			// The prefix slot is reserved now and filled below with the URL's written size, since
			// that size is only known after writing.
			var iStrBeginPos1 = destBuf.getUsedSize();
			error = destBuf.reserve(4);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			var iStrBeginPos = destBuf.getUsedSize();
			var szHeadImgUrl_self_strlen_len = TdrTypeUtil.cstrlen(szHeadImgUrl);

			if (szHeadImgUrl_self_strlen_len >= 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			error = destBuf.writeCString(szHeadImgUrl, szHeadImgUrl_self_strlen_len);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			error = destBuf.writeUInt8((byte)0);
			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			// For a 10-character URL this is 10 + 1 = 11, giving 12 + 4 + 11 = 27 bytes for the
			// whole record.
			var szHeadImgUrl_self_strlen_usedSize = destBuf.getUsedSize() - iStrBeginPos;
			error = destBuf.writeUInt32((uint)(szHeadImgUrl_self_strlen_usedSize), (int)(iStrBeginPos1));
			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			return error;
		}

		/**
		* @brief 从缓冲区解包数据，缓冲区由外部提供.
		*
		* LmPlayerAttachInfo成员函数
		* @param buffer[in]    缓冲区
		* @param size[in]  缓冲区大小
		* @param usedSize[out]  缓冲区已使用的大小
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			var srcBuf = new TdrReadBuf(ref buffer, size);

			var error = unpack(ref srcBuf, cutVer);

			// usedSize is set whether or not unpacking succeeded.
			usedSize = srcBuf.getUsedSize();
			return error;
		}

		/**
		* @brief 从缓冲区解包数据.
		*
		* LmPlayerAttachInfo成员函数
		* @param srcBuf[in]    缓冲区
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			var error = TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Reads must follow the same order and widths as pack, or every later field is
			// misaligned.
			error = srcBuf.readInt32(ref iWeaponResId);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readUInt8(ref bWeaponQuality);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readUInt8(ref bGameVip);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readUInt8(ref bPlatVip);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readUInt8(ref bSex);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readInt32(ref iLevel);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			var szHeadImgUrl_buffer_used_size = (uint)0;
			error = srcBuf.readUInt32(ref szHeadImgUrl_buffer_used_size);
			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			// Rejects a prefix that claims more bytes than remain, before any reading or
			// allocation.
			if ((int)(szHeadImgUrl_buffer_used_size) > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// Grows the array to exactly the prefix size, only when needed and only up to 256. The
			// array is never shrunk, so old bytes may remain past the new terminator.
			if ((int)(szHeadImgUrl_buffer_used_size) > szHeadImgUrl.GetLength(0))
			{
				if (LENGTH_szHeadImgUrl >= szHeadImgUrl_buffer_used_size)
				{
					szHeadImgUrl = new byte[szHeadImgUrl_buffer_used_size];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}

			// Zero is refused because an empty URL still takes one terminator byte.
			if ((1) > szHeadImgUrl_buffer_used_size)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			error = srcBuf.readCString(ref szHeadImgUrl, (int)(szHeadImgUrl_buffer_used_size));

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			// Both checks tie the prefix to the content: the last byte must be zero and no earlier
			// zero may appear. For example, prefix 5 with "ab\0d\0" fails because cstrlen gives 2
			// + 1 = 3.
			if (szHeadImgUrl[szHeadImgUrl_buffer_used_size - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			var szHeadImgUrl_tdr_used_size = TdrTypeUtil.cstrlen(szHeadImgUrl) + 1;
			if (szHeadImgUrl_buffer_used_size != szHeadImgUrl_tdr_used_size)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			return error;
		}
	}
}

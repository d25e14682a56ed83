/*
 * Serializes a guild's display data, a zero-terminated name of up to 32 bytes and a signed badge
 * byte, to and from a byte stream. The array-based pack and unpack wrap the caller's array in a
 * TdrWriteBuf or TdrReadBuf and delegate to the buffer-based overloads. Those overloads do all the
 * field work in a fixed order: the name as a 4-byte length prefix followed by its bytes and
 * terminator, then the badge. Unpack writes straight into the instance's fields, so a failed
 * unpack can leave them partly updated.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class GuildShowInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Holds the name as raw bytes ended by a zero. Pack rejects 32 or more bytes before the
		/// first zero, so at most 31 characters are sent plus the terminator.
		/// </summary>
		public byte[] szGuildName;
		public sbyte chBadge;

		public GuildShowInfo()
		{
			szGuildName = new byte[32];
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Upper limit on the name's wire size. Unpack regrows szGuildName up to this size and
		/// rejects any larger prefix.
		/// </summary>
		public static readonly uint LENGTH_szGuildName = 32;

		/**
		* @brief 参数初始化函数.
		*
		* GuildShowInfo成员函数
		**/
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
			return error;
		}

		/**
		* @brief 将数据打包到缓冲区,缓冲区由外部提供.
		*
		* GuildShowInfo成员函数
		* @param buffer[in]    缓冲区
		* @param size[in]  缓冲区大小
		* @param usedSize[out]  缓冲区已使用的大小
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a missing or empty array, and a size larger than the array, so the write
			// buffer never claims space the array lacks.
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			var destBuf = new TdrWriteBuf(ref buffer, size);

			var error = pack(ref destBuf, cutVer);

			// buffer and usedSize change only on success; on failure the caller keeps its old
			// values.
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
		* GuildShowInfo成员函数
		* @param destBuf[in]    目的缓冲区
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			var error = TdrError.ErrorType.TDR_NO_ERROR;

			// Version 0, or any version above CURRVERSION, is clamped to CURRVERSION. With both
			// versions at 1, every call ends up packing at version 1.
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Remembers where the length prefix goes and reserves its 4 bytes. The prefix is
			// back-filled below, once the string's written size is known.
			var iStrBeginPos1 = destBuf.getUsedSize();
			error = destBuf.reserve(4);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			var iStrBeginPos = destBuf.getUsedSize();
			var szGuildName_self_strlen_len = TdrTypeUtil.cstrlen(szGuildName);

			if (szGuildName_self_strlen_len >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			error = destBuf.writeCString(szGuildName, szGuildName_self_strlen_len);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			error = destBuf.writeUInt8((byte)0);
			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			// Counts the name bytes plus the terminator. For "abc" this is 3 + 1 = 4, so the name
			// field takes 4 + 4 = 8 bytes, and the badge brings the record to 9 bytes.
			var szGuildName_self_strlen_usedSize = destBuf.getUsedSize() - iStrBeginPos;
			error = destBuf.writeUInt32((uint)(szGuildName_self_strlen_usedSize), (int)(iStrBeginPos1));
			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeInt8(chBadge);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			return error;
		}

		/**
		* @brief 从缓冲区解包数据，缓冲区由外部提供.
		*
		* GuildShowInfo成员函数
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

			// usedSize is reported even on failure, showing how far reading got.
			usedSize = srcBuf.getUsedSize();
			return error;
		}

		/**
		* @brief 从缓冲区解包数据.
		*
		* GuildShowInfo成员函数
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
			var szGuildName_buffer_used_size = (uint)0;
			error = srcBuf.readUInt32(ref szGuildName_buffer_used_size);
			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			// Checks the prefix against the remaining input before any allocation, so a corrupt
			// prefix cannot drive a read past the end.
			if ((int)(szGuildName_buffer_used_size) > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The array only grows, to exactly the prefix size and never beyond
			// LENGTH_szGuildName. A smaller incoming name reuses the current array.
			if ((int)(szGuildName_buffer_used_size) > szGuildName.GetLength(0))
			{
				if (LENGTH_szGuildName >= szGuildName_buffer_used_size)
				{
					szGuildName = new byte[szGuildName_buffer_used_size];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}

			// A zero prefix is refused because even an empty name carries its terminator byte.
			if ((1) > szGuildName_buffer_used_size)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			error = srcBuf.readCString(ref szGuildName, (int)(szGuildName_buffer_used_size));

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}
			// The last byte read must be the terminator, and the first zero must sit there. For
			// prefix 4, "abc\0" passes, while "a\0c\0" gives cstrlen 1 + 1 = 2 and fails.
			if (szGuildName[szGuildName_buffer_used_size - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			var szGuildName_tdr_used_size = TdrTypeUtil.cstrlen(szGuildName) + 1;
			if (szGuildName_buffer_used_size != szGuildName_tdr_used_size)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			error = srcBuf.readInt8(ref chBadge);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			return error;
		}
	}
}

/*
 * Serializes one player's ranking record: five 32-bit signed integers, iLmId through
 * iScoreChangeTm, followed by the byte bLastChangeIsAdd. That makes 21 bytes in all, with no
 * length prefixes and no checks on the values. The array-based overloads wrap the caller's array
 * and delegate to the buffer-based ones. LmPlayerAllInfo also calls the buffer-based overloads
 * directly to place several records back to back in one buffer.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class LmPlayerOneInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iLmId;
		public int iRankScore;
		public int iWinMatchCount;
		public int iTotalMatchCount;
		public int iScoreChangeTm;
		public byte bLastChangeIsAdd;

		/// <summary>
		/// No fields need allocation, so a new record packs as 21 zero bytes.
		/// </summary>
		public LmPlayerOneInfo()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/**
		* @brief 参数初始化函数.
		*
		* LmPlayerOneInfo成员函数
		**/
		public TdrError.ErrorType construct()
		{
			// Reports success without touching any field, so it does not reset a reused record.
			TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
			return error;
		}

		/**
		* @brief 将数据打包到缓冲区,缓冲区由外部提供.
		*
		* LmPlayerOneInfo成员函数
		* @param buffer[in]    缓冲区
		* @param size[in]  缓冲区大小
		* @param usedSize[out]  缓冲区已使用的大小
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Refuses a null or empty array, and a size past its end.
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			var destBuf = new TdrWriteBuf(ref buffer, size);

			var error = pack(ref destBuf, cutVer);

			// buffer and usedSize are updated only on success; for one record usedSize becomes 21.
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
		* LmPlayerOneInfo成员函数
		* @param destBuf[in]    目的缓冲区
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			var error = TdrError.ErrorType.TDR_NO_ERROR;

			// 0, or any value above CURRVERSION, becomes CURRVERSION. With both versions at 1,
			// every call runs at version 1.
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Values are written as-is with no range checks, so negative counts or scores go out
			// unchanged.
			error = destBuf.writeInt32(iLmId);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeInt32(iRankScore);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeInt32(iWinMatchCount);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeInt32(iTotalMatchCount);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = destBuf.writeInt32(iScoreChangeTm);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			// bLastChangeIsAdd is written as a raw byte, so any value from 0 to 255 passes.
			error = destBuf.writeUInt8(bLastChangeIsAdd);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			return error;
		}

		/**
		* @brief 从缓冲区解包数据，缓冲区由外部提供.
		*
		* LmPlayerOneInfo成员函数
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

			// usedSize is reported even when unpacking fails, showing how far it got.
			usedSize = srcBuf.getUsedSize();
			return error;
		}

		/**
		* @brief 从缓冲区解包数据.
		*
		* LmPlayerOneInfo成员函数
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

			// Field order must match pack exactly. A read error stops unpacking at that field,
			// leaving earlier fields already overwritten.
			error = srcBuf.readInt32(ref iLmId);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readInt32(ref iRankScore);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readInt32(ref iWinMatchCount);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readInt32(ref iTotalMatchCount);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readInt32(ref iScoreChangeTm);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			error = srcBuf.readUInt8(ref bLastChangeIsAdd);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			return error;
		}
	}
}

/*
 * Serializes a count-prefixed list of up to 10 LmPlayerOneInfo records. iNum is written as a
 * 4-byte signed integer, followed by each of the first iNum records through its own pack or unpack
 * on the same buffer. The array wrappers only validate the caller's array and hand a TdrWriteBuf
 * or TdrReadBuf to the buffer overloads. Unpack replaces astLmPlayerInfo with a new array of
 * exactly iNum entries, so the array length follows the last unpacked count.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class LmPlayerAllInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iNum;
		/// <summary>
		/// Only the first iNum entries are packed; any extra entries stay in memory but never reach
		/// the wire.
		/// </summary>
		public LmPlayerOneInfo[] astLmPlayerInfo;

		public LmPlayerAllInfo()
		{
			// Preallocates all 10 slots so a new instance can pack any iNum from 0 to 10.
			astLmPlayerInfo = new LmPlayerOneInfo[10];
			for (var i = 0; i < 10; ++i)
			{
				astLmPlayerInfo[i] = new LmPlayerOneInfo();
			}
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/**
		* @brief 参数初始化函数.
		*
		* LmPlayerAllInfo成员函数
		**/
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
			return error;
		}

		/**
		* @brief 将数据打包到缓冲区,缓冲区由外部提供.
		*
		* LmPlayerAllInfo成员函数
		* @param buffer[in]    缓冲区
		* @param size[in]  缓冲区大小
		* @param usedSize[out]  缓冲区已使用的大小
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			var destBuf = new TdrWriteBuf(ref buffer, size);

			var error = pack(ref destBuf, cutVer);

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
		* LmPlayerAllInfo成员函数
		* @param destBuf[in]    目的缓冲区
		* @param cutVer[in]  版本裁剪参数
		**/
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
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

			// The count is written before it is range-checked, so when a count is rejected its 4
			// bytes are already in destBuf.
			error = destBuf.writeInt32(iNum);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			if (0 > iNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (10 < iNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// This matters after an unpack has shrunk the array. For example, with 3 entries left,
			// packing iNum = 5 fails here.
			if (astLmPlayerInfo.Length < iNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Records go back to back with no separators. With iNum = 3 the list takes 4 + 3 × 21
			// = 67 bytes, given each record's 21-byte layout.
			for (var i = 0; i < iNum; ++i)
			{
				error = astLmPlayerInfo[i].pack(ref destBuf, cutVer);

				if (error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return error;
				}
			}

			return error;
		}

		/**
		* @brief 从缓冲区解包数据，缓冲区由外部提供.
		*
		* LmPlayerAllInfo成员函数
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

			usedSize = srcBuf.getUsedSize();
			return error;
		}

		/**
		* @brief 从缓冲区解包数据.
		*
		* LmPlayerAllInfo成员函数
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

			error = srcBuf.readInt32(ref iNum);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			if (0 > iNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (10 < iNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// A count of 0 gives an empty array, and nothing more is read.
			astLmPlayerInfo = new LmPlayerOneInfo[iNum];
			for (var i = 0; i < iNum; ++i)
			{
				astLmPlayerInfo[i] = new LmPlayerOneInfo();
			}

			for (var i = 0; i < iNum; ++i)
			{
				// Each record reads from where the previous one stopped. The first failure stops
				// the loop and keeps the records read so far.
				error = astLmPlayerInfo[i].unpack(ref srcBuf, cutVer);

				if (error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return error;
				}
			}

			return error;
		}
	}
}

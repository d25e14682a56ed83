/*
 * Serializes a list of up to 100 OffInviteFriInfo entries. The wire form is a 4-byte count, then
 * the first iNum entries packed back to back through their own pack and unpack, then a trailing
 * 4-byte iTotalNum. The array-based pack and unpack validate the caller's array and delegate to
 * the buffer-based overloads. Unpack rebuilds astNode with exactly iNum entries, so its length
 * tracks the last unpacked count.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class OffInviteFriList : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iNum;
		public OffInviteFriInfo[] astNode;
		/// <summary>
		/// Sent after the entries; neither pack nor unpack relates it to iNum.
		/// </summary>
		public int iTotalNum;

		public OffInviteFriList()
		{
			// All 100 slots are created up front, so a new instance can pack any count from 0 to
			// 100.
			astNode = new OffInviteFriInfo[100];
			for (var i = 0; i < 100; ++i)
			{
				astNode[i] = new OffInviteFriInfo();
			}
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/**
		* @brief 参数初始化函数.
		*
		* OffInviteFriList成员函数
		**/
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
			return error;
		}

		/**
		* @brief 将数据打包到缓冲区,缓冲区由外部提供.
		*
		* OffInviteFriList成员函数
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

			// The caller's buffer and usedSize change only on success.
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
		* OffInviteFriList成员函数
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

			// iNum is written before its range checks, so a rejected count has already added 4
			// bytes to destBuf.
			error = destBuf.writeInt32(iNum);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			if (0 > iNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (100 < iNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// After an unpack shrinks astNode, packing a larger iNum fails here. For example, with
			// 2 entries left, iNum = 4 is rejected.
			if (astNode.Length < iNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for (var i = 0; i < iNum; ++i)
			{
				error = astNode[i].pack(ref destBuf, cutVer);

				if (error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return error;
				}
			}

			// iTotalNum comes after the last entry, so its offset depends on the entries' packed
			// sizes.
			error = destBuf.writeInt32(iTotalNum);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			return error;
		}

		/**
		* @brief 从缓冲区解包数据，缓冲区由外部提供.
		*
		* OffInviteFriList成员函数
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

			// usedSize is set even when unpack fails.
			usedSize = srcBuf.getUsedSize();
			return error;
		}

		/**
		* @brief 从缓冲区解包数据.
		*
		* OffInviteFriList成员函数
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

			if (100 < iNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Allocation waits until iNum is known to be between 0 and 100, so a corrupt count
			// cannot ask for a huge array.
			astNode = new OffInviteFriInfo[iNum];
			for (var i = 0; i < iNum; ++i)
			{
				astNode[i] = new OffInviteFriInfo();
			}

			for (var i = 0; i < iNum; ++i)
			{
				// Each entry continues from where the previous one stopped. An error stops the
				// loop before iTotalNum is read, leaving iTotalNum unchanged.
				error = astNode[i].unpack(ref srcBuf, cutVer);

				if (error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return error;
				}
			}

			error = srcBuf.readInt32(ref iTotalNum);

			if (error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return error;
			}

			return error;
		}
	}
}

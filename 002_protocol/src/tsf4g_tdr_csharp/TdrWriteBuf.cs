/*
 * Encodes values big-endian into a byte array by moving a cursor through a window clamped to the
 * array. Every numeric writer funnels into writeAt, and write advances the cursor only when
 * writeAt succeeds. reserve skips space that writeUInt32(src, pos) can later backfill without
 * moving the cursor. Unlike TdrReadBuf, this class has no little-endian mode.
 */
using System;

namespace tsf4g_tdr_csharp
{
	/*
	* @brief 打包缓冲区: 在给定字节数组的前 length 个字节内顺序写入, 使用网络字节序 (大端)
	*        写入空间不足时返回 TDR_ERR_SHORT_BUF_FOR_WRITE, 位置不变
	*/
	public class TdrWriteBuf
	{
		private byte[] beginPtr;
		private int position;
		private int length;

		/// <summary>
		/// With length 0, every write or reserve fails with SHORT_BUF_FOR_WRITE until set supplies
		/// an array.
		/// </summary>
		public TdrWriteBuf()
		{
			beginPtr = null;
			position = 0;
			length = 0;
		}

		public TdrWriteBuf(ref byte[] ptr, int len)
		{
			set(ref ptr, len);
		}

		/*
		* @brief 指向新的缓冲区, 从头写起; len 不超过数组长度
		*/
		public void set(ref byte[] ptr, int len)
		{
			beginPtr = ptr;
			position = 0;
			// Uses the same clamping as TdrReadBuf: a null array or a negative len gives 0, and a
			// larger len is cut to the array's length.
			length = (ptr == null || len < 0) ? 0 : Math.Min(len, ptr.Length);
		}

		/*
		* @brief 回到缓冲区开头
		*/
		public void reset()
		{
			position = 0;
		}

		public int getUsedSize()
		{
			return position;
		}

		public byte[] getBeginPtr()
		{
			return beginPtr;
		}

		/*
		* @brief 跳过 gap 个字节 (之后用带位置的写入回填)
		*/
		public TdrError.ErrorType reserve(int gap)
		{
			// A negative gap is rejected, so the cursor never moves backwards.
			if (gap < 0 || gap > length - position)
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
			}
			position += gap;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType reserve(uint gap)
		{
			// 超过 int 范围的值转成负数, 同样被拒绝
			return reserve((int)gap);
		}

		/* 在 pos 处按网络字节序写入 value 的低 count 个字节 */
		private TdrError.ErrorType writeAt(ulong value, int count, int pos)
		{
			// A pos past length makes length - pos negative and is rejected. Nothing is stored
			// when the check fails.
			if (pos < 0 || count > length - pos)
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
			}
			for (int i = count - 1; i >= 0; i--)
			{
				// Bytes are stored from the last one backwards. 0x01020304 with count 4 becomes 01
				// 02 03 04, and any bits above count bytes are dropped.
				beginPtr[pos + i] = (byte)(value & 0xFF);
				value >>= 8;
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		private TdrError.ErrorType write(ulong value, int count)
		{
			TdrError.ErrorType ret = writeAt(value, count, position);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				position += count;
			}
			return ret;
		}

		public TdrError.ErrorType writeInt8(sbyte src)
		{
			// -1 goes out as the single byte FF.
			return write((ulong)(byte)src, 1);
		}

		public TdrError.ErrorType writeUInt8(byte src)
		{
			return write(src, 1);
		}

		public TdrError.ErrorType writeInt16(short src)
		{
			return write((ulong)(ushort)src, 2);
		}

		public TdrError.ErrorType writeUInt16(ushort src)
		{
			return write(src, 2);
		}

		public TdrError.ErrorType writeInt32(int src)
		{
			return write((ulong)(uint)src, 4);
		}

		public TdrError.ErrorType writeUInt32(uint src)
		{
			return write(src, 4);
		}

		/*
		* @brief 在 pos 处写入 (回填预留的长度), 不移动写入位置
		*/
		public TdrError.ErrorType writeUInt32(uint src, int pos)
		{
			return writeAt(src, 4, pos);
		}

		public TdrError.ErrorType writeInt64(long src)
		{
			return write((ulong)src, 8);
		}

		public TdrError.ErrorType writeUInt64(ulong src)
		{
			return write(src, 8);
		}

		public TdrError.ErrorType writeFloat(float src)
		{
			return write((uint)BitConverter.SingleToInt32Bits(src), 4);
		}

		/*
		* @brief 写入 src 的前 count 个字节 (不含结尾的 0)
		*/
		public TdrError.ErrorType writeCString(byte[] src, int count)
		{
			int have = (src == null) ? 0 : src.Length;
			// A null src counts as zero length, so count 0 with null succeeds and writes nothing.
			if (count < 0 || count > have)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			if (count > length - position)
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
			}
			// The copy is skipped for zero bytes, so a null src never reaches BlockCopy.
			if (count > 0)
			{
				Buffer.BlockCopy(src, 0, beginPtr, position, count);
			}
			position += count;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

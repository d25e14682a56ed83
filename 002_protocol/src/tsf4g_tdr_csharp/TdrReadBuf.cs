/*
 * Decodes integers, floats and strings from a byte array by moving one cursor through a window of
 * length bytes. Every numeric reader goes through the private read, which builds count bytes into
 * a ulong; the caller then casts that ulong to its own type. Because the window is clamped to the
 * array when the reader is built, later bounds checks only compare against length. A reader can
 * wrap a TdrWriteBuf to read back just the bytes written so far.
 */
using System;
using System.Text;

namespace tsf4g_tdr_csharp
{
	/*
	* @brief 解包缓冲区: 在给定字节数组的前 length 个字节内顺序读取, 默认网络字节序 (大端),
	*        disableEndian 之后按存储顺序 (小端) 读取
	*        剩余字节不足时返回 TDR_ERR_SHORT_BUF_FOR_READ, 位置与目标均不变
	*/
	public class TdrReadBuf
	{
		private byte[] beginPtr;
		private int position;
		private int length;
		private bool isNetEndian;

		public TdrReadBuf(ref byte[] ptr, int len)
		{
			beginPtr = ptr;
			position = 0;
			// A null array or a negative len gives an empty window. A len past the array is cut to
			// the array's size, so len 100 on a 64-byte array allows at most 64 bytes.
			length = (ptr == null || len < 0) ? 0 : Math.Min(len, ptr.Length);
			isNetEndian = true;
		}

		/*
		* @brief 读取写入缓冲区已写好的字节
		*/
		public TdrReadBuf(ref TdrWriteBuf writeBuf)
		{
			byte[] ptr = writeBuf.getBeginPtr();
			beginPtr = ptr;
			position = 0;
			// Only the bytes the writer has used are readable, not its whole array.
			length = (ptr == null) ? 0 : Math.Min(writeBuf.getUsedSize(), ptr.Length);
			isNetEndian = true;
		}

		/*
		* @brief 数据按存储顺序 (小端) 读取, 用于资源文件
		*/
		public void disableEndian()
		{
			isNetEndian = false;
		}

		public TdrError.ErrorType setposition(int pos)
		{
			// pos equal to length is accepted and leaves nothing to read.
			if (pos < 0 || pos > length)
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			position = pos;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public int getUsedSize()
		{
			return position;
		}

		public int getLeftSize()
		{
			return length - position;
		}

		private TdrError.ErrorType read(ref ulong dest, int count)
		{
			// Comparing count with length - position avoids overflowing position + count. On
			// failure neither dest nor position changes.
			if (count > length - position)
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			ulong value = 0;
			for (int i = 0; i < count; i++)
			{
				// Bytes 01 02 give 0x0102 in network order. After disableEndian the index runs
				// backwards, so the same bytes give 0x0201.
				int index = isNetEndian ? i : count - 1 - i;
				value = (value << 8) | beginPtr[position + index];
			}
			position += count;
			dest = value;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType readInt8(ref sbyte dest)
		{
			ulong value = 0;
			TdrError.ErrorType ret = read(ref value, 1);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				dest = (sbyte)value;
			}
			return ret;
		}

		public TdrError.ErrorType readUInt8(ref byte dest)
		{
			ulong value = 0;
			TdrError.ErrorType ret = read(ref value, 1);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				dest = (byte)value;
			}
			return ret;
		}

		public TdrError.ErrorType readInt16(ref short dest)
		{
			ulong value = 0;
			TdrError.ErrorType ret = read(ref value, 2);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// The cast keeps the low 16 bits as two's complement, so bytes FF FF come back as
				// -1.
				dest = (short)value;
			}
			return ret;
		}

		public TdrError.ErrorType readUInt16(ref ushort dest)
		{
			ulong value = 0;
			TdrError.ErrorType ret = read(ref value, 2);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				dest = (ushort)value;
			}
			return ret;
		}

		public TdrError.ErrorType readInt32(ref int dest)
		{
			ulong value = 0;
			TdrError.ErrorType ret = read(ref value, 4);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				dest = (int)value;
			}
			return ret;
		}

		public TdrError.ErrorType readUInt32(ref uint dest)
		{
			ulong value = 0;
			TdrError.ErrorType ret = read(ref value, 4);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				dest = (uint)value;
			}
			return ret;
		}

		public TdrError.ErrorType readInt64(ref long dest)
		{
			ulong value = 0;
			TdrError.ErrorType ret = read(ref value, 8);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				dest = (long)value;
			}
			return ret;
		}

		public TdrError.ErrorType readUInt64(ref ulong dest)
		{
			return read(ref dest, 8);
		}

		public TdrError.ErrorType readFloat(ref float dest)
		{
			ulong value = 0;
			TdrError.ErrorType ret = read(ref value, 4);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// The four bytes are taken as IEEE 754 bits, not converted numerically.
				dest = BitConverter.Int32BitsToSingle((int)value);
			}
			return ret;
		}

		public TdrError.ErrorType readDouble(ref double dest)
		{
			ulong value = 0;
			TdrError.ErrorType ret = read(ref value, 8);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				dest = BitConverter.Int64BitsToDouble((long)value);
			}
			return ret;
		}

		/*
		* @brief 读取 count 个字节 (含结尾的 0) 到 dest 开头
		*/
		public TdrError.ErrorType readCString(ref byte[] dest, int count)
		{
			// The remaining size is checked before dest, so a read that fails both checks reports
			// SHORT_BUF_FOR_READ.
			if (count < 0 || count > length - position)
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (dest == null || count > dest.Length)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			Buffer.BlockCopy(beginPtr, position, dest, 0, count);
			position += count;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/*
		* @brief 读取定长 len 字节的字符串字段, 取第一个 0 之前的 UTF-8 文本
		*/
		public TdrError.ErrorType readFKString(ref string dest, int len)
		{
			if (len < 0 || len > length - position)
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			int strLen = 0;
			// The scan stops at the first 0 or at len, but the cursor then moves the full len. For
			// example, len 8 holding "ab" and a 0 yields "ab" and advances 8.
			while (strLen < len && beginPtr[position + strLen] != 0)
			{
				strLen++;
			}
			dest = Encoding.UTF8.GetString(beginPtr, position, strLen);
			position += len;
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

/*
 * Byte-string helpers for TDR fields: measures a zero-terminated byte array and narrows a char to
 * one byte.
 */
using System;

namespace tsf4g_tdr_csharp
{
	/*
	* @brief TDR 类型辅助
	*/
	public class TdrTypeUtil
	{
		public const int SIZEOF_UINT32 = 4;

		/*
		* @brief 字节数组中第一个 0 之前的字节数; 没有 0 时为数组长度
		*/
		public static int cstrlen(byte[] str)
		{
			if (str == null)
			{
				return 0;
			}

			int len = 0;
			while (len < str.Length && str[len] != 0)
			{
				len++;
			}
			return len;
		}

		public static byte charToByte(char c)
		{
			// The cast keeps only the char's low 8 bits, so U+0141 becomes 0x41.
			return (byte)c;
		}
	}
}

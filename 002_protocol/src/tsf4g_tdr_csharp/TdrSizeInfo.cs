/*
 * Records that a TDR uint32 takes four bytes, with size_info indexed by SizeType.
 */
using System;

namespace tsf4g_tdr_csharp
{
	/*
	* @brief TDR 基本类型在网络数据中的字节数
	*/
	public class TdrSizeInfo
	{
		public enum SizeType
		{
			TDR_TYPE_UINT32 = 0,
		}

		public const int size_of_uint32 = 4;

		public static readonly int[] size_info = { size_of_uint32 };
	}
}

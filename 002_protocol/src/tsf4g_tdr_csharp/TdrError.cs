/*
 * Lists the TDR runtime error codes in a nested enum: zero means success, and each failure is a
 * distinct negative value from -1 to -10.
 */
using System;

namespace tsf4g_tdr_csharp
{
	/*
	* @brief TDR 运行时错误码
	*/
	public class TdrError
	{
		public enum ErrorType
		{
			TDR_NO_ERROR = 0,
			TDR_ERR_SHORT_BUF_FOR_WRITE = -1,
			TDR_ERR_SHORT_BUF_FOR_READ = -2,
			TDR_ERR_STR_LEN_TOO_BIG = -3,
			TDR_ERR_STR_LEN_TOO_SMALL = -4,
			TDR_ERR_STR_LEN_CONFLICT = -5,
			TDR_ERR_MINUS_REFER_VALUE = -6,
			TDR_ERR_REFER_SURPASS_COUNT = -7,
			TDR_ERR_VAR_ARRAY_CONFLICT = -8,
			TDR_ERR_CUTVER_TOO_SMALL = -9,
			TDR_ERR_INVALID_BUFFER_PARAMETER = -10,
		}
	}
}

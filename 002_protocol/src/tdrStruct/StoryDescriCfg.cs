/*
 * Decodes one story entry from a byte buffer: four integers (iId, iIsFront, iSpeakStartIndex,
 * iIsShowbg), then four strings (szBgPath, szTitle, szTitlecontent, szInsideTitle). The byte-array
 * load checks and wraps the buffer. The reader-based load reads the eight fields in that order and
 * stops at the first error, and the byte-array load then reports the reader's used size through
 * usedSize.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class StoryDescriCfg : tsf4g_csharp_interface
	{
		public StoryDescriCfg()
		{
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public readonly static uint LENGTH_szBgPath = 1024;
		public readonly static uint LENGTH_szTitle = 512;
		public readonly static uint LENGTH_szTitlecontent = 512;
		public readonly static uint LENGTH_szInsideTitle = 512;
		/// <summary>
		/// Leaves the fields untouched and always returns TDR_NO_ERROR.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
			TdrError.ErrorType ret = this.load( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer )
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION, so with both constants
			// at 1 every request is decoded as version 1.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32( ref iId );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iIsFront );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iSpeakStartIndex );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iIsShowbg );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			{
				// Each string's count repeats its LENGTH_ constant: 1024 for szBgPath and 512 for
				// the three titles.
				int count = 1024;
				ret = srcBuf.readFKString( ref szBgPath, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			{
				// The strings are read back to back, so if szTitle fails, szTitlecontent and
				// szInsideTitle keep their previous values.
				int count = 512;
				ret = srcBuf.readFKString( ref szTitle, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			{
				int count = 512;
				ret = srcBuf.readFKString( ref szTitlecontent, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			{
				int count = 512;
				ret = srcBuf.readFKString( ref szInsideTitle, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			return ret;
		}

		public int iId;	/*剧情ID*/
		public int iIsFront;	/*播放次序*/
		public int iSpeakStartIndex;	/*开始说话索引*/
		public int iIsShowbg;	/*是否是背景音*/
		public string szBgPath;	/*背景图片路径*/
		public string szTitle;	/*标题*/
		public string szTitlecontent;	/*简介*/
		public string szInsideTitle;	/*主标题*/
	}
}

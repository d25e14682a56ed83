/*
 * Decodes one announcement entry from a byte buffer: the integer iId, the string szAnounce, then
 * the integer iTimes. The string sits between the two integers, so iTimes is read only after
 * szAnounce has been read successfully.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResTrotCfg : tsf4g_csharp_interface
	{
		public ResTrotCfg()
		{
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public readonly static uint LENGTH_szAnounce = 1024;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		/// <summary>
		/// usedSize is written after the inner load, even when a read failed.
		/// </summary>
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

			// Any cutVer of 0 or above 1 becomes 1, the only version these constants allow.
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

			{
				// Matches LENGTH_szAnounce (1024); keep the two in step.
				int count = 1024;
				ret = srcBuf.readFKString( ref szAnounce, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			ret = srcBuf.readInt32( ref iTimes );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}

		public int iId;	/*公告ID*/
		public string szAnounce;	/*公告内容*/
		public int iTimes;	/*轮播次数*/
	}
}

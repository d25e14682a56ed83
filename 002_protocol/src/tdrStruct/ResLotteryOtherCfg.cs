/*
 * Decodes one named value from a byte buffer: the integers iID and iValue, then the string szDesc.
 * The byte-array load validates and wraps the buffer, and the reader-based load reads these three
 * in order, returning the first error it meets.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResLotteryOtherCfg : tsf4g_csharp_interface
	{
		public ResLotteryOtherCfg()
		{
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public readonly static uint LENGTH_szDesc = 64;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		/// <summary>
		/// A null or empty buffer, or a size beyond the buffer, returns an error without touching
		/// usedSize.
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

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32( ref iID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iValue );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			{
				// 64 repeats LENGTH_szDesc. A change to one needs the same change to the other, or
				// the constant no longer describes what is read.
				int count = 64;
				ret = srcBuf.readFKString( ref szDesc, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			return ret;
		}

		public int iID;	/*ID*/
		public int iValue;	/*值*/
		public string szDesc;	/*命名*/
	}
}

/*
 * Decodes one goods entry from a byte buffer: five 32-bit integers (iID, iGroupID, iWeight,
 * iResID, iRevID), the string szResName, then iResNum. The byte-array load only checks and wraps
 * the buffer, and the reader-based load does the decoding. The fields sit back to back, so the
 * order of the reads here is the data layout.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResGoodsCfg : tsf4g_csharp_interface
	{
		public ResGoodsCfg()
		{
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public readonly static uint LENGTH_szResName = 64;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		/// <summary>
		/// usedSize comes from the reader whether or not decoding succeeded, so a caller walking a
		/// buffer of several records should check the returned error before advancing.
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

			// A cutVer of 0, or anything above CURRVERSION, becomes CURRVERSION. With both
			// constants at 1, a request for 0, 1 or 3 decodes as version 1.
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

			ret = srcBuf.readInt32( ref iGroupID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iWeight );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iResID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iRevID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			{
				int count = 64;
				ret = srcBuf.readFKString( ref szResName, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			ret = srcBuf.readInt32( ref iResNum );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}

		public int iID;	/*ID*/
		public int iGroupID;	/*组ID*/
		public int iWeight;	/*权重*/
		public int iResID;	/*对应资源ID*/
		public int iRevID;	/*是否反向修改*/
		public string szResName;	/*资源名*/
		public int iResNum;	/*个数*/
	}
}

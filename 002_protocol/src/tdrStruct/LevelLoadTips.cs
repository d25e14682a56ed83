/*
 * Decodes one record from a byte buffer into public fields: two 32-bit integers, iType then iID,
 * followed by the string szDesc. The byte-array load checks and wraps the buffer, then hands it to
 * the reader-based load, which reads the three fields in that fixed order.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class LevelLoadTips : tsf4g_csharp_interface
	{
		public LevelLoadTips()
		{
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public readonly static uint LENGTH_szDesc = 1024;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		/// <summary>
		/// Rejects a null or empty buffer, or a size past its end. usedSize is set from the reader
		/// after the inner load, even when decoding stopped on an error.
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

			ret = srcBuf.readInt32( ref iType );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			{
				// The literal 1024 repeats LENGTH_szDesc, so the two must change together.
				int count = 1024;
				ret = srcBuf.readFKString( ref szDesc, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			return ret;
		}

		public int iType;	/*类型 1 剧情 2 怪物*/
		public int iID;	/*ID*/
		public string szDesc;	/*详细信息描述*/
	}
}

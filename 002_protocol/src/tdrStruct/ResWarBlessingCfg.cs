/*
 * Decodes one blessing entry from a byte buffer: three integers (iID, iSystemType, iType), the
 * string szDesc, then four integers (iRandMin, iRandMax, iBuffId, iIsMainPlayer). The byte-array
 * load validates the buffer and delegates, and the reader-based load reads in that order and
 * returns on the first failed read.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResWarBlessingCfg : tsf4g_csharp_interface
	{
		public ResWarBlessingCfg()
		{
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public readonly static uint LENGTH_szDesc = 512;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		/// <summary>
		/// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or zero-length buffer, or when size
		/// exceeds its length; usedSize is then left as it was.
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

			// With both constants at 1, a cutVer of 0, 1 or 7 ends as 1 and passes the BASEVERSION
			// check below.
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

			ret = srcBuf.readInt32( ref iSystemType );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iType );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			{
				// 512 matches this class's LENGTH_szDesc, unlike the 1024 and 64 used for szDesc
				// in other records. Take the count from this class's constant, not from a sibling
				// class.
				int count = 512;
				ret = srcBuf.readFKString( ref szDesc, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			ret = srcBuf.readInt32( ref iRandMin );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iRandMax );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iBuffId );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iIsMainPlayer );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}

		public int iID;	/*配置ID*/
		public int iSystemType;	/*出现的系统*/
		public int iType;	/*加成类型*/
		public string szDesc;	/*描述*/
		public int iRandMin;	/*效果百分比随机下限*/
		public int iRandMax;	/*效果百分比随机上限*/
		public int iBuffId;	/*战斗中添加的BUFFid*/
		public int iIsMainPlayer;	/*是否主角专属*/
	}
}

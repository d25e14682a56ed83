/*
 * Decodes one weight entry as nine consecutive 32-bit integers, iID through iRandomType, in the
 * order the fields are declared. The byte-array load validates the buffer and delegates to the
 * reader-based load, which stops at the first read that fails.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResGroupWeightCfg : tsf4g_csharp_interface
	{
		public ResGroupWeightCfg()
		{
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		/// <summary>
		/// Does no work and leaves every field as it is; it always returns TDR_NO_ERROR.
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

			// A cutVer of 0 means the current version. With both constants at 1, the check that
			// follows passes for every cutVer once this step has run.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Nothing is reset before reading. A failure partway leaves earlier fields with their
			// new values and later fields with their previous ones: a failure on iWeight keeps the
			// new iID, iPrizePoolType and iGroupID.
			ret = srcBuf.readInt32( ref iID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iPrizePoolType );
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

			ret = srcBuf.readInt32( ref iTenCountFirstDiminish );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iTenCountEveryDiminish );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iTenCountMinLimit );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iTenCountMaxLimit );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iRandomType );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}

		public int iID;	/*ID*/
		public int iPrizePoolType;	/*奖池类型*/
		public int iGroupID;	/*组ID*/
		public int iWeight;	/*权重*/
		public int iTenCountFirstDiminish;	/*十连抽第一个项目的衰减权重*/
		public int iTenCountEveryDiminish;	/*十连抽第2个起的衰减权重*/
		public int iTenCountMinLimit;	/*十连抽最小限制权重*/
		public int iTenCountMaxLimit;	/*十连抽最大限制权重*/
		public int iRandomType;	/*随机类型*/
	}
}

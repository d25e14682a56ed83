/*
 * Decodes one lottery entry from a byte buffer as eight 32-bit integers, iID through
 * iAdditionItemID, in declaration order. The byte-array load checks the buffer and hands a
 * TdrReadBuf to the reader-based load. A caller that already holds a reader can call the
 * reader-based load directly to decode records one after another from the same buffer.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResLotteryCfg : tsf4g_csharp_interface
	{
		public ResLotteryCfg()
		{
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		/// <summary>
		/// A size equal to buffer.Length is accepted. A size of 20 with a 16-byte buffer returns
		/// TDR_ERR_INVALID_BUFFER_PARAMETER before any reading, and usedSize is left unchanged.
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

			// A cutVer of 0, or one above CURRVERSION, is replaced by CURRVERSION, so with the
			// current constants every request ends up as version 1.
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

			ret = srcBuf.readInt32( ref iPrizePoolType );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// Each read returns at once on error, so ret holds the first failure and the fields
			// after it are not read.
			ret = srcBuf.readInt32( ref iLotteryCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iCurrencyType );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iCurrencyNum );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iConsumItemID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iConsumItemNum );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iAdditionItemID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}

		public int iID;	/*抽奖ID*/
		public int iPrizePoolType;	/*奖池类型*/
		public int iLotteryCount;	/*抽取次数：例如1,10*/
		public int iCurrencyType;	/*消耗的货币类型*/
		public int iCurrencyNum;	/*消耗的货币个数*/
		public int iConsumItemID;	/*消耗的道具ID*/
		public int iConsumItemNum;	/*消耗的道具个数*/
		public int iAdditionItemID;	/*额外给的道具ID*/
	}
}

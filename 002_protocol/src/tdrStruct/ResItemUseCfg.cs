/*
 * Decodes item-use configuration from a binary buffer. ResItemUseAwardItem is a three-integer
 * entry. ResItemUseCfg reads its own scalar fields and then loads ten of those entries from the
 * same reader, passing along the clamped version. In both classes the byte-array load validates
 * the array and delegates to the reader-based load, which stops at the first failed read and
 * returns that error.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResItemUseAwardItem :  tsf4g_csharp_interface 
    {
        public  ResItemUseAwardItem()
        {
        }
        /// <summary>
        /// Three 32-bit integers, read as iResID, iRevID, then iNum.
        /// </summary>
        public int iResID;
		public int iRevID;
		public int iNum;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

        public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || (buffer.GetLength(0)) == 0 || size > (buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf tempSrcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = this.load(ref tempSrcBuf, cutVer);

			usedSize = tempSrcBuf.getUsedSize();

			return iRet;
		}

        public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}


			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			iRet = srcBuf.readInt32(ref iResID);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iRevID);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iNum);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}
    }
    public class ResItemUseCfg :  tsf4g_csharp_interface 
    {
        public  ResItemUseCfg()
        {
			// Ten award slots are created and filled up front because the loader calls load on
			// each element without creating it.
			astAwardItems = new ResItemUseAwardItem[10];
			for (int i = 0; i < 10; i++)
			{
				astAwardItems[i] = new ResItemUseAwardItem();
			}
        }
        public int iItemResId;
		/// <summary>
		/// The limit and interval are read as unsigned 32-bit values, unlike the signed integers
		/// around them.
		/// </summary>
		public uint dwLimitCount;
		public uint dwInterval;
		public byte bDelete;
		public int iLotteryID;
		public int iAwardCount;
		public ResItemUseAwardItem[] astAwardItems;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

        public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || (buffer.GetLength(0)) == 0 || size > (buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf tempSrcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = this.load(ref tempSrcBuf, cutVer);

			// usedSize is copied from the reader after the load, whether it succeeded or not.
			usedSize = tempSrcBuf.getUsedSize();

			return iRet;
		}

        public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}


			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			iRet = srcBuf.readInt32(ref iItemResId);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readUInt32(ref dwLimitCount);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readUInt32(ref dwInterval);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// bDelete is read as a single unsigned byte between the 32-bit fields.
			iRet = srcBuf.readUInt8(ref bDelete);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iLotteryID);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iAwardCount);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// An array shorter than ten, for example one assigned by a caller, is replaced with
			// ten fresh entries; a longer array keeps its extra entries, which are never read.
			if (astAwardItems.Length < 10)
			{
				astAwardItems = new ResItemUseAwardItem[10];
				for (int i = 0; i < 10; i++)
				{
					astAwardItems[i] = new ResItemUseAwardItem();
				}
			}
			// Ten entries are always read whatever iAwardCount holds. With a count of 3 the reader
			// still consumes all ten entries of three integers each, 30 integers in total.
			for (int i=0; i<10; i++)
			{
				iRet = astAwardItems[i].load(ref srcBuf, cutVer);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}
			return iRet;
		}
    }
}

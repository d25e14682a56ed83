/*
 * Decodes a gift-use record: an item resource ID, an award count and a fixed table of ten award
 * items. Each award item is loaded by ResItemUseAwardItem from the same reader in sequence.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResGiftUseCfg :  tsf4g_csharp_interface 
    {
        public  ResGiftUseCfg()
        {
			// All ten slots are created up front because load calls into each element directly.
			astAwardItems = new ResItemUseAwardItem[10];
			for (int i = 0; i < 10; i++)
			{
				astAwardItems[i] = new ResItemUseAwardItem();
			}
        }
        public int iItemResId;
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

			// usedSize reflects the reader after the load, including after a failed load.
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
			iRet = srcBuf.readInt32(ref iAwardCount);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// An array shorter than ten is rebuilt; a longer one keeps its extra entries
			// untouched.
			if (astAwardItems.Length < 10)
			{
				astAwardItems = new ResItemUseAwardItem[10];
				for (int i = 0; i < 10; i++)
				{
					astAwardItems[i] = new ResItemUseAwardItem();
				}
			}
			// Ten entries are always read, whatever iAwardCount holds, so an award count of 2
			// still consumes all ten items.
			for (int i=0; i<10; i++)
			{
				iRet = astAwardItems[i].load(ref srcBuf, cutVer);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}
			return iRet;
		}
    }
}

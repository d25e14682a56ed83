/*
 * Decodes five 32-bit integers from a binary buffer: a level, a drop count and three weights. The
 * byte-array load validates the array, wraps it in a TdrReadBuf, delegates to the reader-based
 * load and reports the used size. The reader-based load clamps the version and reads the fields in
 * declaration order, returning the first error and leaving the fields after it unchanged.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResLevelDropItemCfg : tsf4g_csharp_interface
    {
        public int iLevel;
        public int iDropCount;
        public int iZaBingWeight;
        public int iJingYingWeight;
        public int iTouMuWeight;
        public ResLevelDropItemCfg()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Leaves all five fields as they are and returns TDR_NO_ERROR.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;





            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Returns an error for a null or empty array, or a size larger than the array.
            if (null == buffer || size > buffer.GetLength(0) || 0 == buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            }

            TdrReadBuf hsb = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType Ret = load(ref hsb, cutVer);
            usedSize = hsb.getUsedSize();
            return Ret;

        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            // With both constants at 1, a cutVer of 0 or 9 becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The five reads take 20 bytes in the order iLevel, iDropCount, iZaBingWeight,
            // iJingYingWeight, iTouMuWeight.
            iRet = srcBuf.readInt32(ref iLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iDropCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            // The three weights are stored as the raw integers read; nothing here sums, scales or
            // checks them.
            iRet = srcBuf.readInt32(ref iZaBingWeight);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iJingYingWeight);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iTouMuWeight);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            return iRet;
        }


    };

}

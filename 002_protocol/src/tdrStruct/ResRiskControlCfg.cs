/*
 * Decodes three 32-bit integers, iKey, iSystemType and iResId, from a binary buffer. The
 * byte-array load checks the array, wraps it in a TdrReadBuf, delegates to the reader-based load
 * and passes back the used size. The reader-based load clamps the version and reads the three
 * fields in order, returning on the first error.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResRiskControlCfg : tsf4g_csharp_interface
    {
        public int iKey;
        public int iSystemType;
        public int iResId;
        public ResRiskControlCfg()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;




            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size that goes past the array's end.
            if (null == buffer || size > buffer.GetLength(0) || 0 == buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            }

            TdrReadBuf hsb = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType Ret = load(ref hsb, cutVer);
            // Set whether or not decoding succeeded.
            usedSize = hsb.getUsedSize();
            return Ret;

        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            // cutVer 0 means current; any value above CURRVERSION is lowered to 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The three fields occupy 12 bytes in this order; if iSystemType fails, iKey is
            // already set and iResId is unchanged.
            iRet = srcBuf.readInt32(ref iKey);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iSystemType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iResId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            return iRet;
        }


    };

}

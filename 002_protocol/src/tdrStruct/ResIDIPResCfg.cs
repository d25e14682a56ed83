/*
 * Decodes a record made only of two bounded strings, a 64-limit key and a 128-limit path, from a
 * binary buffer. The byte-array load checks the array, wraps it in a TdrReadBuf and calls the
 * reader-based load, which clamps the version and reads szKeyValue then szPath, stopping at the
 * first error. The used size is passed back through usedSize.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResIDIPResCfg : tsf4g_csharp_interface
    {
        public string szKeyValue;
        public string szPath;
        public ResIDIPResCfg()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szKeyValue = (64);
        public static readonly uint LENGTH_szPath = (128);
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;




            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Fails fast on a null or empty array, or on a size greater than the array length.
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

            // A cutVer of 0 or 2 is clamped to CURRVERSION, 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The limits 64 and 128 are literals matching LENGTH_szKeyValue and LENGTH_szPath, and
            // the string fields are read in declaration order.
            int i0 = (64);
            iRet = srcBuf.readFKString(ref szKeyValue, i0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }

            int i1 = (128);
            iRet = srcBuf.readFKString(ref szPath, i1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            return iRet;
        }


    };

}

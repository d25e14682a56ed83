/*
 * Decodes a pair of 32-bit integers, iTimes then iPrice, from a binary buffer. The byte-array load
 * rejects a null or empty array or a size larger than the array, wraps the array in a TdrReadBuf
 * and defers to the reader-based load. That load normalizes the version and reads the two fields
 * in order, stopping at the first failed read.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResChlgRebornPriceCfg : tsf4g_csharp_interface
    {
        public int iTimes;
        public int iPrice;
        public ResChlgRebornPriceCfg()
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
            if (null == buffer || size > buffer.GetLength(0) || 0 == buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            }

            TdrReadBuf hsb = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType Ret = load(ref hsb, cutVer);
            // Reported even when Ret is an error.
            usedSize = hsb.getUsedSize();
            return Ret;

        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            // A cutVer of 0 means the current version, which here is 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iTimes comes first and iPrice second, 8 bytes together; if iTimes fails, iPrice
            // keeps its old value.
            iRet = srcBuf.readInt32(ref iTimes);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            return iRet;
        }


    };

}

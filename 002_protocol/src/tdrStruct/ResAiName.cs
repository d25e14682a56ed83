/*
 * Decodes an integer ID followed by a name string from a binary buffer. The byte-array load
 * validates the array, wraps it in a TdrReadBuf, delegates to the reader-based load and reports
 * how much of the reader was used. The reader-based load clamps the version and reads the two
 * fields in order, returning on the first error.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResAiName : tsf4g_csharp_interface
    {
        public int iID;
        public string szName;
        public ResAiName()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szName = (64);
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;




            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Null, empty or undersized arrays fail here without touching any field.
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

            // A cutVer of 0, or one above CURRVERSION, is treated as CURRVERSION, so 0 and 3 both
            // become 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }

            // The 64 passed here equals LENGTH_szName but is written as a literal, so a change to
            // one must be made to the other.
            int i0 = (64);
            iRet = srcBuf.readFKString(ref szName, i0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            return iRet;
        }


    };

}

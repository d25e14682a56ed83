/*
 * Holds one weighted drop entry of four 32-bit integers and decodes it from a binary buffer. The
 * byte-array load checks the array, wraps it in a TdrReadBuf and hands off to the reader-based
 * load. That load clamps the requested version, then reads iItemType, iItemID, iRevID and
 * iItemWeight in that order, stopping at the first error. ResInGameDropItemCfg calls the
 * reader-based load directly, so ten of these entries are read one after another from a single
 * shared reader.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class DropItemDesc : tsf4g_csharp_interface
    {
        public int iItemType;
        public int iItemID;
        public int iRevID;
        public int iItemWeight;
        public DropItemDesc()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Sets no fields and always returns TDR_NO_ERROR.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;




            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size larger than the array, is rejected before any
            // reader is built.
            if (null == buffer || size > buffer.GetLength(0) || 0 == buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            }

            TdrReadBuf hsb = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType Ret = load(ref hsb, cutVer);
            // usedSize is written whether or not Ret is an error.
            usedSize = hsb.getUsedSize();
            return Ret;

        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            // With both versions at 1, a cutVer of 0 or 5 becomes 1 here.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Fields are read in declaration order, 16 bytes in all, so reordering these reads
            // changes which bytes land in which field.
            iRet = srcBuf.readInt32(ref iItemType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iItemID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iRevID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iItemWeight);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            return iRet;
        }


    };

}

/*
 * Holds one record of six 32-bit integers and fills it from a TDR-encoded byte stream. A caller
 * either hands a raw byte array to the four-argument load, which wraps it in a TdrReadBuf and
 * reports the bytes consumed, or passes an existing TdrReadBuf to the two-argument load, which
 * lets a parent record read this one in sequence from a shared buffer. Fields are read in
 * declaration order, and reading stops at the first error.
 */
namespace tdrStruct
{
    public class ResCoverHideInfo :tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ResCoverHideInfo()
        {
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size larger than the array, before any reader is
            // built, so the reader never sees a size past the array's end.
            if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);

            // usedSize is written even when the inner load failed, so on error it reports how far
            // reading got rather than a full record.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Clamps the requested version. With CURRVERSION at 1, a cutVer of 0 and a cutVer of 7
            // are both treated as 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
              
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iSrcCoverId);
            // Each failed read returns its error at once. Fields read before it keep their new
            // values, and later fields keep whatever they held before.
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMapId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iDstCoverId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iTargetState);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iIsHide);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iDynHideWidgetId);
            if (iRet != 0)
            {
                return iRet;
            }

            return iRet;
        }


        public int iSrcCoverId;
        public int iMapId;
        public int iDstCoverId;
        public int iTargetState;
        public int iIsHide;
        public int iDynHideWidgetId;
    }
}

/*
 * Decodes a charge-count contribution config record of four 32-bit integers: identifier,
 * count-from, count-to and contribution score. The byte-array load validates and wraps the buffer.
 * The TdrReadBuf overload then reads the fields in that order and stops at the first error.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResSavePlayerChargeCountContributionCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public Int32 iID;
        public Int32 iCountFrom;
        public Int32 iCountTo;
        public Int32 iContributionScore;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size larger than the array, returns
            // TDR_ERR_INVALID_BUFFER_PARAMETER without touching usedSize.
            if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf tempReadBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref tempReadBuf, cutVer);
            // usedSize is taken from the read buffer after the attempt, whether it succeeded or
            // not.
            usedSize = tempReadBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or anything above CURRVERSION, is replaced with CURRVERSION, which is
            // 1 here.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32( ref iID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            // iCountFrom and iCountTo are read as two plain integers, and no ordering between them
            // is checked.
            iRet = srcBuf.readInt32( ref iCountFrom);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iCountTo);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iContributionScore);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            return iRet;
        }
    }
}

/*
 * Decodes a contribution ratio config record of four 32-bit integers: identifier, contribution
 * type and two ratio values. Both load overloads share one path. The byte-array form validates and
 * wraps the buffer, then the TdrReadBuf form reads the fields in order.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResSavePlayerContributionRatioCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public Int32 iID;
        public Int32 iContributionType;
        public Int32 iRatio1;
        public Int32 iRatio2;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Invalid arguments return TDR_ERR_INVALID_BUFFER_PARAMETER before any field or
            // usedSize changes.
            if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf tempReadBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref tempReadBuf, cutVer);
            usedSize = tempReadBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // After this clamp, cutVer is 1 for any input, because both version constants are 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Reading stops at the first failure, and the fields after it keep their previous
            // values.
            iRet = srcBuf.readInt32( ref iID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iContributionType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            // iRatio1 and iRatio2 are stored as raw integers, with no scaling or relation between
            // them applied here.
            iRet = srcBuf.readInt32( ref iRatio1);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iRatio2);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            return iRet;
        }
    }
}

/*
 * Decodes a contribution difficulty config record of four 32-bit integers: identifier, score-from,
 * score-to and difficulty. The byte-array load validates its input and delegates to the TdrReadBuf
 * load, which reads the fields in that order.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResSavePlayerContributionDifficultyCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public Int32 iID;
        public Int32 iContributionScoreFrom;
        public Int32 iContributionScoreTo;
        public Int32 iDifficulty;
        /// <summary>
        /// This returns TDR_NO_ERROR without setting any field, so the fields keep their default
        /// values until load runs.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf tempReadBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref tempReadBuf, cutVer);
            // usedSize comes from the read buffer after decoding, so it is written whether or not
            // load succeeded.
            usedSize = tempReadBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A requested version of 0 means CURRVERSION, and one above CURRVERSION is also
            // lowered to it.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Each read returns its error at once. For example, a failure on iContributionScoreTo
            // leaves iID and iContributionScoreFrom set and iDifficulty unchanged.
            iRet = srcBuf.readInt32( ref iID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iContributionScoreFrom);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iContributionScoreTo);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iDifficulty);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            return iRet;
        }
    }
}

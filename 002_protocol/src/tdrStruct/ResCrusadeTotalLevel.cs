/*
 * Decodes one total-level record of four Int32 fields, 16 bytes, in the order iLevelSeq, iMapID,
 * iItemPresentCnt, iItemLimitCnt. The byte-array load wraps the array in a TdrReadBuf, calls the
 * buffer load and reports the bytes consumed. The buffer load clamps the cut version and stops at
 * the first failed read.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResCrusadeTotalLevel : tsf4g_csharp_interface
    {
        public ResCrusadeTotalLevel()
        {
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Does no work and returns success; the fields keep their default zero values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;

        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A 10-byte array passed with size 16 is rejected here with no fields touched.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cut version of 0 or greater than 1 is treated as 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iLevelSeq);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMapID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // If this read fails, iLevelSeq and iMapID already hold new values while the two
            // counts keep their old ones.
            iRet = srcBuf.readInt32(ref this.iItemPresentCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iItemLimitCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;

        }
        public int iLevelSeq;
        public int iMapID;
        public int iItemPresentCnt;
        public int iItemLimitCnt;
    }
}

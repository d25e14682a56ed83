/*
 * Ties a role level range to a contribution score. It reads four signed ints from a binary buffer
 * as iID, iLevelFrom, iLevelTo, iContributionScore. Callers can pass a byte array, which is
 * checked and wrapped in a TdrReadBuf, or a TdrReadBuf already in use, whose position the reads
 * advance.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResSavePlayerRoleLevelContributionCfg : tsf4g_csharp_interface
    {
        public int iID;
        /// <summary>
        /// Both bounds are taken from the buffer unchanged.
        /// </summary>
        public int iLevelFrom;
        public int iLevelTo;
        public int iContributionScore;
        public ResSavePlayerRoleLevelContributionCfg ()
        {
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Does nothing and reports success; the fields keep their values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet  = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects null, zero-length arrays and a size bigger than the array.
            if(buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // Written whether or not load succeeded.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or any value over 1 is replaced by 1.
            if (cutVer==0 || ResSavePlayerRoleLevelContributionCfg.CURRVERSION < cutVer)
                cutVer = ResSavePlayerRoleLevelContributionCfg.CURRVERSION;
            if (ResSavePlayerRoleLevelContributionCfg.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            iRet = srcBuf.readInt32(ref this.iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iLevelFrom);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // If this read fails, iContributionScore keeps its earlier value.
            iRet = srcBuf.readInt32(ref this.iLevelTo);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iContributionScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            return iRet;
        }
    }
}

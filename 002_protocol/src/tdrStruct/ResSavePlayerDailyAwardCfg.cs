/*
 * Describes a daily award band and fills it from a binary buffer: an id, a contribution range, a
 * day count, a description string and three ResAward records. The buffer-based load reads them in
 * declaration order from a single TdrReadBuf, and each nested ResAward load continues from that
 * buffer. The byte-array load only validates the input, wraps it and reports usedSize. The first
 * failed read ends loading with its error.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResSavePlayerDailyAwardCfg : tsf4g_csharp_interface
    {
        public int iID;
        /// <summary>
        /// From and To are read as two separate signed ints and stored as read; load does not
        /// compare them.
        /// </summary>
        public int iContributionValueFrom;
        public int iContributionValueTo;
        public int iDays;
        public string szDesc;
        public int iAwardCount;
        public ResAward[] astAwards;
        public ResSavePlayerDailyAwardCfg ()
        {
            this.astAwards = new ResAward[3];
            for (int i=0; i<3; i++)
                this.astAwards[i] = new ResAward();
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Length given to readFKString for szDesc.
        /// </summary>
        public static readonly uint LENGTH_szDesc = (uint)256;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet  = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Refuses a null array, an empty array, or a size over the array's length.
            if(buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // Set even when loading failed partway.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Example: a cutVer of 0 or 3 turns into 1.
            if (cutVer==0 || ResSavePlayerDailyAwardCfg.CURRVERSION < cutVer)
                cutVer = ResSavePlayerDailyAwardCfg.CURRVERSION;
            if (ResSavePlayerDailyAwardCfg.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            iRet = srcBuf.readInt32(ref this.iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iContributionValueFrom);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iContributionValueTo);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iDays);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            int nSzDesc = (int)ResSavePlayerDailyAwardCfg.LENGTH_szDesc;
            // Read with the fixed limit of 256, between iDays and iAwardCount.
            iRet = srcBuf.readFKString (ref this.szDesc, nSzDesc);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iAwardCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // A shorter array is swapped for three new awards; a longer one is kept.
            if (this.astAwards.Length < 3)
            {
                this.astAwards = new ResAward[3];
                for (int i=0; i<3; i++)
                    this.astAwards[i] = new ResAward();
            }
            // All three awards are read no matter what iAwardCount holds.
            for (int i=0; i<3; i++)
            {
                iRet = this.astAwards[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    return iRet;
            }
            return iRet;
        }
    }
}

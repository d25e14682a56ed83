/*
 * Holds an award tier, loaded from a binary buffer in this order: id, success count, award count
 * and three ResAward records. The byte-array load validates the array and wraps it in a
 * TdrReadBuf. The buffer-based load then reads each field and each award from that buffer in turn,
 * returning at the first error.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResSavePlayerAwardCfg : tsf4g_csharp_interface
    {
        public int iID;
        public int iSuccessNum;
        public int iAwardCount;
        /// <summary>
        /// Sized to three in the constructor, the same count that load reads.
        /// </summary>
        public ResAward[] astAwards;
        public ResSavePlayerAwardCfg ()
        {
            this.astAwards = new ResAward[3];
            for (int i=0; i<3; i++)
                this.astAwards[i] = new ResAward();
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet  = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            // The TdrReadBuf is built over the array together with size.
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 1 becomes 1 before any read.
            if (cutVer==0 || ResSavePlayerAwardCfg.CURRVERSION < cutVer)
                cutVer = ResSavePlayerAwardCfg.CURRVERSION;
            if (ResSavePlayerAwardCfg.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            iRet = srcBuf.readInt32(ref this.iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iSuccessNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iAwardCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // Restores three fresh awards if the array was replaced by a shorter one.
            if (this.astAwards.Length < 3)
            {
                this.astAwards = new ResAward[3];
                for (int i=0; i<3; i++)
                    this.astAwards[i] = new ResAward();
            }
            // Every slot is read regardless of iAwardCount. A failing award returns at once, and
            // later slots keep their old data.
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

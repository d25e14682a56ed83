/*
 * Describes a grade award entry: ids, five ResAward records, two mail strings and a title number,
 * filled from a binary buffer. Reading runs in wire order: iLmId, iGrade, iAwardCount, all five
 * awards, szMailTitle, szMailContent, iTitle. Every read uses the same TdrReadBuf, so the position
 * advances step by step. The buffer-based load stops at the first failing read; the byte-array
 * load wraps it and reports usedSize.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResLmGradeAwardCfg : tsf4g_csharp_interface
    {
        public int iLmId;
        public int iGrade;
        public int iAwardCount;
        public ResAward[] astAwards;
        public string szMailTitle;
        public string szMailContent;
        public int iTitle;
        public ResLmGradeAwardCfg ()
        {
            // Five slots are allocated here, matching the five awards that load reads.
            this.astAwards = new ResAward[5];
            for (int i=0; i<5; i++)
                this.astAwards[i] = new ResAward();
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// These lengths are handed to readFKString when the two mail strings are read.
        /// </summary>
        public static readonly uint LENGTH_szMailTitle = (uint)128;
        public static readonly uint LENGTH_szMailContent = (uint)1024;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet  = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // usedSize is written even when load returns an error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer==0 || ResLmGradeAwardCfg.CURRVERSION < cutVer)
                cutVer = ResLmGradeAwardCfg.CURRVERSION;
            if (ResLmGradeAwardCfg.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            iRet = srcBuf.readInt32(ref this.iLmId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iGrade);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iAwardCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // Rebuilds the array with five fresh awards if a caller shortened it; a longer array
            // is kept.
            if (this.astAwards.Length < 5)
            {
                this.astAwards = new ResAward[5];
                for (int i=0; i<5; i++)
                    this.astAwards[i] = new ResAward();
            }
            // All five awards are read whatever iAwardCount holds. For example, with iAwardCount
            // 2, slots 2 to 4 are still loaded from the buffer before the mail title.
            for (int i=0; i<5; i++)
            {
                iRet = this.astAwards[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    return iRet;
            }
            int nSzMailTitle = (int)ResLmGradeAwardCfg.LENGTH_szMailTitle;
            // Passes 128 as the fixed length here, and 1024 for the content below.
            iRet = srcBuf.readFKString (ref this.szMailTitle, nSzMailTitle);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            int nSzMailContent = (int)ResLmGradeAwardCfg.LENGTH_szMailContent;
            iRet = srcBuf.readFKString (ref this.szMailContent, nSzMailContent);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iTitle);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            return iRet;
        }
    }
}

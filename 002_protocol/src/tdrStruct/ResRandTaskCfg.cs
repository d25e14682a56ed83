/*
 * Carries one random task record and fills it from a binary buffer. The record holds ids and type
 * numbers, three strings, five int parameters, three ResAward records and a one-byte flag. The
 * byte-array load validates the array, wraps it in a TdrReadBuf and delegates. The buffer-based
 * load reads every field in declaration order from that one buffer and returns the first error a
 * read reports. Fields it has not reached keep their earlier values.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResRandTaskCfg : tsf4g_csharp_interface
    {
        public int iTaskID;
        public int iDegree;
        public int iTaskType;
        public int iTaskSubType;
        /// <summary>
        /// The three strings share one length of 200, which load passes to readFKString.
        /// </summary>
        public string szTitle;
        public string szContent;
        public string szIcon;
        /// <summary>
        /// The five generic parameters are read one after another and are not interpreted in this
        /// class.
        /// </summary>
        public int iParam0;
        public int iParam1;
        public int iParam2;
        public int iParam3;
        public int iParam4;
        public int iAwardCount;
        public ResAward[] astAwards;
        /// <summary>
        /// Read last, as an unsigned byte.
        /// </summary>
        public byte bGuestDisable;
        public ResRandTaskCfg ()
        {
            // Three slots, one for each award that load reads.
            this.astAwards = new ResAward[3];
            for (int i=0; i<3; i++)
                this.astAwards[i] = new ResAward();
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public static readonly uint LENGTH_szTitle = (uint)200;
        public static readonly uint LENGTH_szContent = (uint)200;
        public static readonly uint LENGTH_szIcon = (uint)200;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet  = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null array, an empty array, or an oversized size is refused with
            // TDR_ERR_INVALID_BUFFER_PARAMETER.
            if(buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Clamp example: a cutVer of 0 or 9 becomes 1, and the result is forwarded to each
            // ResAward.
            if (cutVer==0 || ResRandTaskCfg.CURRVERSION < cutVer)
                cutVer = ResRandTaskCfg.CURRVERSION;
            if (ResRandTaskCfg.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // Fields are read strictly in declaration order; reordering these reads changes the
            // byte layout that load accepts.
            iRet = srcBuf.readInt32(ref this.iTaskID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iDegree);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iTaskType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iTaskSubType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // Each string read is given its fixed limit of 200.
            int nSzTitle = (int)ResRandTaskCfg.LENGTH_szTitle;
            iRet = srcBuf.readFKString (ref this.szTitle, nSzTitle);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            int nSzContent = (int)ResRandTaskCfg.LENGTH_szContent;
            iRet = srcBuf.readFKString (ref this.szContent, nSzContent);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            int nSzIcon = (int)ResRandTaskCfg.LENGTH_szIcon;
            iRet = srcBuf.readFKString (ref this.szIcon, nSzIcon);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iParam0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iParam1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iParam2);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iParam3);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iParam4);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iAwardCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // If a caller left a shorter array, it is replaced with three new awards before
            // loading.
            if (this.astAwards.Length < 3)
            {
                this.astAwards = new ResAward[3];
                for (int i=0; i<3; i++)
                    this.astAwards[i] = new ResAward();
            }
            // Three awards are read even when iAwardCount is 0 or 1, so the byte flag always comes
            // after all three.
            for (int i=0; i<3; i++)
            {
                iRet = this.astAwards[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    return iRet;
            }
            // Stored as read; load does not check its value.
            iRet = srcBuf.readUInt8(ref this.bGuestDisable);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            return iRet;
        }
    }
}

/*
 * Decodes a crusade map record that embeds a fixed table of seven stage entries.
 * ResCrusadeMapCfg.load reads the map id and stage count and makes sure the stage array has at
 * least seven elements. It then passes the same TdrReadBuf to each CrusadeStageInfo.load in order,
 * so each entry continues where the previous one stopped. Each load clamps its cut version the
 * same way and returns the first read error it hits, leaving the fields read before that error
 * updated.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class CrusadeStageInfo : tsf4g_csharp_interface
    {
        public CrusadeStageInfo()
        {
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;

        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array is rejected, as is any size larger than the array; a 100-byte
            // array passed with size 148 fails before anything is read.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads five Int32 values, 20 bytes, in the order the fields are declared below.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Zero means the current version. With BASEVERSION and CURRVERSION both 1, every input
            // ends up as 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iPlayerMaxLvl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iLevelBaseLvl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iLevelOffsetLvl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMapPoolID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iDropID is the last field of a stage; the next stage's iPlayerMaxLvl starts right
            // after it in the shared buffer.
            iRet = srcBuf.readInt32(ref this.iDropID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;

        }
        public int iPlayerMaxLvl;
        public int iLevelBaseLvl;
        public int iLevelOffsetLvl;
        public int iMapPoolID;
        public int iDropID;
    }
    public class ResCrusadeMapCfg : tsf4g_csharp_interface
    {
        /// <summary>
        /// Seven stage objects are created here so that load can fill them in place instead of
        /// allocating a new set for each record.
        /// </summary>
        public ResCrusadeMapCfg()
        {
            astStageInfo = new CrusadeStageInfo[7];
            for (int i = 0; i < 7; i++)
            {
                astStageInfo[i] = new CrusadeStageInfo();
            }
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;

        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // usedSize is copied from the reader whether or not the inner load succeeded.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iMapID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iStageNum is stored but does not limit the loop below; seven entries are read every
            // time.
            iRet = srcBuf.readInt32(ref this.iStageNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Only a shorter array is replaced; an array longer than seven keeps its extra
            // entries, which load leaves untouched.
            if (astStageInfo.Length < 7)
            {
                astStageInfo = new CrusadeStageInfo[7];
                for (int i = 0;i < 7;i++)
                {
                    astStageInfo[i] = new CrusadeStageInfo();
                }
            }
            // The whole record is two header Int32 values plus seven 20-byte stages, 8 + 140 = 148
            // bytes. A failure in stage 3 leaves stages 0 to 2 reloaded, stage 3 partly updated
            // and the later stages holding their old values.
            for (int i = 0; i < 7; i++)
            {
                iRet = astStageInfo[i].load(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            return iRet;

        }
        public int iMapID;
        public int iStageNum;
        public CrusadeStageInfo[] astStageInfo;
    }
}

/*
 * Decodes a map pool record: a pool id and level count come first, then ten CrusadeLevelMapInfo
 * entries, each pulling three Int32 values in sequence from the same TdrReadBuf. The byte-array
 * load builds the reader, delegates to the buffer load and reports the bytes consumed. The buffer
 * load clamps the cut version, passes it unchanged to every entry and returns at the first failed
 * read.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class CrusadeLevelMapInfo : tsf4g_csharp_interface
    {
        public CrusadeLevelMapInfo()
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
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                // Rejects a null or empty array, or a size larger than the array, before a reader
                // is created.
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // usedSize comes from the reader after decoding, whether or not the inner load
            // succeeded.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Each entry reads 12 bytes: map id, bot base id and probability, in that order.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cut version of 0 or above 1 is treated as 1, so 0, 1 and 7 all decode the same
            // layout.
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

            iRet = srcBuf.readInt32(ref this.iBotBaseID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iProbability);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;

        }
        public int iMapID;
        public int iBotBaseID;
        public int iProbability;
    }
    /// <summary>
    /// A map pool record: a pool id, a level count, and then 10 CrusadeLevelMapInfo entries on the
    /// wire.
    /// </summary>
    public class ResCrusadeMapPoolCfg : tsf4g_csharp_interface
    {
        public ResCrusadeMapPoolCfg()
        {
            // The ten entries exist from construction, so load reuses them and any references a
            // caller holds see the new values.
            astLevelMapInfo = new CrusadeLevelMapInfo[10];
            for (int i = 0; i < 10; i++)
            {
                astLevelMapInfo[i] = new CrusadeLevelMapInfo();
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
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                // This clamped value is what each CrusadeLevelMapInfo.load receives below.
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iMapPoolID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iLevelNum does not govern how many entries are read; ten are always decoded.
            iRet = srcBuf.readInt32(ref this.iLevelNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The array is replaced only if a caller shortened it; entries past index 9 in a
            // longer array are left as they were.
            if (astLevelMapInfo.Length < 10)
            {
                astLevelMapInfo = new CrusadeLevelMapInfo[10];
                for (int i = 0;i < 10;i++)
                {
                    astLevelMapInfo[i] = new CrusadeLevelMapInfo();
                }
            }
            // Ten 12-byte entries follow the 8-byte header, 128 bytes in total. A failure stops
            // the loop and returns that entry's error, leaving the later entries unchanged.
            for (int i = 0; i < 10; i++)
            {
                iRet = astLevelMapInfo[i].load(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            return iRet;

        }
        public int iMapPoolID;
        public int iLevelNum;
        public CrusadeLevelMapInfo[] astLevelMapInfo;
    }
}

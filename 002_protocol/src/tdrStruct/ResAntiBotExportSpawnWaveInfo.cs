/*
 * Reads a level's spawn wave table: two signed ints followed by exactly 30 ResSpawnWaveInfoItem
 * records. Each item is loaded through its own load on the same TdrReadBuf, so the read position
 * carries on from item to item. The byte-array load only validates the array and delegates. The
 * buffer-based load stops at the first failing read and returns that error.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResAntiBotExportSpawnWaveInfo : tsf4g_csharp_interface
    {
        public int iLevelID;
        public int iTotalWaveCount;
        /// <summary>
        /// Holds at least 30 items after construction and after a successful load.
        /// </summary>
        public ResSpawnWaveInfoItem[] astWaveItemInfos;
        public ResAntiBotExportSpawnWaveInfo ()
        {
            this.astWaveItemInfos = new ResSpawnWaveInfoItem[30];
            for (int i=0; i<30; i++)
                this.astWaveItemInfos[i] = new ResSpawnWaveInfoItem();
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
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION becomes CURRVERSION. The clamped value is also
            // passed to every item.
            if (cutVer==0 || ResAntiBotExportSpawnWaveInfo.CURRVERSION < cutVer)
                cutVer = ResAntiBotExportSpawnWaveInfo.CURRVERSION;
            if (ResAntiBotExportSpawnWaveInfo.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            iRet = srcBuf.readInt32(ref this.iLevelID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iTotalWaveCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // A caller may have replaced the array with a shorter one; it is then rebuilt with 30
            // fresh items. A longer array is kept, and only its first 30 entries are loaded.
            if (this.astWaveItemInfos.Length < 30)
            {
                this.astWaveItemInfos = new ResSpawnWaveInfoItem[30];
                for (int i=0; i<30; i++)
                    this.astWaveItemInfos[i] = new ResSpawnWaveInfoItem();
            }
            // All 30 slots are read whatever iTotalWaveCount says. If one item's load fails, the
            // items after it keep their earlier values.
            for (int i=0; i<30; i++)
            {
                iRet = this.astWaveItemInfos[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    return iRet;
            }
            return iRet;
        }
    }
}

/*
 * Holds one spawn wave entry of four signed ints and reads them from a binary buffer in
 * declaration order. ResAntiBotExportSpawnWaveInfo loads thirty of these in a row from its own
 * TdrReadBuf. Each item's reads continue where the previous item stopped.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResSpawnWaveInfoItem : tsf4g_csharp_interface
    {
        public int iIndex;
        public int iMaxBotCountConstraint;
        public int iWillSpawnBotCount;
        public int iWaveIncLevel;
        public ResSpawnWaveInfoItem ()
        {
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
            // When used on its own, this refuses a null array, an empty array, or an oversized
            // size.
            if(buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // Reports the bytes used even when load returns an error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Runs again on the shared buffer for every item, not just once per outer record.
            srcBuf.disableEndian ();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // The outer record passes its own clamped cutVer, which is already 1.
            if (cutVer==0 || ResSpawnWaveInfoItem.CURRVERSION < cutVer)
                cutVer = ResSpawnWaveInfoItem.CURRVERSION;
            if (ResSpawnWaveInfoItem.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            iRet = srcBuf.readInt32(ref this.iIndex);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iMaxBotCountConstraint);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iWillSpawnBotCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // This is the last field; if its read fails, that error is returned with the first
            // three fields already set.
            iRet = srcBuf.readInt32(ref this.iWaveIncLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            return iRet;
        }
    }
}

/*
 * Holds one alarm time record of five numbers and fills it from a binary buffer. The byte-array
 * load checks the array, wraps it in a TdrReadBuf and hands over to the buffer-based load. That
 * load reads the fields in a fixed order: iSeqId, iDayRandSec, tDayBeginTime, iNightRandSec,
 * tNightBeginTime. It stops at the first failing read.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResAlarmTimeCfg : tsf4g_csharp_interface
    {
        public int iSeqId;
        public int iDayRandSec;
        public uint tDayBeginTime;
        public int iNightRandSec;
        public uint tNightBeginTime;
        public ResAlarmTimeCfg ()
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
            // A null array, an empty array, or a size larger than the array returns an error
            // before any field is touched.
            if(buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // usedSize is set even when load failed, so it shows how far reading got.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION is clamped: 0 becomes 1 and 5 becomes 1.
            if (cutVer==0 || ResAlarmTimeCfg.CURRVERSION < cutVer)
                cutVer = ResAlarmTimeCfg.CURRVERSION;
            if (ResAlarmTimeCfg.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            iRet = srcBuf.readInt32(ref this.iSeqId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iDayRandSec);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // Both begin times are read as unsigned 32-bit values, unlike the signed ints around
            // them.
            iRet = srcBuf.readUInt32(ref this.tDayBeginTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iNightRandSec);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readUInt32(ref this.tNightBeginTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            return iRet;
        }
    }
}

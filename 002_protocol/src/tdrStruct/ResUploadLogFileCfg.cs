/*
 * Holds a log upload record and fills it from a binary buffer. The record holds a string id, an
 * upload number, two unsigned 64-bit times and a network type. The byte-array load checks the
 * array and wraps it in a TdrReadBuf. The buffer-based load reads the string first and then the
 * numbers, returning the first error any read reports.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResUploadLogFileCfg : tsf4g_csharp_interface
    {
        public string szOpenID;
        public int iUploadID;
        /// <summary>
        /// Both times are unsigned 64-bit, unlike the 32-bit times in ResAlarmTimeCfg.
        /// </summary>
        public ulong tBeginTime;
        public ulong tEndTime;
        public int iNetType;
        public ResUploadLogFileCfg ()
        {
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Length passed to readFKString for szOpenID.
        /// </summary>
        public static readonly uint LENGTH_szOpenID = (uint)64;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet  = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null array, an empty array, or a size over the array length is refused.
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
            // A cutVer of 0 or greater than 1 becomes 1.
            if (cutVer==0 || ResUploadLogFileCfg.CURRVERSION < cutVer)
                cutVer = ResUploadLogFileCfg.CURRVERSION;
            if (ResUploadLogFileCfg.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            int nSzOpenID = (int)ResUploadLogFileCfg.LENGTH_szOpenID;
            // Read first, with the fixed limit of 64, before any of the numbers.
            iRet = srcBuf.readFKString (ref this.szOpenID, nSzOpenID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iUploadID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readUInt64(ref this.tBeginTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readUInt64(ref this.tEndTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            iRet = srcBuf.readInt32(ref this.iNetType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            return iRet;
        }
    }
}

/*
 * Decodes one anniversary description record from a byte buffer into public fields. The record
 * holds two integers, a title string bounded at 64, two unsigned 64-bit times, three strings
 * bounded at 512, an integer jump type and an icon name bounded at 512. The byte-array load checks
 * its arguments, wraps them in a TdrReadBuf and hands off to the TdrReadBuf load. That load reads
 * each field in declaration order and returns the first non-success code it meets. Callers read
 * the fields directly once load reports TDR_NO_ERROR.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResAnniversaryDesc : tsf4g_csharp_interface
    {
        /// <summary>
        /// BASEVERSION and CURRVERSION bound the version load accepts. Both are 1, so every
        /// requested version ends as 1 and passes the lower-bound check.
        /// </summary>
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public Int32 iTagID;
        public Int32 iStage;
        public string szTitle;
        /// <summary>
        /// Each LENGTH_ constant equals the count load passes to readFKString for its string, so
        /// keep each pair equal when changing either side.
        /// </summary>
        public static readonly uint LENGTH_szTitle = (uint)64;
        public UInt64 tBeginTime;
        public UInt64 tEndTime;
        public string szContext1;
        public static readonly uint LENGTH_szContext1 = (uint)512;
        public string szContext2;
        public static readonly uint LENGTH_szContext2 = (uint)512;
        public string szTipsText;
        public static readonly uint LENGTH_szTipsText = (uint)512;
        public Int32 iJumpType;
        public string szIconName;
        public static readonly uint LENGTH_szIconName = (uint)512;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size beyond the array's length, is rejected before any
            // reading, and usedSize is not written in that case.
            if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf tempReadBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref tempReadBuf, cutVer);
            // usedSize is copied from the read buffer whether or not load succeeded.
            usedSize = tempReadBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one above CURRVERSION, falls back to CURRVERSION; for example, 0
            // becomes 1 and 5 becomes 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The reads follow the record's byte order, so reordering them changes how existing
            // data decodes. On a failed read, fields read earlier keep their new values and later
            // fields keep whatever they held before.
            iRet = srcBuf.readInt32( ref iTagID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iStage);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            int iSzTitleNum = 64;
            iRet = srcBuf.readFKString(ref szTitle, iSzTitleNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readUInt64( ref tBeginTime);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readUInt64( ref tEndTime);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            int iSzContext1Num = 512;
            iRet = srcBuf.readFKString(ref szContext1, iSzContext1Num);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            int iSzContext2Num = 512;
            iRet = srcBuf.readFKString(ref szContext2, iSzContext2Num);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            int iSzTipsTextNum = 512;
            iRet = srcBuf.readFKString(ref szTipsText, iSzTipsTextNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iJumpType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            int iSzIconNameNum = 512;
            iRet = srcBuf.readFKString(ref szIconName, iSzIconNameNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            return iRet;
        }
    }
}

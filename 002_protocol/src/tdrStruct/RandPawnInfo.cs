/*
 * Reads a two-integer record, iID then iProbability, from a byte buffer through the TDR
 * read-buffer library. The byte-array load checks its arguments and wraps them in a TdrReadBuf. It
 * then hands off to the buffer load, which settles the version and reads the fields in order.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    // 名称 : 随机概率总表
    public class RandPawnInfo : tsf4g_csharp_interface
    {
        public RandPawnInfo()
        {
        }

        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty buffer is rejected before any read, and so is a size larger than the
            // array (say size 100 on a 64-byte array); usedSize is left as it was.
            if (buffer == null||buffer.GetLength(0)==0|| size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);

            // usedSize is taken from the buffer whether or not the inner load succeeded.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf  srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION; with both versions at
            // 1, any input ends as 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iProbability);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            return terr;
        }

        public Int32 iID;
        public Int32 iProbability;
    }//RandPawnInfo
}//namespace

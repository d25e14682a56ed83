/*
 * Reads a record of an integer key followed by a description string from a byte buffer. The
 * byte-array load validates the buffer and size. The buffer load then clamps the version and reads
 * iKey and szDesc in that order, stopping at the first error.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    // 名称 : 公会描述表
    public class ResGuildDescCfg : tsf4g_csharp_interface
    {
        public ResGuildDescCfg()
        {
        }

        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public static readonly uint LENGTH_szDesc = 512U;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null||buffer.GetLength(0)==0|| size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf  srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means current, so 0 becomes 1, and so does any value above
            // CURRVERSION, such as 3.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt32(ref iKey);
            // If this read fails, szDesc keeps whatever value it had before the call.
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // The literal 512 matches LENGTH_szDesc, but the two are written separately, so a
            // change to one must also be made to the other.
            int iLen_szDesc = (int)512;
            terr = srcBuf.readFKString(ref szDesc, iLen_szDesc);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            return terr;
        }

        public Int32 iKey;
        public string szDesc;
    }//ResGuildDescCfg
}//namespace

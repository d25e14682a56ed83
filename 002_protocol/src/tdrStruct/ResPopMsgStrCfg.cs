/*
 * Holds one pop-up message string entry and decodes it from a TDR byte stream as two 32-bit
 * integers followed by a length-capped content string. The array-based load checks the buffer,
 * wraps it in a TdrReadBuf, runs the buffer-based load, and reports the bytes used. The
 * buffer-based load clamps the version and stops at the first failing read.
 */
namespace tdrStruct
{
    public class ResPopMsgStrCfg :tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szContent = 200;
        public ResPopMsgStrCfg()
        {
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Refuses a null or empty array, or a size larger than the array.
            if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);

            // Written even if load failed, reflecting the reader's position when reading stopped.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // 0 or any version above CURRVERSION becomes CURRVERSION, which is 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
              
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iStringID);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iType);
            if (iRet != 0)
            {
                return iRet;
            }

            // The content string is read with its declared size of 200 as the count, after the two
            // integers.
            int iCount_szContent;
            iCount_szContent = (int)LENGTH_szContent;
            iRet = srcBuf.readFKString(ref this.szContent, iCount_szContent);
            if (iRet != 0)
            {
                return iRet;
            }

            return iRet;
        }


        public int iStringID;
        public int iType;
        public string szContent;
    }
}

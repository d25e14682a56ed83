/*
 * Holds one share configuration entry and decodes it from a TDR byte stream: a 32-bit share type
 * followed by five strings, each read with its declared length of 200. The array-based load
 * validates the buffer and wraps it in a TdrReadBuf. The buffer-based load clamps the version and
 * reads in declaration order, returning the first error and leaving later strings unchanged.
 */
namespace tdrStruct
{
    public class ResShareCfg :tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Each value is the count handed to readFKString for the matching string.
        /// </summary>
        public static readonly uint LENGTH_szTitle = 200;
        public static readonly uint LENGTH_szSummary = 200;
        public static readonly uint LENGTH_szContext = 200;
        public static readonly uint LENGTH_szResUrl = 200;
        public static readonly uint LENGTH_szUrl = 200;
        public ResShareCfg()
        {
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size past the array's end, yields
            // TDR_ERR_INVALID_BUFFER_PARAMETER.
            if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);

            // Filled from the reader whether or not decoding succeeded.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Version clamp: a cutVer of 0 or one above CURRVERSION becomes CURRVERSION, which is
            // 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
              
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iShareType);
            if (iRet != 0)
            {
                return iRet;
            }

            // Strings follow the share type in the fixed order of title, summary, context,
            // resource URL and URL. Each is read with a count of 200.
            int iCount_szTitle;
            iCount_szTitle = (int)LENGTH_szTitle;
            iRet = srcBuf.readFKString(ref this.szTitle, iCount_szTitle);
            if (iRet != 0)
            {
                return iRet;
            }

            int iCount_szSummary;
            iCount_szSummary = (int)LENGTH_szSummary;
            iRet = srcBuf.readFKString(ref this.szSummary, iCount_szSummary);
            if (iRet != 0)
            {
                return iRet;
            }

            int iCount_szContext;
            iCount_szContext = (int)LENGTH_szContext;
            iRet = srcBuf.readFKString(ref this.szContext, iCount_szContext);
            if (iRet != 0)
            {
                return iRet;
            }

            int iCount_szResUrl;
            iCount_szResUrl = (int)LENGTH_szResUrl;
            iRet = srcBuf.readFKString(ref this.szResUrl, iCount_szResUrl);
            if (iRet != 0)
            {
                return iRet;
            }

            int iCount_szUrl;
            iCount_szUrl = (int)LENGTH_szUrl;
            // The final string. If it fails, the first four strings have already been replaced.
            iRet = srcBuf.readFKString(ref this.szUrl, iCount_szUrl);
            if (iRet != 0)
            {
                return iRet;
            }

            return iRet;
        }


        public int iShareType;
        public string szTitle;
        public string szSummary;
        public string szContext;
        public string szResUrl;
        public string szUrl;
    }
}

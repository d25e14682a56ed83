/*
 * Decodes a rule-info entry from a TDR read buffer: an ID, a type, a menu name limited to 256 and
 * a content string limited to 4048, in that order. The array-based load validates and wraps the
 * bytes, then defers to the buffer-based load. That load clamps the version and reads the four
 * fields, stopping at the first read that fails and leaving the rest unchanged.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResRuleInfoCfg
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public static readonly uint LENGTH_szMenuName = 256;
        /// <summary>
        /// load passes 4048 as a literal rather than this constant, so the two must be kept equal
        /// by hand, and the same holds for the 256 of szMenuName.
        /// </summary>
        public static readonly uint LENGTH_szContent = 4048;
        public int iID;
        public int iType;
        public string szMenuName;
        public string szContent;
        public ResRuleInfoCfg()
        {
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// A null or empty array, or a size past its end, returns the invalid-buffer error.
        /// Otherwise usedSize is taken from the read buffer after decoding.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null
                || buffer.GetLength(0) == 0
                || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // With both constants at 1, a cutVer of 0 or 8 is replaced by 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            do
            {
                //构造结构体 成员 iID 的读取
                iRet = srcBuf.readInt32(ref iID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 iType 的读取
                iRet = srcBuf.readInt32(ref iType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                {       //构造结构体 成员 szMenuName 的读取
                    // Same value as LENGTH_szMenuName. A failure here also skips szContent.
                    int iLen = 256;
                    iRet = srcBuf.readFKString(ref szMenuName, iLen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        break;
                    }
                }


                {       //构造结构体 成员 szContent 的读取
                    // Same value as LENGTH_szContent. This is the last field, so a break only
                    // returns the error.
                    int iLen = 4048;
                    iRet = srcBuf.readFKString(ref szContent, iLen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        break;
                    }
                }
            } while (false);
            return iRet;
        }
    }
}

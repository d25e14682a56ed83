/*
 * Decodes two strings from a TDR read buffer, a name and an icon name, each limited to 64.
 * ResRdmBagDescCfg calls the buffer-based load five times in a row on one buffer, so each item's
 * strings are read right after the previous item's. The array-based load validates and wraps the
 * bytes before it hands them to the buffer-based load.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResRdmBagDescCfgItem
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public static readonly uint LENGTH_szName = 64;
        public static readonly uint LENGTH_szIconName = 64;
        public string szName;
        public string szIconName;
        public ResRdmBagDescCfgItem()
        {
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Does nothing to the fields if the array is null or empty, or if size exceeds it.
        /// Otherwise usedSize reflects the reads, even after a failure.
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

            // With both constants at 1, a cutVer of 0 or 2 becomes 1, and the BASEVERSION check
            // passes.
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
                {       //构造结构体 成员 szName 的读取
                    // The literal 64 matches LENGTH_szName, and the literal 64 below matches
                    // LENGTH_szIconName. Neither is read from its constant.
                    int iLen = 64;
                    iRet = srcBuf.readFKString(ref szName, iLen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        // Breaks out of the do block, not just the braces, so szIconName is not
                        // read.
                        break;
                    }
                }

                {       //构造结构体 成员 szIconName 的读取
                    int iLen = 64;
                    iRet = srcBuf.readFKString(ref szIconName, iLen);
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

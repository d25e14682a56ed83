/*
 * Decodes three 32-bit signed integers from a TDR read buffer: iDayIdx, iMaxCoreUserNum and
 * iMaxNormalUserNum, in that order. The array overload checks and wraps the bytes, then defers to
 * the buffer overload. That overload settles the cut version and reads the integers one after
 * another until one of them fails.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class RegUserNumCtrlConfig
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        /// <summary>
        /// Holds whatever the last load read; the class does not check the value's range.
        /// </summary>
        public int iDayIdx;
        public int iMaxCoreUserNum;
        public int iMaxNormalUserNum;
        public RegUserNumCtrlConfig()
        {
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Returns the invalid-buffer error without touching any field when the array is null or
        /// empty, or when size is larger than the array.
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

            // Both constants are 1, so a cutVer of 0 or 9 is reset to 1, and the BASEVERSION check
            // then passes.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Each break leaves the block with the error from the failing read, and the integers
            // after it are not read.
            do
            {
                //构造结构体 成员 iDayIdx 的读取
                iRet = srcBuf.readInt32(ref iDayIdx);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 iMaxCoreUserNum 的读取
                iRet = srcBuf.readInt32(ref iMaxCoreUserNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 iMaxNormalUserNum 的读取
                iRet = srcBuf.readInt32(ref iMaxNormalUserNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }
            } while (false);
            return iRet;
        }
    }
}

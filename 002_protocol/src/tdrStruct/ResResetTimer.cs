/*
 * Decodes a reset-timer entry from a TDR read buffer: an ID, an event string, a mode, a day and a
 * time string, in that order, alternating integer and string reads. The array-based load validates
 * and wraps the bytes, and the buffer-based load clamps the version and reads the five fields.
 * Reading stops at the first failed read, and the fields after it keep their prior values.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResResetTimer
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        /// <summary>
        /// Each string limit is passed to load again as a literal, 64 for szEvent and 24 for
        /// szTime, so a change here must also be made there.
        /// </summary>
        public static readonly uint LENGTH_szEvent = 64;
        public static readonly uint LENGTH_szTime = 24;
        public int iID;
        public string szEvent;
        public int iMode;
        public int iDay;
        public string szTime;
        public ResResetTimer()
        {
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Refuses a null or empty array, or a size larger than it, before any read. usedSize is
        /// set even when a field read fails.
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

            // Example: a cutVer of 0 or 3 becomes 1, and the check against BASEVERSION, which is
            // 1, then passes.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The do/while(false) block lets each failed read break out and skip the remaining
            // fields.
            do
            {
                //构造结构体 成员 iID 的读取
                iRet = srcBuf.readInt32(ref iID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                {       //构造结构体 成员 szEvent 的读取
                    // Matches LENGTH_szEvent. If this read fails, iMode, iDay and szTime are not
                    // read.
                    int iLen = 64;
                    iRet = srcBuf.readFKString(ref szEvent, iLen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        break;
                    }
                }

                //构造结构体 成员 iMode 的读取
                iRet = srcBuf.readInt32(ref iMode);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 iDay 的读取
                iRet = srcBuf.readInt32(ref iDay);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                {       //构造结构体 成员 szTime 的读取
                    // Matches LENGTH_szTime, the shortest string limit in this record.
                    int iLen = 24;
                    iRet = srcBuf.readFKString(ref szTime, iLen);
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

/*
 * Decodes one record from a TDR read buffer: an OpenID string, a 64-bit QQ number and a Weixin
 * string, always in that order. The byte-array load checks the buffer, wraps it in a TdrReadBuf
 * and hands it to the buffer-based load. That load settles the cut version and reads the fields
 * one by one, stopping at the first read that fails. Fields read before a failure keep their new
 * values, and later fields keep whatever they held before.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class CoreUserListConfig
        : tsf4g_csharp_interface
    {
        /// <summary>
        /// Both versions are 1, so the clamping in load turns every accepted cut version into 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public static readonly uint LENGTH_szOpenID = 64;
        public static readonly uint LENGTH_szWeixin = 64;
        /// <summary>
        /// Null until load reads it, because load is the only shown code that assigns it.
        /// </summary>
        public string szOpenID;
        public ulong ullQQ;
        public string szWeixin;
        public CoreUserListConfig()
        {
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array, before anything is read.
        /// usedSize is written from the read buffer even when a field read fails.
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

            // A cutVer of 0, or one above CURRVERSION, selects the newest layout. For example, 0
            // becomes 1, 7 becomes 1 and 1 stays 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The do/while(false) block lets any failed read break out, skip the remaining fields
            // and fall through to return that error.
            do
            {
                {       //构造结构体 成员 szOpenID 的读取
                    // The literal 64 equals LENGTH_szOpenID but is not taken from it, so the two
                    // must be changed together.
                    int iLen = 64;
                    iRet = srcBuf.readFKString(ref szOpenID, iLen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        break;
                    }
                }


                //构造结构体 成员 ullQQ 的读取
                iRet = srcBuf.readUInt64(ref ullQQ);
                // ullQQ is read only after szOpenID succeeded, and szWeixin only after this check
                // passes.
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                {       //构造结构体 成员 szWeixin 的读取
                    int iLen = 64;
                    iRet = srcBuf.readFKString(ref szWeixin, iLen);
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

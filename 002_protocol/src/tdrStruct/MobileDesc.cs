/*
 * Decodes a device description from a TDR read buffer: a 16-bit level, then two strings limited to
 * 64, the mobile name and the graphics device name. The array-based load validates and wraps the
 * bytes, and the buffer-based load does the reading. ResMobileInfo in this document calls the
 * buffer-based load directly to fill its stData member from the same buffer. A failed read ends
 * decoding at that field and leaves the later fields untouched.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class MobileDesc
        : tsf4g_csharp_interface
    {
        /// <summary>
        /// With BASEVERSION and CURRVERSION both 1, the version check in load can never reject a
        /// clamped value.
        /// </summary>
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public static readonly uint LENGTH_szMobileName = 64;
        public static readonly uint LENGTH_szGraphicDeviceName = 64;
        public short nLevel;
        public string szMobileName;
        public string szGraphicDeviceName;
        public MobileDesc()
        {
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// size must not exceed the array length. usedSize is filled from the read buffer after the
        /// inner load returns, whether that load succeeded or not.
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
            // Called on the shared buffer, so when ResMobileInfo nests this load, the call runs
            // again just before these fields are read.
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Example: a cutVer of 0 or 3 becomes 1, and a cutVer of 1 is kept.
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
                //构造结构体 成员 nLevel 的读取
                iRet = srcBuf.readInt16(ref nLevel);
                // A failed nLevel read leaves both strings as they were.
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }

                {       //构造结构体 成员 szMobileName 的读取
                    // Same value as LENGTH_szMobileName, written as a literal, so changing one
                    // does not change the other.
                    int iLen = 64;
                    iRet = srcBuf.readFKString(ref szMobileName, iLen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        break;
                    }
                }


                {       //构造结构体 成员 szGraphicDeviceName 的读取
                    int iLen = 64;
                    // The last field of the block, so a break here just returns the error.
                    iRet = srcBuf.readFKString(ref szGraphicDeviceName, iLen);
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

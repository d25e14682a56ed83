/*
 * Decodes an integer ID followed by a nested MobileDesc from a TDR read buffer. The constructor
 * creates stData so that load can fill it in place. The buffer-based load reads iID, then hands
 * the same buffer and the clamped cutVer to MobileDesc.load, which continues from where iID ended.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResMobileInfo
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public int iID;
        /// <summary>
        /// Must not be null when load runs. The constructor supplies one, and setting it to null
        /// would make load throw a NullReferenceException.
        /// </summary>
        public MobileDesc stData;
        public ResMobileInfo()
        {
            stData = new MobileDesc();
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Checks the array and size, then reports in usedSize how much of the buffer the whole
        /// nested decode used.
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

            // A cutVer of 0 or 4 becomes 1, and the nested MobileDesc load receives that clamped
            // value.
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


                //构造结构体 成员 stData 的读取
                iRet = stData.load( ref srcBuf, cutVer);
                // If MobileDesc fails partway, its earlier fields have already been overwritten,
                // and its error is returned unchanged.
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }
            } while (false);
            return iRet;
        }
    }
}

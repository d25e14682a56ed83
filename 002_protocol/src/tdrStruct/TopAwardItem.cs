/*
 * Decodes three 32-bit integers from a TDR read buffer: an item ID, a revision ID and an item
 * count. ResChlgTopAwardCfg reads five of these in sequence through the buffer-based load on one
 * shared buffer, so each entry takes 12 bytes right after the previous entry.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class TopAwardItem
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public int iItemId;
        public int iRevId;
        public int iItemNum;
        public TopAwardItem()
        {
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Rejects a null or empty array, or a size past its end. usedSize is written even when a
        /// read fails.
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

            // cutVer arrives already clamped when called from ResChlgTopAwardCfg. Clamping again
            // turns 0 or any value above 1 into 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // A failed read breaks out here. Integers before it keep their new values, and the
            // ones after keep their old values.
            do
            {
                //构造结构体 成员 iItemId 的读取
                iRet = srcBuf.readInt32(ref iItemId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 iRevId 的读取
                iRet = srcBuf.readInt32(ref iRevId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 iItemNum 的读取
                iRet = srcBuf.readInt32(ref iItemNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }
            } while (false);
            return iRet;
        }
    }
}

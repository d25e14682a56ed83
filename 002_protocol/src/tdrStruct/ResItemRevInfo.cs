/*
 * Decodes an item revision record from a TDR read buffer. It holds five 32-bit integers (iRevID,
 * iQuality, iLevel, iPartOrAttrLevel, iLeaseTime), then six single-byte values named as disable
 * flags, read in declaration order. The array-based load validates and wraps the bytes, and the
 * buffer-based load clamps the version and performs the eleven reads. Reading stops at the first
 * read that fails. A full record uses 20 bytes of integers plus 6 bytes of flags, 26 in all.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResItemRevInfo
        : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1; //base version
        public static readonly uint CURRVERSION = 1; //current version
        public int iRevID;
        public int iQuality;
        public int iLevel;
        public int iPartOrAttrLevel;
        /// <summary>
        /// The last of the five integers; the byte flags follow directly after it.
        /// </summary>
        public int iLeaseTime;
        /// <summary>
        /// Read as a raw byte with readUInt8. load does not limit it to 0 or 1, so any value from 0
        /// to 255 can arrive in this field and in the five flags after it.
        /// </summary>
        public byte bIsDisableUpgrade;
        public byte bIsDisablePromote;
        public byte bIsDisableUpgradePart;
        public byte bIsDisableAsMaterial;
        public byte bIsDisableSell;
        public byte bIsDisableMaxAttrInShop;
        public ResItemRevInfo()
        {
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// A size larger than the array, or an empty or null array, is refused before any field
        /// changes. Otherwise usedSize comes from the read buffer, even if a field read failed.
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
            // Called before any read, so all eleven reads below use the same buffer setting.
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // For example, a cutVer of 0 or 2 becomes 1. Because both constants are 1, the
            // BASEVERSION check cannot fail after this.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Each break skips the rest of the record. If iLevel fails, for example,
            // iPartOrAttrLevel and all six flags keep their previous values.
            do
            {
                //构造结构体 成员 iRevID 的读取
                iRet = srcBuf.readInt32(ref iRevID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 iQuality 的读取
                iRet = srcBuf.readInt32(ref iQuality);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 iLevel 的读取
                iRet = srcBuf.readInt32(ref iLevel);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }

                //构造结构体 成员 iPartOrAttrLevel 的读取
                iRet = srcBuf.readInt32(ref iPartOrAttrLevel);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }

                //构造结构体 成员 iLeaseTime 的读取
                iRet = srcBuf.readInt32(ref iLeaseTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 bIsDisableUpgrade 的读取
                iRet = srcBuf.readUInt8(ref bIsDisableUpgrade);
                // The flag reads start here, directly after iLeaseTime, and nothing is read
                // between the integers and the bytes.
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 bIsDisablePromote 的读取
                iRet = srcBuf.readUInt8(ref bIsDisablePromote);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 bIsDisableUpgradePart 的读取
                iRet = srcBuf.readUInt8(ref bIsDisableUpgradePart);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 bIsDisableAsMaterial 的读取
                iRet = srcBuf.readUInt8(ref bIsDisableAsMaterial);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 bIsDisableSell 的读取
                iRet = srcBuf.readUInt8(ref bIsDisableSell);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }


                //构造结构体 成员 bIsDisableMaxAttrInShop 的读取
                iRet = srcBuf.readUInt8(ref bIsDisableMaxAttrInShop);
                // The last field. Its break has the same effect as falling through, and the error
                // is returned.
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    break;
                }
            } while (false);
            return iRet;
        }
    }
}

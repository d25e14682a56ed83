/*
 * Converts a message holding a signed 32-bit iEno followed by a zero-terminated byte string,
 * szSlogon, to and from a TDR buffer. The byte-array overloads check the caller's array and
 * delegate to the TdrWriteBuf and TdrReadBuf overloads. After iEno, the string goes out as a
 * 4-byte length prefix, its characters and a zero. pack fills in the prefix after writing the
 * string. unpack reads iEno first, then checks the prefix against the remaining bytes, the
 * 255-byte limit and the terminator. Both directions keep the order iEno, then prefix, then
 * string.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSModifyGuildSlogonRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// First field on the wire, written as a signed 32-bit int ahead of the string.
        /// </summary>
        public int iEno;
        /// <summary>
        /// Up to 255 bytes including the terminating zero; the array may be longer than the string
        /// it holds.
        /// </summary>
        public byte[] szSlogon;

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public static readonly uint LENGTH_szSlogon = 255;
        

        public CSModifyGuildSlogonRsp()
        {
            // Allocated at the 255-byte maximum, so unpack usually fills this array in place.
            szSlogon = new byte[255];
        }
        
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            return nRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hsb = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref hsb, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Changed only when pack succeeded.
                buffer = hsb.getBeginPtr();
                usedSize = hsb.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            } 

            // iEno must come before the string's length slot; unpack reads in the same order.
            nRet = destBuf.writeInt32(iEno);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            // Offset just after iEno where the 4-byte string length will be written once known.
            int iPackLenOffsetSzSlogon = destBuf.getUsedSize();


            nRet = destBuf.reserve(sizeof(uint));
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }
            // Measuring starts here, so the prefix excludes its own 4 bytes.
            int iTagBeginSzSlogon = destBuf.getUsedSize();

            int sstrlenSzSlogon = (int)TdrTypeUtil.cstrlen(szSlogon);
            // Refuses 255 or more characters, so that the characters plus the zero stay within 255
            // bytes.
            if (sstrlenSzSlogon >= 255)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            nRet = destBuf.writeCString(szSlogon, (int)sstrlenSzSlogon); 
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            nRet = destBuf.writeUInt8(0);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            // Example: iEno takes 4 bytes, the prefix 4 more, and "ok" plus the zero 3, so the
            // prefix written back is 3.
            int iPackLenSzSlogon = destBuf.getUsedSize() - iTagBeginSzSlogon;
            nRet = destBuf.writeUInt32((uint)iPackLenSzSlogon, iPackLenOffsetSzSlogon);
            if (TdrError.ErrorType.TDR_NO_ERROR != nRet)
            {
                return nRet;
            }
            return nRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf hsb = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref hsb, cutVer);

            // Set even when unpack failed.
            usedSize = hsb.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Once this read succeeds, iEno keeps its new value even if the string checks below
            // fail.
            nRet = srcBuf.readInt32(ref iEno);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            uint iPackLenSzSlogon = 0;
            nRet = srcBuf.readUInt32(ref iPackLenSzSlogon);
            if (TdrError.ErrorType.TDR_NO_ERROR != nRet)
            {
                return nRet;
            }

            // A prefix larger than the bytes left is refused before copying.
            if ((int)iPackLenSzSlogon > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // Only grows szSlogon, and never beyond LENGTH_szSlogon; a larger prefix is too big.
            if ((int)iPackLenSzSlogon > szSlogon.GetLength(0))
            {
                if (iPackLenSzSlogon <= LENGTH_szSlogon)
                {
                    szSlogon = new byte[iPackLenSzSlogon];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A prefix of 0 cannot hold even the terminator, so it is refused.
            if (1 > iPackLenSzSlogon)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            nRet = srcBuf.readCString(ref szSlogon, (int)iPackLenSzSlogon);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }


            // The last byte covered by the prefix must be zero.
            if (szSlogon[iPackLenSzSlogon - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // The length TdrTypeUtil.cstrlen gives, plus one, must equal the prefix; a mismatch is
            // a length conflict.
            int iMacroLenSzSlogon = (int)(TdrTypeUtil.cstrlen(szSlogon) + 1);
            if (iPackLenSzSlogon != (int)iMacroLenSzSlogon)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            return nRet;
        }
    }
}

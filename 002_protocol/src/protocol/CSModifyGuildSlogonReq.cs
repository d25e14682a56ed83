/*
 * Converts a message holding one zero-terminated byte string, szSlogon, to and from a TDR buffer;
 * it is encoded the same way as the other slogon messages. The byte-array overloads check the
 * caller's array and delegate to the TdrWriteBuf and TdrReadBuf overloads. pack reserves a 4-byte
 * length, writes the characters and a zero, then writes the measured length back into the reserved
 * slot. unpack reads that length, checks it against the unread bytes and the 255-byte limit,
 * copies the bytes, and then confirms the terminator and the string length.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSModifyGuildSlogonReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Byte buffer of up to 255 bytes; the string inside ends at a zero byte, and the array can
        /// be longer than the string.
        /// </summary>
        public byte[] szSlogon;

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Upper bound used by unpack when it has to grow szSlogon.
        /// </summary>
        public static readonly uint LENGTH_szSlogon = 255;
        

        public CSModifyGuildSlogonReq()
        {
            // The default array already has the maximum size, so decoding into a fresh object does
            // not reallocate.
            szSlogon = new byte[255];
        }
        
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            return nRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size beyond the array's length, is rejected before any
            // wrapper is built.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hsb = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref hsb, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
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

            // Offset of the 4-byte length slot, filled in at the end of this method.
            int iPackLenOffsetSzSlogon = destBuf.getUsedSize();

            nRet = destBuf.reserve(sizeof(uint));
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            int iTagBeginSzSlogon = destBuf.getUsedSize();

            // TdrTypeUtil.cstrlen supplies the character count; 255 or more would leave no room
            // for the zero within LENGTH_szSlogon.
            int sstrlenSzSlogon = (int)TdrTypeUtil.cstrlen(szSlogon);
            if (sstrlenSzSlogon >= 255)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            nRet = destBuf.writeCString(szSlogon, (int)sstrlenSzSlogon); 
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }
            // Appends the terminator that the length prefix includes.
            nRet = destBuf.writeUInt8(0);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            // Example: an empty string writes only the zero, giving a prefix of 1; "abc" gives 4.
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

            // Assigned even when unpack returned an error.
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
            uint iPackLenSzSlogon = 0;
            nRet = srcBuf.readUInt32(ref iPackLenSzSlogon);
            if (TdrError.ErrorType.TDR_NO_ERROR != nRet)
            {
                return nRet;
            }

            // Stops a prefix that points past the end of the data before any copy is made.
            if ((int)iPackLenSzSlogon > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // Grows szSlogon only when the prefix exceeds its current size, and only up to 255; a
            // larger prefix is an error.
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

            // Zero is too small, because every packed string has at least its terminator.
            if (1 > iPackLenSzSlogon)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            nRet = srcBuf.readCString(ref szSlogon, (int)iPackLenSzSlogon);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }


            // The byte at index prefix − 1 must be zero; a prefix of 4 over "abcd" fails here.
            if (szSlogon[iPackLenSzSlogon - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // The length TdrTypeUtil.cstrlen gives, plus one, must match the prefix, or the packed
            // length and the string disagree.
            int iMacroLenSzSlogon = (int)(TdrTypeUtil.cstrlen(szSlogon) + 1);
            if (iPackLenSzSlogon != (int)iMacroLenSzSlogon)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            return nRet;
        }
    }
}

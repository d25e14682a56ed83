/*
 * Converts a message holding one zero-terminated byte string, szSlogon, to and from a TDR buffer.
 * The byte-array overloads check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and
 * defer to the buffer overloads. On the wire the string is a 4-byte length prefix followed by its
 * bytes and a trailing zero. pack fills in the prefix after it has written the string. unpack
 * checks the prefix against the unread bytes, the array size and the terminator before it accepts
 * the string.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSModifyGuildSlogonNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Holds at most LENGTH_szSlogon (255) bytes including the terminating zero; unpack may
        /// replace the array with one of the packed length.
        /// </summary>
        public byte[] szSlogon;

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public static readonly uint LENGTH_szSlogon = 255;
        

        public CSModifyGuildSlogonNotify()
        {
            // Starts at the full 255 bytes, so unpack normally reuses this array rather than
            // allocating a new one.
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
                buffer = hsb.getBeginPtr();
                // Updated only when pack succeeded.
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

            // Remembers where the length prefix goes, so it can be filled in once the string's
            // size is known.
            int iPackLenOffsetSzSlogon = destBuf.getUsedSize();

            nRet = destBuf.reserve(sizeof(uint));
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            // Measuring starts after the 4 reserved bytes, so the prefix counts the string and its
            // zero but not itself.
            int iTagBeginSzSlogon = destBuf.getUsedSize();

            int sstrlenSzSlogon = (int)TdrTypeUtil.cstrlen(szSlogon);
            // At most 254 characters are accepted, which leaves room for the zero within the
            // 255-byte limit.
            if (sstrlenSzSlogon >= 255)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            nRet = destBuf.writeCString(szSlogon, (int)sstrlenSzSlogon); 
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }
            // The terminator is written separately from the string; writeCString is given only the
            // character count.
            nRet = destBuf.writeUInt8(0);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            // Example: for "Hi", two characters plus the zero give 3, and 3 is written back into
            // the reserved slot.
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

            // Set even on failure, unlike pack.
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

            // Refuses a prefix larger than the bytes still unread, before anything is copied.
            if ((int)iPackLenSzSlogon > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // The array only grows, and never beyond 255; a prefix that fits the current array
            // keeps the array as it is.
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

            // A prefix of 0 is refused, because even an empty string carries its zero.
            if (1 > iPackLenSzSlogon)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            nRet = srcBuf.readCString(ref szSlogon, (int)iPackLenSzSlogon);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }


            // The last copied byte must be the terminator; for example, a prefix of 3 requires
            // szSlogon[2] == 0.
            if (szSlogon[iPackLenSzSlogon - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // The length TdrTypeUtil.cstrlen reports plus one must equal the prefix, so the wire
            // count and the string agree.
            int iMacroLenSzSlogon = (int)(TdrTypeUtil.cstrlen(szSlogon) + 1);
            if (iPackLenSzSlogon != (int)iMacroLenSzSlogon)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            return nRet;
        }
    }
}

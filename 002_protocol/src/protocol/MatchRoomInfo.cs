/*
 * Defines a room record that serializes to and from a flat byte buffer through the
 * tsf4g_tdr_csharp read and write buffers. The byte-array overloads of pack and unpack check the
 * caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to the buffer overloads,
 * which hold the real field order. Both directions walk the fields in the same fixed sequence, so
 * each byte written by pack is consumed by the matching read in unpack. The URL travels as a
 * 4-byte length followed by a zero-terminated string. The last three fields are written or read
 * only when the requested version cut reaches their VERSION_ constant, so older peers get a
 * shorter record.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class MatchRoomInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public MatchRoomInfo()
        {
            // Allocates the full 128-byte URL array so that pack can scan it for a terminator
            // before any unpack has run.
            szPvpUrl = new byte[(int)(LENGTH_szPvpUrl)];
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Upper bound for cutVer: a request of 0 or anything above 610 is treated as 610, which
        /// includes every versioned field.
        /// </summary>
        public static readonly uint CURRVERSION = 610;

        public int iRoomType;
        public ulong ullRoomId;
        public uint ulPvpId;
        public byte[] szPvpUrl;
        /// <summary>
        /// Capacity includes the terminator, so at most 127 URL characters can be packed.
        /// </summary>
        public static readonly uint LENGTH_szPvpUrl = 128;
        /// <summary>
        /// Fields whose VERSION_ value exceeds the effective cutVer are left out of the byte stream
        /// entirely, not written as zero.
        /// </summary>
        public static readonly uint VERSION_bRoomMode = 380;
        public byte bRoomMode;
        public static readonly uint VERSION_bIsManualRoom = 380;
        public byte bIsManualRoom;
        public static readonly uint VERSION_iMatchSubType = 610;
        public int iMatchSubType;

        /// <summary>
        /// Reports success without touching any field.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size that claims more bytes than the array
            // holds, before any writing starts.
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if(ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
               // The buffer and usedSize are taken back from destBuf only on success, so on error
               // the caller's usedSize keeps its old value.
               buffer = destBuf.getBeginPtr();
               usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Example: cutVer 400 stays 400 and includes the two 380 fields but not the 610 field;
            // cutVer 0 becomes 610.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Fixed prefix is 4 + 8 + 4 = 16 bytes, written in this order; unpack reads them in
            // the same order.
            iRet = destBuf.writeInt32(iRoomType)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeUInt64(ullRoomId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeUInt32(ulPvpId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            // Records where the URL length prefix goes, so it can be filled in once the string's
            // byte count is known.
            int LengBytePos_szPvpUrl = destBuf.getUsedSize();
            iRet = destBuf.reserve(4)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            int LengOffset_szPvpUrl = destBuf.getUsedSize();
            int iStrLen_szPvpUrl = TdrTypeUtil.cstrlen(szPvpUrl);
            // For example, a URL with 128 non-zero bytes has no terminator inside the array and
            // fails here.
            if (iStrLen_szPvpUrl >= LENGTH_szPvpUrl)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szPvpUrl,iStrLen_szPvpUrl);
            if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }
            // The terminator is written explicitly and is counted in the length prefix, so a URL
            // of "abc" gives a prefix of 4.
            iRet = destBuf.writeUInt8((byte)0);
            if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            int LengUsedSize_szPvpUrl = destBuf.getUsedSize() - LengOffset_szPvpUrl;
            // Back-fills the reserved slot at its saved position without moving the write cursor.
            iRet = destBuf.writeUInt32((uint)LengUsedSize_szPvpUrl,LengBytePos_szPvpUrl);
            if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            if(VERSION_bRoomMode <= cutVer)
            {
            iRet = destBuf.writeUInt8(bRoomMode)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_bIsManualRoom <= cutVer)
            {
            iRet = destBuf.writeUInt8(bIsManualRoom)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_iMatchSubType <= cutVer)
            {
            iRet = destBuf.writeInt32(iMatchSubType)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }
 
            }

            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            // usedSize is set even when unpack fails, giving how far reading got.
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32(ref iRoomType)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readUInt64(ref ullRoomId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readUInt32(ref ulPvpId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            // The prefix counts the terminator, so a valid value is the character count plus one.
            uint LongLenOfszPvpUrl = 0;
            iRet = srcBuf.readUInt32(ref LongLenOfszPvpUrl);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            // Checked before any allocation so a length beyond the remaining bytes never reaches
            // readCString.
            if ((int)LongLenOfszPvpUrl > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // The array is replaced only when it is too small; an existing larger array is reused,
            // and lengths above 128 are refused.
            if ((int)LongLenOfszPvpUrl > szPvpUrl.GetLength(0))
            {
                if ((int)LongLenOfszPvpUrl <= LENGTH_szPvpUrl)
                {
                    szPvpUrl = new byte[LongLenOfszPvpUrl];
                }
                else
                {    
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A zero length cannot hold even the terminator.
            if (1 > LongLenOfszPvpUrl)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref szPvpUrl,(int)LongLenOfszPvpUrl);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The last byte read must be the terminator.
            if (szPvpUrl[(int)LongLenOfszPvpUrl - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // No zero may appear before the last byte; e.g. a prefix of 5 over "ab\0c\0" gives
            // cstrlen 2, not 4.
            if (LongLenOfszPvpUrl != TdrTypeUtil.cstrlen(szPvpUrl) + 1)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            if(VERSION_bRoomMode <= cutVer)
            {
            iRet = srcBuf.readUInt8(ref bRoomMode)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              // Fields beyond the cut are reset to 0 so no value from an earlier unpack survives.
              bRoomMode = 0;
            }

            if(VERSION_bIsManualRoom <= cutVer)
            {
            iRet = srcBuf.readUInt8(ref bIsManualRoom)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              bIsManualRoom = 0;
            }

            if(VERSION_iMatchSubType <= cutVer)
            {
            iRet = srcBuf.readInt32(ref iMatchSubType)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }
            }
            else
            {
                 iMatchSubType = 0;
            }
            return iRet;
        }
    }
}

/*
 * Converts user settings to and from a TDR byte stream. The record holds a length-prefixed,
 * zero-terminated string, a counted byte block and a 64-bit field, and uses the same cutVer
 * normalization as the other protocol records. To pack the string, the code reserves a four-byte
 * length slot, writes the characters and a terminating zero, then back-fills the slot with the
 * byte count. Unpack uses that count to check that the declared length, the terminator position
 * and the actual string length all agree. The byte block is preceded by iBuffLen, which both pack
 * and unpack bound to 0..512. Fields tagged with VERSION_ constants appear only once cutVer
 * reaches them.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    public class UsrSettingInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 629;

        public static readonly UInt32 VERSION_iBuffLen = 192;
        public static readonly UInt32 VERSION_szBuffData = 192;
        public static readonly UInt32 VERSION_ullBossShowBit = 629;

        /// <summary>
        /// Zero-terminated setting text. Pack accepts at most 511 characters so that the terminator
        /// stays within LENGTH_szUsrSettingItem.
        /// </summary>
        public Byte[] szUsrSettingItem;
        public static readonly UInt32 LENGTH_szUsrSettingItem = 512;
        /// <summary>
        /// Count of meaningful bytes at the start of szBuffData; only that many bytes are
        /// serialized.
        /// </summary>
        public Int32 iBuffLen;
        public Byte[] szBuffData;
        public UInt64 ullBossShowBit;

        /// <summary>
        /// Both arrays start at 512 bytes. Unpack replaces szBuffData with an array exactly
        /// iBuffLen long, and replaces szUsrSettingItem only when it is shorter than the incoming
        /// string.
        /// </summary>
        public UsrSettingInfo()
        {
            szUsrSettingItem = new Byte[512];
            szBuffData = new Byte[512];
        }

        public TdrError.ErrorType construct()
         {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        // 以下是从IPackable接口继承的方法
        public TdrError.ErrorType pack(ref Byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            Int32 originUsedSize;
            Int32 nStrLen;
         
            // Records where the length slot begins, so the slot can be filled in once the string's
            // encoded size is known.
            originUsedSize = destBuf.getUsedSize();

            iRet = destBuf.reserve(sizeof(Int32));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iNeedUsedSize marks the first string byte. Its distance to the position after the
            // terminator becomes the length prefix.
            Int32 iNeedUsedSize = destBuf.getUsedSize();

            nStrLen = TdrTypeUtil.cstrlen(szUsrSettingItem);
            // A length of 512 or more leaves no room for the terminator within the 512-byte limit
            // that unpack enforces.
            if (nStrLen >= (Int32)LENGTH_szUsrSettingItem)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }


            iRet = destBuf.writeCString(szUsrSettingItem,nStrLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // The terminator is written separately because writeCString is given only nStrLen
            // bytes.
            iRet = destBuf.writeUInt8( 0 );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            Int32 iOldUsedSize = destBuf.getUsedSize();
            // Example: "abc" gives nStrLen 3; three characters plus the zero make curUsedSize 4.
            // The prefix holds 4, and the string field occupies 8 bytes in total.
            Int32 curUsedSize = iOldUsedSize - iNeedUsedSize;
            // Writes the count at originUsedSize, the slot reserved before the string.
            iRet = destBuf.writeUInt32((UInt32)curUsedSize, originUsedSize);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            if (VERSION_iBuffLen <= cutVer)
            {
                iRet = destBuf.writeInt32( iBuffLen);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_szBuffData <= cutVer)
            {
                // These bounds match the unpack checks. The length comparison keeps the loop
                // inside szBuffData when that array is shorter than iBuffLen, for example after an
                // unpack that reallocated it.
                if (0 > iBuffLen)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (512 < iBuffLen)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                if (szBuffData.Length < iBuffLen)
                {
                    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }

                for (int i=0;i<iBuffLen; ++i)
                {
                    iRet = destBuf.writeUInt8( szBuffData[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                }
            }


            if (VERSION_ullBossShowBit <= cutVer)
            {
                iRet = destBuf.writeUInt64( ullBossShowBit);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }

        public TdrError.ErrorType unpack(ref Byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

            // usedSize reports the read position even when unpacking fails.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            UInt32 dwStrBufLen = 0;


            iRet = srcBuf.readUInt32( ref dwStrBufLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // The declared length includes the terminator. It must fit in the remaining input and
            // may not exceed LENGTH_szUsrSettingItem.
            if (dwStrBufLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (dwStrBufLen > szUsrSettingItem.GetLength(0))
            {
                if (dwStrBufLen <= LENGTH_szUsrSettingItem)
                {
                    szUsrSettingItem = new Byte[dwStrBufLen];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A length of 0 is rejected because even an empty string carries one terminator byte.
            if (1 > dwStrBufLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }


            iRet = srcBuf.readCString( ref szUsrSettingItem      ,(Int32)dwStrBufLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Two consistency checks follow: the last declared byte must be zero, and cstrlen + 1
            // must equal the declared length. Example: declared length 4 with bytes a, b, 0, 0
            // passes the first check, but cstrlen gives 2 and 3 ≠ 4, so it fails with
            // TDR_ERR_STR_LEN_CONFLICT.
            if (szUsrSettingItem[dwStrBufLen-1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            Int32 iStrLen = TdrTypeUtil.cstrlen(szUsrSettingItem ) + 1;
            if (dwStrBufLen != iStrLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // When cutVer predates iBuffLen, the count is reset to 0, so no block bytes are
            // expected.
            if (VERSION_iBuffLen <= cutVer)
            {
                iRet = srcBuf.readInt32( ref iBuffLen);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                iBuffLen = 0;
            }

            if (VERSION_szBuffData <= cutVer)
            {
                if (0 > iBuffLen)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (512 < iBuffLen)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                // The array is reallocated to exactly iBuffLen bytes, so after unpack
                // szBuffData.Length equals iBuffLen rather than 512.
                szBuffData = new Byte[iBuffLen];
                for (int i=0;i<iBuffLen; ++i)
                {
                    iRet = srcBuf.readUInt8( ref szBuffData[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                }
            }
            else
            {
                 if (0 > iBuffLen)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (512 < iBuffLen)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
            };


            // ullBossShowBit exists only from version 629 onward; older payloads leave it at 0.
            if (VERSION_ullBossShowBit <= cutVer)
            {
                iRet = srcBuf.readUInt64( ref ullBossShowBit);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                ullBossShowBit = 0;
            }

            return iRet;
        }
    }
};

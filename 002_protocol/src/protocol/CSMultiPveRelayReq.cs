/*
 * Encodes and decodes a request that carries a single 64-bit room identifier. The array-based
 * overloads check the buffer, wrap it, and call the TdrWriteBuf or TdrReadBuf overloads. Those
 * overloads normalise the cut version and write or read ullRoomID as one UInt64. Because
 * BASEVERSION and CURRVERSION are both 1, every accepted cutVer ends up as version 1.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSMultiPveRelayReq:tsf4g_csharp_interface,IPackable,IUnpackable
 {

        public static readonly  uint BASEVERSION = 1;
        public static readonly  uint CURRVERSION = 1;

        public  TdrError.ErrorType construct()
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                return iRet;
        }
        /// <summary>
        /// The write buffer is built over buffer with the caller's size; buffer and usedSize are
        /// assigned back only when packing succeeds.
        /// </summary>
        public  TdrError.ErrorType pack(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
        {
                if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                {
                    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
                }
                TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

                TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
                {
                    buffer = destBuf.getBeginPtr();
                    usedSize = destBuf.getUsedSize();
                }
                return iRet;
        }

        public  TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

                // Any cutVer other than 1 is replaced: 0 and anything above 1 become CURRVERSION,
                // so every caller gets the same single-field layout.
                if (cutVer == 0 || CURRVERSION < cutVer)
                {
					cutVer = CURRVERSION;
                }
                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }

                // This field is the whole payload, and an error from the write buffer is returned
                // unchanged.
                iRet = destBuf.writeUInt64(ullRoomID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                return iRet;
        }
        /// <summary>
        /// Validates the buffer the same way pack does. It then copies the read position into
        /// usedSize, also after a failed read.
        /// </summary>
        public  TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
        {
                if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                {
                    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
                }
                TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);

                TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
                usedSize = srcBuf.getUsedSize();
                return iRet;
        }

        public  TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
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

                // Decoding mirrors pack exactly, reading one UInt64 and nothing else, so any bytes
                // after it are left unread.
                iRet = srcBuf.readUInt64(ref ullRoomID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;

                return iRet;

        }
        /// <summary>
        /// Stays 0 until the caller or unpack sets it.
        /// </summary>
        public UInt64 ullRoomID = 0;
}
}

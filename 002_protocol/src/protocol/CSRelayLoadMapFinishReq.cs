/*
 * Encodes and decodes a request whose only content is a 32-bit cover id. The byte-array overloads
 * validate and wrap the caller's buffer, then call the TdrWriteBuf or TdrReadBuf overloads. Those
 * overloads clamp the cut version and write or read iCoverID as a single Int32. With BASEVERSION
 * and CURRVERSION both 1, every cutVer that passes the clamp is version 1.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSRelayLoadMapFinishReq:tsf4g_csharp_interface,IPackable,IUnpackable
 {

        public static readonly  uint BASEVERSION = 1;
        public static readonly  uint CURRVERSION = 1;

        public  TdrError.ErrorType construct()
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                return iRet;
        }
        /// <summary>
        /// Fails early on a null or empty array, or on a size larger than the array. The caller's
        /// buffer and usedSize change only if packing returns TDR_NO_ERROR.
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

                // 0 and any value above 1 both turn into 1, so the layout never varies with the
                // caller's version.
                if (cutVer == 0 || CURRVERSION < cutVer)
                {
					cutVer = CURRVERSION;
                }
                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }

                // The whole payload is one Int32, and a write error is passed straight back.
                iRet = destBuf.writeInt32(iCoverID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                return iRet;
        }
        /// <summary>
        /// Same buffer checks as pack. usedSize is always updated from the read buffer, so on error
        /// it shows how far reading got.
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

                // Reads exactly one Int32 into the field, so any extra trailing bytes are left
                // unread.
                iRet = srcBuf.readInt32(ref iCoverID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;

                return iRet;

        }
        /// <summary>
        /// Defaults to 0 until it is assigned or unpacked.
        /// </summary>
        public Int32 iCoverID = 0;
}
}

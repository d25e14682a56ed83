/*
 * Serializes and deserializes a message whose entire payload is one MatchRoomInfo. The byte-array
 * pack and unpack overloads check the caller's buffer and wrap it in a TdrWriteBuf or TdrReadBuf.
 * They then call the buffer-based overloads, which clamp the requested cut version and pass both
 * the bytes and that version to stMatchRoomInfo. Nothing is written or read beyond what
 * MatchRoomInfo itself produces or consumes.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSMatchReconnectNotify:tsf4g_csharp_interface,IPackable,IUnpackable
 {

        public CSMatchReconnectNotify()
        {
                // Allocated up front because both pack and unpack call straight into this member,
                // and a null here would throw instead of returning an error code.
                stMatchRoomInfo = new MatchRoomInfo();
        }

        public static readonly  uint BASEVERSION = 1;
        public static readonly  uint CURRVERSION = 610;

        /// <summary>
        /// Returns TDR_NO_ERROR and leaves every field as it is.
        /// </summary>
        public  TdrError.ErrorType construct()
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                return iRet;
        }
        /// <summary>
        /// Rejects a null or empty buffer, or a size larger than the array, before wrapping it.
        /// buffer and usedSize are assigned back from the write buffer only when packing succeeds;
        /// on any error the caller's values stay as they were.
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

                // A cutVer of 0, or one above CURRVERSION, selects the newest layout, so both 0
                // and 700 become 610 here.
                if (cutVer == 0 || CURRVERSION < cutVer)
                {
					cutVer = CURRVERSION;
                }
                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }

                // The nested struct is the whole body, and it is packed with the clamped version
                // rather than the caller's raw value.
                iRet = stMatchRoomInfo.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                return iRet;
        }
        public  TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
        {
                if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                {
                    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
                }
                TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);

                TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
                // usedSize is set even when unpack fails, so it reports how far reading got before
                // the error.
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

                iRet = stMatchRoomInfo.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;

                return iRet;

        }
        public MatchRoomInfo stMatchRoomInfo;
}
}

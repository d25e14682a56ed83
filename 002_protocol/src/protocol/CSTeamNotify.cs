/*
 * Serializes a team notification as a signed operation byte followed by a CSTeamDataNotify body,
 * which receives that byte as its selector. Both directions handle chOperation before the body, so
 * unpack knows the selector before it decodes stTeamDataNotify. The array overloads only validate
 * and wrap the caller's buffer, then call the TdrWriteBuf and TdrReadBuf versions. The cut version
 * is clamped to CURRVERSION and passed unchanged to the body.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSTeamNotify:tsf4g_csharp_interface,IPackable,IUnpackable
 {

        public CSTeamNotify()
        {
                // Created here because pack and unpack call this member directly and have no null
                // handling.
                stTeamDataNotify = new CSTeamDataNotify();
        }

        public static readonly  uint BASEVERSION = 1;
        public static readonly  uint CURRVERSION = 636;

        public  TdrError.ErrorType construct()
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                return iRet;
        }
        /// <summary>
        /// Checks that the array is non-null, non-empty and at least size long. buffer and usedSize
        /// are updated only on success.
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

                // 0 or anything above 636 becomes 636, while a value such as 500 stays 500 and is
                // forwarded to the body as it is.
                if (cutVer == 0 || CURRVERSION < cutVer)
                {
					cutVer = CURRVERSION;
                }
                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }

                // The operation byte must come first on the wire, because unpack reads it before
                // the body to build the same selector.
                iRet = destBuf.writeInt8(chOperation);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                // An SByte keeps its sign when it widens to Int64, so an operation of -1 reaches
                // the body as -1, not 255.
                Int64 select = chOperation;
                iRet = stTeamDataNotify.pack(select, ref destBuf, cutVer);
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
                // Assigned whatever the result, so after a failure it shows how far reading got.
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

                iRet = srcBuf.readInt8(ref chOperation);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                // The selector comes from the byte just read, so the body is decoded with the same
                // chOperation the sender packed.
                Int64 select = chOperation;
                iRet = stTeamDataNotify.unpack(select, ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;

                return iRet;

        }
        /// <summary>
        /// Stays 0 until it is set or unpacked; it goes on the wire before the body and also serves
        /// as its selector.
        /// </summary>
        public SByte chOperation = 0;
        /// <summary>
        /// The body, which takes chOperation as a selector in both pack and unpack.
        /// </summary>
        public CSTeamDataNotify stTeamDataNotify;
}
}

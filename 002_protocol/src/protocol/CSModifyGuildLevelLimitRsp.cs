/*
 * Converts a message holding two fields, iEno and wLevelLimit, to and from a TDR buffer. The
 * byte-array overloads check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and
 * delegate to the buffer overloads. Those overloads clamp the version and then handle the fields
 * in a fixed order: the 32-bit iEno first, then the 16-bit wLevelLimit.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSModifyGuildLevelLimitRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Signed 32-bit field, the first one on the wire.
        /// </summary>
        public int iEno;
        /// <summary>
        /// Unsigned 16-bit field that follows iEno; pack and unpack must keep this order.
        /// </summary>
        public ushort wLevelLimit;

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        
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
                // Assigned only when pack succeeded; on an error the caller keeps its previous
                // buffer and usedSize.
                usedSize = hsb.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            // cutVer 0, or any value above CURRVERSION, becomes CURRVERSION (1).
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            } 

            nRet = destBuf.writeInt32(iEno);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            // Written only after iEno succeeded; an error here returns at once, with iEno's bytes
            // already in destBuf.
            nRet = destBuf.writeUInt16(wLevelLimit);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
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

            nRet = srcBuf.readInt32(ref iEno);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            // If this read fails, iEno already holds the value read before it, so the object can
            // be left partly updated.
            nRet = srcBuf.readUInt16(ref wLevelLimit);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            return nRet;
        }
    }
}

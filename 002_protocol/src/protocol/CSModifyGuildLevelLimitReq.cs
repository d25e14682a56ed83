/*
 * Converts a message holding one unsigned 16-bit value, wLevelLimit, to and from a TDR buffer. The
 * byte-array overloads check the caller's array and wrap it in a TdrWriteBuf or TdrReadBuf. They
 * then hand off to the buffer overloads, which resolve the version and move the single field.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSModifyGuildLevelLimitReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// The whole payload, written and read as an unsigned 16-bit value, so it can range from 0
        /// to 65535.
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
            // Guards the wrapper: a null or empty array, or a size beyond the array's length,
            // returns an invalid-buffer error before any writing starts.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hsb = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref hsb, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = hsb.getBeginPtr();
                // Copies out the buffer and the byte count only after pack reports success.
                usedSize = hsb.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Any cutVer of 0 or above CURRVERSION becomes 1, so callers may pass 0 to mean the
            // current version.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // Because both version constants are 1, cutVer is 1 at this point and this return is
            // not reached.
            if (BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            } 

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

            // usedSize is set even after a failed unpack.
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

            nRet = srcBuf.readUInt16(ref wLevelLimit);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            return nRet;
        }
    }
}

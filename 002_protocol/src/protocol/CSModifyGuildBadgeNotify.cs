/*
 * Converts a message holding one byte, bBadge, to and from a TDR buffer. The byte-array overloads
 * of pack and unpack check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and pass it
 * to the buffer overloads. Those overloads settle the version first and then move the single
 * field.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSModifyGuildBadgeNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// The only payload field, written and read as an unsigned 8-bit value.
        /// </summary>
        public byte bBadge;

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            return nRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Refuses a null or empty array, and a size that claims more bytes than the array has.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hsb = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref hsb, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // buffer and usedSize are assigned only on success; on an error the caller's
                // values stay as they were.
                buffer = hsb.getBeginPtr();
                usedSize = hsb.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or one newer than CURRVERSION, selects the current layout; for
            // example 0 and 7 both become 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // Both constants are 1, so the clamp above always leaves cutVer at 1 and this error
            // can arise only if the constants change.
            if (BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            } 

            nRet = destBuf.writeUInt8(bBadge);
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

            // Set whether or not unpack succeeded, unlike pack, which leaves usedSize alone on
            // failure.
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

            nRet = srcBuf.readUInt8(ref bBadge);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            return nRet;
        }
    }
}

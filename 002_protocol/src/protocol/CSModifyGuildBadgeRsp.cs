/*
 * Converts a message holding one signed 32-bit int, iEno, to and from a TDR buffer. The byte-array
 * overloads check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the
 * buffer overloads. Those overloads fix the version and then write or read the one field.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSModifyGuildBadgeRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// The only payload field, written with writeInt32 and read back with readInt32.
        /// </summary>
        public int iEno;

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            return nRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // The same guard appears in unpack: a null or empty array, or a size larger than the
            // array, is an invalid buffer.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hsb = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref hsb, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Reached only when packing succeeded, so a failed pack never changes the caller's
                // buffer or count.
                buffer = hsb.getBeginPtr();
                usedSize = hsb.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType nRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or one above CURRVERSION, is treated as the current version; for
            // example 3 becomes 1.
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

            // Assigned even when the nested unpack returned an error.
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

            // Writes straight into iEno, so the object is updated in place.
            nRet = srcBuf.readInt32(ref iEno);
            if (nRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return nRet;
            }

            return nRet;
        }
    }
}

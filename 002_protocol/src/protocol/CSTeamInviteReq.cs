/*
 * Converts a team invite request to and from a binary buffer. The request holds the team ID and
 * the invitee ID, plus a signed source byte from version 0x165. The array-based overloads wrap the
 * caller's array and delegate to the stream overloads. Those clamp cutVer to CURRVERSION and
 * reject values below BASEVERSION, then handle the fields in that fixed order.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSTeamInviteReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public sbyte chSource;
        /// <summary>
        /// Equals VERSION_chSource, so a cutVer of 0 or any value above 0x165 includes the source
        /// byte.
        /// </summary>
        public static readonly uint CURRVERSION = 0x165;
        public ulong ullInviteeID;
        public ulong ullTeamID;
        public static readonly uint VERSION_chSource = 0x165;

        /// <summary>
        /// Does no work and always reports success.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType tdr_no_error = TdrError.ErrorType.TDR_NO_ERROR;
            return tdr_no_error;
        }


        /// <summary>
        /// Rejects a null or empty array, or a size beyond its length. buffer and usedSize are
        /// updated only when packing succeeds.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType errorType = this.pack(ref destBuf, cutVer);
            if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return errorType;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType errorType = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Byte layout is team ID, then invitee ID (8 bytes each), then the optional source
            // byte: 16 or 17 bytes in all.
            errorType = destBuf.writeUInt64(this.ullTeamID);
            if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
            {
                errorType = destBuf.writeUInt64(this.ullInviteeID);
                if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    if (VERSION_chSource <= cutVer)
                    {
                        // Any error from this write is returned directly by the next line.
                        errorType = destBuf.writeInt8(this.chSource);
                    }
                    return errorType;
                }
            }
            return errorType;
        }

        /// <summary>
        /// usedSize is assigned whether or not unpacking succeeds.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType errorType = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return errorType;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType errorType = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            errorType = srcBuf.readUInt64(ref this.ullTeamID);
            if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
            {
                errorType = srcBuf.readUInt64(ref this.ullInviteeID);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
                // Must use the same version test as pack, or the stream would be misread by one
                // byte.
                if (VERSION_chSource <= cutVer)
                {
                    errorType = srcBuf.readInt8(ref this.chSource);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                else
                {
                    // Cleared when the version omits it, so a value from an earlier unpack is not
                    // left behind.
                    this.chSource = 0;
                }
            }
            return errorType;
        }
    }
}

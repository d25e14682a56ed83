/*
 * Converts a team invite response, made of a team ID and an invitee ID, to and from a binary
 * buffer as two 8-byte integers in that order. Both BASEVERSION and CURRVERSION are 1, and
 * clamping turns every cutVer into 1, so no version test ever excludes a field or fails.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSTeamInviteRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ulong ullInviteeID;
        public ulong ullTeamID;

        /// <summary>
        /// Does no work and always reports success.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType tdr_no_error = TdrError.ErrorType.TDR_NO_ERROR;
            return tdr_no_error;
        }


        /// <summary>
        /// Rejects a null or empty array, or a size beyond its length. buffer and usedSize change
        /// only on success.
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
            // cutVer 0 or anything above 1 becomes 1, so the BASEVERSION test that follows can
            // never fail.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // A failure writing the team ID skips the invitee ID and is returned as is.
            errorType = destBuf.writeUInt64(this.ullTeamID);
            if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
            {
                errorType = destBuf.writeUInt64(this.ullInviteeID);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }

        /// <summary>
        /// usedSize is assigned even after a failed unpack, showing how many bytes were consumed.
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
            // Must read in the same order pack writes: team ID first, then invitee ID.
            errorType = srcBuf.readUInt64(ref this.ullTeamID);
            if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
            {
                errorType = srcBuf.readUInt64(ref this.ullInviteeID);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
            }
            return errorType;
        }
    }
}

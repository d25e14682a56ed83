/*
 * Defines the wire messages for match invitations, invitation answers, match start and team-match
 * cancellation, each packing its fields in a fixed order into a TdrWriteBuf and reading them back
 * in the same order from a TdrReadBuf. Every class pairs a byte-array pack/unpack that checks the
 * buffer and wraps it in a reader or writer with a buffer-based overload that does the field work.
 * The cutVer argument picks the layout: zero or anything above CURRVERSION is clamped to
 * CURRVERSION. Fields whose VERSION_ constant is above cutVer are skipped when writing and reset
 * when reading, so sender and receiver must agree on cutVer for the bytes to line up.
 */
#pragma warning disable 0108, 169

#pragma warning disable 1591

using tsf4g_tdr_csharp;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;

namespace protocol
{
    /// <summary>
    /// Body is the 64-bit inviter id followed by the 32-bit type, 12 bytes in all, with no
    /// version-dependent fields.
    /// </summary>
    public class CSMatchInviteNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public ulong ullInviter; /*	邀请人ID	*/
        public int iType; /*	邀请类型	*/

        /// <summary>
        /// BASEVERSION and CURRVERSION are equal, so every accepted cutVer produces the same
        /// layout.
        /// </summary>
        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 1u;

        public CSMatchInviteNotify()
        {
        }

        /// <summary>
        /// Returns success without touching the fields, so it does not reset a reused instance.
        /// </summary>
        public ErrorType construct()
        {
            return ErrorType.TDR_NO_ERROR;
        }

        /// <summary>
        /// Rejects a null or empty array or a size larger than the array before writing anything.
        /// Only on success are buffer and usedSize replaced with the writer's start and byte count;
        /// on failure the caller's variables keep their old values.
        /// </summary>
        public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf writer = new TdrWriteBuf(ref buffer, size);
            ErrorType result = pack(ref writer, cutVer);
            if (result == ErrorType.TDR_NO_ERROR)
            {
                buffer = writer.getBeginPtr();
                usedSize = writer.getUsedSize();
            }
            return result;
        }

        public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            // Clamping first means cutVer is at least 1 afterwards, so with BASEVERSION at 1 the
            // check below does not return with the current constants.
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Stops at the first failed write and returns its error, leaving the later field
            // unwritten.
            ErrorType ret = destBuf.writeUInt64(ullInviter);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            return destBuf.writeInt32(iType);
        }

        /// <summary>
        /// Unlike pack, usedSize is set even when unpacking fails, so the caller can see how many
        /// bytes were consumed before the error.
        /// </summary>
        public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf reader = new TdrReadBuf(ref buffer, size);
            ErrorType result = unpack(ref reader, cutVer);
            usedSize = reader.getUsedSize();
            return result;
        }

        public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Fields are filled in place as they are read; a read that fails part way leaves
            // earlier fields updated and later ones unchanged.
            ErrorType ret = srcBuf.readUInt64(ref ullInviter);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            return srcBuf.readInt32(ref iType);
        }
    }

    /// <summary>
    /// The count and the list exist only from version 216, and the list holds at most 10
    /// PlayListDetail entries. At cutVer 100 the body is the 8-byte friend id and the 4-byte
    /// result, the same shape as CSMatchBeInviteNotify. At 216 the count and then that many entries
    /// follow.
    /// </summary>
    public class CSMatchBeInviteReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Declared first but sent third, after ullFriendId and iResult; the wire order is set by
        /// pack and unpack, not by declaration order.
        /// </summary>
        public int iPlayListCount;	/* . 可选 */
        public ulong ullFriendId; /*	被邀请者的ID	*/
        public int iResult; /*	被邀请者的决定	*/
        /// <summary>
        /// Only the first iPlayListCount entries are sent. The constructor makes ten, but unpack at
        /// version 216 or later replaces the array with one exactly iPlayListCount long.
        /// </summary>
        public PlayListDetail[] astPlayList;	/* . 可选 */

        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 216u;
        public static readonly uint VERSION_iPlayListCount = 216u;
        public static readonly uint VERSION_astPlayList = 216u;

        public CSMatchBeInviteReq()
        {
            // Pre-filling all ten slots lets a caller set any count up to 10 and fill entries in
            // place without allocating them first.
            astPlayList = new PlayListDetail[10];
            for (int i = 0; i < astPlayList.Length; i++)
            {
                astPlayList[i] = new PlayListDetail();
            }
        }

        public ErrorType construct()
        {
            return ErrorType.TDR_NO_ERROR;
        }

        public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf writer = new TdrWriteBuf(ref buffer, size);
            ErrorType result = pack(ref writer, cutVer);
            if (result == ErrorType.TDR_NO_ERROR)
            {
                buffer = writer.getBeginPtr();
                usedSize = writer.getUsedSize();
            }
            return result;
        }

        public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ErrorType ret = destBuf.writeUInt64(ullFriendId);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeInt32(iResult);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // With cutVer 0 this is clamped to 216 and the count is written; with cutVer 215 both
            // list blocks are skipped and only 12 bytes go out.
            if (cutVer >= VERSION_iPlayListCount)
            {
                ret = destBuf.writeInt32(iPlayListCount);
                if (ret != ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // The count is already in destBuf when these checks run, so a bad count returns an
            // error after the count has been written but before any entry has.
            if (cutVer >= VERSION_astPlayList)
            {
                if (iPlayListCount < 0)
                {
                    return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                // Ten is the most entries the message allows; a count of 11 fails here even if the
                // array were long enough.
                if (iPlayListCount > 10)
                {
                    return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                // This can trigger after an unpack has shrunk the array: unpacking 3 entries and
                // then setting iPlayListCount to 5 gives a 3-element array and this error.
                if (astPlayList.Length < iPlayListCount)
                {
                    return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }
                for (int i = 0; i < iPlayListCount; i++)
                {
                    // Each entry is written with the same cutVer, so its own version-dependent
                    // fields follow the message's version.
                    ret = astPlayList[i].pack(ref destBuf, cutVer);
                    if (ret != ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
            }
            // With a count of 0 the loop does not run and ret is still the success of the count
            // write.
            return ret;
        }

        public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf reader = new TdrReadBuf(ref buffer, size);
            ErrorType result = unpack(ref reader, cutVer);
            usedSize = reader.getUsedSize();
            return result;
        }

        public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ErrorType ret = srcBuf.readUInt64(ref ullFriendId);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt32(ref iResult);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Below version 216 the count is not on the wire and is set to 0, so the range checks
            // below then pass.
            if (cutVer >= VERSION_iPlayListCount)
            {
                ret = srcBuf.readInt32(ref iPlayListCount);
                if (ret != ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else
            {
                iPlayListCount = 0;
            }
            // These bounds are checked before allocating, so a negative or oversized count from
            // the wire never sizes the array.
            if (iPlayListCount < 0)
            {
                return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (iPlayListCount > 10)
            {
                return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (cutVer >= VERSION_astPlayList)
            {
                // Sizes the array to the count read, for example 4 entries for a count of 4. A
                // later pack with a larger count then needs a longer array.
                astPlayList = new PlayListDetail[iPlayListCount];
                for (int i = 0; i < iPlayListCount; i++)
                {
                    astPlayList[i] = new PlayListDetail();
                }
                for (int i = 0; i < iPlayListCount; i++)
                {
                    // Entries are read one by one with the same cutVer; on a failure, earlier
                    // entries stay filled and later ones remain freshly constructed.
                    ret = astPlayList[i].unpack(ref srcBuf, cutVer);
                    if (ret != ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
            }
            else
            {
                // This branch runs only when cutVer is below 216, and then the count was set to 0
                // above, so no entry is reset and the existing array is kept.
                for (int i = 0; i < iPlayListCount; i++)
                {
                    ret = astPlayList[i].construct();
                    if (ret != ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// On the wire iNotUsed comes first, and the inviter id is appended only from version 91.
    /// cutVer 50 gives 4 bytes; cutVer 0 or 200 is clamped to 91 and gives 12.
    /// </summary>
    public class CSMatchBeInviteRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public ulong ullInviterId;
        public int iNotUsed; /*	没有使用	*/

        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 91u;
        /// <summary>
        /// Also the CURRVERSION value, so at the default version the inviter id is always included.
        /// </summary>
        public static readonly uint VERSION_ullInviterId = 91u;

        public CSMatchBeInviteRsp()
        {
        }

        public ErrorType construct()
        {
            return ErrorType.TDR_NO_ERROR;
        }

        public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf writer = new TdrWriteBuf(ref buffer, size);
            ErrorType result = pack(ref writer, cutVer);
            if (result == ErrorType.TDR_NO_ERROR)
            {
                buffer = writer.getBeginPtr();
                usedSize = writer.getUsedSize();
            }
            return result;
        }

        public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // iNotUsed is written even though it carries no meaning here, because readers expect
            // those 4 bytes before the id.
            ErrorType ret = destBuf.writeInt32(iNotUsed);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if (cutVer >= VERSION_ullInviterId)
            {
                // The result of this write is the method's result; below version 91 ret is the
                // result of the iNotUsed write.
                ret = destBuf.writeUInt64(ullInviterId);
            }
            return ret;
        }

        public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf reader = new TdrReadBuf(ref buffer, size);
            ErrorType result = unpack(ref reader, cutVer);
            usedSize = reader.getUsedSize();
            return result;
        }

        public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ErrorType ret = srcBuf.readInt32(ref iNotUsed);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if (cutVer >= VERSION_ullInviterId)
            {
                ret = srcBuf.readUInt64(ref ullInviterId);
            }
            else
            {
                // Cleared so an id left from an earlier unpack into the same instance cannot be
                // mistaken for one received at a version that does not carry it.
                ullInviterId = 0ul;
            }
            return ret;
        }
    }

    /// <summary>
    /// 12-byte body: the 64-bit friend id, then the 32-bit result, fixed for all versions.
    /// </summary>
    public class CSMatchBeInviteNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public ulong ullFriendId; /*	被邀请者的ID	*/
        public int iResult; /*	被邀请者的决定	*/

        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 1u;

        public CSMatchBeInviteNotify()
        {
        }

        public ErrorType construct()
        {
            return ErrorType.TDR_NO_ERROR;
        }

        public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf writer = new TdrWriteBuf(ref buffer, size);
            ErrorType result = pack(ref writer, cutVer);
            if (result == ErrorType.TDR_NO_ERROR)
            {
                buffer = writer.getBeginPtr();
                usedSize = writer.getUsedSize();
            }
            return result;
        }

        public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // A failed id write returns at once, so the result is not appended after a partial id.
            ErrorType ret = destBuf.writeUInt64(ullFriendId);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            return destBuf.writeInt32(iResult);
        }

        public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf reader = new TdrReadBuf(ref buffer, size);
            ErrorType result = unpack(ref reader, cutVer);
            usedSize = reader.getUsedSize();
            return result;
        }

        public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ErrorType ret = srcBuf.readUInt64(ref ullFriendId);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            return srcBuf.readInt32(ref iResult);
        }
    }

    /// <summary>
    /// 16-byte body holding the inviter id and then the invitee id, both unsigned 64-bit, in that
    /// order.
    /// </summary>
    public class CSMatchStartNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public ulong ullInviter; /*	邀请人账户ID	*/
        public ulong ullInvitee; /*	被邀请人账户ID	*/

        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 1u;

        public CSMatchStartNotify()
        {
        }

        public ErrorType construct()
        {
            return ErrorType.TDR_NO_ERROR;
        }

        public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf writer = new TdrWriteBuf(ref buffer, size);
            ErrorType result = pack(ref writer, cutVer);
            if (result == ErrorType.TDR_NO_ERROR)
            {
                buffer = writer.getBeginPtr();
                usedSize = writer.getUsedSize();
            }
            return result;
        }

        public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The inviter id must be written before the invitee id, because unpack reads them back
            // in that order.
            ErrorType ret = destBuf.writeUInt64(ullInviter);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            return destBuf.writeUInt64(ullInvitee);
        }

        public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf reader = new TdrReadBuf(ref buffer, size);
            ErrorType result = unpack(ref reader, cutVer);
            usedSize = reader.getUsedSize();
            return result;
        }

        public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ErrorType ret = srcBuf.readUInt64(ref ullInviter);
            if (ret != ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            return srcBuf.readUInt64(ref ullInvitee);
        }
    }

    /// <summary>
    /// The body is one signed byte carrying no meaning of its own, so the request has a non-empty
    /// payload.
    /// </summary>
    public class CSMatchCancelTeamMatchReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public sbyte chNotUsed; /*	没有使用	*/

        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 1u;

        public CSMatchCancelTeamMatchReq()
        {
        }

        public ErrorType construct()
        {
            return ErrorType.TDR_NO_ERROR;
        }

        public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf writer = new TdrWriteBuf(ref buffer, size);
            ErrorType result = pack(ref writer, cutVer);
            if (result == ErrorType.TDR_NO_ERROR)
            {
                buffer = writer.getBeginPtr();
                usedSize = writer.getUsedSize();
            }
            return result;
        }

        public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Writes exactly 1 byte; the matching unpack reads exactly 1.
            return destBuf.writeInt8(chNotUsed);
        }

        public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf reader = new TdrReadBuf(ref buffer, size);
            ErrorType result = unpack(ref reader, cutVer);
            usedSize = reader.getUsedSize();
            return result;
        }

        public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            return srcBuf.readInt8(ref chNotUsed);
        }
    }

    /// <summary>
    /// The body is a single 32-bit error number, 4 bytes, with no version-dependent fields.
    /// </summary>
    public class CSMatchCancelTeamMatchRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public int iErrNo;

        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 1u;

        public CSMatchCancelTeamMatchRsp()
        {
        }

        public ErrorType construct()
        {
            return ErrorType.TDR_NO_ERROR;
        }

        public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf writer = new TdrWriteBuf(ref buffer, size);
            ErrorType result = pack(ref writer, cutVer);
            if (result == ErrorType.TDR_NO_ERROR)
            {
                buffer = writer.getBeginPtr();
                usedSize = writer.getUsedSize();
            }
            return result;
        }

        public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The value is copied to the wire unchanged; no range of error numbers is checked
            // here.
            return destBuf.writeInt32(iErrNo);
        }

        public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf reader = new TdrReadBuf(ref buffer, size);
            ErrorType result = unpack(ref reader, cutVer);
            usedSize = reader.getUsedSize();
            return result;
        }

        public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0u || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            if (cutVer < BASEVERSION)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Overwrites iErrNo only if the read succeeds as far as the reader reports; on a short
            // buffer the error code from the reader is returned.
            return srcBuf.readInt32(ref iErrNo);
        }
    }
}
#pragma warning restore 1591

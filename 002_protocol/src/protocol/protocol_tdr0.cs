/*
 * Serializes three game data records to and from a byte stream with the TDR buffers, using the
 * same byte-array and buffer entry points as the other protocol types. FriendViewInfo writes an
 * id, an integer and two nested WeaponDetail records, then a counted array of up to 10
 * TeamMemberDetail records. Each nested record goes through its own pack or unpack on the shared
 * buffer. ItemNode and PropItem are flat fixed-size records with no length prefixes or counts.
 * Fields are written and read in declaration order, and the first failing step's error code is
 * returned.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// CURRVERSION is 497, so a cutVer of 0 or above 497 becomes 497, and that value is passed
    /// unchanged to the weapon and team member records.
    /// </summary>
    public class FriendViewInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public UInt64 ullGID;
        public Int32 iFightCapacity;
        public WeaponDetail stMainHand;
        public WeaponDetail stOffHand;
        public Int32 iTeamMemberCount;
        public TeamMemberDetail[] astTeamMember;
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 497;

        /// <summary>
        /// Creates both weapon records and all 10 team member slots, so pack can run on a fresh
        /// object without hitting null entries.
        /// </summary>
        public FriendViewInfo()
        {
            stMainHand = new WeaponDetail();
            stOffHand = new WeaponDetail();
            astTeamMember = new TeamMemberDetail[10];
            for (int i = 0; i < 10; ++ i)
            {
                astTeamMember[i] = new TeamMemberDetail();
            }
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// On success buffer and usedSize are updated; on failure both keep the caller's values.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        /// <summary>
        /// Layout: 8-byte ullGID, 4-byte iFightCapacity, main hand, off hand, 4-byte count, then
        /// that many team member records. Example: with count 3 only astTeamMember[0..2] are
        /// written and the other slots are ignored.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            ret = destBuf.writeUInt64(ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = destBuf.writeInt32(iFightCapacity);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = stMainHand.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = stOffHand.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = destBuf.writeInt32(iTeamMemberCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            // The count is already written when these range checks run, so a value outside 0..10
            // returns an error with the count in the buffer.
            if (0 > iTeamMemberCount) { return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; }
            if (10 < iTeamMemberCount) { return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT; }
            Int32 ix169 = 0;
            // An array shorter than the count, as after an unpack with a smaller count, is
            // reported as a conflict instead of an index error.
            if (astTeamMember.Length < iTeamMemberCount) { return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT; }
            for (ix169 = 0; ix169 < iTeamMemberCount; ++ ix169)
            {
                ret = astTeamMember[ix169].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            }

            return ret;
        }

        /// <summary>
        /// usedSize is reported even when the read fails.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Mirrors pack. The weapon records are unpacked into the existing objects, while the team
        /// array is rebuilt at exactly iTeamMemberCount entries.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            ret = srcBuf.readUInt64(ref ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = srcBuf.readInt32(ref iFightCapacity);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = stMainHand.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = stOffHand.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = srcBuf.readInt32(ref iTeamMemberCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            if (0 > iTeamMemberCount) { return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; }
            if (10 < iTeamMemberCount) { return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT; }
            // Because the array is replaced, a later pack with a larger count than was unpacked
            // returns TDR_ERR_VAR_ARRAY_CONFLICT unless the caller enlarges the array.
            astTeamMember = new TeamMemberDetail[iTeamMemberCount];
            for (int i = 0; i < iTeamMemberCount; ++ i)
            {
                astTeamMember[i] = new TeamMemberDetail();
            }
            Int32 ix171 = 0;
            for (ix171 = 0; ix171 < iTeamMemberCount; ++ ix171)
            {
                ret = astTeamMember[ix171].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            }

            return ret;
        }

    };

    /// <summary>
    /// Flat record, 10 bytes on the wire: two 4-byte ids and a 2-byte count. With no constructor, a
    /// new instance packs as all zeros.
    /// </summary>
    public class ItemNode : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public UInt32 dwResID;
        public UInt32 dwRevID;
        public UInt16 wNum;
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        /// <summary>
        /// No field depends on the version; cutVer is only validated.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            ret = destBuf.writeUInt32(dwResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = destBuf.writeUInt32(dwRevID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = destBuf.writeUInt16(wNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            return ret;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// A short buffer stops at the first field that cannot be read, and fields read before it
        /// keep their new values.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            ret = srcBuf.readUInt32(ref dwResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = srcBuf.readUInt32(ref dwRevID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = srcBuf.readUInt16(ref wNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            return ret;
        }

    };

    /// <summary>
    /// Flat 4-byte record: a 2-byte id followed by a 2-byte count, with no version-dependent
    /// fields.
    /// </summary>
    public class PropItem : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public UInt16 wResID;
        public UInt16 wNum;
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        /// <summary>
        /// Writes wResID then wNum, the order unpack expects.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            ret = destBuf.writeUInt16(wResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = destBuf.writeUInt16(wNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            return ret;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Fails at the first 2-byte field the buffer cannot supply, leaving earlier fields already
        /// overwritten.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            ret = srcBuf.readUInt16(ref wResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = srcBuf.readUInt16(ref wNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            return ret;
        }

    };
}

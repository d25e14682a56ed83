/*
 * Holds binary-serializable records for the TDR format: a beat-wood status, an activity-mail
 * setting, an activity wrapper over both, a stored role, an online-role entry and a counted list
 * of friend open ids. Each class has two pack and two unpack overloads. The byte-array overloads
 * check the buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the buffer overloads.
 * Those clamp cutVer, then write or read each field in declaration order, returning the first
 * non-success code. ActivityInfo and RoleInDB pass the same buffer and clamped version to their
 * nested members, so nested bytes sit inline, and pack and unpack must keep identical field order
 * for data to round-trip.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
    /// <summary>
    /// Serializes a one-byte counter followed by a uint timestamp-like value; the wire order is
    /// bBeatTimes then dwLastBeatTime.
    /// </summary>
    public class BeatWoodSvrInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public BeatWoodSvrInfo ()
        {
        }
        /// <summary>
        /// BASEVERSION and CURRVERSION bound the accepted cutVer; since both are 1, every cutVer
        /// clamps to 1 and the TDR_ERR_CUTVER_TOO_SMALL branch cannot currently be reached.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public byte bBeatTimes;
        public uint dwLastBeatTime;

        /// <summary>
        /// Performs no initialization and always reports success; field defaults come from the C#
        /// zero values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct ()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// size is the number of bytes of buffer the writer may use; it must not exceed the array
        /// length, and usedSize receives how many bytes were written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array and a size larger than the array, so the writer is
            // never given a capacity the array cannot back.
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);

						tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack (ref destBuf, cutVer);
						
            // Outputs are updated only on success; on any error the caller's buffer reference and
            // usedSize keep their previous values.
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                // The caller's reference is replaced with the array the write buffer reports
                // through getBeginPtr.
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means use the current version, and any value above CURRVERSION is
            // lowered to it; for example cutVer 0 or 7 both become 1 here.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The writes stop at the first failing field, so on an error the buffer may hold a
            // partial record.
            iRet = destBuf.writeUInt8 (bBeatTimes);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeUInt32 (dwLastBeatTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

						return iRet;
        }

        /// <summary>
        /// Mirrors the byte-array pack: size limits how much of buffer the reader may consume.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
						tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack (ref srcBuf, cutVer);
						// Unlike pack, usedSize is set even on failure, so it reports how far
						// reading got before the failing field.
						usedSize = srcBuf.getUsedSize ();
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Fields are overwritten in place as they are read; if dwLastBeatTime fails,
            // bBeatTimes already holds the new value.
            iRet = srcBuf.readUInt8 (ref bBeatTimes);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readUInt32 (ref dwLastBeatTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

						return iRet;
        }
    }

    /// <summary>
    /// Serializes a single uint; packed and unpacked alone it occupies only that one field.
    /// </summary>
    public class MailActInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public MailActInfo ()
        {
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// The only field, written and read by the buffer overloads as an unsigned 32-bit value.
        /// </summary>
        public uint dwRecvActMailMaxOpenTime;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct ()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);

						tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack (ref destBuf, cutVer);
						
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // With one field, success of this write is the success of the whole record.
            iRet = destBuf.writeUInt32 (dwRecvActMailMaxOpenTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

						return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
						tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack (ref srcBuf, cutVer);
						usedSize = srcBuf.getUsedSize ();
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt32 (ref dwRecvActMailMaxOpenTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

						return iRet;
        }
    }

    /// <summary>
    /// Composes BeatWoodSvrInfo and MailActInfo with no fields of its own, so its encoding is the
    /// two nested encodings back to back.
    /// </summary>
    public class ActivityInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public ActivityInfo ()
        {
					// Both children are created here because pack and unpack call into them
					// without null checks; assigning null to either field makes those calls throw.
					stBeatWoodSvrInfo = new BeatWoodSvrInfo();
					stMailActInfo = new MailActInfo();
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public BeatWoodSvrInfo stBeatWoodSvrInfo;
        public MailActInfo stMailActInfo;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct ()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);

						tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack (ref destBuf, cutVer);
						
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

					// The child writes into the same destBuf with the already clamped cutVer, so
					// its bytes follow directly; a child failure aborts before stMailActInfo is
					// written.
					iRet = stBeatWoodSvrInfo.pack(ref destBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
							return iRet;
					}

					// Written second; unpack must read it second as well or the bytes would be
					// assigned to the wrong record.
					iRet = stMailActInfo.pack(ref destBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
							return iRet;
					}

						return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
						tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack (ref srcBuf, cutVer);
						// usedSize covers both nested records, or the bytes consumed up to the
						// failing one.
						usedSize = srcBuf.getUsedSize ();
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

					// Reads into the existing child objects rather than new ones, so references
					// held elsewhere see the updated values.
					iRet = stBeatWoodSvrInfo.unpack(ref srcBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
							return iRet;
					}

					// A failure here leaves stBeatWoodSvrInfo already updated from this buffer.
					iRet = stMailActInfo.unpack(ref srcBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
							return iRet;
					}

						return iRet;
        }
    }

    /// <summary>
    /// Encodes a ulong, an int, then a nested RoleResource, in that order.
    /// </summary>
    public class RoleInDB : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public RoleInDB ()
        {
				// stResource is created here because pack and unpack dereference it directly.
				stResource = new RoleResource();
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ulong ullGID;
        public int iUpdateTime;
        public RoleResource stResource;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct ()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);

						tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack (ref destBuf, cutVer);
						
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // ullGID goes first, then the signed iUpdateTime; unpack reads them with matching
            // signed and unsigned readers.
            iRet = destBuf.writeUInt64 (ullGID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeInt32 (iUpdateTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

					// The nested resource continues in the same buffer after the two scalars,
					// using the cutVer clamped above.
					iRet = stResource.pack(ref destBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
							return iRet;
					}

						return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
						tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack (ref srcBuf, cutVer);
						usedSize = srcBuf.getUsedSize ();
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt64 (ref ullGID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readInt32 (ref iUpdateTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

					// The nested unpack runs only after both scalars succeeded, so on its failure
					// ullGID and iUpdateTime are already replaced.
					iRet = stResource.unpack(ref srcBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
							return iRet;
					}

						return iRet;
        }
    }

    /// <summary>
    /// Encodes a ulong id followed by three uint values in declaration order, with no nested
    /// records.
    /// </summary>
    public class RoleOnline : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public RoleOnline ()
        {
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ulong ullGID;
        public uint dwZoneID;
        public uint dwLoginTime;
        public uint dwCheckTime;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct ()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);

						tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack (ref destBuf, cutVer);
						
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The four writes must stay in the same order as the four reads in unpack below.
            iRet = destBuf.writeUInt64 (ullGID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeUInt32 (dwZoneID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeUInt32 (dwLoginTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = destBuf.writeUInt32 (dwCheckTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

						return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
						tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack (ref srcBuf, cutVer);
						usedSize = srcBuf.getUsedSize ();
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads mirror the pack order exactly; reordering either side corrupts every field
            // after the change.
            iRet = srcBuf.readUInt64 (ref ullGID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readUInt32 (ref dwZoneID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readUInt32 (ref dwLoginTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            iRet = srcBuf.readUInt32 (ref dwCheckTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

						return iRet;
        }
    }

    /// <summary>
    /// Encodes a signed count followed by that many length-prefixed, zero-terminated byte strings
    /// of at most 64 bytes each.
    /// </summary>
    public class FriendOpenIdList : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public FriendOpenIdList ()
        {
					// Starts with 200 slots of 64 bytes each, the maximum count and per-entry size
					// the encoding allows.
					aszOpenIds = new byte[200][];
					for(int ixaszOpenIds = 0; ixaszOpenIds < 200; ixaszOpenIds++)
					{
						aszOpenIds[ixaszOpenIds] = new byte[64];
					}
					  }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Number of used entries in aszOpenIds; pack and unpack require 0 to 200, and pack also
        /// requires it not to exceed the current array length.
        /// </summary>
        public int iNum;
        public byte[][] aszOpenIds;

#region array length
#region attribute 'aszOpenIds'
        /// <summary>
        /// Largest allowed entry size in bytes including the terminating zero, so an entry holds at
        /// most 63 content bytes.
        /// </summary>
        public static readonly uint LENGTH_aszOpenIds = 64;
#endregion
#endregion

        public tsf4g_tdr_csharp.TdrError.ErrorType construct ()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size);

						tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack (ref destBuf, cutVer);
						
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count is written before it is range-checked, so a rejected count has already
            // been placed in the buffer.
            iRet = destBuf.writeInt32 (iNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            if (0 > iNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (200 < iNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // After unpack the array has exactly iNum entries, so raising iNum without
            // reallocating aszOpenIds fails here.
            if (aszOpenIds.Length < iNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Each entry is written as a 4-byte length placeholder, the string bytes and a zero
            // byte, then the placeholder is filled in.
            for(int ixaszOpenIds = 0; ixaszOpenIds < iNum; ixaszOpenIds++)
            {
                // Remembers where the length prefix goes so it can be written after the string
                // size is known.
                int position = destBuf.getUsedSize();
                iRet = destBuf.reserve(4);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

                // Marks the first string byte; the prefix later counts from here, excluding the
                // four reserved bytes.
                int hostVarCount = destBuf.getUsedSize();
								int byteCount = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(aszOpenIds[ixaszOpenIds]);
                // Rejects strings of 64 or more bytes because the terminator would push the entry
                // past LENGTH_aszOpenIds; 63 bytes plus the zero makes exactly 64.
                if (byteCount >= 64)
                {
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                // Only byteCount bytes are copied, so anything after the first zero in the slot is
                // not encoded.
                iRet = destBuf.writeCString(aszOpenIds[ixaszOpenIds], byteCount);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
                // The terminator is written explicitly because byteCount excludes it, and unpack
                // requires the last byte of each entry to be zero.
                iRet = destBuf.writeUInt8(0);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

                // The prefix is string bytes plus terminator; for content abc, byteCount is 3 and
                // the stored length is 4.
                int ixValue = destBuf.getUsedSize() - hostVarCount;
                // Writes the length into the reserved slot at position rather than at the current
                // end.
                iRet = destBuf.writeUInt32((uint)ixValue, position);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

						return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength (0) || size > buffer.GetLength (0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
						tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack (ref srcBuf, cutVer);
						usedSize = srcBuf.getUsedSize ();
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iNum is replaced before validation, so a rejected count stays in the field after
            // unpack returns.
            iRet = srcBuf.readInt32 (ref iNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }

            if (0 > iNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            // A count above 200 is refused before any array is allocated, which bounds allocation
            // at 200 entries.
            if (200 < iNum) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

						// Replaces the constructor's 200 slots with exactly iNum one-byte
						// placeholders, each grown below once its length is known.
						aszOpenIds = new byte[iNum][];
						for(int ixaszOpenIds = 0; ixaszOpenIds < iNum; ixaszOpenIds++)
						{
							aszOpenIds[ixaszOpenIds] = new byte[1];
						}
						

						for(int ixaszOpenIds = 0; ixaszOpenIds < iNum; ixaszOpenIds++)
            {
                uint bufferLength = 0;
                // Each entry begins with the length written by pack, covering the string bytes and
                // the terminator.
                iRet = srcBuf.readUInt32(ref bufferLength);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
                // Checks the claimed length against the bytes remaining before allocating, so a
                // large length cannot force a big array.
                if (bufferLength > srcBuf.getLeftSize())
                {
                    return  tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                // Grows the placeholder to the exact length when it exceeds 1 byte; for example a
                // prefix of 4 allocates 4 bytes, while a prefix of 65 fails as too big.
                if (bufferLength > aszOpenIds[ixaszOpenIds].Length)
                {
                    if(bufferLength <= FriendOpenIdList.LENGTH_aszOpenIds)
                    {
                       aszOpenIds[ixaszOpenIds] = new byte[bufferLength];
                    }
                    else
                    {
                       return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                // A zero length is refused because even an empty string needs its terminator; a
                // length of 1 holding only the zero byte is an empty entry.
                if (1 > bufferLength)
                {
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                // The string is read into the entry array at its exact size.
                iRet = srcBuf.readCString(ref aszOpenIds[ixaszOpenIds], (int)bufferLength);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                		return iRet;
                }
                // The last byte read must be the terminator; otherwise the prefix and the content
                // disagree.
                if (aszOpenIds[ixaszOpenIds][bufferLength-1] != 0)
                {
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                } 

                // Also rejects embedded zeros: bytes a, 0, c, 0 with prefix 4 give a length of 1
                // plus 1, which is 2 and not 4.
                int byteCount = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(aszOpenIds[ixaszOpenIds]) + 1;
                if(bufferLength != byteCount)
                {
                   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }

						// Reaching this point means all iNum entries were read and each matched
						// its prefix.
						return iRet;
        }
    }
}

/*
 * Defines fixed-layout binary records and a selector-keyed container that serialize themselves
 * through the TDR write and read buffers. Each record class has a byte-array pack or unpack entry
 * point that checks the buffer, wraps it in a TdrWriteBuf or TdrReadBuf, and delegates to a
 * buffer-level overload. That overload clamps the requested cut version, rejects versions below
 * the record's base, and writes or reads the fields in declaration order. CSCrusadeReqData holds
 * five request records, and the caller's selector decides which one is created, packed or
 * unpacked. Pack and unpack must visit fields in the same order, or the bytes stop lining up.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Wraps a single CrusadeState and serializes nothing else, so its wire form is exactly the
    /// nested state's bytes at the clamped cut version.
    /// </summary>
    public class CSCrusadeResetRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        /// <summary>
        /// Accepted cut versions span 257 to 673; values outside are clamped or rejected by the
        /// pack and unpack overloads below.
        /// </summary>
        public static readonly uint BASEVERSION = 257;
        public static readonly uint CURRVERSION = 673;
        public CrusadeState stResetState;

        public CSCrusadeResetRes() 
        {
            // The nested state is allocated up front, so pack and unpack can call into
            // stResetState without a null check on a freshly constructed instance.
            stResetState = new CrusadeState();
        }

        /// <summary>
        /// Returns success without touching stResetState; a caller wanting defaults relies on the
        /// constructor, not on this method.
        /// </summary>
        public TdrError.ErrorType construct() { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        /// <summary>
        /// Byte-array entry point: it checks the arguments, lets the buffer-level overload do the
        /// encoding, and reports how many bytes were written through usedSize.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            // Rejects a null or zero-length array, and a size claim larger than the array, before
            // any buffer object is built; for example, size 64 with a 32-byte array fails here.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            // buffer and usedSize are written back only on success, so after a failed pack the
            // caller's usedSize keeps its old value and must not be trusted as a length.
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
   
            return terr;
        }

        /// <summary>
        /// Buffer-level pack. The cut version is normalized first, then the nested state is written
        /// with that same normalized version, so nested fields follow the outer record's version
        /// choice.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // Zero means "current": a cutVer of 0 or of 700 both become 673, while 300 is left as
            // is.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // After clamping, only a version below 257 can reach this branch; for example, cutVer
            // 200 returns TDR_ERR_CUTVER_TOO_SMALL and writes nothing.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Any error from the nested state, such as running out of buffer space, is returned
            // unchanged to the caller.
            terr = stResetState.pack(ref destBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        /// <summary>
        /// Byte-array entry point for decoding; it mirrors the pack overload's argument checks.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            // Unlike pack, usedSize is assigned even when decoding fails, so it then shows how far
            // the read buffer got before the error.
            usedSize = srcBuf.getUsedSize();

            return terr;
        }

        /// <summary>
        /// Buffer-level unpack. It applies the same 257 to 673 clamp as pack, so a record packed
        /// and unpacked with equal cutVer values reads back exactly the bytes written.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reading fills the existing stResetState object in place; no new object is created on
            // unpack.
            terr = stResetState.unpack(ref srcBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }

    /// <summary>
    /// Same shape and version range as CSCrusadeResetRes: the wire form is only the nested
    /// CrusadeState, so the two records cannot be told apart by their bytes alone.
    /// </summary>
    public class CSCrusadeGetStateRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public static readonly uint BASEVERSION = 257;
        public static readonly uint CURRVERSION = 673;
        public CrusadeState stCurState;

        public CSCrusadeGetStateRes() 
        {
            // Allocated in the constructor so the nested pack and unpack calls below always have
            // an object to work on.
            stCurState = new CrusadeState();
        }

        public TdrError.ErrorType construct() { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        /// <summary>
        /// Validates the array, delegates to the buffer-level pack, and copies back the buffer and
        /// the used length only when that pack succeeds.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
   
            return terr;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // The same clamp as the other records: 0 or anything above 673 becomes 673.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Serialization is entirely delegated to CrusadeState at the normalized cut version.
            terr = stCurState.pack(ref destBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            // usedSize reflects the read position even after a decode error.
            usedSize = srcBuf.getUsedSize();

            return terr;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Decodes into the existing stCurState instance.
            terr = stCurState.unpack(ref srcBuf, cutVer);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }

    /// <summary>
    /// Base and current versions are both 257, so any accepted cut version normalizes to 257: 0 or
    /// 300 become 257, and anything below 257 is rejected.
    /// </summary>
    public class CSCrusadeRebornRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public static readonly uint BASEVERSION = 257;
        public static readonly uint CURRVERSION = 257;
        /// <summary>
        /// Both counters are plain 32-bit signed values with no range check on either side, so
        /// negative values pack and unpack unchanged.
        /// </summary>
        public int iAlreadyRebornTimes;
        public int iInvincibleTime;

        public CSCrusadeRebornRes() {
        }

        public TdrError.ErrorType construct() { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        /// <summary>
        /// Wrapper around the buffer-level pack; on success usedSize is 8 for this record, two
        /// 4-byte integers.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
   
            return terr;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // With CURRVERSION equal to BASEVERSION, this clamp and the check below leave only 257
            // as a usable cut version.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iAlreadyRebornTimes is written first and iInvincibleTime second; unpack reads them
            // in this order, so swapping either side swaps the values.
            terr = destBuf.writeInt32(iAlreadyRebornTimes);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
            // A failure on the second write returns at once, leaving the first 4 bytes already
            // written in the buffer.
            terr = destBuf.writeInt32(iInvincibleTime);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // Decoding reads from the caller's array through a TdrReadBuf limited to size bytes.
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            // usedSize is set even on failure; a 6-byte input, for example, fails on the second
            // read after 4 bytes are consumed.
            usedSize = srcBuf.getUsedSize();

            return terr;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads the two integers in the order pack wrote them; an early failure leaves
            // iInvincibleTime with its previous value.
            terr = srcBuf.readInt32(ref iAlreadyRebornTimes);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
            terr = srcBuf.readInt32(ref iInvincibleTime);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }

    /// <summary>
    /// Accepts only cut version 645: 0 or larger values clamp to 645, and anything smaller is
    /// rejected, so packing this record inside a container asked for version 300 fails.
    /// </summary>
    public class CSCrusadeGetAwardReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public static readonly uint BASEVERSION = 645;
        public static readonly uint CURRVERSION = 645;
        /// <summary>
        /// Its wire form is this single unsigned byte, so values range from 0 to 255.
        /// </summary>
        public byte bAwardLevelIdx;

        public CSCrusadeGetAwardReq() {
        }

        public TdrError.ErrorType construct() { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        /// <summary>
        /// On success usedSize comes back as 1, the size of the lone byte field.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
   
            return terr;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // For example, cutVer 673 clamps down to 645 here.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The only field written, one unsigned byte.
            terr = destBuf.writeUInt8(bAwardLevelIdx);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The array is wrapped in a read buffer bounded by size, not by the array length.
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            // Set whether or not decoding succeeded.
            usedSize = srcBuf.getUsedSize();

            return terr;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads back the single byte written by pack.
            terr = srcBuf.readUInt8(ref bAwardLevelIdx);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }

    /// <summary>
    /// Byte-for-byte the same layout and version rule as CSCrusadeGetAwardReq: one unsigned byte,
    /// cut version 645 only.
    /// </summary>
    public class CSCrusadeGetAwardRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public static readonly uint BASEVERSION = 645;
        public static readonly uint CURRVERSION = 645;
        public byte bAwardLevelIdx;

        public CSCrusadeGetAwardRes() {
        }

        public TdrError.ErrorType construct() { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        /// <summary>
        /// Same argument checks and write-back rule as the other byte-array pack entry points.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
   
            return terr;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // Cut versions of 0 or above 645 become 645.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // One byte, so usedSize is 1 after a successful pack.
            terr = destBuf.writeUInt8(bAwardLevelIdx);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            // usedSize shows the bytes consumed even on an error return.
            usedSize = srcBuf.getUsedSize();

            return terr;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Fills bAwardLevelIdx from the next byte of the read buffer.
            terr = srcBuf.readUInt8(ref bAwardLevelIdx);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }

    /// <summary>
    /// Version 652 only. The layout is a 64-bit unsigned value followed by one unsigned byte, 9
    /// bytes in all.
    /// </summary>
    public class CSCrusadeFriendPlayReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public static readonly uint BASEVERSION = 652;
        public static readonly uint CURRVERSION = 652;
        /// <summary>
        /// Carried as an unsigned 64-bit integer with no validation in pack or unpack.
        /// </summary>
        public ulong ullFriendGid;
        public byte bPlayOption;

        public CSCrusadeFriendPlayReq() {
        }

        public TdrError.ErrorType construct() { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        /// <summary>
        /// On success usedSize is 9: 8 bytes for ullFriendGid plus 1 for bPlayOption.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
   
            return terr;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // cutVer 0 or 700 becomes 652; anything below 652 fails the check that follows.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The 64-bit field goes first; unpack depends on this order to find bPlayOption at the
            // 9th byte.
            terr = destBuf.writeUInt64(ullFriendGid);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
            // If only 8 bytes of room remain, this write fails after ullFriendGid has already been
            // written.
            terr = destBuf.writeUInt8(bPlayOption);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // Decoding uses a read buffer bounded by size.
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            // usedSize is set even on failure; an 8-byte input, for example, ends with usedSize 8
            // and an error from the byte read.
            usedSize = srcBuf.getUsedSize();

            return terr;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Read order mirrors pack: 8 bytes of ullFriendGid, then one byte.
            terr = srcBuf.readUInt64(ref ullFriendGid);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
            terr = srcBuf.readUInt8(ref bPlayOption);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }

    /// <summary>
    /// Identical layout and version rule to CSCrusadeFriendPlayReq, so a request's bytes also
    /// decode as this record.
    /// </summary>
    public class CSCrusadeFriendPlayRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public static readonly uint BASEVERSION = 652;
        public static readonly uint CURRVERSION = 652;
        public ulong ullFriendGid;
        public byte bPlayOption;

        public CSCrusadeFriendPlayRes() {
        }

        public TdrError.ErrorType construct() { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        /// <summary>
        /// Validates the array, packs through the buffer overload, and reports 9 bytes on success.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
   
            return terr;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // The clamp allows only 652.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The order must match unpack below: the 64-bit value, then the byte.
            terr = destBuf.writeUInt64(ullFriendGid);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
            terr = destBuf.writeUInt8(bPlayOption);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            // The outcome of the buffer-level decode is returned as is, after usedSize is
            // recorded.
            TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return terr;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads the 64-bit value first, then the option byte.
            terr = srcBuf.readUInt64(ref ullFriendGid);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }
            terr = srcBuf.readUInt8(ref bPlayOption);
            if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return terr;
            }

            return terr;
        }

    }

    /// <summary>
    /// A union-style holder: the caller passes a selector to pick one of five request records,
    /// which is created on first use and then packed, unpacked or constructed through the common
    /// interface. The class keeps no selector of its own, so the caller must pass the same selector
    /// to pack and to unpack.
    /// </summary>
    public class CSCrusadeReqData {
        public static readonly uint BASEVERSION = 257;
        /// <summary>
        /// Container cut versions run from 257 to 684, but each selected member applies its own
        /// narrower range afterwards.
        /// </summary>
        public static readonly uint CURRVERSION = 684;
        public static readonly uint VERSION_stCrusadeGetAwardReq = 645;
        public static readonly uint VERSION_stCrusadeFriendPlayReq = 652;
        /// <summary>
        /// Each member stays null until select creates it, so code reading these fields directly
        /// must allow for null.
        /// </summary>
        public CSCrusadeStartReq stCrusadeStartGameReq;
        public CSCrusadeReportReq stCrusadeReportReq;
        public CSCrusadeEndReq stCrusadeEndReq;
        public CSCrusadeGetAwardReq stCrusadeGetAwardReq;
        public CSCrusadeFriendPlayReq stCrusadeFriendPlayReq;

        public CSCrusadeReqData()
        {
        }

        /// <summary>
        /// Maps a selector to a member, allocating it on first request and returning the same
        /// instance afterwards, which lets unpack fill an object the caller later reads from the
        /// field.
        /// </summary>
        public tsf4g_csharp_interface select(long selector) { 
            long tmpSelector = (long)(selector);
            // The range test runs before the int cast, so large long selectors cannot wrap into a
            // valid case.
            if (tmpSelector >= 2L && tmpSelector <= 8L)
            {
                // Selectors are shifted by 2 to index the cases: 2 gives case 0, 4 gives case 2, 5
                // gives case 3, 7 gives case 5, and 8 gives case 6.
                switch ((int)(tmpSelector - 2L))
                {
                    case 0:
                        if (null == stCrusadeStartGameReq)
                        {
                            stCrusadeStartGameReq = new CSCrusadeStartReq();
                        }
                        return stCrusadeStartGameReq;
                    // Selector 4 maps to the report request; selector 3 (case 1) has no case and
                    // falls to the null return.
                    case 2:
                        if (null == stCrusadeReportReq)
                        {
                            stCrusadeReportReq = new CSCrusadeReportReq();
                        }
                        return stCrusadeReportReq;
                    case 3:
                        if (null == stCrusadeEndReq)
                        {
                            stCrusadeEndReq = new CSCrusadeEndReq();
                        }
                        return stCrusadeEndReq;
                    // Selector 7 maps to the award request.
                    case 5:
                        if (null == stCrusadeGetAwardReq)
                        {
                            stCrusadeGetAwardReq = new CSCrusadeGetAwardReq();
                        }
                        return stCrusadeGetAwardReq;
                    // Selector 8 maps to the friend-play request; selector 6 (case 4) has no case.
                    case 6:
                        if (null == stCrusadeFriendPlayReq)
                        {
                            stCrusadeFriendPlayReq = new CSCrusadeFriendPlayReq();
                        }
                        return stCrusadeFriendPlayReq;
                }
            }
            // Reached for selectors 3 and 6 and for anything outside 2 to 8; callers treat null as
            // "nothing to do".
            return null;
        }

        /// <summary>
        /// For an unmatched selector this returns success without doing anything; otherwise it
        /// forwards to the selected member's construct, creating that member if it was null.
        /// </summary>
        public TdrError.ErrorType construct(long selector) { 
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface o = select(selector);
            if (o != null)
                return o.construct();
            return terr;
        }

        /// <summary>
        /// Same array checks and success-only write-back as the record classes, with the selector
        /// passed through unchanged.
        /// </summary>
        public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType terr = pack(selector, ref destBuf, cutVer);
            if (terr == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
   
            return terr;
        }

        /// <summary>
        /// The container's clamp runs first, then the member clamps again: cutVer 684 reaches
        /// CSCrusadeGetAwardReq and becomes 645, while cutVer 300 passes here but fails in that
        /// member with TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer) { 
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            // Because select allocates on demand, packing a selector whose member was never set
            // writes a freshly constructed instance.
            tsf4g_csharp_interface o = select(selector);
            if (o != null)
                return o.pack(ref destBuf, cutVer);
            // An unmatched selector writes no bytes and still reports success, so usedSize comes
            // back as the write buffer's used size with nothing added.
            return terr;
        }

        /// <summary>
        /// Decodes the member chosen by selector from a read buffer bounded by size.
        /// </summary>
        public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) { 
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType terr = unpack(selector, ref srcBuf, cutVer);
            // Set even when the member's decode fails.
            usedSize = srcBuf.getUsedSize();

            return terr;
        }

        /// <summary>
        /// Uses the same two-stage version handling as pack, so the cut version must satisfy both
        /// the container's and the selected member's ranges.
        /// </summary>
        public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer) { 
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            // Decoding goes into the member returned by select, allocating it first when it was
            // null, so the decoded data is afterwards visible through that field.
            tsf4g_csharp_interface o = select(selector);
            if (o != null)
                return o.unpack(ref srcBuf, cutVer);
            // An unmatched selector consumes nothing and returns success.
            return terr;
        }
        
    }

}

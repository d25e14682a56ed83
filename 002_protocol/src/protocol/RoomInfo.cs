/*
 * Converts a room description to and from a byte stream in a fixed field order, with the trailing
 * fields present only when the version in use is high enough. The buffer overloads of pack and
 * unpack check the caller's array, wrap it, and hand off to the stream overloads, which do the
 * field-by-field work. The room name goes on the wire as a 4-byte length prefix followed by
 * zero-terminated bytes. The nested join condition is packed inline with the same cutVer. Writer
 * and reader must agree on cutVer, because it decides which optional fields exist in the byte
 * layout.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class RoomInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Allocates the name at its full 40-byte capacity and creates a join condition object, so
        /// both are non-null before the first pack or unpack, which dereference them.
        /// </summary>
        public RoomInfo()
        {
            szRoomName = new byte[(int)LENGTH_szRoomName];
            stJoinCond = new JoinCondDetail();
        }

        public static readonly uint BASEVERSION = 1u;
        /// <summary>
        /// The newest layout this type knows; each VERSION_ constant below is the first version
        /// whose layout includes that field.
        /// </summary>
        public static readonly uint CURRVERSION = 659u;
        public static readonly uint VERSION_iSearchRoomID = 368u;
        public static readonly uint VERSION_dwRoomLeftTime = 370u;
        public static readonly uint VERSION_chManualRoomState = 376u;
        public static readonly uint VERSION_chMatchSubType = 659u;
        /// <summary>
        /// The capacity counts the zero terminator, so a packed name holds at most 39 bytes.
        /// </summary>
        public static readonly uint LENGTH_szRoomName = 40u;

        public int iMapId;
        /// <summary>
        /// Bytes up to the first zero are the name; anything after it is ignored when packing.
        /// </summary>
        public byte[] szRoomName;
        public ulong ullRoomId;
        public sbyte chRoomType;
        public byte bPlayerNum;
        public byte bRoomMode;
        public JoinCondDetail stJoinCond;
        public ulong ullRoomMaster;
        public int iSearchRoomID;
        public uint dwRoomLeftTime;
        public sbyte chManualRoomState;
        public sbyte chMatchSubType;

        /// <summary>
        /// Returns success without touching any field.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, and a size that claims more bytes than the array
            // holds.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // Buffer and usedSize change only on success; after a failed pack, the caller's
                // usedSize keeps its old value.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or anything above 659 is treated as 659, so every field is written.
            // Nothing is below BASEVERSION except 0, which was already replaced.
            if (cutVer == 0 || cutVer > CURRVERSION)
                cutVer = CURRVERSION;

            if (cutVer < BASEVERSION)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            iRet = destBuf.writeInt32(iMapId);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // Remembers where the length prefix goes and reserves 4 bytes for it; the real count
            // is written back into that slot once the name is known.
            int iBegin1 = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            int iBegin2 = destBuf.getUsedSize();
            int iRefByteSize = 0;
            int _str_len_ = 0;

            _str_len_ = TdrTypeUtil.cstrlen(szRoomName);
            // cstrlen counts bytes before the first zero; a count of 40 or more would leave no
            // room for the terminator, so it is refused.
            if (_str_len_ >= (int)LENGTH_szRoomName)
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;

            iRet = destBuf.writeCString(szRoomName, _str_len_);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = destBuf.writeUInt8(0);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // Example: for the name "abc", 3 bytes plus the terminator are written, so
            // iRefByteSize is 4 and 4 is stored at iBegin1.
            iRefByteSize = destBuf.getUsedSize() - iBegin2;
            iRet = destBuf.writeUInt32((uint)iRefByteSize, iBegin1);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = destBuf.writeUInt64(ullRoomId);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = destBuf.writeInt8(chRoomType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = destBuf.writeUInt8(bPlayerNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = destBuf.writeUInt8(bRoomMode);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = stJoinCond.pack(ref destBuf, cutVer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = destBuf.writeUInt64(ullRoomMaster);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            

            // Example with cutVer 370: iSearchRoomID (368) and dwRoomLeftTime (370) are written,
            // but chManualRoomState (376) and chMatchSubType (659) are not.
            if (cutVer >= VERSION_iSearchRoomID) {
                iRet = destBuf.writeInt32(iSearchRoomID);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }
            

            if (cutVer >= VERSION_dwRoomLeftTime) {
                iRet = destBuf.writeUInt32(dwRoomLeftTime);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }
            

            if (cutVer >= VERSION_chManualRoomState) {
                iRet = destBuf.writeInt8(chManualRoomState);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }
            

            if (cutVer >= VERSION_chMatchSubType) {
                iRet = destBuf.writeInt8(chMatchSubType);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            }
            
            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // usedSize is set even when unpack fails, so it shows how far reading got.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || cutVer > CURRVERSION)
                cutVer = CURRVERSION;

            if (cutVer < BASEVERSION)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            iRet = srcBuf.readInt32(ref iMapId);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            uint bodysize = 0;
            iRet = srcBuf.readUInt32(ref bodysize);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // The prefix may not claim more bytes than remain in the source.
            if ((int)bodysize > srcBuf.getLeftSize())
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;

            // The name array grows only when the prefix is longer than the array, and only up to
            // 40 bytes; a shorter prefix reuses the existing array.
            if ((int)bodysize > szRoomName.GetLength(0))
            {
                if (bodysize <= LENGTH_szRoomName)
                    szRoomName = new byte[bodysize];
                else
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            // A prefix of 0 cannot even hold the terminator.
            if (bodysize < 1)
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            
            iRet = srcBuf.readCString(ref szRoomName, (int)bodysize);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // Two checks: the last byte read must be zero, and the first zero must sit at that
            // position. Example: with prefix 4, "abc\0" passes, but "ab\0\0" gives cstrlen 2 + 1 =
            // 3 and fails.
            if (szRoomName[bodysize - 1] != (byte)0)
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

            int iStrLen = TdrTypeUtil.cstrlen(szRoomName) + 1;
            if (bodysize != iStrLen)
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            
            iRet = srcBuf.readUInt64(ref ullRoomId);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = srcBuf.readInt8(ref chRoomType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = srcBuf.readUInt8(ref bPlayerNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = srcBuf.readUInt8(ref bRoomMode);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            // The join condition is read inline at this point with the same cutVer, which matches
            // the order pack uses.
            iRet = stJoinCond.unpack(ref srcBuf, cutVer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = srcBuf.readUInt64(ref ullRoomMaster);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            

            if (cutVer >= VERSION_iSearchRoomID) {
                iRet = srcBuf.readInt32(ref iSearchRoomID);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            } else {
                // Fields missing from an older layout are reset to 0, so no stale value from an
                // earlier unpack survives.
                iSearchRoomID = 0;
            }
            

            if (cutVer >= VERSION_dwRoomLeftTime) {
                iRet = srcBuf.readUInt32(ref dwRoomLeftTime);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            } else {
                dwRoomLeftTime = 0;
            }
            

            if (cutVer >= VERSION_chManualRoomState) {
                iRet = srcBuf.readInt8(ref chManualRoomState);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            } else {
                chManualRoomState = 0;
            }
            

            if (cutVer >= VERSION_chMatchSubType) {
                iRet = srcBuf.readInt8(ref chMatchSubType);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            } else {
                chMatchSubType = 0;
            }
            
            return iRet;
        }
    }
}

/*
 * Defines the room-list request and response messages and the compact per-room record that the
 * response carries. All three use the same pattern: buffer overloads that check the array and
 * delegate to stream overloads. The request is four fields with no version gating. The response
 * writes a count, then that many compact records, then a server start index from version 403
 * onward. Each record writes a map id, a length-prefixed zero-terminated name, and small signed
 * fields, with the last two gated by version. The response passes its cutVer unchanged to every
 * record, so one version fixes the whole message layout.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Compact room record. Compared with RoomInfo, it stores the player count as a signed byte,
    /// adds a password flag, and has no join condition, master, search id or remaining time.
    /// </summary>
    public class CSSimpleRoomInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSSimpleRoomInfo()
        {
            // The name starts at full capacity, so pack can read it on a fresh instance.
            szRoomName = new byte[(int)LENGTH_szRoomName];
        }

        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 659u;
        public static readonly uint VERSION_chManualRoomState = 376u;
        public static readonly uint VERSION_chMatchSubType = 659u;
        /// <summary>
        /// The capacity includes the zero terminator, so a name holds at most 39 bytes.
        /// </summary>
        public static readonly uint LENGTH_szRoomName = 40u;

        public int iMapId;
        public byte[] szRoomName;
        public ulong ullRoomId;
        public sbyte chRoomType;
        public sbyte chPlayerNum;
        public sbyte chHasPassword;
        public sbyte chManualRoomState;
        public sbyte chMatchSubType;

        /// <summary>
        /// Returns success and leaves every field unchanged.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Refuses a null or empty array, and a size larger than the array.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // The caller's buffer and usedSize are updated only when packing succeeded.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or anything above 659, is replaced by 659, which means every field is
            // written.
            if (cutVer == 0 || cutVer > CURRVERSION)
                cutVer = CURRVERSION;

            if (cutVer < BASEVERSION)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            iRet = destBuf.writeInt32(iMapId);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // Reserves a 4-byte slot for the name length; it is filled in after the name bytes and
            // the terminator are written.
            int iBegin1 = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            int iBegin2 = destBuf.getUsedSize();
            int iRefByteSize = 0;
            int _str_len_ = 0;

            _str_len_ = TdrTypeUtil.cstrlen(szRoomName);
            // A name of 40 or more bytes before its first zero leaves no room for the terminator,
            // so it is refused.
            if (_str_len_ >= (int)LENGTH_szRoomName)
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;

            iRet = destBuf.writeCString(szRoomName, _str_len_);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            iRet = destBuf.writeUInt8(0);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // Example: the name "Lobby" writes 5 bytes plus a terminator, so 6 is stored in the
            // reserved slot.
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
            
            iRet = destBuf.writeInt8(chPlayerNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = destBuf.writeInt8(chHasPassword);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            

            // Example with cutVer 400: chManualRoomState is written (400 ≥ 376), but
            // chMatchSubType is not (400 < 659). The reader must use 400 too, or it would read one
            // extra byte from whatever follows.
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
            // usedSize is reported even when unpack fails.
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

            // The prefix may not promise more bytes than the source still holds.
            if ((int)bodysize > srcBuf.getLeftSize())
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;

            // A longer prefix replaces the array with one of exactly that length, up to 40; a
            // shorter one keeps the current array.
            if ((int)bodysize > szRoomName.GetLength(0))
            {
                if (bodysize <= LENGTH_szRoomName)
                    szRoomName = new byte[bodysize];
                else
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            // A prefix of 0 leaves no room for the terminator.
            if (bodysize < 1)
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            
            iRet = srcBuf.readCString(ref szRoomName, (int)bodysize);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // The last byte read must be the terminator, and no earlier zero may cut the name
            // short. For example, a prefix of 6 with "Lo\0by\0" gives 2 + 1 = 3 and fails.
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
            
            iRet = srcBuf.readInt8(ref chPlayerNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = srcBuf.readInt8(ref chHasPassword);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            

            // When the layout is older than a field's version, the field is zeroed so a reused
            // record holds no leftover value.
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

    /// <summary>
    /// Room-list query message with four fields written in fixed order. Only version 1 exists, so
    /// no field is gated.
    /// </summary>
    public class CSRoomListRoomReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSRoomListRoomReq()
        {
        }

        /// <summary>
        /// CURRVERSION is 1, so every cutVer that is accepted becomes 1, and the layout never
        /// changes.
        /// </summary>
        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 1u;

        public int iRoomSearchType;
        public sbyte chRoomStatus;
        public ushort wRoomNum;
        public ushort wIndexStart;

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
            // Refuses a null or empty array, and a size larger than the array.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // The buffer and used size are handed back only after a successful pack.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or above 1 becomes 1; a cutVer of 1 is kept as it is.
            if (cutVer == 0 || cutVer > CURRVERSION)
                cutVer = CURRVERSION;

            if (cutVer < BASEVERSION)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            iRet = destBuf.writeInt32(iRoomSearchType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = destBuf.writeInt8(chRoomStatus);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = destBuf.writeUInt16(wRoomNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = destBuf.writeUInt16(wIndexStart);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // Set even on failure, so it shows how many bytes were read.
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

            // Fields are read in the same order pack writes them; any short read stops here with
            // that error.
            iRet = srcBuf.readInt32(ref iRoomSearchType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = srcBuf.readInt8(ref chRoomStatus);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = srcBuf.readUInt16(ref wRoomNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            iRet = srcBuf.readUInt16(ref wIndexStart);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;
            
            return iRet;
        }
    }

    /// <summary>
    /// Room-list reply holding up to 8 compact records, followed by a server start index in newer
    /// layouts.
    /// </summary>
    public class CSRoomListRoomRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSRoomListRoomRsp()
        {
            // Eight ready records are created, so a caller can fill some of them and set iRoomNum
            // without allocating.
            astRoomList = new CSSimpleRoomInfo[8];
            for (int i=0; i<8; ++i)
			{
				astRoomList[i] = new CSSimpleRoomInfo();
			}
        }

        public static readonly uint BASEVERSION = 1u;
        public static readonly uint CURRVERSION = 659u;
        /// <summary>
        /// From version 403 onward, iSvrStartIndex follows the records on the wire.
        /// </summary>
        public static readonly uint VERSION_iSvrStartIndex = 403u;

        /// <summary>
        /// The number of records that go on the wire, from 0 to 8; astRoomList may hold more
        /// entries than this.
        /// </summary>
        public int iRoomNum;
        public CSSimpleRoomInfo[] astRoomList;
        public int iSvrStartIndex;

        public TdrError.ErrorType construct()
        {
            // Returns success and leaves the record array as it is.
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Refuses a null or empty array, and a size larger than the array.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // The caller's buffer and usedSize change only when packing succeeded.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or above 659 becomes 659, so every record field and iSvrStartIndex are
            // written.
            if (cutVer == 0 || cutVer > CURRVERSION)
                cutVer = CURRVERSION;

            if (cutVer < BASEVERSION)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            // The count goes on the wire before the range checks; a negative value or one above 8
            // then ends pack with an error.
            iRet = destBuf.writeInt32(iRoomNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            if (iRoomNum < 0)
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            
            if (iRoomNum > 8)
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            // After an unpack, the array holds exactly iRoomNum records. Raising iRoomNum later
            // without supplying a larger array fails here.
            if (astRoomList.Length < iRoomNum)
                        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            
            // Only the first iRoomNum records are written, each with this same cutVer; any further
            // array entries are ignored.
            for (int i = 0; i < iRoomNum; ++i)
            {
                iRet = astRoomList[i].pack(ref destBuf, cutVer);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
                
            }

            // Example: with cutVer 400, the index is not written (400 < 403), and a reader using
            // 400 sets it to 0.
            if (cutVer >= VERSION_iSvrStartIndex) {
                iRet = destBuf.writeInt32(iSvrStartIndex);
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
            // usedSize is filled in even when unpack fails.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or above 659 becomes 659, so the reader expects the newest layout.
            if (cutVer == 0 || cutVer > CURRVERSION)
                cutVer = CURRVERSION;

            if (cutVer < BASEVERSION)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            iRet = srcBuf.readInt32(ref iRoomNum);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                return iRet;

            // The count is range-checked before it sizes the allocation, so at most 8 records are
            // ever created.
            if (iRoomNum < 0)
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            if (iRoomNum > 8)
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

            // The array is replaced by one with exactly iRoomNum fresh records, so records from
            // the constructor or an earlier unpack never carry over; a count of 0 gives an empty
            // array.
            astRoomList = new CSSimpleRoomInfo[iRoomNum];

            for (int i=0; i<iRoomNum; ++i)
            {
                astRoomList[i] = new CSSimpleRoomInfo();
            }

            // Records are read one after another; each consumes its own length-prefixed name. A
            // failure returns at once and leaves the earlier records filled.
            for (int i = 0; i < iRoomNum; ++i)
            {
                iRet = astRoomList[i].unpack(ref srcBuf, cutVer);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
                
            }

            if (cutVer >= VERSION_iSvrStartIndex) {
                iRet = srcBuf.readInt32(ref iSvrStartIndex);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    return iRet;
            } else {
                // In layouts older than 403 the index is absent, so it is reset to 0 rather than
                // keeping a previous value.
                iSvrStartIndex = 0;
            }
            
            return iRet;
        }
    }
}

/*
 * Turns a chat message tree into bytes and back, writing and reading fields in a fixed order
 * through TdrWriteBuf and TdrReadBuf. ChatMsg writes the sender fields and then hands the same
 * buffer to ChatBody, which writes its content string and a counted list of ChatAttach entries.
 * Each ChatAttach writes a one-byte type, and ChatAttachData uses that type to pick the payload:
 * type 0 maps to ChatInvite, and any other type carries no payload. Every string goes out as a
 * four-byte length prefix, then its bytes, then a zero byte, and the prefix is filled in once the
 * string is written. Each pack and unpack first clamps the cut version to its own CURRVERSION,
 * handles fields tagged with a VERSION_ constant only when that version is reached, and returns
 * the first error it meets.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Wire layout, in order: chGameMode (1 byte), the length-prefixed URL string, iRoomType (4),
    /// iPvpSvrId (4), ullRoomId (8), bRoomMode (1), iMapId (4).
    /// </summary>
    public class ChatInvite : tsf4g_csharp_interface , IPackable , IUnpackable
    {
    public ChatInvite()
    {
        // The array starts at the full 128-byte capacity, so a string of up to 127 bytes and its
        // terminator fit without growing it.
        szSzPvpSvrUrl = new byte[LENGTH_szSzPvpSvrUrl];
    }
        /// <summary>
        /// With BASEVERSION and CURRVERSION both 1, a cut version of 0 or above 1 is clamped to 1,
        /// so the too-small check never fires for this type.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public sbyte chGameMode;
        public byte[] szSzPvpSvrUrl;
        /// <summary>
        /// Capacity in bytes including the terminating zero, so the longest URL that can be packed
        /// is 127 bytes.
        /// </summary>
        public static readonly uint LENGTH_szSzPvpSvrUrl = 128;
        public int iRoomType;
        public int iPvpSvrId;
        public UInt64 ullRoomId;
        public byte bRoomMode;
        public int iMapId;


        /// <summary>
        /// Sets no fields and always reports success; ChatAttachData.construct reaches this method
        /// through select.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Wraps the caller's array in a write buffer limited to size bytes. buffer and usedSize
        /// are written back only on success, so after a failure usedSize still holds the caller's
        /// value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array and a size larger than the array before any byte is
            // written.
            if (buffer == null || (uint)buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            if( ret == TdrError.ErrorType.TDR_NO_ERROR )
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cut version of 0 means "current", and a version newer than this type knows is
            // lowered to CURRVERSION.
            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            ret = destBuf.writeInt8(this.chGameMode);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            // Saves the offset of the length prefix and reserves four bytes for it. The prefix is
            // filled in after the string, because the string's byte count is not known until then.
            Int32 iRefTagUsedsizePosition = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }
            // The length prefix counts from here, so its own four bytes are not included.
            Int32 iBeginUsedSize = destBuf.getUsedSize();

            // cstrlen counts the bytes before the first zero. A count of 128 or more is rejected
            // because the terminator would not fit in the 128-byte limit.
            Int32 iStrLenRefdstBufDataSzSzPvpSvrUrl = TdrTypeUtil.cstrlen(this.szSzPvpSvrUrl);
            if (iStrLenRefdstBufDataSzSzPvpSvrUrl >= 128)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            // Writes only the counted bytes. The terminator is appended as a separate byte on the
            // next step.
            ret = destBuf.writeCString(this.szSzPvpSvrUrl, iStrLenRefdstBufDataSzSzPvpSvrUrl);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); 
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            { 
                return ret;
            }

            // Bytes written since iBeginUsedSize, terminator included. For the URL "abc" this is 3
            // + 1 = 4.
            Int32 iRefTagActualSizeUsedSize0 = destBuf.getUsedSize() - iBeginUsedSize;
            // Writes the measured length into the four-byte slot reserved earlier, at the saved
            // offset rather than at the current end.
            ret = destBuf.writeUInt32((uint)iRefTagActualSizeUsedSize0, iRefTagUsedsizePosition);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = destBuf.writeInt32(this.iRoomType);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = destBuf.writeInt32(this.iPvpSvrId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = destBuf.writeUInt64(this.ullRoomId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = destBuf.writeUInt8(this.bRoomMode);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = destBuf.writeInt32(this.iMapId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }
            return ret;
        }


        /// <summary>
        /// Reads from the first size bytes of the array. Unlike pack, usedSize is set even when
        /// unpacking fails, so it shows how far reading got.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (buffer == null || (uint)buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = this.unpack( ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        /// <summary>
        /// Reads the fields in the same order pack writes them. The string must pass every length
        /// check before the fixed-size fields after it are read.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            ret = srcBuf.readInt8(ref this.chGameMode);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            // The length prefix that pack wrote. It must not exceed the bytes left in the buffer,
            // or the string would run past the end.
            uint iRefTagActualSize = 0;
            ret = srcBuf.readUInt32(ref iRefTagActualSize);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }
            if(iRefTagActualSize > (uint)srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // A length longer than the current array grows the array to exactly that length, up to
            // the 128-byte limit. A longer string is rejected. The array is never shrunk here.
            if (iRefTagActualSize > szSzPvpSvrUrl.GetLength(0))
            {
                if (iRefTagActualSize <= LENGTH_szSzPvpSvrUrl)
                {
                    szSzPvpSvrUrl = new byte[iRefTagActualSize];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A length of 0 is rejected, since even an empty string takes one byte for its
            // terminator.
            if (1 > iRefTagActualSize)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

             ret = srcBuf.readCString(ref szSzPvpSvrUrl, (int)iRefTagActualSize);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // The last byte covered by the prefix must be the terminator pack wrote.
            if (szSzPvpSvrUrl[iRefTagActualSize - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // No zero byte may appear before the last one. A prefix of 4 with bytes "ab\0\0" gives
            // cstrlen 2, plus 1 is 3, which is not 4, so the read fails with
            // TDR_ERR_STR_LEN_CONFLICT.
            Int32 iStrLenRefdstBufDataSzSzPvpSvrUrl = TdrTypeUtil.cstrlen(szSzPvpSvrUrl) + 1;
            if (iRefTagActualSize != iStrLenRefdstBufDataSzSzPvpSvrUrl)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readInt32(ref this.iRoomType);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = srcBuf.readInt32(ref this.iPvpSvrId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = srcBuf.readUInt64(ref this.ullRoomId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = srcBuf.readUInt8(ref this.bRoomMode);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = srcBuf.readInt32(ref this.iMapId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }
            return ret;
        }
    }

    /// <summary>
    /// A union whose member is chosen by a selector passed in from outside. It writes no selector
    /// of its own; ChatAttach writes chType before it.
    /// </summary>
    public class ChatAttachData 
    {
        public ChatAttachData()
        {
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Created on first use by select, so it stays null until selector 0 is seen.
        /// </summary>
        public ChatInvite stChatInvite;

        /// <summary>
        /// Selector 0 returns the ChatInvite, creating it if needed. Any other value returns null,
        /// and then construct, pack and unpack do nothing and report success. For example, a type
        /// of 3 writes and reads zero payload bytes.
        /// </summary>
        public tsf4g_csharp_interface  select(Int64 selector)
        {
            switch (selector)
            {
                case 0:
                    {
                        if (stChatInvite == null)
                        {
                            stChatInvite = new ChatInvite();
                        }
                        return stChatInvite;
                    }
            }
            return null;
        }

        public TdrError.ErrorType construct(Int64 selector)
        {
             TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
             tsf4g_csharp_interface oRefData = this.select(selector);
             if (oRefData != null)
             {
                 return oRefData.construct();
             }
             return ret;
        }

        /// <summary>
        /// Same wrapper pattern as ChatInvite.pack, except the selector is passed through to choose
        /// the payload.
        /// </summary>
        public TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = this.pack(selector, ref destBuf, cutVer);
            if( ret == TdrError.ErrorType.TDR_NO_ERROR )
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// Clamps against this union's version constants, then passes the clamped cut version on to
        /// the chosen member, which clamps again against its own.
        /// </summary>
        public TdrError.ErrorType pack(Int64 selector,ref TdrWriteBuf destBuf, uint cutVer)
        {
            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
             tsf4g_csharp_interface oRefData = this.select(selector);
             if (oRefData != null)
             {
                 return oRefData.pack(ref destBuf, cutVer);
             }
             return ret;
        }

        /// <summary>
        /// Same wrapper pattern as ChatInvite.unpack. usedSize reflects how far reading got, even
        /// on failure.
        /// </summary>
        public TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = this.unpack(selector, ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
         /// <summary>
         /// The selector must be the same value that was used when packing, or the payload bytes
         /// are read as the wrong type or not read at all.
         /// </summary>
         public TdrError.ErrorType unpack(Int64 selector,ref TdrReadBuf srcBuf,uint cutVer)
         {
            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

             tsf4g_csharp_interface oRefData = this.select(selector);
             if (oRefData != null)
             {
                 return oRefData.unpack(ref srcBuf, cutVer);
             }
             return ret;
         }
    }

    /// <summary>
    /// One attachment on the wire: a one-byte chType followed by the ChatAttachData payload that
    /// chType selects.
    /// </summary>
    public class ChatAttach : tsf4g_csharp_interface , IPackable , IUnpackable
    {
    public ChatAttach()
    {
        // stData is created here, so pack and unpack can call it without a null check.
        stData = new ChatAttachData();
    }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Also acts as the selector for stData. Only 0 has a payload.
        /// </summary>
        public sbyte chType;
        public ChatAttachData stData;


        /// <summary>
        /// Does nothing to stData and always reports success. ChatBody calls it for attachments it
        /// does not unpack.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Same wrapper pattern as the other outer pack methods.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || (uint)buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            if( ret == TdrError.ErrorType.TDR_NO_ERROR )
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// chType must be written before the payload, because the reader uses it to choose how to
        /// parse the bytes that follow.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            ret = destBuf.writeInt8(this.chType);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

                { 
                    // The sbyte is sign-extended to Int64, so a negative type such as -1 becomes
                    // -1, matches no case in select, and writes no payload.
                    Int64 iSelectordstBufDatachType = (Int64)this.chType;
                
                    ret = stData.pack( iSelectordstBufDatachType, ref destBuf, cutVer);
                    if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                    {
                        return ret;
                    }
                }
            return ret;
        }


        /// <summary>
        /// Same wrapper pattern as the other outer unpack methods.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (buffer == null || (uint)buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = this.unpack( ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        /// <summary>
        /// Reads chType first and then uses it to choose the payload, in the same order pack writes
        /// them.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            ret = srcBuf.readInt8(ref this.chType);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

                { 
                    // Uses the chType just read, so the payload chosen here matches the one the
                    // writer picked.
                    Int64 iSelectordstBufDatachType = (Int64)this.chType;
                
                    ret = stData.unpack( iSelectordstBufDatachType, ref srcBuf, cutVer);
                    if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                    {
                        return ret;
                    }
                }
            return ret;
        }
    }

    /// <summary>
    /// Wire layout: the length-prefixed content string, then (from version 0x1FC) a one-byte
    /// attachment count and that many ChatAttach records, each with no length prefix.
    /// </summary>
    public class ChatBody : tsf4g_csharp_interface , IPackable , IUnpackable
    {
    public ChatBody()
    {
        szContent = new byte[LENGTH_szContent];
        // Sixteen entries are created up front, so pack can index any count from 0 to 16 without
        // meeting a null entry.
        astAttachList = new ChatAttach[16];
        for (int i = 0; i < 16; ++i)
        {
            astAttachList[i] = new ChatAttach();
        }
    }
        public static readonly uint BASEVERSION = 0x01;
        /// <summary>
        /// CURRVERSION equals the version of the newest fields. A cut version of 0 therefore
        /// includes the count and the list, while 0x100 writes only the content string.
        /// </summary>
        public static readonly uint CURRVERSION = 0x1FC;
        public static readonly uint VERSION_chAttachNum = 0x1FC;
        public static readonly uint VERSION_astAttachList = 0x1FC;
        /// <summary>
        /// Capacity including the terminator, so the content can be at most 255 bytes.
        /// </summary>
        public static readonly uint LENGTH_szContent = 256;
        public byte[] szContent;
        public sbyte chAttachNum;
        public ChatAttach[] astAttachList;


        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Same wrapper pattern as the other outer pack methods.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || (uint)buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            if( ret == TdrError.ErrorType.TDR_NO_ERROR )
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// Unlike the ChatInvite layout, the length-prefixed string comes first here, with no field
        /// before it.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            // Reserves the four-byte length slot and fills it in once the content is written, the
            // same way as the URL string in ChatInvite.
            Int32 iRefTagUsedsizePosition = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }
            Int32 iBeginUsedSize = destBuf.getUsedSize();

            // A content of 256 bytes or more is rejected, because it would leave no room for the
            // terminator within LENGTH_szContent.
            Int32 iStrLenRefdstBufDataSzContent = TdrTypeUtil.cstrlen(this.szContent);
            if (iStrLenRefdstBufDataSzContent >= 256)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(this.szContent, iStrLenRefdstBufDataSzContent);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); 
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            { 
                return ret;
            }

            // For the content "hi" this is 2 + 1 = 3, which is written into the reserved slot.
            Int32 iRefTagActualSizeUsedSize0 = destBuf.getUsedSize() - iBeginUsedSize;
            ret = destBuf.writeUInt32((uint)iRefTagActualSizeUsedSize0, iRefTagUsedsizePosition);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            // The count is written only when the cut version includes it. Older layouts end right
            // after the content string.
            if( VERSION_chAttachNum <= cutVer )
            {
                ret = destBuf.writeInt8(this.chAttachNum);
                if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                {
                    return ret;
                }
            }


            if( VERSION_astAttachList <= cutVer )
            {
               // The count must be between 0 and 16 and no larger than the array. After unpacking
               // two attachments the array has length 2, so setting chAttachNum to 3 and packing
               // returns TDR_ERR_VAR_ARRAY_CONFLICT.
               if (this.chAttachNum < 0)
                   return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
               if (this.chAttachNum > 16)
                   return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
               if (this.chAttachNum > this.astAttachList.Length)
                   return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
               // Only the first chAttachNum entries are written. Entries past the count are
               // ignored.
               for (int i = 0; i < this.chAttachNum; ++i)
               {
                    ret = this.astAttachList[i].pack(ref destBuf, cutVer);
                    if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                        return ret;
               }
            }
            return ret;
        }


        /// <summary>
        /// Same wrapper pattern as the other outer unpack methods.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (buffer == null || (uint)buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = this.unpack( ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        /// <summary>
        /// Reads the content string first, using the same prefix checks as ChatInvite, then the
        /// versioned count and list.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            uint iRefTagActualSize = 0;
            ret = srcBuf.readUInt32(ref iRefTagActualSize);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }
            // The prefix must fit in the bytes left, must not exceed 256, and must be at least 1.
            if(iRefTagActualSize > (uint)srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (iRefTagActualSize > szContent.GetLength(0))
            {
                if (iRefTagActualSize <= LENGTH_szContent)
                {
                    szContent = new byte[iRefTagActualSize];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            if (1 > iRefTagActualSize)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

             ret = srcBuf.readCString(ref szContent, (int)iRefTagActualSize);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            if (szContent[iRefTagActualSize - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // The content must contain exactly one zero byte, at the end of the prefixed range.
            // For example, a prefix of 3 with "hi\0" gives 2 + 1 = 3, which passes.
            Int32 iStrLenRefdstBufDataSzContent = TdrTypeUtil.cstrlen(szContent) + 1;
            if (iRefTagActualSize != iStrLenRefdstBufDataSzContent)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // With an older cut version the count is not on the wire, so it is set to 0 instead of
            // keeping a stale value.
            if( VERSION_chAttachNum <= cutVer )
            {
                ret = srcBuf.readInt8(ref this.chAttachNum);
                if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                {
                    return ret;
                }
            }
            else
            {
                this.chAttachNum = 0;
            }

            // The count read above is checked against the same 0 to 16 range before any attachment
            // is created.
            if( VERSION_astAttachList <= cutVer )
            {
               if (this.chAttachNum < 0)
                   return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
               if (this.chAttachNum > 16)
                   return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
               // Replaces the array with exactly chAttachNum new entries, so afterwards
               // astAttachList.Length equals the count and earlier entries are dropped.
               this.astAttachList = new ChatAttach[this.chAttachNum];
               for (int i = 0; i < this.chAttachNum; ++i)
               {
                   this.astAttachList[i] = new ChatAttach();
               }
               // Each attachment is read in turn from the same buffer, so one that fails stops the
               // loop before later attachments are read.
               for (int i = 0; i < this.chAttachNum; ++i)
               {
                    ret = this.astAttachList[i].unpack(ref srcBuf, cutVer);
                    if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                        return ret;
               }
            }
            else
            {
               // Both fields share version 0x1FC, so this branch is reached only after the count
               // was set to 0 above, and the loop runs zero times.
               if (this.chAttachNum < 0)
                   return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
               if (this.chAttachNum > 16)
                   return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
               for (int i = 0; i < this.chAttachNum; ++i)
               {
                    ret = this.astAttachList[i].construct();
                    if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                        return ret;
               }
            }
            return ret;
        }
    }

    /// <summary>
    /// Wire layout: ullSenderId (8), the length-prefixed sender name, iSequence (4), chPlatVip (1),
    /// chGameVip (1), the ChatBody bytes, then iTitleId (4) from version 0x25F.
    /// </summary>
    public class ChatMsg : tsf4g_csharp_interface , IPackable , IUnpackable
    {
    public ChatMsg()
    {
        szSenderName = new byte[LENGTH_szSenderName];
        // The body is created here, so pack and unpack can call it without a null check.
        stChatBody = new ChatBody();
    }
        public static readonly uint BASEVERSION = 0x01;
        /// <summary>
        /// A cut version of 0 becomes 0x25F here. The body receives 0x25F and lowers it to its own
        /// 0x1FC, so both the attachments and the title are included.
        /// </summary>
        public static readonly uint CURRVERSION = 0x25F;
        public static readonly uint VERSION_iTitleId = 0x25F;
        /// <summary>
        /// Capacity including the terminator, so the sender name can be at most 31 bytes.
        /// </summary>
        public static readonly uint LENGTH_szSenderName = 32;
        public UInt64 ullSenderId;
        public byte[] szSenderName;
        public int iSequence;
        public sbyte chPlatVip;
        public sbyte chGameVip;
        public ChatBody stChatBody;
        public int iTitleId;


        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Same wrapper pattern as the other outer pack methods.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || (uint)buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            if( ret == TdrError.ErrorType.TDR_NO_ERROR )
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// Writes every field in the layout order. iTitleId is the only field that depends on the
        /// version.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            ret = destBuf.writeUInt64(this.ullSenderId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            // Same reserve-then-backfill length prefix as the other strings. Here it counts only
            // the name bytes and their terminator.
            Int32 iRefTagUsedsizePosition = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }
            Int32 iBeginUsedSize = destBuf.getUsedSize();

            // A name of 32 or more bytes is rejected so the terminator fits within
            // LENGTH_szSenderName.
            Int32 iStrLenRefdstBufDataSzSenderName = TdrTypeUtil.cstrlen(this.szSenderName);
            if (iStrLenRefdstBufDataSzSenderName >= 32)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(this.szSenderName, iStrLenRefdstBufDataSzSenderName);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            ret = destBuf.writeUInt8(0); 
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            { 
                return ret;
            }

            Int32 iRefTagActualSizeUsedSize0 = destBuf.getUsedSize() - iBeginUsedSize;
            ret = destBuf.writeUInt32((uint)iRefTagActualSizeUsedSize0, iRefTagUsedsizePosition);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = destBuf.writeInt32(this.iSequence);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chPlatVip);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = destBuf.writeInt8(this.chGameVip);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

                
                // The body is written in place with no length prefix of its own, so a reader has
                // to parse the whole body to find where iTitleId starts.
                ret = stChatBody.pack(ref destBuf, cutVer);
                if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                {
                    return ret;
                }

            // A cut version below 0x25F leaves out iTitleId, and the message then ends with the
            // body.
            if( VERSION_iTitleId <= cutVer )
            {
                ret = destBuf.writeInt32(this.iTitleId);
                if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                {
                    return ret;
                }
            }
            return ret;
        }


        /// <summary>
        /// Same wrapper pattern as the other outer unpack methods. usedSize is set even on failure.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (buffer == null || (uint)buffer.GetLength(0) == 0 || size > (uint)buffer.GetLength(0))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = this.unpack( ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        /// <summary>
        /// Mirrors pack field by field. The same cut version must be used on both sides, or fields
        /// are read at the wrong offsets.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if( cutVer == 0 || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if( cutVer < BASEVERSION )
                    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            ret = srcBuf.readUInt64(ref this.ullSenderId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            uint iRefTagActualSize = 0;
            ret = srcBuf.readUInt32(ref iRefTagActualSize);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }
            // The name prefix goes through the same checks as the other strings: it must fit in
            // what is left, stay within 32, be at least 1, and end in its only zero byte.
            if(iRefTagActualSize > (uint)srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (iRefTagActualSize > szSenderName.GetLength(0))
            {
                if (iRefTagActualSize <= LENGTH_szSenderName)
                {
                    szSenderName = new byte[iRefTagActualSize];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            if (1 > iRefTagActualSize)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

             ret = srcBuf.readCString(ref szSenderName, (int)iRefTagActualSize);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            if (szSenderName[iRefTagActualSize - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            Int32 iStrLenRefdstBufDataSzSenderName = TdrTypeUtil.cstrlen(szSenderName) + 1;
            if (iRefTagActualSize != iStrLenRefdstBufDataSzSenderName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            ret = srcBuf.readInt32(ref this.iSequence);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chPlatVip);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

            ret = srcBuf.readInt8(ref this.chGameVip);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR )
            {
                return ret;
            }

                
                // The body reads its own versioned fields and leaves srcBuf positioned just after
                // them for iTitleId.
                ret = stChatBody.unpack(ref srcBuf, cutVer);
                if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                {
                    return ret;
                }

            if( VERSION_iTitleId <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iTitleId);
                if( ret != TdrError.ErrorType.TDR_NO_ERROR )
                {
                    return ret;
                }
            }
            else
            {
                // With an older cut version the title is not on the wire, so it is set to 0 rather
                // than left from an earlier message.
                this.iTitleId = 0;
            }
            return ret;
        }
    }
}

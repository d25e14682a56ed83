/*
 * Defines message records that convert to and from a flat byte buffer through the TDR write and
 * read buffers: a request holding a stage value, a plan record of fixed-width numbers, a
 * description record mixing integers with length-prefixed C strings, and a response that carries
 * up to 32 descriptions. Each record has a byte-array pack/unpack that checks the array, wraps it
 * in a TdrWriteBuf or TdrReadBuf and calls the buffer-based overload. The buffer overloads write
 * or read the fields in one fixed order and stop at the first non-success error code. The response
 * packs and unpacks each description by calling that record's own buffer overloads on the same
 * buffer, so the nested records sit inline after the response's header fields.
 */
namespace protocol {
    using tsf4g_tdr_csharp;

    /// <summary>
    /// Request record whose whole wire form is one Int32 written from iStage; pack and unpack touch
    /// nothing else.
    /// </summary>
    public class CSGetAnniversaryDescReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Both version bounds are 1, so after the clamp in pack and unpack any cutVer value ends
        /// up as 1 and the too-small branch is reached only if these constants are changed apart.
        /// </summary>
        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public int iStage;
        public CSGetAnniversaryDescReq()
        {
        }

        /// <summary>
        /// Returns success without touching any field; state comes from field defaults and the
        /// constructor instead.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /*
        带校验长度字段的buffer版本的pack，size为BufferSize、usedSize为已占用长度
        */
        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            // A null or zero-length array, or a size larger than the array, is refused before any
            // buffer is built; a size smaller than the array is accepted and limits the region the
            // writer may use.
            if( null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet;

            // The real serialization is done by the buffer overload below; this overload only
            // adapts a raw array to it.
            iRet = this.pack(ref destBuf, cutVer);

            // buffer and usedSize are updated only on success; on any error usedSize keeps
            // whatever value the caller passed in.
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means "use the current version", and a value above CURRVERSION is
            // lowered to it, e.g. cutVer 5 becomes 1.
            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {    
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Writes the single stage field; unpack must read it back with readInt32 at the same
            // position.
            iRet = destBuf.writeInt32(iStage);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            return iRet;
        }

        /// <summary>
        /// Mirrors the byte-array pack: the same array and size checks, then the buffer overload
        /// does the reading.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet;

            iRet = this.unpack(ref srcBuf, cutVer);

            // usedSize is assigned even when unpack failed, so after an error it reports how far
            // the reader got rather than a complete record length.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Same clamp as in pack, so both sides settle on the same version for any cutVer
            // argument.
            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {    
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iStage);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            return iRet;
        }
    }

    /// <summary>
    /// Fixed-size record with no variable parts: one Int32 followed by two UInt64 values and a
    /// float, so every packed instance takes the same number of bytes.
    /// </summary>
    public class CSAnniversaryPlan : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public int iTagID;
        public ulong ullCurValue;
        public ulong ullTargetValue;
        public float fIncRate;
        public CSAnniversaryPlan()
        {
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /*
        带校验长度字段的buffer版本的pack，size为BufferSize、usedSize为已占用长度
        */
        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            // Identical array and size validation to the other records; an empty array is refused
            // even if size is 0.
            if( null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet;

            iRet = this.pack(ref destBuf, cutVer);

            // On failure the caller's buffer reference and usedSize are left as they were.
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {    
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Field order here, tag, current value, target value, rate, must match the read order
            // in unpack exactly, since the wire form carries no field tags or names.
            iRet = destBuf.writeInt32(iTagID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = destBuf.writeUInt64(ullCurValue);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = destBuf.writeUInt64(ullTargetValue);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = destBuf.writeFloat(fIncRate);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            return iRet;
        }

        /// <summary>
        /// Adapts a raw array to the buffer-based unpack; usedSize is written whether or not that
        /// unpack succeeds.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet;

            iRet = this.unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {    
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads in the same order pack writes; an error on any field returns at once and
            // leaves the later fields with their previous values.
            iRet = srcBuf.readInt32(ref iTagID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = srcBuf.readUInt64(ref ullCurValue);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = srcBuf.readUInt64(ref ullTargetValue);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = srcBuf.readFloat(ref fIncRate);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            return iRet;
        }
    }

    /// <summary>
    /// Description record that mixes Int32 fields with five NUL-terminated byte strings, each
    /// packed behind a four-byte length prefix.
    /// </summary>
    public class CSAnniversaryDesc : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        /// <summary>
        /// Each LENGTH_ value is the capacity of a string field including its terminator, so at
        /// most LENGTH-1 content bytes can be packed, e.g. 63 for the title.
        /// </summary>
        public static readonly uint LENGTH_szTitle = 64U;
        public static readonly uint LENGTH_szContext1 = 512U;
        public static readonly uint LENGTH_szContext2 = 512U;
        public static readonly uint LENGTH_szTipsText = 512U;
        public static readonly uint LENGTH_szIconName = 512U;
        public int iTagID;
        public int iStage;
        public byte[] szTitle;
        public int iBeginTime;
        public int iEndTime;
        public byte[] szContext1;
        public byte[] szContext2;
        public byte[] szTipsText;
        public int iJumpType;
        public byte[] szIconName;
        /// <summary>
        /// Allocates every string array at full capacity; the new arrays are zero-filled, so a
        /// string never set by the caller packs as length 0 plus terminator, giving a prefix of 1.
        /// </summary>
        public CSAnniversaryDesc()
        {
            szTitle = new byte[CSAnniversaryDesc.LENGTH_szTitle];
            szContext1 = new byte[CSAnniversaryDesc.LENGTH_szContext1];
            szContext2 = new byte[CSAnniversaryDesc.LENGTH_szContext2];
            szTipsText = new byte[CSAnniversaryDesc.LENGTH_szTipsText];
            szIconName = new byte[CSAnniversaryDesc.LENGTH_szIconName];
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /*
        带校验长度字段的buffer版本的pack，size为BufferSize、usedSize为已占用长度
        */
        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            // Same array and size checks as the other records before a TdrWriteBuf is built.
            if( null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet;

            iRet = this.pack(ref destBuf, cutVer);

            // buffer and usedSize change only when every field packed without error.
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Wire layout: tag, stage, title, begin time, end time, context1, context2, tips text,
        /// jump type, icon name, with each string as a UInt32 byte count followed by its bytes and
        /// a terminator.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {    
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Stage follows the tag directly; both are plain Int32 values with no length prefix.
            iRet = destBuf.writeInt32(iTagID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = destBuf.writeInt32(iStage);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            {
                // Title block: reserve a length slot, write the string and terminator, then fill
                // the slot with the byte count actually written.
                int iSizePos;
                int iSelectSize;
                int iCStringLen;
                int iSelectUsedSize;

                // Remembers where the length slot begins so it can be overwritten once the string
                // size is known.
                iSizePos = destBuf.getUsedSize();

                // Holds four bytes for the UInt32 prefix; a failure here, e.g. no room left, ends
                // pack before any string byte is written.
                iRet = destBuf.reserve(4);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                // The used size after the reservation marks the first string byte, which is the
                // base for measuring the prefix value.
                iSelectUsedSize = destBuf.getUsedSize();

                // The length is found by scanning for the first zero byte; a title without a zero
                // before index 63 is rejected, since it would leave no room for the terminator
                // within 64 bytes.
                iCStringLen = TdrTypeUtil.cstrlen(szTitle);
                if( iCStringLen >= (int)LENGTH_szTitle )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

                // Writes only the content bytes counted by cstrlen, not the whole array, so bytes
                // after the first zero are never sent.
                iRet = destBuf.writeCString(szTitle, iCStringLen);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                // The terminator is written explicitly because unpack requires the last counted
                // byte to be zero.
                iRet = destBuf.writeUInt8((byte)0);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                // Prefix value is the bytes written after the slot, e.g. a title whose first zero
                // sits at index 2 gives 2 content bytes plus the terminator, so 3.
                iSelectSize = destBuf.getUsedSize()-iSelectUsedSize;

                // Writes the count at the remembered position instead of at the end, so the later
                // fields follow the string without a gap.
                iRet = destBuf.writeUInt32((uint)iSelectSize, iSizePos);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }
            }

            // Begin and end times are plain Int32 values between the title and the first context
            // string.
            iRet = destBuf.writeInt32(iBeginTime);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = destBuf.writeInt32(iEndTime);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            {
                // Context1 uses the same reserve, write and backfill steps as the title, with a
                // content limit of 511 bytes.
                int iSizePos;
                int iSelectSize;
                int iCStringLen;
                int iSelectUsedSize;

                iSizePos = destBuf.getUsedSize();

                iRet = destBuf.reserve(4);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iSelectUsedSize = destBuf.getUsedSize();

                // Rejects 512 or more content bytes so the string plus its terminator fits the
                // 512-byte capacity.
                iCStringLen = TdrTypeUtil.cstrlen(szContext1);
                if( iCStringLen >= (int)LENGTH_szContext1 )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

                iRet = destBuf.writeCString(szContext1, iCStringLen);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iRet = destBuf.writeUInt8((byte)0);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iSelectSize = destBuf.getUsedSize()-iSelectUsedSize;

                iRet = destBuf.writeUInt32((uint)iSelectSize, iSizePos);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }
            }

            {
                // Context2 block, laid out exactly like context1 with the same 511-byte content
                // limit.
                int iSizePos;
                int iSelectSize;
                int iCStringLen;
                int iSelectUsedSize;

                iSizePos = destBuf.getUsedSize();

                iRet = destBuf.reserve(4);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iSelectUsedSize = destBuf.getUsedSize();

                iCStringLen = TdrTypeUtil.cstrlen(szContext2);
                if( iCStringLen >= (int)LENGTH_szContext2 )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

                iRet = destBuf.writeCString(szContext2, iCStringLen);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iRet = destBuf.writeUInt8((byte)0);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iSelectSize = destBuf.getUsedSize()-iSelectUsedSize;

                iRet = destBuf.writeUInt32((uint)iSelectSize, iSizePos);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }
            }

            {
                // Tips text block, same steps and the same 511-byte content limit as the context
                // strings.
                int iSizePos;
                int iSelectSize;
                int iCStringLen;
                int iSelectUsedSize;

                iSizePos = destBuf.getUsedSize();

                iRet = destBuf.reserve(4);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iSelectUsedSize = destBuf.getUsedSize();

                iCStringLen = TdrTypeUtil.cstrlen(szTipsText);
                if( iCStringLen >= (int)LENGTH_szTipsText )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

                iRet = destBuf.writeCString(szTipsText, iCStringLen);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iRet = destBuf.writeUInt8((byte)0);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iSelectSize = destBuf.getUsedSize()-iSelectUsedSize;

                iRet = destBuf.writeUInt32((uint)iSelectSize, iSizePos);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }
            }

            // Jump type is the only plain Int32 between the tips text and the icon name.
            iRet = destBuf.writeInt32(iJumpType);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            {
                // Icon name block, the last field of the record; after it the writer's used size
                // covers the whole description.
                int iSizePos;
                int iSelectSize;
                int iCStringLen;
                int iSelectUsedSize;

                iSizePos = destBuf.getUsedSize();

                iRet = destBuf.reserve(4);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iSelectUsedSize = destBuf.getUsedSize();

                iCStringLen = TdrTypeUtil.cstrlen(szIconName);
                if( iCStringLen >= (int)LENGTH_szIconName )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

                iRet = destBuf.writeCString(szIconName, iCStringLen);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iRet = destBuf.writeUInt8((byte)0);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                iSelectSize = destBuf.getUsedSize()-iSelectUsedSize;

                iRet = destBuf.writeUInt32((uint)iSelectSize, iSizePos);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }
            }

            return iRet;
        }

        /// <summary>
        /// Byte-array unpack that validates the array and delegates to the buffer overload.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet;

            iRet = this.unpack(ref srcBuf, cutVer);

            // Reports the bytes consumed even on failure, so a caller cannot read a valid record
            // length from usedSize alone.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads fields in the same order pack writes them and validates each string prefix before
        /// copying any bytes.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {    
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Tag and stage are read first as fixed Int32 values with no validation.
            iRet = srcBuf.readInt32(ref iTagID);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = srcBuf.readInt32(ref iStage);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            {
                // Title block: read the UInt32 prefix, check it against the remaining input and
                // the capacity, copy the bytes, then confirm the terminator position.
                uint iSelectSize = 0;
                int iCStringLen;

                iRet = srcBuf.readUInt32(ref iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                // A prefix larger than the unread input is refused before any copy, e.g. a prefix
                // of 40 with 10 bytes left fails here.
                if( (int)iSelectSize > srcBuf.getLeftSize() )
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                // The array is replaced only when the prefix exceeds its current length and stays
                // within LENGTH_szTitle; a prefix over 64 fails, and an array already large enough
                // is reused as it is.
                if( (int)iSelectSize > szTitle.GetLength(0) )
                {
                    if( iSelectSize <= LENGTH_szTitle )
                    {
                        szTitle = new byte[iSelectSize];
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                // A prefix of 0 is refused, since even an empty string carries its one-byte
                // terminator.
                if(1 > iSelectSize)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }

                // Copies exactly the prefixed byte count into the array; bytes past that count
                // keep their earlier contents.
                iRet = srcBuf.readCString(ref szTitle, (int)iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                // The last counted byte must be the terminator, e.g. prefix 3 requires a zero at
                // index 2.
                if( 0 != szTitle[iSelectSize-1] )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                // Scanning from the start must reach the first zero at the last counted byte, so
                // an embedded zero, e.g. at index 1 with prefix 3, is refused as a length
                // conflict.
                iCStringLen = TdrTypeUtil.cstrlen(szTitle)+1;
                if( iSelectSize != iCStringLen )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }

            // Begin and end times follow the title exactly as pack wrote them.
            iRet = srcBuf.readInt32(ref iBeginTime);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = srcBuf.readInt32(ref iEndTime);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            {
                // Context1 block, checked the same way as the title against the remaining input
                // and the 512-byte capacity.
                uint iSelectSize = 0;
                int iCStringLen;

                iRet = srcBuf.readUInt32(ref iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                if( (int)iSelectSize > srcBuf.getLeftSize() )
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                if( (int)iSelectSize > szContext1.GetLength(0) )
                {
                    if( iSelectSize <= LENGTH_szContext1 )
                    {
                        szContext1 = new byte[iSelectSize];
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if(1 > iSelectSize)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }

                iRet = srcBuf.readCString(ref szContext1, (int)iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                if( 0 != szContext1[iSelectSize-1] )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                iCStringLen = TdrTypeUtil.cstrlen(szContext1)+1;
                if( iSelectSize != iCStringLen )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }

            {
                // Context2 block with the same prefix, capacity and terminator checks.
                uint iSelectSize = 0;
                int iCStringLen;

                iRet = srcBuf.readUInt32(ref iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                if( (int)iSelectSize > srcBuf.getLeftSize() )
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                if( (int)iSelectSize > szContext2.GetLength(0) )
                {
                    if( iSelectSize <= LENGTH_szContext2 )
                    {
                        szContext2 = new byte[iSelectSize];
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if(1 > iSelectSize)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }

                iRet = srcBuf.readCString(ref szContext2, (int)iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                if( 0 != szContext2[iSelectSize-1] )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                iCStringLen = TdrTypeUtil.cstrlen(szContext2)+1;
                if( iSelectSize != iCStringLen )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }

            {
                // Tips text block with the same prefix, capacity and terminator checks.
                uint iSelectSize = 0;
                int iCStringLen;

                iRet = srcBuf.readUInt32(ref iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                if( (int)iSelectSize > srcBuf.getLeftSize() )
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                if( (int)iSelectSize > szTipsText.GetLength(0) )
                {
                    if( iSelectSize <= LENGTH_szTipsText )
                    {
                        szTipsText = new byte[iSelectSize];
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if(1 > iSelectSize)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }

                iRet = srcBuf.readCString(ref szTipsText, (int)iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                if( 0 != szTipsText[iSelectSize-1] )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                iCStringLen = TdrTypeUtil.cstrlen(szTipsText)+1;
                if( iSelectSize != iCStringLen )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }

            // Jump type sits between the tips text and the icon name, matching the pack order.
            iRet = srcBuf.readInt32(ref iJumpType);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            {
                // Icon name block, the final field; once it is read, the reader sits just past
                // this description, where the next one in a response begins.
                uint iSelectSize = 0;
                int iCStringLen;

                iRet = srcBuf.readUInt32(ref iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                if( (int)iSelectSize > srcBuf.getLeftSize() )
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                if( (int)iSelectSize > szIconName.GetLength(0) )
                {
                    if( iSelectSize <= LENGTH_szIconName )
                    {
                        szIconName = new byte[iSelectSize];
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if(1 > iSelectSize)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }

                iRet = srcBuf.readCString(ref szIconName, (int)iSelectSize);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }

                if( 0 != szIconName[iSelectSize-1] )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                iCStringLen = TdrTypeUtil.cstrlen(szIconName)+1;
                if( iSelectSize != iCStringLen )
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }

            return iRet;
        }
    }

    /// <summary>
    /// Response that carries stage, server time, a count, and that many inline description records.
    /// </summary>
    public class CSGetAnniversaryDescRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public int iStage;
        public int iServerTime;
        public int iDescCount;
        public CSAnniversaryDesc[] astAnniversaryDesc;
        public CSGetAnniversaryDescRsp()
        {
            // Preallocates all 32 descriptions so a caller can fill entries and set iDescCount
            // without creating records itself.
            astAnniversaryDesc = new CSAnniversaryDesc[32];
            for (int i=0; i<32;++i)
            {
                astAnniversaryDesc[i] = new CSAnniversaryDesc();
            }
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /*
        带校验长度字段的buffer版本的pack，size为BufferSize、usedSize为已占用长度
        */
        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
        {
            // Same array and size validation as the other records.
            if( null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet;

            iRet = this.pack(ref destBuf, cutVer);

            // buffer and usedSize change only when the header and every counted description packed
            // without error.
            if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {    
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Header order is stage, server time, count; unpack relies on it to find the count
            // before any description.
            iRet = destBuf.writeInt32(iStage);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = destBuf.writeInt32(iServerTime);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            // The count is written before it is range-checked, so when it is negative or above 32
            // the header fields are already in the buffer when the error is returned.
            iRet = destBuf.writeInt32(iDescCount);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }


            // Valid counts are 0 through 32; 0 packs the header alone, with no descriptions after
            // it.
            if( 0 > iDescCount )
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if( 32 < iDescCount )
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array may be shorter than 32 after an unpack, so the count is also checked
            // against its actual length before indexing.
            if( astAnniversaryDesc.Length < iDescCount)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only the first iDescCount entries are packed, in index order; entries past the count
            // are never written.
            for( int i=0; i < iDescCount; ++i )
            {
                iRet = astAnniversaryDesc[i].pack(ref destBuf, cutVer);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }
            }

            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Same validation before building the TdrReadBuf.
            if( null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet;

            iRet = this.unpack(ref srcBuf, cutVer);

            // usedSize is set even when unpack fails part-way through the descriptions.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {    
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iStage);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            iRet = srcBuf.readInt32(ref iServerTime);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }

            // The count read here decides how many description records follow in the input.
            iRet = srcBuf.readInt32(ref iDescCount);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
            { 
                return iRet; 
            }


            // Same 0 to 32 range as pack; a count outside it fails before any array is replaced.
            if( 0 > iDescCount )
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if( 32 < iDescCount )
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Replaces the array with exactly iDescCount fresh records, e.g. a count of 3 leaves
            // an array of length 3, so earlier entries and capacity are dropped.
            astAnniversaryDesc = new CSAnniversaryDesc[iDescCount];
            for (int i=0; i<iDescCount;++i)
            {
                astAnniversaryDesc[i] = new CSAnniversaryDesc();
            }

            // Each description reads from the shared reader in turn; if one fails, the return is
            // immediate and later entries stay as freshly constructed defaults.
            for( int i=0; i < iDescCount; ++i )
            {
                iRet = astAnniversaryDesc[i].unpack(ref srcBuf, cutVer);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet )  
                { 
                    return iRet; 
                }
            }

            return iRet;
        }
    }
}

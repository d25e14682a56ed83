/*
 * Converts four message records (player detail, receiving info, avatar URL info and gift-state
 * list) to and from a binary form through the TDR read and write buffers. Each record keeps public
 * fields, allocates fixed-capacity arrays in its constructor, and offers a byte-array pack and
 * unpack that wrap the caller's array in a TdrWriteBuf or TdrReadBuf and hand it to the
 * buffer-based overload. The buffer-based pack and unpack visit the fields in the same order, and
 * every step stops at the first error code it gets. Strings travel as a four-byte length that
 * counts the bytes written plus a zero terminator. LmPlayerDetail packs and unpacks its two nested
 * records after its own fields, passing them the same buffer and version.
 */
using tsf4g_tdr_csharp;

    namespace protocol
    {
        ///<summary>
        ///玩家简略信息
        ///</summary>
        public  class LmPlayerDetail :  tsf4g_csharp_interface, IPackable, IUnpackable 
        {
            /// <summary>
            /// Read and written first in the record, ahead of the name's length prefix.
            /// </summary>
            public ulong    ullRoleId;		///<角色ID < /summary>
            /// <summary>
            /// Starts as a 32-byte array. Pack sends at most 31 bytes before the terminator. Unpack
            /// reuses the array and only replaces it when the array is shorter than the incoming
            /// count.
            /// </summary>
            public byte[]    szName;		///<角色名 < /summary>
            /// <summary>
            /// Packed right after the name and before stLmPlayerAttachInfo. Unpack reads the two
            /// nested records back in that same order. The constructor creates both, and pack and
            /// unpack call into them without any null check.
            /// </summary>
            public LmPlayerAllInfo    stLmPlayerAllInfo;
            public LmPlayerAttachInfo    stLmPlayerAttachInfo;

        /// <summary>
        /// Allocates the name at full capacity, so a later unpack of any accepted length fits
        /// without reallocating.
        /// </summary>
        public LmPlayerDetail()
        {
            szName = new byte [32];
            stLmPlayerAllInfo = new LmPlayerAllInfo();
            stLmPlayerAttachInfo = new LmPlayerAttachInfo();
        }

        /// <summary>
        /// Both versions are 1. The clamping in pack and unpack therefore turns every cutVer into
        /// 1, and the CUTVER_TOO_SMALL branch cannot be reached with these values.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Upper bound that unpack checks the incoming count against. Pack uses the literal 32 for
        /// the same limit.
        /// </summary>
        public static readonly uint LENGTH_szName = 32;

        /// <summary>
        /// Does no work and always returns TDR_NO_ERROR, leaving the fields as they are.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
		}

        /// <summary>
        /// Byte-array entry point. It checks the arguments, wraps buffer in a TdrWriteBuf limited
        /// to size bytes, and calls the buffer-based pack.
        /// </summary>
        public  TdrError.ErrorType pack(ref byte[] buffer, int size, 
                                        ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, and a size larger than the array, before any write
            // happens.
            if  (buffer == null ||
                 buffer.GetLength(0) == 0 ||
                 size > buffer.GetLength(0)) 
            {
                return  TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf;
            destBuf = new TdrWriteBuf(ref buffer,size);

            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // buffer and usedSize are assigned only after success. On any error the caller's
                // ref variables keep the values they were passed with.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes ullRoleId, then the length-prefixed name, then the two nested records, and
        /// returns the first error any step reports.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            // A cutVer of 0 or above CURRVERSION means "current". For example, both 0 and 5 become
            // 1 here, and 1 stays 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = destBuf.writeUInt64(ullRoleId);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            {
                //变长字符串的长度序列化占用4个字节 
                int iPackLenUseSize = destBuf.getUsedSize();
                // Sets four bytes aside at iPackLenUseSize for the length. The length is only
                // known after the string and its terminator are written, so iCurPos marks where
                // the counted bytes begin.
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                int iCurPos = destBuf.getUsedSize();
                {
                    int iStrlen = TdrTypeUtil.cstrlen(szName);
                    // Rejects 32 or more bytes, so the string plus its terminator never exceeds
                    // the 32 bytes that unpack accepts.
                    if (iStrlen >= 32)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }

                    // Writes only the iStrlen bytes before the terminator; the zero is written
                    // separately below.
                    ret = destBuf.writeCString(szName, iStrlen);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
                // Explicit terminator, which the byte count below includes and which unpack
                // requires as the last byte.
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }


                // Counts everything written since the reserved prefix. For a name whose cstrlen is
                // 3, this is 3 + 1 = 4.
                int fillPackLen = destBuf.getUsedSize() - iCurPos;
                // Writes the count back into the reserved slot at the saved offset rather than at
                // the current end of the buffer.
                ret = destBuf.writeUInt32((uint)fillPackLen, iPackLenUseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                
            }
            // The nested records receive the already-normalized cutVer and the same destBuf, so
            // their bytes follow the name directly.
            ret = this.stLmPlayerAllInfo.pack(ref destBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = this.stLmPlayerAttachInfo.pack(ref destBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            
            return ret;
        }

        /// <summary>
        /// Byte-array entry point for reading. It checks the same arguments as pack and reads
        /// through a TdrReadBuf limited to size bytes.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size,
                                         ref int usedSize, uint cutVer)
        {
            if (buffer == null || 
                buffer.GetLength(0) == 0 ||
                size > buffer.GetLength(0)) 
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf;
            srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);

            // Set whether or not unpack succeeded, so after an error it reports how far reading
            // got.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads fields in pack's order. On a failure, fields read before the error keep their new
        /// values and later fields keep their old ones.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = srcBuf.readUInt64(ref ullRoleId);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            {  
                uint ulCount = 0;
                // This count includes the terminator, so a valid name of 3 bytes arrives as 4.
                ret = srcBuf.readUInt32(ref ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                // Refuses a count larger than the unread bytes before any allocation or copy
                // depends on it.
                if (ulCount > srcBuf.getLeftSize())
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                // With the constructor's 32-byte array this branch is skipped. It only runs if the
                // field holds a shorter array; the array then grows to exactly ulCount, or the
                // read fails when the count is above LENGTH_szName.
                if ((int)ulCount > this.szName.GetLength(0))
                {
                    if (ulCount <= LENGTH_szName)
                    {
                        this.szName = new byte[ulCount]; 
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                // A count of 0 is rejected, because even an empty name must carry its terminator
                // byte.
                if (1 > ulCount)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }


                // Copies ulCount bytes into the start of the array. Any bytes beyond that keep
                // their earlier contents.
                ret = srcBuf.readCString(ref this.szName, (int)ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                // The last counted byte must be the terminator, matching the zero that pack
                // appends.
                if (this.szName[ulCount-1] != 0)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                // The count must equal the string length plus one, so a zero earlier in the data
                // fails. With count 4 and bytes a,0,b,0, cstrlen gives 1, so 2 is compared with 4
                // and the read fails.
                int iStrLen = TdrTypeUtil.cstrlen(this.szName) + 1;
                if (ulCount != iStrLen)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
                }
                
            }

            
            // The nested records continue from where the name ended, using the same srcBuf.
            ret = this.stLmPlayerAllInfo.unpack(ref srcBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            
            ret = this.stLmPlayerAttachInfo.unpack(ref srcBuf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            
            return ret;
        }
    }
    
    ///<summary>
    ///领取信息
    ///</summary>
    public  class RecvingInfo :  tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// The five strings go out in declaration order, with chAccountType placed between szNumber
        /// and szAccount. Each string uses the same prefix-and-terminator layout as
        /// LmPlayerDetail's name.
        /// </summary>
        public byte[]    szName;		///<收货人名字 < /summary>
        /// <summary>
        /// Capacity is 16, so pack accepts at most 15 bytes before the terminator.
        /// </summary>
        public byte[]    szNumber;		///<收货人手机号 < /summary>
        /// <summary>
        /// Sent as one signed byte with no length prefix. Neither pack nor unpack checks its value.
        /// </summary>
        public sbyte    chAccountType;		///<充值的游戏账号类型,1:qq号;others:&lt;e-mail&gt; < /summary>
        public byte[]    szAccount;		///<充值的游戏账号名字 < /summary>
        /// <summary>
        /// Largest capacity here at 128 bytes, allowing up to 127 bytes of text.
        /// </summary>
        public byte[]    szAddress;		///<地址 < /summary>
        public byte[]    szEMailAddr;		///<email地址 < /summary>

        /// <summary>
        /// Array sizes match the LENGTH_ constants below, which unpack uses as the upper bound for
        /// each string.
        /// </summary>
        public RecvingInfo()
        {
            szName = new byte [32];
            szNumber = new byte [16];
            szAccount = new byte [32];
            szAddress = new byte [128];
            szEMailAddr = new byte [32];
        }

        /// <summary>
        /// As in LmPlayerDetail, both versions are 1, so cutVer always ends up as 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szName = 32;
        public static readonly uint LENGTH_szNumber = 16;
        public static readonly uint LENGTH_szAccount = 32;
        public static readonly uint LENGTH_szAddress = 128;
        public static readonly uint LENGTH_szEMailAddr = 32;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
		}

        /// <summary>
        /// Same argument checks, and updates buffer and usedSize only on success, as
        /// LmPlayerDetail's byte-array pack.
        /// </summary>
        public  TdrError.ErrorType pack(ref byte[] buffer, int size, 
                                        ref int usedSize, uint cutVer)
        {
            if  (buffer == null ||
                 buffer.GetLength(0) == 0 ||
                 size > buffer.GetLength(0)) 
            {
                return  TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf;
            destBuf = new TdrWriteBuf(ref buffer,size);

            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// There is no leading integer field. The output starts with szName's length prefix, and
        /// every string has its own reserved prefix that is back-filled after its terminator is
        /// written.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            {
                //变长字符串的长度序列化占用4个字节 
                int iPackLenUseSize = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                int iCurPos = destBuf.getUsedSize();
                {
                    int iStrlen = TdrTypeUtil.cstrlen(szName);
                    if (iStrlen >= 32)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }

                    ret = destBuf.writeCString(szName, iStrlen);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }


                int fillPackLen = destBuf.getUsedSize() - iCurPos;
                ret = destBuf.writeUInt32((uint)fillPackLen, iPackLenUseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                
            }
            {
                //变长字符串的长度序列化占用4个字节 
                int iPackLenUseSize = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                int iCurPos = destBuf.getUsedSize();
                {
                    int iStrlen = TdrTypeUtil.cstrlen(szNumber);
                    // The limit follows szNumber's 16-byte capacity. For example, an 11-digit
                    // number is written as 11 bytes plus a terminator, with a prefix of 12.
                    if (iStrlen >= 16)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }

                    ret = destBuf.writeCString(szNumber, iStrlen);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }


                int fillPackLen = destBuf.getUsedSize() - iCurPos;
                ret = destBuf.writeUInt32((uint)fillPackLen, iPackLenUseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                
            }
            // Written after szNumber's block is closed, so the next string's reserved prefix
            // starts right after this byte.
            ret = destBuf.writeInt8(this.chAccountType);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            {
                //变长字符串的长度序列化占用4个字节 
                int iPackLenUseSize = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                int iCurPos = destBuf.getUsedSize();
                {
                    int iStrlen = TdrTypeUtil.cstrlen(szAccount);
                    if (iStrlen >= 32)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }

                    ret = destBuf.writeCString(szAccount, iStrlen);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }


                int fillPackLen = destBuf.getUsedSize() - iCurPos;
                ret = destBuf.writeUInt32((uint)fillPackLen, iPackLenUseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                
            }
            {
                //变长字符串的长度序列化占用4个字节 
                int iPackLenUseSize = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                int iCurPos = destBuf.getUsedSize();
                {
                    int iStrlen = TdrTypeUtil.cstrlen(szAddress);
                    // The 128 limit leaves room for the terminator in szAddress's 128-byte
                    // capacity.
                    if (iStrlen >= 128)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }

                    ret = destBuf.writeCString(szAddress, iStrlen);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }


                int fillPackLen = destBuf.getUsedSize() - iCurPos;
                ret = destBuf.writeUInt32((uint)fillPackLen, iPackLenUseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                
            }
            {
                //变长字符串的长度序列化占用4个字节 
                int iPackLenUseSize = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                int iCurPos = destBuf.getUsedSize();
                {
                    int iStrlen = TdrTypeUtil.cstrlen(szEMailAddr);
                    // The 32 limit matches LENGTH_szEMailAddr and leaves room for the terminator.
                    if (iStrlen >= 32)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }

                    ret = destBuf.writeCString(szEMailAddr, iStrlen);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }


                int fillPackLen = destBuf.getUsedSize() - iCurPos;
                ret = destBuf.writeUInt32((uint)fillPackLen, iPackLenUseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                
            }
            
            return ret;
        }

        /// <summary>
        /// Reads through a TdrReadBuf; usedSize is set even when reading fails partway.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size,
                                         ref int usedSize, uint cutVer)
        {
            if (buffer == null || 
                buffer.GetLength(0) == 0 ||
                size > buffer.GetLength(0)) 
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf;
            srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);

            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads the five strings and the type byte in exactly pack's order. A failure leaves
        /// earlier fields updated and later ones untouched.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            {  
                uint ulCount = 0;
                ret = srcBuf.readUInt32(ref ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                // Checked before allocating, so a count larger than the remaining input fails
                // without touching szName.
                if (ulCount > srcBuf.getLeftSize())
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                if ((int)ulCount > this.szName.GetLength(0))
                {
                    if (ulCount <= LENGTH_szName)
                    {
                        this.szName = new byte[ulCount]; 
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if (1 > ulCount)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }


                ret = srcBuf.readCString(ref this.szName, (int)ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (this.szName[ulCount-1] != 0)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                int iStrLen = TdrTypeUtil.cstrlen(this.szName) + 1;
                if (ulCount != iStrLen)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
                }
                
            }
            {  
                uint ulCount = 0;
                ret = srcBuf.readUInt32(ref ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (ulCount > srcBuf.getLeftSize())
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                // With szNumber's 16-byte array, a count of 12 is read in place. Only a field
                // array shorter than the count triggers a new array sized to the count, up to 16.
                if ((int)ulCount > this.szNumber.GetLength(0))
                {
                    if (ulCount <= LENGTH_szNumber)
                    {
                        this.szNumber = new byte[ulCount]; 
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if (1 > ulCount)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }


                ret = srcBuf.readCString(ref this.szNumber, (int)ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (this.szNumber[ulCount-1] != 0)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                int iStrLen = TdrTypeUtil.cstrlen(this.szNumber) + 1;
                if (ulCount != iStrLen)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
                }
                
            }
            // Read between szNumber and szAccount; reading out of order would shift every later
            // field.
            ret = srcBuf.readInt8(ref this.chAccountType);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            {  
                uint ulCount = 0;
                ret = srcBuf.readUInt32(ref ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (ulCount > srcBuf.getLeftSize())
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                if ((int)ulCount > this.szAccount.GetLength(0))
                {
                    if (ulCount <= LENGTH_szAccount)
                    {
                        this.szAccount = new byte[ulCount]; 
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if (1 > ulCount)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }


                ret = srcBuf.readCString(ref this.szAccount, (int)ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                // Requires the last counted byte to be zero, the terminator that pack appends.
                if (this.szAccount[ulCount-1] != 0)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                int iStrLen = TdrTypeUtil.cstrlen(this.szAccount) + 1;
                if (ulCount != iStrLen)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
                }
                
            }
            {  
                uint ulCount = 0;
                ret = srcBuf.readUInt32(ref ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (ulCount > srcBuf.getLeftSize())
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                // Counts up to 128 are accepted for the address; anything larger fails with
                // STR_LEN_TOO_BIG.
                if ((int)ulCount > this.szAddress.GetLength(0))
                {
                    if (ulCount <= LENGTH_szAddress)
                    {
                        this.szAddress = new byte[ulCount]; 
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if (1 > ulCount)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }


                ret = srcBuf.readCString(ref this.szAddress, (int)ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (this.szAddress[ulCount-1] != 0)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                int iStrLen = TdrTypeUtil.cstrlen(this.szAddress) + 1;
                if (ulCount != iStrLen)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
                }
                
            }
            {  
                uint ulCount = 0;
                ret = srcBuf.readUInt32(ref ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (ulCount > srcBuf.getLeftSize())
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                // Same growth rule with a 32-byte bound, for the last field in the record.
                if ((int)ulCount > this.szEMailAddr.GetLength(0))
                {
                    if (ulCount <= LENGTH_szEMailAddr)
                    {
                        this.szEMailAddr = new byte[ulCount]; 
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if (1 > ulCount)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }


                ret = srcBuf.readCString(ref this.szEMailAddr, (int)ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (this.szEMailAddr[ulCount-1] != 0)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                int iStrLen = TdrTypeUtil.cstrlen(this.szEMailAddr) + 1;
                // The last check before success: the terminator must be the first zero in the
                // counted bytes.
                if (ulCount != iStrLen)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
                }
                
            }
            
            return ret;
        }
    }
    
    ///<summary>
    ///头像信息
    ///</summary>
    public  class ImageUrlInfo :  tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// Written before the URL, with no length prefix.
        /// </summary>
        public ulong    ullRoleId;		///<角色ID < /summary>
        /// <summary>
        /// Capacity of 256 bytes, so pack accepts at most 255 bytes before the terminator.
        /// </summary>
        public byte[]    szHeadImgUrl;		///<头像URL < /summary>

        public ImageUrlInfo()
        {
            // Full-capacity array, so an unpack with any accepted count reuses it.
            szHeadImgUrl = new byte [256];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Upper bound that unpack checks the URL's incoming count against.
        /// </summary>
        public static readonly uint LENGTH_szHeadImgUrl = 256;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
		}

        /// <summary>
        /// Same argument checks, and assigns buffer and usedSize only on success, as the other
        /// byte-array pack overloads.
        /// </summary>
        public  TdrError.ErrorType pack(ref byte[] buffer, int size, 
                                        ref int usedSize, uint cutVer)
        {
            if  (buffer == null ||
                 buffer.GetLength(0) == 0 ||
                 size > buffer.GetLength(0)) 
            {
                return  TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf;
            destBuf = new TdrWriteBuf(ref buffer,size);

            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes the role id, then the URL with its back-filled four-byte length. This is the same
        /// layout as the first two fields of LmPlayerDetail.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = destBuf.writeUInt64(ullRoleId);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            {
                //变长字符串的长度序列化占用4个字节 
                int iPackLenUseSize = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
                int iCurPos = destBuf.getUsedSize();
                {
                    int iStrlen = TdrTypeUtil.cstrlen(szHeadImgUrl);
                    // Rejects 256 or more bytes so the URL plus its terminator fits the 256-byte
                    // limit.
                    if (iStrlen >= 256)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }

                    ret = destBuf.writeCString(szHeadImgUrl, iStrlen);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return ret;
                    }
                }
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }


                // For a URL whose cstrlen is 100, this gives 101: the text plus the zero written
                // above.
                int fillPackLen = destBuf.getUsedSize() - iCurPos;
                ret = destBuf.writeUInt32((uint)fillPackLen, iPackLenUseSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                
            }
            
            return ret;
        }

        /// <summary>
        /// Reads through a TdrReadBuf; usedSize reflects the bytes consumed even when reading
        /// fails.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size,
                                         ref int usedSize, uint cutVer)
        {
            if (buffer == null || 
                buffer.GetLength(0) == 0 ||
                size > buffer.GetLength(0)) 
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf;
            srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);

            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // The role id comes first, matching pack; a short buffer fails here before the URL
            // count is read.
            ret = srcBuf.readUInt64(ref ullRoleId);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            {  
                uint ulCount = 0;
                ret = srcBuf.readUInt32(ref ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (ulCount > srcBuf.getLeftSize())
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }

                // The array is replaced only when it is shorter than the count, and never grows
                // beyond 256.
                if ((int)ulCount > this.szHeadImgUrl.GetLength(0))
                {
                    if (ulCount <= LENGTH_szHeadImgUrl)
                    {
                        this.szHeadImgUrl = new byte[ulCount]; 
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }

                if (1 > ulCount)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }


                // Reads ulCount bytes into the array start. The terminator and first-zero checks
                // that follow confirm the count.
                ret = srcBuf.readCString(ref this.szHeadImgUrl, (int)ulCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }

                if (this.szHeadImgUrl[ulCount-1] != 0)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }

                int iStrLen = TdrTypeUtil.cstrlen(this.szHeadImgUrl) + 1;
                if (ulCount != iStrLen)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
                }
                
            }
            
            return ret;
        }
    }
    
    ///<summary>
    ///公会活跃度可领取奖励
    ///</summary>
    public  class GuildLivenessGiftData :  tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// Number of valid entries in szState. Pack and unpack both keep it between 0 and 10.
        /// </summary>
        public int    iNum;
        /// <summary>
        /// Only the first iNum entries are written or read. Pack needs the array to have at least
        /// iNum entries.
        /// </summary>
        public sbyte[]    szState;		///< 0不可领取，1可领取，2已领取 < /summary>

        public GuildLivenessGiftData()
        {
            // Ten entries, the same as the upper bound on iNum.
            szState = new sbyte [10];
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// No LENGTH_ constant exists here; the bound 10 appears as a literal in pack and unpack.
        /// </summary>
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
		}

        /// <summary>
        /// Same argument checks, and updates buffer and usedSize only on success, as the other
        /// byte-array pack overloads.
        /// </summary>
        public  TdrError.ErrorType pack(ref byte[] buffer, int size, 
                                        ref int usedSize, uint cutVer)
        {
            if  (buffer == null ||
                 buffer.GetLength(0) == 0 ||
                 size > buffer.GetLength(0)) 
            {
                return  TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf;
            destBuf = new TdrWriteBuf(ref buffer,size);

            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes iNum as a 32-bit integer, then iNum single signed bytes from szState; there is no
        /// length prefix.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = destBuf.writeInt32(this.iNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // A negative count is rejected.
            if (0 > this.iNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            // A count above 10 is rejected. With the range checks, the loop below writes between 0
            // and 10 bytes.
            if (10 < this.iNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            //依变量依赖
            if (szState.Length < this.iNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Writes one byte per counted entry. For example, after an unpack leaves szState with
            // 3 entries, packing with iNum 3 writes 3 bytes, while iNum 5 fails with
            // VAR_ARRAY_CONFLICT.
            for (int i = 0; i < this.iNum; ++i)
            {
                ret = destBuf.writeInt8(this.szState[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Reads through a TdrReadBuf and sets usedSize even when unpack fails partway.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size,
                                         ref int usedSize, uint cutVer)
        {
            if (buffer == null || 
                buffer.GetLength(0) == 0 ||
                size > buffer.GetLength(0)) 
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf;
            srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);

            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads the count, checks its range, then reads exactly that many entries.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // The count is stored in iNum before its range is checked, so a rejected count stays
            // in the field.
            ret = srcBuf.readInt32(ref this.iNum);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            if (0 > this.iNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10 < this.iNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Replaces szState with an array of exactly iNum entries. A count of 0 leaves an empty
            // array and reads nothing more, and the array's length then limits what a later pack
            // can send.
            this.szState = new sbyte[this.iNum];
            for (int i = 0; i < this.iNum; ++i)
            {
                // Each entry is one signed byte. A short buffer stops the read partway, leaving
                // the remaining entries at 0.
                ret = srcBuf.readInt8(ref this.szState[i]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            
            return ret;
        }
    }
}

/*
 * Converts skill and health-change messages to and from byte buffers, and defines guild message-ID
 * and result-code constants. Each message class has two entry points in each direction. A byte[]
 * overload checks the array, wraps it in a TdrWriteBuf or TdrReadBuf and delegates. A buffer
 * overload clamps cutVer and then writes or reads the fields in declaration order. Nested
 * CSVector3s and CSHealthChangeData values go through their own pack/unpack with the same clamped
 * cutVer, so one version number governs a whole message tree. Fields tagged with a VERSION_
 * constant appear on the wire only when cutVer reaches that constant.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Carries one skill id. Its wire form is just iSkillID, and there are no version-gated fields
    /// because BASEVERSION and CURRVERSION are both 1.
    /// </summary>
    public class CSMatchUseSkillEndReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iSkillID;
        
        public CSMatchUseSkillEndReq()
        {
        }
        
        /// <summary>
        /// BASEVERSION is the lowest cutVer accepted and CURRVERSION the highest. Pack and unpack
        /// clamp a cutVer of 0, or one above CURRVERSION, down to CURRVERSION.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Reports success and resets nothing, so iSkillID keeps whatever value it already had.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer,
            int size,ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size larger than the array, is rejected before any
            // writer is built. In that case usedSize is left untouched.
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The writer is built over the caller's array and size, and the buffer-level pack
            // below does all the field work.
            TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
            // buffer and usedSize are written back only on success. On any error the caller's
            // usedSize keeps its earlier value, so check the return code before trusting it.
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // buffer is reassigned from getBeginPtr(), so the caller's array reference may end
                // up pointing at whatever array the writer reports.
                buffer = writeBuf.getBeginPtr();
                usedSize = writeBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means the latest version. For this type, 0, 1 and 7 all end up as 1.
            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }


            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // This is the only field. An error from the writer is returned at once, so a failed
            // write aborts the pack.
            iRet = destBuf.writeInt32(this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }



            return iRet;
        }
        
        /// <summary>
        /// Same argument checks as pack, but a rejected array returns before usedSize is touched.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer,
            int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
            // Unlike pack, usedSize is set even when the inner unpack fails, giving the reader's
            // used size at the point it stopped.
            usedSize = readBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Same clamp as pack, so packing and unpacking with the same cutVer see the same field
            // layout.
            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Mirrors the write in pack. Reads must follow the same order as the writes, because
            // nothing in the stream names the fields.
            iRet = srcBuf.readInt32(ref this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
    
    /// <summary>
    /// Same wire form as CSMatchUseSkillEndReq: for an equal iSkillID the two types produce
    /// identical bytes.
    /// </summary>
    public class CSMatchUseSkillEndNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iSkillID;
        
        public CSMatchUseSkillEndNotify()
        {
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Same buffer checks and success-only write-back as CSMatchUseSkillEndReq.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer,
            int size,ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = writeBuf.getBeginPtr();
                usedSize = writeBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // With both version bounds at 1, every caller value ends up as cutVer 1 after this
            // clamp.
            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }


            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }



            return iRet;
        }
        
        /// <summary>
        /// usedSize is reported whether or not the inner unpack succeeds.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer,
            int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
            usedSize = readBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
    
    /// <summary>
    /// Wire order is iSkillID, nSkillPhase, stTargetPosition, stDirection. The two vectors are
    /// serialised by CSVector3s itself.
    /// </summary>
    public class CSMatchConfirmSkillReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iSkillID;
        /// <summary>
        /// Written with writeInt16, between iSkillID and the target position.
        /// </summary>
        public short nSkillPhase;
        public CSVector3s stTargetPosition;
        public CSVector3s stDirection;
        
        /// <summary>
        /// Both vectors are allocated up front because pack and unpack call methods on them without
        /// null checks. Setting either to null would make those calls throw NullReferenceException.
        /// </summary>
        public CSMatchConfirmSkillReq()
        {
            stTargetPosition = new CSVector3s();
            stDirection = new CSVector3s();
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Wraps the caller's array in a TdrWriteBuf. buffer and usedSize change only when every
        /// field packs without error.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer,
            int size,ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = writeBuf.getBeginPtr();
                usedSize = writeBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }


            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Each step returns on the first error. When a later field fails, the earlier fields
            // have already been handed to destBuf.
            iRet = destBuf.writeInt32(this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt16(this.nSkillPhase);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            // The clamped cutVer is passed on, so the nested vector is packed at this message's
            // version rather than its own default.
            iRet = this.stTargetPosition.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = this.stDirection.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }



            return iRet;
        }
        
        /// <summary>
        /// Rejects a null or empty array, or a size beyond its length, before reading anything.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer,
            int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
            usedSize = readBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads happen in exactly the order pack writes them: id, phase, target, direction.
            iRet = srcBuf.readInt32(ref this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nSkillPhase);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            // The vectors are filled by their own unpack at this message's cutVer. An error from
            // either one ends the unpack and is returned unchanged.
            iRet = this.stTargetPosition.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = this.stDirection.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
    
    /// <summary>
    /// Wire order is iSkillID then chIsUseSkillSuccess. The flag is a signed byte, so any value
    /// from -128 to 127 survives a pack and unpack unchanged.
    /// </summary>
    public class CSMatchConfirmSkillRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iSkillID;
        public sbyte chIsUseSkillSuccess;
        
        public CSMatchConfirmSkillRsp()
        {
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer,
            int size,ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The writer is built over the caller's array. On failure buffer and usedSize are not
            // updated.
            TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = writeBuf.getBeginPtr();
                usedSize = writeBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }


            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            // The flag is written with writeInt8, matching readInt8 in unpack. Changing its type
            // on one side only would shift every later byte.
            iRet = destBuf.writeInt8(this.chIsUseSkillSuccess);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }



            return iRet;
        }
        
        public TdrError.ErrorType unpack(ref byte[] buffer,
            int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
            usedSize = readBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            // The last field of this message, read after the four bytes' worth of id that
            // readInt32 consumes.
            iRet = srcBuf.readInt8(ref this.chIsUseSkillSuccess);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
    
    /// <summary>
    /// Same fields and wire order as CSMatchConfirmSkillReq, so equal field values give identical
    /// bytes.
    /// </summary>
    public class CSMatchConfirmSkillNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iSkillID;
        public short nSkillPhase;
        public CSVector3s stTargetPosition;
        public CSVector3s stDirection;
        
        /// <summary>
        /// Vectors are created here because unpack and pack call into them without checking for
        /// null.
        /// </summary>
        public CSMatchConfirmSkillNotify()
        {
            stTargetPosition = new CSVector3s();
            stDirection = new CSVector3s();
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer,
            int size,ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = writeBuf.getBeginPtr();
                usedSize = writeBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }


            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt16(this.nSkillPhase);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            // The target position follows the phase. Its size is whatever CSVector3s writes at
            // this cutVer.
            iRet = this.stTargetPosition.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = this.stDirection.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }



            return iRet;
        }
        
        public TdrError.ErrorType unpack(ref byte[] buffer,
            int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The reader is wrapped over the first size bytes handed in, and usedSize reports how
            // far it got.
            TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
            usedSize = readBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt16(ref this.nSkillPhase);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            // Nested vectors receive this message's clamped cutVer.
            iRet = this.stTargetPosition.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = this.stDirection.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
    
    /// <summary>
    /// One health change. wCharacterId, chType and iValue are always present, while each of the
    /// last four fields is present only from its VERSION_ constant onward.
    /// </summary>
    public class CSHealthChangeData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public ushort wCharacterId;
        public sbyte chType;
        public int iValue;
        public CSVector3s stPosition;
        public ushort wShieldValue;
        public sbyte chDmgType;
        public uint dwCurrentHP;
        
        /// <summary>
        /// unpack always calls a method on stPosition, either unpack or construct, so it must be
        /// allocated even when cutVer excludes it.
        /// </summary>
        public CSHealthChangeData()
        {
            stPosition = new CSVector3s();
        }
        
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// CURRVERSION equals the newest field's version, so a cutVer of 0 clamps to 463 and
        /// includes every field.
        /// </summary>
        public static readonly uint CURRVERSION = 463;
        /// <summary>
        /// Each VERSION_ value is the lowest cutVer at which that field is on the wire. They rise
        /// in field order, so a lower cutVer only cuts fields off the tail. For example, cutVer 150
        /// keeps stPosition (89) and wShieldValue (143) but drops chDmgType (276) and dwCurrentHP
        /// (463).
        /// </summary>
        public static readonly uint VERSION_stPosition = 89;
        public static readonly uint VERSION_wShieldValue = 143;
        public static readonly uint VERSION_chDmgType = 276;
        public static readonly uint VERSION_dwCurrentHP = 463;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer,
            int size,ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = writeBuf.getBeginPtr();
                usedSize = writeBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // For example, cutVer 0 or 1000 becomes 463 here, so all seven fields are written.
            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }


            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The three ungated fields come first and are written for every accepted cutVer.
            iRet = destBuf.writeUInt16(this.wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt8(this.chType);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iValue);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            // Version gate: the field is written only once cutVer reaches its version. Unpack
            // applies the same gate, which is what keeps the two sides aligned.
            if (VERSION_stPosition <= cutVer)
            {
                // The nested position receives the same cutVer, so its own version gates follow
                // this message's version.
                iRet = this.stPosition.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }
            }

            // With cutVer 100, this and the next two gates are skipped and the entry ends right
            // after stPosition.
            if (VERSION_wShieldValue <= cutVer)
            {
                iRet = destBuf.writeUInt16(this.wShieldValue);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }

            if (VERSION_chDmgType <= cutVer)
            {
                iRet = destBuf.writeInt8(this.chDmgType);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }

            // Only a cutVer of 463 or more carries dwCurrentHP.
            if (VERSION_dwCurrentHP <= cutVer)
            {
                iRet = destBuf.writeUInt32(this.dwCurrentHP);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }


            return iRet;
        }
        
        public TdrError.ErrorType unpack(ref byte[] buffer,
            int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
            usedSize = readBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Every gate here must match the gate in pack at the same position, or later fields are
        /// read from the wrong offset.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt16(ref this.wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref this.chType);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iValue);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }

            // When the field is absent at this cutVer, construct() is called on stPosition
            // instead, and any error it reports ends the unpack.
            if (VERSION_stPosition <= cutVer)
            {
                iRet = this.stPosition.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }
            else
            {    iRet = this.stPosition.construct();
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }
            if (VERSION_wShieldValue <= cutVer)
            {
                iRet = srcBuf.readUInt16(ref this.wShieldValue);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }
            else
            {
                // Absent fields are reset to 0, so a reused object does not keep values left over
                // from an earlier, newer message.
                this.wShieldValue = 0;
            }
            if (VERSION_chDmgType <= cutVer)
            {
                iRet = srcBuf.readInt8(ref this.chDmgType);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.chDmgType = 0;
            }
            // With cutVer below 463, dwCurrentHP comes out as 0, which cannot be told apart from a
            // real zero sent at a higher version.
            if (VERSION_dwCurrentHP <= cutVer)
            {
                iRet = srcBuf.readUInt32(ref this.dwCurrentHP);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }
            else
            {
                this.dwCurrentHP = 0;
            }

            return iRet;
        }
    }
    
    /// <summary>
    /// Bundles up to 8 health changes plus stExplorePosition. The wire form is iDataCount, then
    /// that many CSHealthChangeData entries, then the position if cutVer is at least 89.
    /// </summary>
    public class CSMatchChangeHealthReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iDataCount;
        public CSHealthChangeData[] astDataList;
        public CSVector3s stExplorePosition;
        
        /// <summary>
        /// Preallocates all 8 entries, so a caller can fill astDataList[0] through
        /// astDataList[iDataCount-1] and pack without allocating anything.
        /// </summary>
        public CSMatchChangeHealthReq()
        {
            astDataList = new CSHealthChangeData[8];
            
            for (int i = 0; i < 8; i++)
            {
                astDataList[i] = new CSHealthChangeData();
            }
            
            stExplorePosition = new CSVector3s();
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 463;
        /// <summary>
        /// CURRVERSION matches CSHealthChangeData's, so the clamped cutVer passed to each entry
        /// lies within that entry's own accepted range.
        /// </summary>
        public static readonly uint VERSION_stExplorePosition = 89;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer,
            int size,ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The count and entries are written through this writer. On any failure buffer and
            // usedSize stay as the caller passed them.
            TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = writeBuf.getBeginPtr();
                usedSize = writeBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }


            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count is written before it is checked, so a rejected count returns after it has
            // already gone to destBuf. Through the byte[] overload this shows up only as usedSize
            // not being updated.
            iRet = destBuf.writeInt32(this.iDataCount);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }


            // Valid counts run from 0 to 8. For example, -1 gives TDR_ERR_MINUS_REFER_VALUE and 9
            // gives TDR_ERR_REFER_SURPASS_COUNT.
            if ( 0 > this.iDataCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if ( 8 < this.iDataCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Needed because unpack shrinks astDataList to the count it read. After unpacking 3
            // entries, setting iDataCount to 5 and packing returns TDR_ERR_VAR_ARRAY_CONFLICT
            // instead of throwing on a missing index.
            if (this.astDataList.Length < this.iDataCount)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only the first iDataCount entries are sent, and later slots are ignored. Each entry
            // gets the same cutVer; at cutVer 100, for example, every entry carries stPosition but
            // no shield, damage type or HP.
            for (int i=0; i<this.iDataCount; ++i)
            {
                iRet = this.astDataList[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }

            // The position follows the variable-length list, so its offset depends on iDataCount
            // and on each entry's version-dependent size.
            if (VERSION_stExplorePosition <= cutVer)
            {
                iRet = this.stExplorePosition.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }


            return iRet;
        }
        
        public TdrError.ErrorType unpack(ref byte[] buffer,
            int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // usedSize is set from the reader even when unpacking stops partway through the list.
            TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
            usedSize = readBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }

            if ( BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count must be read first because it decides how many entries follow.
            iRet = srcBuf.readInt32(ref this.iDataCount);
            if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
            {
                return iRet;
            }


            // The count from the wire is range-checked before it sizes the array, so a negative or
            // oversized count fails without allocating anything.
            if ( 0 > this.iDataCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if ( 8 < this.iDataCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // A new array of exactly iDataCount entries replaces the old one, so after unpack
            // astDataList.Length equals the count (0 gives an empty array). Entry objects from
            // before the call are no longer referenced by this message.
            astDataList = new CSHealthChangeData[this.iDataCount];
            for (int i = 0; i < this.iDataCount; i++)
            {
                this.astDataList[i] = new CSHealthChangeData();
            }

            // Entries are read in order. An error stops at that entry and leaves the later ones as
            // freshly constructed objects.
            for (int i=0; i<this.iDataCount; ++i)
            {
                iRet = this.astDataList[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }

            // Read only at cutVer 89 or more. Otherwise construct() is called on the existing
            // vector and any error it reports is returned.
            if (VERSION_stExplorePosition <= cutVer)
            {
                iRet = this.stExplorePosition.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }
            else
            {    iRet = this.stExplorePosition.construct();
                if (TdrError.ErrorType.TDR_NO_ERROR!=iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }
    }
}

namespace protocol
{
    /// <summary>
    /// Integer constants for guild message ids and guild result codes. Most request ids are
    /// followed by their response id one higher, and some notify ids sit right after their
    /// response.
    /// </summary>
    public class CSDefine
    {
        public const int CS_MSG_QUERY_GUILD_LIST_REQ = 260;
        public const int CS_MSG_QUERY_GUILD_LIST_RSP = 261;
        public const int CS_MSG_NEW_CREATE_GUILD_REQ = 262;
        public const int CS_MSG_NEW_CREATE_GUILD_RSP = 263;
        public const int CS_MSG_MANAGMENT_GUILD_REQ = 264;
        public const int CS_MSG_MANAGMENT_GUILD_RSP = 265;
        public const int CS_MSG_QUERY_GUILD_DETAIL_REQ = 266;
        public const int CS_MSG_QUERY_GUILD_DETAIL_RSP = 267;
        public const int CS_MSG_GUILD_HR_REQ = 268;
        public const int CS_MSG_GUILD_HR_RSP = 269;
        public const int CS_MSG_GUILD_HR_NOTIFY = 270;
        public const int CS_MSG_QUERY_GUILD_RANK_LIST_REQ = 271;
        public const int CS_MSG_QUERY_GUILD_RANK_LIST_RSP = 272;
        public const int CS_MSG_QUERY_GUILD_LOG_REQ = 273;
        public const int CS_MSG_QUERY_GUILD_LOG_RSP = 274;
        public const int CS_MSG_QUERY_GUILD_MEMBER_REQ = 276;
        public const int CS_MSG_QUERY_GUILD_MEMBER_RSP = 277;
        public const int CS_MSG_QUERY_GUILD_ID_REQ = 278;
        public const int CS_MSG_QUERY_GUILD_ID_RSP = 279;
        public const int CS_MSG_GUILD_MEMBER_SIGN_REQ = 280;
        public const int CS_MSG_GUILD_MEMBER_SIGN_RSP = 281;
        public const int CS_MSG_GUILD_MEMBER_EXPEND_DIAMOND_RSP = 284;
        public const int CS_MSG_GUILD_MEMBER_MATCH_FIGHT_RSP = 285;
        public const int CS_MSG_MANAGMENT_GUILD_NOTIFY = 286;
        public const int CS_MSG_GUILD_LIVENESS_CHANGE_NOTIFY = 287;
        public const int CS_MSG_QUERY_GUILD_CFG_REQ = 288;
        public const int CS_MSG_QUERY_GUILD_CFG_RSP = 289;
        public const int CS_MSG_GUILD_MEMBER_LIVENESS_CHANGE_NOTIFY = 290;
        public const int CS_MSG_GUILD_DILATATION_REQ = 293;
        public const int CS_MSG_GUILD_DILATATION_RSP = 294;
        public const int CS_MSG_GUILD_DILATATION_NOTIFY = 295;
        public const int CS_MSG_QUERY_GUILD_RANK_DETAIL_REQ = 296;
        public const int CS_MSG_QUERY_GUILD_RANK_DETAIL_RSP = 297;
        public const int CS_MSG_GUILD_LIVENESS_GIFT_CFG_REQ = 325;
        public const int CS_MSG_GUILD_LIVENESS_GIFT_CFG_RSP = 326;
        public const int CS_MSG_GUILD_GET_LIVENESS_GIFT_REQ = 327;
        public const int CS_MSG_GUILD_GET_LIVENESS_GIFT_RSP = 328;
        /// <summary>
        /// These five error codes take their values from GuildErrCode, so they move with that enum.
        /// The literal codes below are not tied to it.
        /// </summary>
        public const int ERR_GUILD_MEMBER_NUM_FULL = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_TOTAL_MEMBER_LIMIT;
        public const int ERR_GUILD_HAS_NOT_EXIST = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
        public const int ERR_GUILD_NUM_LIMIT = (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_NUM_LIMIT;
        public const int ERR_GUILD_LEVEL_UNENOUGH = (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_LEVEL;
        public const int ERR_GUILD_GOLD_UNENOUGH = (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_NO_MONEY;
        /// <summary>
        /// The literal error codes here are negative and numbered in sequence, while the two
        /// success codes below are positive.
        /// </summary>
        public const int ERR_GUILD_DIAMOND_UNENOUGH = -88090;
        public const int ERR_GUILD_NAME_EMPTY = -88091;
        public const int ERR_GUILD_SLOGON_EMPTY = -88092;
        public const int ERR_GUILD_APPLY_ZERO = -88093;
        public const int ERR_GUILD_AUTO_JOIN = -88094;
        public const int ERR_GUILD_BEEN_FIRED = -88095;
        public const int ERR_GUILD_HAVE_CANCEL_APPLY = -88096;
        public const int ERR_GUILD_HAVE_LEAVE = -88097;
        /// <summary>
        /// Positive result codes, kept apart from the negative error values above.
        /// </summary>
        public const int SUCCESS_GUILD_CREATE = 88001;
        public const int SUCCESS_GUILD_MODIFY_OK = 88002;
    }

    /// <summary>
    /// Enum names for alarm message ids. Each value is cast from MsgID, so it keeps that enum's
    /// numbers.
    /// </summary>
    public enum CSDEFINE
    {
        CS_MSG_ALARM_GET_INFO_RSP = (int)MsgID.MSGID_ALARM_GETINFO_RSP,
        CS_MSG_ALARM_ACCEPT_RSP = (int)MsgID.MSGID_ALARM_ACCEPT_RSP,
        CS_MSG_ALARM_RESULT_NOTIFY = (int)MsgID.MSGID_ALARM_RESULT_NOTIFY,
    }
}

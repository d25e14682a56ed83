/*
 * Defines message classes for a binary protocol built on the tsf4g_tdr_csharp buffer types, each
 * with public fields, two version constants, a construct hook and paired pack/unpack methods. The
 * byte-array overloads check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and
 * delegate to the buffer overloads. The buffer overloads normalize the requested cut version,
 * reject one below BASEVERSION, then write or read each field in declaration order and stop at the
 * first non-success code. CSPVPModeControlPawnReq is the only class whose fields depend on the cut
 * version. A sender and receiver must use the same class and the same effective cut version, or
 * the fields will not line up.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Carries three values on the wire in this order: a 32-bit signed operation, a 16-bit unsigned
    /// character id, and a 32-bit signed widget id. No field is tied to a version, so every
    /// accepted cutVer produces the same layout.
    /// </summary>
    public class CSBlastOpBmbEndNtf : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// BASEVERSION is the lowest cut version accepted, and CURRVERSION is used when the caller
        /// passes 0 or a value above it. Both are 1 here, so every request is treated as version 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Field order matters: pack writes and unpack reads in exactly this sequence, so
        /// reordering these writes changes the bytes that peers expect.
        /// </summary>
        public int iOperation;
        public ushort wCharacterId;
        public int iWidgetID;

        public CSBlastOpBmbEndNtf()
        {
        }
    	
        /// <summary>
        /// Sets no fields and always returns TDR_NO_ERROR, so an instance keeps the C# default of
        /// zero in every field until it is assigned or unpacked.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType     eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



            return eTdrRet;
        }

        /// <summary>
        /// Convenience form for a plain byte array. size is the number of bytes the writer may use,
        /// and usedSize receives how many were actually written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null array, an empty array, or a size larger than the array. A size
            // smaller than the array is accepted and limits the writer to that prefix.
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            // The buffer overload does the version handling and field writes; this overload only
            // adapts the array to a TdrWriteBuf and reports the results back.
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                // buffer and usedSize are updated only on success. After a failure the caller's
                // usedSize keeps its old value, even though some fields may already have been
                // written into the array.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        /// <summary>
        /// Form that takes a caller-supplied TdrWriteBuf by reference, so the caller keeps control
        /// of that buffer and can read its used size afterwards.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Normalizes the cut version. For example, cutVer 0 becomes 1 and cutVer 7 also
            // becomes 1, because CURRVERSION is 1; any value inside the supported range is kept
            // unchanged.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }


            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Each write's status is checked before the next write, so a failure in writeUInt16
            // returns at once and the widget id is never attempted.
            eTdrRet = destBuf.writeInt32(iOperation);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = destBuf.writeUInt16(wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = destBuf.writeInt32(iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }


        /// <summary>
        /// Array form of unpack. Unlike pack, it sets usedSize whether or not unpacking succeeded,
        /// so on failure it shows how much input was consumed before the error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Applies the same input checks as pack: null, an empty array, or a size larger than
            // the array returns TDR_ERR_INVALID_BUFFER_PARAMETER before anything is read.
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // Reads only the first size bytes of the array; data past size is not read.
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        /// <summary>
        /// Reads into this instance's fields from the current position of the caller's TdrReadBuf,
        /// and shares pack's version normalization.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads mirror the writes in pack. If a later read fails, earlier fields already hold
            // the new values while later ones keep whatever the instance held before the call.
            eTdrRet = srcBuf.readInt32(ref iOperation);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = srcBuf.readUInt16(ref wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = srcBuf.readInt32(ref iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }
    };
    /// <summary>
    /// Uses the same wire layout as CSBlastOpBmbEndNtf: a 32-bit operation, a 16-bit character id,
    /// then a 32-bit widget id. Only the class used by the receiver decides how the bytes are
    /// interpreted.
    /// </summary>
    public class CSBlastStopOpBmbReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iOperation;
        public ushort wCharacterId;
        public int iWidgetID;

        public CSBlastStopOpBmbReq()
        {
        }
    	
        /// <summary>
        /// Returns success without touching any field; the three fields stay zero unless set by the
        /// caller or by unpack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType     eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



            return eTdrRet;
        }

        /// <summary>
        /// Validates the array, packs through a TdrWriteBuf limited to size bytes, and copies the
        /// buffer and used size back only when every field was written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or any value above 1 is clamped to CURRVERSION (1), so the layout
            // written is the same for every accepted input.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }


            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Writes operation, character id and widget id in that order. The first write that
            // fails ends the method and returns that error code unchanged.
            eTdrRet = destBuf.writeInt32(iOperation);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = destBuf.writeUInt16(wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = destBuf.writeInt32(iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }


        /// <summary>
        /// usedSize is assigned after unpack returns even on an error path, which is different from
        /// the array form of pack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        /// <summary>
        /// The read sequence must stay in step with pack: int32, uint16, int32. Reading a different
        /// order would misassign every later field.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // On a failed read the method returns without resetting fields that were already
            // filled.
            eTdrRet = srcBuf.readInt32(ref iOperation);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = srcBuf.readUInt16(ref wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = srcBuf.readInt32(ref iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }
    };
    /// <summary>
    /// Holds two 32-bit signed values with no character id between them, so its layout differs from
    /// the request above and its bytes cannot be read with that class.
    /// </summary>
    public class CSBlastStopOpBmbRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Written in this order: operation first, then widget id.
        /// </summary>
        public int iOperation;
        public int iWidgetID;

        public CSBlastStopOpBmbRsp()
        {
        }
    	
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType     eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



            return eTdrRet;
        }

        /// <summary>
        /// Packs through a TdrWriteBuf of size bytes; on success the caller's array reference and
        /// usedSize reflect the writer's state, and on failure both are left as passed.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Both version constants are 1, so any nonzero cutVer above 1, or a cutVer of 0, is
            // replaced by 1 before the fields are written.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }


            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Only two writes follow. Each stops the method on its first non-success status.
            eTdrRet = destBuf.writeInt32(iOperation);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = destBuf.writeInt32(iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }


        /// <summary>
        /// Wraps the first size bytes in a TdrReadBuf and always reports the reader's used size
        /// back through usedSize.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads operation then widget id; a failure reading the widget id leaves the new
            // operation value in place.
            eTdrRet = srcBuf.readInt32(ref iOperation);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = srcBuf.readInt32(ref iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }
    };
    /// <summary>
    /// Another message with the three-field layout: 32-bit operation, 16-bit character id and
    /// 32-bit widget id, packed and unpacked in that order.
    /// </summary>
    public class CSBlastStopOpBmbNtf : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iOperation;
        public ushort wCharacterId;
        public int iWidgetID;

        public CSBlastStopOpBmbNtf()
        {
        }
    	
        /// <summary>
        /// Always reports success and leaves every field at its current value.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType     eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



            return eTdrRet;
        }

        /// <summary>
        /// The same input checks apply: a null or empty array, or size beyond the array length, is
        /// refused with TDR_ERR_INVALID_BUFFER_PARAMETER.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means "use the newest layout", which here is version 1; larger
            // requests are clamped to 1 the same way.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }


            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The field sequence here must match what the receiver's unpack expects, since nothing
            // in the encoded bytes marks which field is which.
            eTdrRet = destBuf.writeInt32(iOperation);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = destBuf.writeUInt16(wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = destBuf.writeInt32(iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }


        /// <summary>
        /// Returns the reader's used size whether the inner unpack succeeded or not.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Fills fields in wire order and stops at the first failed read, leaving the remaining
            // fields untouched.
            eTdrRet = srcBuf.readInt32(ref iOperation);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = srcBuf.readUInt16(ref wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            eTdrRet = srcBuf.readInt32(ref iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }
    };
    /// <summary>
    /// The smallest message in this set: a single 32-bit signed widget id and nothing else.
    /// </summary>
    public class CSBlastBmbNtf : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iWidgetID;

        public CSBlastBmbNtf()
        {
        }
    	
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType     eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



            return eTdrRet;
        }

        /// <summary>
        /// Packs the widget id into the caller's array. usedSize is updated only when the write
        /// succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // As in every class here, cutVer is replaced with CURRVERSION when it is 0 or too
            // large; both constants are 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }


            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The only write; its status is returned directly whether it succeeded or failed.
            eTdrRet = destBuf.writeInt32(iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }


        /// <summary>
        /// Array form of unpack for the single-field message; usedSize is set from the reader after
        /// the call.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // If this read fails, iWidgetID is not overwritten by this method, since the status is
            // checked after the read returns.
            eTdrRet = srcBuf.readInt32(ref iWidgetID);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }
    };
    /// <summary>
    /// Carries a 16-bit target character id that is always present, followed by two fields that are
    /// included only when the effective cut version is at least 587. It is the one class here whose
    /// layout changes with cutVer.
    /// </summary>
    public class CSPVPModeControlPawnReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// CURRVERSION is 587 while BASEVERSION is 1, so a caller can request any layout from 1 to
        /// 587; 0 or anything above 587 selects 587.
        /// </summary>
        public static readonly uint CURRVERSION = 587;

        /// <summary>
        /// Version at which each optional field first appears. A field is written and read only
        /// when the effective cutVer is at least this value.
        /// </summary>
        public static readonly uint VERSION_iSpawnCoverId = 587;
        public static readonly uint VERSION_dwInvincibleTime = 587;

        public ushort wTargetCharId;
        public int iSpawnCoverId;
        public uint dwInvincibleTime;

        public CSPVPModeControlPawnReq()
        {
        }
    	
        /// <summary>
        /// Returns success and sets nothing; the optional fields start at zero, which matches what
        /// unpack assigns when they are absent.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType     eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



            return eTdrRet;
        }

        /// <summary>
        /// The size written depends on cutVer. The same array may yield a shorter usedSize for an
        /// older cut version because the two optional fields are skipped.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // For example, cutVer 0 becomes 587 and cutVer 1000 also becomes 587, while cutVer 300
            // stays 300 and then drops both optional fields.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }


            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The target character id is written for every accepted cut version, so it is always
            // the first value in the encoding.
            eTdrRet = destBuf.writeUInt16(wTargetCharId);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            // With cutVer 586 or lower this block is skipped and nothing marks the missing spawn
            // cover id, so the receiver must unpack with a matching cut version.
            if (VERSION_iSpawnCoverId <= cutVer)
            {
                eTdrRet = destBuf.writeInt32(iSpawnCoverId);
                if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
                {
                    return eTdrRet;
                }
            }
            // Independent check for the invincibility time. Both fields share version 587, so in
            // practice they are written together or not at all.
            if (VERSION_dwInvincibleTime <= cutVer)
            {
                eTdrRet = destBuf.writeUInt32(dwInvincibleTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
                {
                    return eTdrRet;
                }
            }

            return eTdrRet;
        }


        /// <summary>
        /// Unpacks with the layout chosen by cutVer; usedSize reports the bytes consumed, which is
        /// fewer for cut versions below 587.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The target id is read first for every cut version, matching pack's leading write.
            eTdrRet = srcBuf.readUInt16(ref wTargetCharId);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }
            // When the cut version is 587 or higher, the spawn cover id is read next; a failure
            // here returns before the invincibility time is read.
            if (VERSION_iSpawnCoverId <= cutVer)
            {
                eTdrRet = srcBuf.readInt32(ref iSpawnCoverId);
                if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
                {
                    return eTdrRet;
                }
            }
            else
            {
                // Setting 0 when the field is absent keeps a value from an earlier unpack on the
                // same instance from surviving. For example, cutVer 100 reads only wTargetCharId
                // and leaves both optional fields at 0.
                iSpawnCoverId = 0;
            }
            // Read only when the effective cut version is at least 587; otherwise the field is
            // cleared in the else branch below.
            if (VERSION_dwInvincibleTime <= cutVer)
            {
                eTdrRet = srcBuf.readUInt32(ref dwInvincibleTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
                {
                    return eTdrRet;
                }
            }
            else
            {
                dwInvincibleTime = 0;
            }

            return eTdrRet;
        }
    };
    /// <summary>
    /// Holds one 32-bit signed value, iReserve, which is written and read like any ordinary field.
    /// </summary>
    public class CSPVPModeControlPawnRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iReserve;

        public CSPVPModeControlPawnRsp()
        {
        }
    	
        /// <summary>
        /// Returns success and leaves iReserve as it is.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType     eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



            return eTdrRet;
        }

        /// <summary>
        /// Packs the single value into the first size bytes of the array and reports usedSize only
        /// when that succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Both constants are 1, so the normalized cut version is 1 for every input, including
            // 0.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }


            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The single write's status becomes the method's result.
            eTdrRet = destBuf.writeInt32(iReserve);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }


        /// <summary>
        /// Wraps the caller's array for reading and always returns the reader's used size through
        /// usedSize.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType eTdrRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads the one field; on failure the method returns the reader's error code.
            eTdrRet = srcBuf.readInt32(ref iReserve);
            if (TdrError.ErrorType.TDR_NO_ERROR != eTdrRet)
            {
                return eTdrRet;
            }

            return eTdrRet;
        }
    };
}

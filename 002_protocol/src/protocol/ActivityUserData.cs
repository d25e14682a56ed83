/*
 * Converts activity configuration lists and per-activity user records to and from TDR binary
 * buffers, and back again. Each class exposes the same pair of entry points: a byte[] overload
 * that checks the array and wraps it in a TdrWriteBuf or TdrReadBuf, and a buffer overload that
 * does the field-by-field work. Container types pass the shared buffer object by ref into each
 * nested element, so every nested call advances the same read or write position. The cutVer
 * argument is clamped per type and then handed down unchanged, so a parent's ceiling also limits
 * what its children write or read.
 */
namespace protocol
{
    /// <summary>
    /// Holds a count-prefixed list of ActivityCfg entries. On the wire it is a 32-bit count
    /// followed by that many ActivityCfg records, each laid out by ActivityCfg itself.
    /// </summary>
    public  class ActivityCfgList : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable ,tsf4g_tdr_csharp.IUnpackable  
    {
        /// <summary>
        /// Number of leading entries in astActivityCfg that are packed. Both pack and unpack accept
        /// only 0 through 100.
        /// </summary>
        public int   iNum;
        /// <summary>
        /// Holds 100 entries after construction, but after unpack it holds exactly iNum entries.
        /// Entries past iNum are never written.
        /// </summary>
        public ActivityCfg[] astActivityCfg;
        /// <summary>
        /// Preallocates all 100 slots so a caller can set iNum to any value up to 100 and fill
        /// entries in place before calling pack, without allocating the array.
        /// </summary>
        public    ActivityCfgList() 
        {
            astActivityCfg = new ActivityCfg[100];
		
            for( int i=0; i<100; ++i ) 
            {
                astActivityCfg[i] = new ActivityCfg();
	        }
	    }
        /// <summary>
        /// BASEVERSION is the lowest cutVer accepted. CURRVERSION is the ceiling that cutVer is
        /// clamped to, and that clamped value is the one passed to each ActivityCfg.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 506;
        /// <summary>
        /// Does no initialization and returns TDR_NO_ERROR. The constructor already fills the
        /// array.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return error;
        }

        /// <summary>
        /// Packs into a caller array. On success, buffer is replaced by the array destBuf reports
        /// as its start and usedSize receives the number of bytes written. On any error, neither
        /// ref argument is touched.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, and a size larger than the array. For example, a
            // 64-byte array with size 128 fails here before anything is written.
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = this.pack(ref destBuf, cutVer);

            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == error ) 
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return error;
        }

        /// <summary>
        /// Writes the count and then each of the first iNum entries into destBuf at its current
        /// position. This is the overload that parents call to nest this list inside a larger
        /// message.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Zero means "use the newest layout", and so does any value above CURRVERSION. For
            // example, cutVer 0 or 900 becomes 506, while cutVer 300 passes through unchanged.
            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            // Runs after clamping, so it only rejects an explicit cutVer that is nonzero but below
            // BASEVERSION.
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // The count goes out before it is range-checked. When a check below fails, these four
            // bytes are already in destBuf when the error is returned.
            error = destBuf.writeInt32(iNum);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            
            // A negative count or one above 100 is refused with distinct error codes, matching the
            // limits unpack enforces on the reading side.
            if( 0 > iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if( 100 < iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }



            // Guards against an array shorter than iNum. After an unpack that read a count of 3,
            // the array length is 3, so raising iNum to 5 and packing returns
            // TDR_ERR_VAR_ARRAY_CONFLICT unless the array is reallocated first.
            if( this.astActivityCfg.Length < iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }


            // Entries are written back to back in index order. The first failing entry stops the
            // loop, and its error is returned with the earlier entries already written.
            for( int i=0; i<iNum; ++i ) 
            {
                error = this.astActivityCfg[i].pack(ref destBuf, cutVer);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
                {
                    return error;
                }
            }


            return error;
        }

        /// <summary>
        /// Reads from a caller array of size bytes. Unlike pack, usedSize is assigned even when
        /// unpack fails, so it reports how far reading got.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = unpack(ref srcBuf, cutVer);
 
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        /// <summary>
        /// Reads the count, validates it, replaces the array with a fresh one of that exact length,
        /// then fills each entry from srcBuf in order.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // The count is stored straight into iNum. If a range check below fails, iNum keeps the
            // bad value while the array still holds its previous contents.
            error = srcBuf.readInt32(ref iNum);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            
            // Keeps the allocation below bounded. A count from the stream above 100 is refused
            // before any array is created.
            if( 0 > iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if( 100 < iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }



            // The old array and any entries the caller held are discarded. Each slot gets a new
            // ActivityCfg so that unpack can fill it in place.
            this.astActivityCfg = new ActivityCfg[iNum];
            for( int i = 0; i < iNum; ++i )
            {
                this.astActivityCfg[i] = new ActivityCfg();
            }

            // If entry i fails, entries 0 to i-1 are already filled, the rest stay default, and
            // iNum still holds the full count read from the stream.
            for( int i=0; i<iNum; ++i ) 
            {
                error = this.astActivityCfg[i].unpack(ref srcBuf, cutVer);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
                {
                    return error;
                }
            }


            return error;
        }

    }

    /// <summary>
    /// A fixed pair of 32-bit integers written as iCon1 then iCon2, eight bytes in all. Each cutVer
    /// accepted here is clamped to 1, so there is only one layout.
    /// </summary>
    public  class ActivityUDOne : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable ,tsf4g_tdr_csharp.IUnpackable  
    {
        /// <summary>
        /// Stored and sent exactly as set. No range is enforced on either value.
        /// </summary>
        public int   iCon1;
        public int   iCon2;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public  tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = this.pack(ref destBuf, cutVer);

            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == error ) 
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return error;
        }

        /// <summary>
        /// Writes iCon1 then iCon2. If the second write fails, the first value is already in
        /// destBuf.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            error = destBuf.writeInt32(iCon1);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            error = destBuf.writeInt32(iCon2);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = unpack(ref srcBuf, cutVer);
 
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        /// <summary>
        /// Reads the two integers in the same order pack wrote them. A failure on the second leaves
        /// iCon1 updated and iCon2 unchanged.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            error = srcBuf.readInt32(ref iCon1);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            error = srcBuf.readInt32(ref iCon2);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            return error;
        }

    }

    /// <summary>
    /// One activity's user record. Its wire layout is a 32-bit iID, a one-byte count, that many
    /// ActivityUDOne pairs, then a 32-bit iMiscData.
    /// </summary>
    public  class ActivityUD : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable ,tsf4g_tdr_csharp.IUnpackable  
    {
        public int   iID;
        /// <summary>
        /// Signed byte count of ActivityUDOne entries. Both directions accept only 0 through 10.
        /// </summary>
        public sbyte   chNum;
        /// <summary>
        /// Holds 10 entries after construction and exactly chNum entries after unpack.
        /// </summary>
        public ActivityUDOne[] astActivityUDOne;
        /// <summary>
        /// Serialized after the variable-length array, so its offset in the stream depends on
        /// chNum.
        /// </summary>
        public int   iMiscData;
        /// <summary>
        /// Preallocates the full 10 entries so any chNum from 0 to 10 can be packed without the
        /// caller allocating.
        /// </summary>
        public    ActivityUD() 
        {
            astActivityUDOne = new ActivityUDOne[10];
		
            for( int i=0; i<10; ++i ) 
            {
                astActivityUDOne[i] = new ActivityUDOne();
	        }
	    }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public  tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = this.pack(ref destBuf, cutVer);

            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == error ) 
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return error;
        }

        /// <summary>
        /// Size example: with chNum = 2 the record takes 4 + 1 + 2×8 + 4 = 25 bytes. With chNum = 0
        /// it takes 9 bytes.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            error = destBuf.writeInt32(iID);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error )
            {
                return error;
            }


            // Only one byte is written for the count, which is why it is declared as sbyte rather
            // than int.
            error = destBuf.writeInt8(chNum);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            
            // Same ordering as the list types: the count byte is already written when these range
            // checks return an error.
            if( 0 > chNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if( 10 < chNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }



            // An array left shorter by a previous unpack makes this fail when chNum is raised. For
            // example, length 4 with chNum 6 gives TDR_ERR_VAR_ARRAY_CONFLICT.
            if( this.astActivityUDOne.Length < chNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }


            // cutVer has already been clamped to 1 here, so each ActivityUDOne is packed with
            // version 1 whatever the caller passed.
            for( int i=0; i<chNum; ++i ) 
            {
                error = this.astActivityUDOne[i].pack(ref destBuf, cutVer);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
                {
                    return error;
                }
            }


            // The trailing field is written only after every array entry succeeds. Any earlier
            // failure leaves it out of the stream.
            error = destBuf.writeInt32(iMiscData);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = unpack(ref srcBuf, cutVer);
 
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        /// <summary>
        /// Mirrors pack field for field. The count byte decides how many eight-byte pairs are read
        /// before iMiscData.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            error = srcBuf.readInt32(ref iID);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            // A byte value of 128 or more reads back as a negative sbyte, and the next check
            // refuses it.
            error = srcBuf.readInt8(ref chNum);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            
            if( 0 > chNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if( 10 < chNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }



            // The array is replaced with one of exactly chNum slots, dropping any entries the
            // caller held before this call.
            this.astActivityUDOne = new ActivityUDOne[chNum];
            for( int i = 0; i < chNum; ++i )
            {
                this.astActivityUDOne[i] = new ActivityUDOne();
            }

            // Stops on the first failing pair. Later slots stay at their default zeros and
            // iMiscData is not read.
            for( int i=0; i<chNum; ++i ) 
            {
                error = this.astActivityUDOne[i].unpack(ref srcBuf, cutVer);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
                {
                    return error;
                }
            }


            // Read last, so a stream cut short after the array fails here with iID, chNum and the
            // pairs already updated.
            error = srcBuf.readInt32(ref iMiscData);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            return error;
        }

    }

    /// <summary>
    /// Count-prefixed list of up to 100 ActivityUD records, laid out as a 32-bit count followed by
    /// each record in turn.
    /// </summary>
    public  class ActivityUDList : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable ,tsf4g_tdr_csharp.IUnpackable  
    {
        public int   iNum;
        public ActivityUD[] astActivityUDs;
        /// <summary>
        /// Creates 100 ActivityUD objects, each of which creates 10 ActivityUDOne objects.
        /// Constructing one list therefore allocates 1,100 nested objects.
        /// </summary>
        public    ActivityUDList() 
        {
            astActivityUDs = new ActivityUD[100];
		
            for( int i=0; i<100; ++i ) 
            {
                astActivityUDs[i] = new ActivityUD();
	        }
	    }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public  tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = this.pack(ref destBuf, cutVer);

            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == error ) 
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return error;
        }

        /// <summary>
        /// Writes the count, checks it against 0 to 100 and against the array length, then packs
        /// each record with cutVer clamped to 1.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Written before validation, so a failing range or length check still leaves these
            // four bytes in destBuf.
            error = destBuf.writeInt32(iNum);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            
            if( 0 > iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if( 100 < iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }



            // Prevents indexing past an array that an earlier unpack made shorter than the current
            // iNum.
            if( this.astActivityUDs.Length < iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }


            for( int i=0; i<iNum; ++i ) 
            {
                // Each record writes its own variable-length layout, so record offsets in the
                // stream depend on the chNum of every record before it.
                error = this.astActivityUDs[i].pack(ref destBuf, cutVer);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
                {
                    return error;
                }
            }


            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = unpack(ref srcBuf, cutVer);
 
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        /// <summary>
        /// Reads the count, bounds it to 0 to 100, then rebuilds the array with exactly that many
        /// records.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            error = srcBuf.readInt32(ref iNum);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            
            if( 0 > iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if( 100 < iNum )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }



            // Each new ActivityUD allocates its own 10 ActivityUDOne slots, and its own unpack
            // then replaces them with chNum slots.
            this.astActivityUDs = new ActivityUD[iNum];
            for( int i = 0; i < iNum; ++i )
            {
                this.astActivityUDs[i] = new ActivityUD();
            }

            for( int i=0; i<iNum; ++i ) 
            {
                // A failure inside any nested record stops the whole list. Earlier records stay
                // filled.
                error = this.astActivityUDs[i].unpack(ref srcBuf, cutVer);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
                {
                    return error;
                }
            }


            return error;
        }

    }

    /// <summary>
    /// A request carrying one 32-bit activity id, four bytes on the wire, with a single layout.
    /// </summary>
    public  class CSActivityUDReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable ,tsf4g_tdr_csharp.IUnpackable  
    {
        public int   iID;

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public  tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = this.pack(ref destBuf, cutVer);

            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == error ) 
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return error;
        }

        /// <summary>
        /// Writes only iID. cutVer serves only for clamping and the base check.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            error = destBuf.writeInt32(iID);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = unpack(ref srcBuf, cutVer);
 
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Reads the four-byte iID. On failure the old value is kept.
            error = srcBuf.readInt32(ref iID);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            return error;
        }

    }

    /// <summary>
    /// A response that wraps exactly one ActivityUD. Its wire form is identical to that record's
    /// own, with no header of its own.
    /// </summary>
    public  class CSActivityUDRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable ,tsf4g_tdr_csharp.IUnpackable  
    {
        public ActivityUD stActivityUDs;
        public    CSActivityUDRes() 
        {
            // The nested record is created up front, so pack and unpack can always delegate
            // without a null check.
            stActivityUDs = new ActivityUD();
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public  tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = this.pack(ref destBuf, cutVer);

            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == error ) 
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return error;
        }

        /// <summary>
        /// cutVer is clamped to 1 before delegating, so the inner record always sees version 1.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // All bytes come from the nested record. For example, chNum 1 yields 4 + 1 + 8 + 4 =
            // 17 bytes.
            error = this.stActivityUDs.pack(ref destBuf, cutVer);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = unpack(ref srcBuf, cutVer);
 
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        /// <summary>
        /// Fills the existing nested record in place. On error it may be partly updated, as that
        /// record's unpack describes.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Errors from the inner record, such as an out-of-range count, pass back to the caller
            // unchanged.
            error = stActivityUDs.unpack(ref srcBuf, cutVer);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error )
            {
                return error;
            }


            return error;
        }

    }

    /// <summary>
    /// A versioned record whose one-byte fields chIndex and chFlag exist only in layouts at version
    /// 12 or later. iData and iData2 are present in every layout.
    /// </summary>
    public  class UserData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable ,tsf4g_tdr_csharp.IUnpackable  
    {
        /// <summary>
        /// Present on the wire only when the effective cutVer is at least VERSION_chIndex. Older
        /// layouts read it as 0.
        /// </summary>
        public sbyte   chIndex;
        public int   iData;
        public int   iData2;
        public sbyte   chFlag;
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// The two field-version constants equal CURRVERSION, so cutVer 0 (which clamps to 12)
        /// includes both optional fields, while any explicit value from 1 to 11 omits them.
        /// </summary>
        public static readonly uint CURRVERSION = 12;
        public static readonly uint VERSION_chIndex = 12;
        public static readonly uint VERSION_chFlag = 12;
        public  tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = this.pack(ref destBuf, cutVer);

            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == error ) 
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return error;
        }

        /// <summary>
        /// Size example: cutVer 0 clamps to 12 and writes 1 + 4 + 4 + 1 = 10 bytes. cutVer 5 writes
        /// only iData and iData2, eight bytes.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Skipping this field shifts every later field one byte earlier. A reader must
            // therefore use the same cutVer to decode correctly.
            if( VERSION_chIndex <= cutVer ) 
            {
                error = destBuf.writeInt8(chIndex);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
                {
                    return error;
                }

            }

            error = destBuf.writeInt32(iData);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error )
            {
                return error;
            }


            error = destBuf.writeInt32(iData2);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error )
            {
                return error;
            }


            // The trailing flag byte follows the same version gate as chIndex, so both optional
            // fields appear together or not at all.
            if( VERSION_chFlag <= cutVer ) 
            {
                error = destBuf.writeInt8(chFlag);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
                {
                    return error;
                }

            }

            return error;
        }

        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( null == buffer || 0== buffer.GetLength(0) || size>buffer.GetLength(0) )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
            tsf4g_tdr_csharp.TdrError.ErrorType  error = unpack(ref srcBuf, cutVer);
 
            usedSize = srcBuf.getUsedSize();
            return error;
        }

        /// <summary>
        /// Reads with the same version gates as pack. Fields that the chosen layout lacks are reset
        /// to 0, so no stale values from an earlier unpack remain.
        /// </summary>
        public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }

            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Must match the writer's cutVer. Reading a version-5 stream with cutVer 12 would
            // treat the first byte of iData as chIndex and misalign every later field.
            if( VERSION_chIndex <= cutVer ) 
            {
                error = srcBuf.readInt8(ref chIndex);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error )
                {
                    return error;
                }


            } else {
                // Cleared explicitly because the old layout carries no value for it.
                chIndex = 0;
            }

            error = srcBuf.readInt32(ref iData);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error )
            {
                return error;
            }


            error = srcBuf.readInt32(ref iData2);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error ) 
            {
                return error;
            }


            // Read last, only in layouts of version 12 or later. A stream that ends after iData2
            // fails here under those layouts.
            if( VERSION_chFlag <= cutVer ) 
            {
                error = srcBuf.readInt8(ref chFlag);
                if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != error )
                {
                    return error;
                }


            } else {
                // Cleared for older layouts, matching the handling of chIndex.
                chFlag = 0;
            }

            return error;
        }

    }

}

/*
 * Converts six match and PVE messages to and from a binary wire format, one field at a time in a
 * fixed order. Each class has byte-array pack and unpack methods that check the buffer, wrap it in
 * a TdrWriteBuf or TdrReadBuf, and pass it to stream overloads that do the actual work. The stream
 * overloads first fit the requested cut version into the range set by BASEVERSION and CURRVERSION.
 * They then write or read each field, skipping any field whose VERSION_ constant is above that cut
 * version. Nested structures get the same normalized version, the first failing write or read ends
 * the method with its error code, and no field tags are written, so pack and unpack must keep the
 * same field order.
 */
namespace protocol
{
    /// <summary>
    /// 玩家的传送状态广播
    ///</summary>
    public  class CSMatchTransportNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
    	/// <summary>
    	/// Creates the nested position here because pack and unpack call stPosition's own methods
    	/// directly and would throw on a null reference.
    	/// </summary>
    	public CSMatchTransportNotify()
    	{
    		 stPosition = new CSVector3s();
    	}
        /// <summary>
        /// Fields go on the wire as ullPlayerId, stPosition, iFromCoverID, iTargetCoverID, then
        /// wCharactorId. The declaration order matches, but the order of calls in pack and unpack
        /// is what sets the layout.
        /// </summary>
        public ulong ullPlayerId;
        public CSVector3s stPosition;
        public int iFromCoverID;
        public int iTargetCoverID;
        public ushort wCharactorId;

       /// <summary>
       /// BASEVERSION is the lowest cut version this message accepts and CURRVERSION the highest. A
       /// requested cutVer above the top is clamped down, and one below the base is rejected.
       /// </summary>
       public static readonly uint BASEVERSION = 1;
       public static readonly uint CURRVERSION = 584;
       /// <summary>
       /// wCharactorId is only written or read when the normalized cut version is at least 584. At
       /// version 583 or below, the message ends after iTargetCoverID.
       /// </summary>
       public static readonly uint VERSION_wCharactorId = 584;
       /// <summary>
       /// There is nothing to set up, so this only returns TDR_NO_ERROR.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType construct()
       {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


            return ret;
        }
       /// <summary>
       /// Overload for callers that hold a raw byte array. size is the writable length, and
       /// usedSize receives the number of bytes written when packing succeeds.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            // Rejects a null or empty array, and a size larger than the array. A size smaller than
            // the array passes and limits how much can be written.
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            // The stream overload handles version normalization and field order, so this wrapper
            // only deals with buffer setup and results.
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hostWriteBuf, cutVer);
            
            // buffer and usedSize are changed only on success. After a failure the caller's
            // usedSize keeps whatever value it had before the call.
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)   
            {
                // buffer is replaced with whatever getBeginPtr returns, which is why the parameter
                // is passed by ref.
                buffer = hostWriteBuf.getBeginPtr();
                usedSize = hostWriteBuf.getUsedSize();
            }
            
            return ret;
        }
	    /// <summary>
	    /// Writes at destBuf's current position, so a caller can pack several structures one after
	    /// another into the same write buffer.
	    /// </summary>
	    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	    {
	        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	        // A cutVer of 0, or any value above 584, becomes 584. For example, a request for 900
	        // packs exactly as 584 would.
	        if(cutVer == 0 || CURRVERSION < cutVer)
	        {
	            cutVer = CURRVERSION;
	        }

	        // With BASEVERSION 1 this rejects nothing once the clamp above has run, because cutVer
	        // is then at least 1. The same check matters only where the base is higher.
	        if(BASEVERSION > cutVer)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
            // Each write result is checked right away, and the first error is returned unchanged,
            // so the remaining fields are not attempted.
            ret = destBuf.writeUInt64(ullPlayerId);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            // The nested vector is packed with the cutVer already normalized above, so it applies
            // the same version cut as this message.
            ret = stPosition.pack(ref destBuf, cutVer);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            ret = destBuf.writeInt32(iFromCoverID);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            ret = destBuf.writeInt32(iTargetCoverID);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            // Example: with cutVer 393 the first four fields are written and this block is
            // skipped. With cutVer 0 or 584, a UInt16 character id follows iTargetCoverID.
            if(VERSION_wCharactorId <= cutVer)
            {
                ret = destBuf.writeUInt16(wCharactorId);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
	        // To reach this point every attempted write returned TDR_NO_ERROR, so ret is
	        // TDR_NO_ERROR.
	        return ret;
	    }
		    /// <summary>
		    /// Byte-array entry point for decoding. size is the number of readable bytes, and
		    /// usedSize receives the value the read buffer reports after decoding.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		    {

		        // Uses the same checks as pack, so a null or empty array, or a size beyond the
		        // array length, is refused before any read.
		        if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		        {
		            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		        }

  		      // The read buffer is built over the caller's array with the size given. Decoding
  		      // starts at its beginning.
  		      tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);


		        tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcReadBuf, cutVer);

		        // Unlike pack, usedSize is set whether or not decoding succeeded, so callers must
		        // check ret before relying on it.
		        usedSize = srcReadBuf.getUsedSize();

		        return ret;

		    }
		    /// <summary>
		    /// Reads fields in the same order the stream pack writes them. The cutVer must match
		    /// the sender's, or the bytes consumed will not line up with the bytes written.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		    {
		        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		        // Applies the same normalization as pack, so 0 selects the newest layout, version
		        // 584.
		        if(cutVer == 0 || CURRVERSION < cutVer)
		        {
		            cutVer = CURRVERSION;
		        }

	            if(BASEVERSION > cutVer)
	            {
	                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	            }

	            ret = srcBuf.readUInt64(ref ullPlayerId);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            ret = stPosition.unpack(ref srcBuf, cutVer);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            ret = srcBuf.readInt32(ref iFromCoverID);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            ret = srcBuf.readInt32(ref iTargetCoverID);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            // A field newer than the cut version is not on the wire. It is set to zero instead
	            // of being read, so a reused instance does not keep a character id from an earlier
	            // message.
	            if(VERSION_wCharactorId <= cutVer)
	            {
		            ret = srcBuf.readUInt16(ref wCharactorId);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                wCharactorId = (ushort)0;
	            }



		        return ret;
		    }
    }
    ///<summary>
    ///移动位置请求
	///</summary>
    public  class CSMatchSyncPositionReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
    	/// <summary>
    	/// Creates stPosition so that pack and unpack have an object to call into.
    	/// </summary>
    	public CSMatchSyncPositionReq()
    	{
    		 stPosition = new CSVector3s();
    	}
        /// <summary>
        /// Fields go on the wire as stPosition, the two cover ids, then the two route indices.
        /// Unlike the notify messages, this request carries no player id.
        /// </summary>
        public CSVector3s stPosition;
        public int iSrcCoverId;
        public int iDestCoverId;
        public int iNowRouteIndex;
        public int iNextRouteIndex;

       public static readonly uint BASEVERSION = 1;
       /// <summary>
       /// CURRVERSION 393 is both the upper limit for cutVer and the version that added the route
       /// indices.
       /// </summary>
       public static readonly uint CURRVERSION = 393;
       /// <summary>
       /// Cover ids start at version 278 and route indices at 393. That gives three layouts:
       /// position only below 278, position plus cover ids from 278 to 392, and all five fields
       /// from 393.
       /// </summary>
       public static readonly uint VERSION_iSrcCoverId = 278;
       public static readonly uint VERSION_iDestCoverId = 278;
       public static readonly uint VERSION_iNowRouteIndex = 393;
       public static readonly uint VERSION_iNextRouteIndex = 393;
       /// <summary>
       /// Has nothing to initialize and reports TDR_NO_ERROR.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType construct()
       {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


            return ret;
        }
       /// <summary>
       /// Same byte-array wrapper as the other messages. buffer and usedSize are updated only when
       /// packing succeeds.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hostWriteBuf, cutVer);
            
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)   
            {
                buffer = hostWriteBuf.getBeginPtr();
                usedSize = hostWriteBuf.getUsedSize();
            }
            
            return ret;
        }
	    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	    {
	        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	        // Example: cutVer 300 stays 300 because it lies between 1 and 393, while cutVer 584 is
	        // above this class's CURRVERSION and becomes 393.
	        if(cutVer == 0 || CURRVERSION < cutVer)
	        {
	            cutVer = CURRVERSION;
	        }

	        if(BASEVERSION > cutVer)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
            // The position is always written first, whatever the cut version, because it has no
            // version tag.
            ret = stPosition.pack(ref destBuf, cutVer);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            // With cutVer 300 this block and the next one write both cover ids, and the two
            // route-index blocks below are skipped.
            if(VERSION_iSrcCoverId <= cutVer)
            {
                ret = destBuf.writeInt32(iSrcCoverId);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
            if(VERSION_iDestCoverId <= cutVer)
            {
                ret = destBuf.writeInt32(iDestCoverId);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
            // Route indices are written only at cut version 393, so any lower cut leaves out both
            // of them.
            if(VERSION_iNowRouteIndex <= cutVer)
            {
                ret = destBuf.writeInt32(iNowRouteIndex);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
            if(VERSION_iNextRouteIndex <= cutVer)
            {
                ret = destBuf.writeInt32(iNextRouteIndex);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
	        return ret;
	    }
		    /// <summary>
		    /// Decoding wrapper. It sets usedSize even when the stream unpack fails.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		    {

		        if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		        {
		            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		        }

  		      tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);


		        tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcReadBuf, cutVer);

		        usedSize = srcReadBuf.getUsedSize();

		        return ret;

		    }
		    /// <summary>
		    /// Reads the fields in the same order as the stream pack, zeroing each optional field
		    /// that the cut version leaves out.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		    {
		        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		        if(cutVer == 0 || CURRVERSION < cutVer)
		        {
		            cutVer = CURRVERSION;
		        }

	            if(BASEVERSION > cutVer)
	            {
	                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	            }

	            // The position is read with the normalized cutVer so it uses the same layout the
	            // sender's pack produced.
	            ret = stPosition.unpack(ref srcBuf, cutVer);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            // Example: with cutVer below 278, nothing is read after the position and all four
	            // ints end up zero.
	            if(VERSION_iSrcCoverId <= cutVer)
	            {
		            ret = srcBuf.readInt32(ref iSrcCoverId);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                // Setting the field to zero, rather than leaving its old value, keeps a
	                // decoded lower-version message limited to the fields the sender actually
	                // wrote.
	                iSrcCoverId = (int)0;
	            }
	            if(VERSION_iDestCoverId <= cutVer)
	            {
		            ret = srcBuf.readInt32(ref iDestCoverId);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                iDestCoverId = (int)0;
	            }
	            // With cutVer from 278 to 392, the cover ids are read and execution lands in this
	            // else branch and the next one.
	            if(VERSION_iNowRouteIndex <= cutVer)
	            {
		            ret = srcBuf.readInt32(ref iNowRouteIndex);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                iNowRouteIndex = (int)0;
	            }
	            if(VERSION_iNextRouteIndex <= cutVer)
	            {
		            ret = srcBuf.readInt32(ref iNextRouteIndex);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                iNextRouteIndex = (int)0;
	            }



		        return ret;
		    }
    }
    ///<summary>
    ///位置同步广播
	///</summary>
    public  class CSMatchSyncPositionNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
    	/// <summary>
    	/// Creates stPosition so that pack and unpack have an object to call into.
    	/// </summary>
    	public CSMatchSyncPositionNotify()
    	{
    		 stPosition = new CSVector3s();
    	}
        /// <summary>
        /// Holds the request's fields plus ullPlayerId at the front and wCharactorId at the end.
        /// </summary>
        public ulong ullPlayerId;
        public CSVector3s stPosition;
        public int iSrcCoverId;
        public int iDestCoverId;
        public int iNowRouteIndex;
        public int iNextRouteIndex;
        public ushort wCharactorId;

       public static readonly uint BASEVERSION = 1;
       public static readonly uint CURRVERSION = 584;
       /// <summary>
       /// All four cover and route fields are tagged 393 here, while the request tags its cover ids
       /// 278. At cutVer 300 this message writes only the player id and position, but the request
       /// also writes its cover ids.
       /// </summary>
       public static readonly uint VERSION_iSrcCoverId = 393;
       public static readonly uint VERSION_iDestCoverId = 393;
       public static readonly uint VERSION_iNowRouteIndex = 393;
       public static readonly uint VERSION_iNextRouteIndex = 393;
       public static readonly uint VERSION_wCharactorId = 584;
       /// <summary>
       /// Has nothing to initialize and reports TDR_NO_ERROR.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType construct()
       {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


            return ret;
        }
       /// <summary>
       /// Same byte-array wrapper as the other messages. buffer and usedSize are left unchanged if
       /// packing fails.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hostWriteBuf, cutVer);
            
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)   
            {
                buffer = hostWriteBuf.getBeginPtr();
                usedSize = hostWriteBuf.getUsedSize();
            }
            
            return ret;
        }
	    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	    {
	        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	        // Example: cutVer 393 is kept, so the four ints are written and wCharactorId is left
	        // out. cutVer 0 becomes 584, and all seven fields are written.
	        if(cutVer == 0 || CURRVERSION < cutVer)
	        {
	            cutVer = CURRVERSION;
	        }

	        if(BASEVERSION > cutVer)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
            // The player id is untagged and is always the first eight bytes of this message.
            ret = destBuf.writeUInt64(ullPlayerId);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            ret = stPosition.pack(ref destBuf, cutVer);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            // The four int blocks below share version 393, so for any given cutVer either all four
            // are written or none are.
            if(VERSION_iSrcCoverId <= cutVer)
            {
                ret = destBuf.writeInt32(iSrcCoverId);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
            if(VERSION_iDestCoverId <= cutVer)
            {
                ret = destBuf.writeInt32(iDestCoverId);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
            if(VERSION_iNowRouteIndex <= cutVer)
            {
                ret = destBuf.writeInt32(iNowRouteIndex);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
            if(VERSION_iNextRouteIndex <= cutVer)
            {
                ret = destBuf.writeInt32(iNextRouteIndex);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
            // The trailing UInt16 appears only at version 584, the current version.
            if(VERSION_wCharactorId <= cutVer)
            {
                ret = destBuf.writeUInt16(wCharactorId);
                if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    		    {
            		 return ret;
                }
            }
	        return ret;
	    }
		    /// <summary>
		    /// Decoding wrapper. It sets usedSize even when the stream unpack fails.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		    {

		        if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		        {
		            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		        }

  		      tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);


		        tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcReadBuf, cutVer);

		        usedSize = srcReadBuf.getUsedSize();

		        return ret;

		    }
		    /// <summary>
		    /// Mirrors the stream pack field for field. Each optional field is either read or
		    /// zeroed, depending on the normalized cut version.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		    {
		        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		        if(cutVer == 0 || CURRVERSION < cutVer)
		        {
		            cutVer = CURRVERSION;
		        }

	            if(BASEVERSION > cutVer)
	            {
	                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	            }

	            ret = srcBuf.readUInt64(ref ullPlayerId);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            ret = stPosition.unpack(ref srcBuf, cutVer);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            // With cutVer below 393, the four ints are zeroed one after another without
	            // consuming any bytes.
	            if(VERSION_iSrcCoverId <= cutVer)
	            {
		            ret = srcBuf.readInt32(ref iSrcCoverId);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                iSrcCoverId = (int)0;
	            }
	            if(VERSION_iDestCoverId <= cutVer)
	            {
		            ret = srcBuf.readInt32(ref iDestCoverId);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                iDestCoverId = (int)0;
	            }
	            if(VERSION_iNowRouteIndex <= cutVer)
	            {
		            ret = srcBuf.readInt32(ref iNowRouteIndex);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                iNowRouteIndex = (int)0;
	            }
	            if(VERSION_iNextRouteIndex <= cutVer)
	            {
		            ret = srcBuf.readInt32(ref iNextRouteIndex);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                iNextRouteIndex = (int)0;
	            }

	            // Between 393 and 583 the four ints are read, but this field is zeroed rather than
	            // read.
	            if(VERSION_wCharactorId <= cutVer)
	            {
		            ret = srcBuf.readUInt16(ref wCharactorId);
		            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		            {
		                 return ret;
		            }
	            }
	            else
	            {
	                wCharactorId = (ushort)0;
	            }



		        return ret;
		    }
    }
    ///<summary>
    ///受击者血量
	///</summary>
    public  class CSMatchSufferDamageReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// No constructor is declared because every field is a value type with no nested structure
        /// to create.
        /// </summary>
        public ushort wAttackerId;
        public float fHitDist;
        public int iFinalDamage;
        public sbyte chHitBodyType;
        public byte bMask;

       /// <summary>
       /// Base and current version are both 1, so every accepted cutVer normalizes to 1. The
       /// message has no optional fields and all five are always written.
       /// </summary>
       public static readonly uint BASEVERSION = 1;
       public static readonly uint CURRVERSION = 1;
       /// <summary>
       /// Has nothing to initialize and reports TDR_NO_ERROR.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType construct()
       {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


            return ret;
        }
       /// <summary>
       /// Same byte-array wrapper as the other messages. buffer and usedSize are left unchanged if
       /// packing fails.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hostWriteBuf, cutVer);
            
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)   
            {
                buffer = hostWriteBuf.getBeginPtr();
                usedSize = hostWriteBuf.getUsedSize();
            }
            
            return ret;
        }
	    /// <summary>
	    /// The layout is fixed: UInt16, float, Int32, signed 8-bit, unsigned 8-bit. That is 2 + 4 +
	    /// 4 + 1 + 1 = 12 bytes for a complete message.
	    /// </summary>
	    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	    {
	        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	        if(cutVer == 0 || CURRVERSION < cutVer)
	        {
	            cutVer = CURRVERSION;
	        }

	        if(BASEVERSION > cutVer)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
            ret = destBuf.writeUInt16(wAttackerId);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            ret = destBuf.writeFloat(fHitDist);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            ret = destBuf.writeInt32(iFinalDamage);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            // chHitBodyType is an sbyte written with the signed 8-bit call, and bMask a byte
            // written with the unsigned one. Each call should stay paired with its field's type.
            ret = destBuf.writeInt8(chHitBodyType);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
            ret = destBuf.writeUInt8(bMask);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
	        return ret;
	    }
		    /// <summary>
		    /// Decoding wrapper. It sets usedSize even when the stream unpack fails.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		    {

		        if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		        {
		            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		        }

  		      tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);


		        tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcReadBuf, cutVer);

		        usedSize = srcReadBuf.getUsedSize();

		        return ret;

		    }
		    /// <summary>
		    /// There are no version branches, so decoding either fills all five fields or stops at
		    /// the first failed read. Fields after that failure are not assigned by this call.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		    {
		        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		        if(cutVer == 0 || CURRVERSION < cutVer)
		        {
		            cutVer = CURRVERSION;
		        }

	            if(BASEVERSION > cutVer)
	            {
	                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	            }

	            ret = srcBuf.readUInt16(ref wAttackerId);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            ret = srcBuf.readFloat(ref fHitDist);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            ret = srcBuf.readInt32(ref iFinalDamage);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            ret = srcBuf.readInt8(ref chHitBodyType);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }

	            ret = srcBuf.readUInt8(ref bMask);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }



		        return ret;
		    }
    }
    /// <summary>
    /// 灵风舞者简易反作弊信息 C2S
    ///</summary>
    public  class CSMatchAntiCheatReportReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
    	/// <summary>
    	/// Creates the nested ClientSecRoundEnd, because pack and unpack call its methods directly.
    	/// </summary>
    	public CSMatchAntiCheatReportReq()
    	{
    		 stClientSecRoundEnd = new ClientSecRoundEnd();
    	}
        /// <summary>
        /// This one nested structure is the entire message body. Its own pack and unpack decide
        /// which bytes go on the wire.
        /// </summary>
        public ClientSecRoundEnd stClientSecRoundEnd;

       /// <summary>
       /// BASEVERSION 74 makes this the only message in the file that can reject a version once
       /// clamped. A cutVer from 1 to 73 fails with TDR_ERR_CUTVER_TOO_SMALL, and 0 or anything
       /// above 681 becomes 681.
       /// </summary>
       public static readonly uint BASEVERSION = 74;
       public static readonly uint CURRVERSION = 681;
       /// <summary>
       /// Has nothing to initialize and reports TDR_NO_ERROR. The nested object is created in the
       /// constructor instead.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType construct()
       {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


            return ret;
        }
       /// <summary>
       /// Same byte-array wrapper as the other messages. buffer and usedSize are left unchanged if
       /// packing fails.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hostWriteBuf, cutVer);
            
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)   
            {
                buffer = hostWriteBuf.getBeginPtr();
                usedSize = hostWriteBuf.getUsedSize();
            }
            
            return ret;
        }
	    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	    {
	        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	        if(cutVer == 0 || CURRVERSION < cutVer)
	        {
	            cutVer = CURRVERSION;
	        }

	        // Example: cutVer 50 passes the clamp unchanged and is refused here, while cutVer 74
	        // passes and goes on to the nested structure.
	        if(BASEVERSION > cutVer)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
            // The normalized cutVer, now between 74 and 681, is passed on so the nested structure
            // applies the same version cut.
            ret = stClientSecRoundEnd.pack(ref destBuf, cutVer);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
	        return ret;
	    }
		    /// <summary>
		    /// Decoding wrapper. It sets usedSize even when the stream unpack fails.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		    {

		        if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		        {
		            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		        }

  		      tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);


		        tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcReadBuf, cutVer);

		        usedSize = srcReadBuf.getUsedSize();

		        return ret;

		    }
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		    {
		        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		        if(cutVer == 0 || CURRVERSION < cutVer)
		        {
		            cutVer = CURRVERSION;
		        }

	            // The same check applies when decoding, so a reader with a cut version from 1 to
	            // 73 cannot decode this message.
	            if(BASEVERSION > cutVer)
	            {
	                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	            }

	            // The nested structure consumes all of this message's bytes, and its error code is
	            // returned unchanged.
	            ret = stClientSecRoundEnd.unpack(ref srcBuf, cutVer);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }



		        return ret;
		    }
    }
    ///<summary>
    ///PVE的showdrop包
	///</summary>
    public  class CSMultiPveSubDropShowReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// The only field is one Int32, so a complete message is four bytes at the only supported
        /// version, 1.
        /// </summary>
        public int iSubLvlId;

       /// <summary>
       /// Base and current version are both 1, so every accepted cutVer normalizes to 1 and there
       /// are no optional fields.
       /// </summary>
       public static readonly uint BASEVERSION = 1;
       public static readonly uint CURRVERSION = 1;
       /// <summary>
       /// Has nothing to initialize and reports TDR_NO_ERROR.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType construct()
       {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


            return ret;
        }
       /// <summary>
       /// Same byte-array wrapper as the other messages. On success usedSize is the four bytes
       /// written.
       /// </summary>
       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hostWriteBuf, cutVer);
            
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)   
            {
                buffer = hostWriteBuf.getBeginPtr();
                usedSize = hostWriteBuf.getUsedSize();
            }
            
            return ret;
        }
	    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	    {
	        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	        if(cutVer == 0 || CURRVERSION < cutVer)
	        {
	            cutVer = CURRVERSION;
	        }

	        if(BASEVERSION > cutVer)
	        {
	            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
            // A write error here is returned unchanged, and buffer and usedSize in the byte-array
            // wrapper are then left as they were.
            ret = destBuf.writeInt32(iSubLvlId);
            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
    	    {
            	 return ret;
            }
	        return ret;
	    }
		    /// <summary>
		    /// Decoding wrapper. It sets usedSize even when the stream unpack fails.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		    {

		        if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		        {
		            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		        }

  		      tsf4g_tdr_csharp.TdrReadBuf srcReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);


		        tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcReadBuf, cutVer);

		        usedSize = srcReadBuf.getUsedSize();

		        return ret;

		    }
		    /// <summary>
		    /// Reads back the single Int32 after the same version normalization and base check as
		    /// pack.
		    /// </summary>
		    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		    {
		        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		        if(cutVer == 0 || CURRVERSION < cutVer)
		        {
		            cutVer = CURRVERSION;
		        }

	            if(BASEVERSION > cutVer)
	            {
	                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	            }

	            ret = srcBuf.readInt32(ref iSubLvlId);
	            if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	            {
	                 return ret;
	            }



		        return ret;
		    }
    }
}

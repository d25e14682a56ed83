/*
 * Defines binary messages for a gift invitation exchange and the code that writes them into and
 * reads them from byte buffers through the TDR read and write buffer types. The outer game request
 * and response types write an operation code first. They then pass the same buffer to a
 * selector-keyed container, which finds or lazily creates the one body object for that code and
 * delegates to it. Each layer clamps the cut version against its own BASEVERSION and CURRVERSION
 * before passing it down, so one value can be clamped several times. Reading must follow the
 * writing order exactly, because the operation code read first decides which body object consumes
 * the bytes that follow.
 */
using System;


namespace protocol
{
	/// <summary>
	/// Request body for the set-time operation, carrying one 64-bit role id; its encoded form is
	/// just ullRoleID, with no header or length prefix of its own.
	/// </summary>
	public class CSGiftInvitationSetInvitationTimeReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		 /// <summary>
		 /// Leaves ullRoleID untouched and always reports TDR_NO_ERROR, so calling it does not
		 /// reset an instance that is being reused.
		 /// </summary>
		 public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r;
			__r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return __r;
		} 

		/// <summary>
		/// Wraps the caller's array in a write buffer limited to size bytes and delegates to the
		/// buffer overload. It returns before writing anything if buffer is null, empty, or shorter
		/// than size. usedSize is only assigned on success, so after a failure it keeps the value
		/// the caller passed in.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			 if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType __r = pack(ref hWriteBuf, cutVer);
			if (__r == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // Assigning through ref keeps the caller's array reference in step with the array
                // the write buffer reports as its start.
                buffer = hWriteBuf.getBeginPtr();
				usedSize = hWriteBuf.getUsedSize();
            }

            return __r;
		}
		
		/// <summary>
		/// Writes at the buffer's current position rather than at offset zero, which is what lets
		/// the container and outer message types write this body straight after their own fields.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			/*construct the data from high version to low version*/
			if (CSGiftInvitationSetInvitationTimeReq.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				// A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION; with CURRVERSION
				// at 1, passing 0 or 7 both give 1.
				cutVer = CSGiftInvitationSetInvitationTimeReq.CURRVERSION;
			}
						
			// Rejects a cutVer below BASEVERSION; with both constants at 1, the clamp above
			// already leaves cutVer at 1 when this check runs.
			if (CSGiftInvitationSetInvitationTimeReq.BASEVERSION > cutVer) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
						__r = destBuf.writeUInt64(this.ullRoleID);
			if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __r;
			}
			
			return __r;
		}


		/// <summary>
		/// Same argument checks as pack, but usedSize is assigned from the read buffer whether or
		/// not decoding succeeded, so callers must test the returned code before relying on it.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf hReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = unpack(ref hReadBuf, cutVer);

			usedSize = hReadBuf.getUsedSize();

			return __r;
		}
		
		/// <summary>
		/// Reads into ullRoleID from the buffer's current position; any error from readUInt64 is
		/// returned unchanged and nothing further is read.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (CSGiftInvitationSetInvitationTimeReq.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationSetInvitationTimeReq.CURRVERSION;
			}
			
			if (CSGiftInvitationSetInvitationTimeReq.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
                        __r = srcBuf.readUInt64(ref this.ullRoleID);
            if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return __r;
            }
            return __r;
		}
		
		public ulong ullRoleID;
		/// <summary>
		/// Oldest cutVer this type accepts; CURRVERSION is the newest one and also the value used
		/// when cutVer is 0.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	}

	/// <summary>
	/// Response body for the set-time operation: one 32-bit dwInvitationTime and nothing else on
	/// the wire.
	/// </summary>
	public class CSGiftInvitationSetInvitationTimeRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		 public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r;
			__r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return __r;
		} 

		/// <summary>
		/// Wraps the array and delegates like the request body's byte overload; usedSize changes
		/// only when packing succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			 if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType __r = pack(ref hWriteBuf, cutVer);
			if (__r == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = hWriteBuf.getBeginPtr();
				usedSize = hWriteBuf.getUsedSize();
            }

            return __r;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			/*construct the data from high version to low version*/
			if (CSGiftInvitationSetInvitationTimeRsp.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				// When the call comes through CSGiftInvitationDataRsp, cutVer can be anywhere from
				// 1 to 366. This clamp takes any such value back to 1, so the body is always
				// encoded at its own version.
				cutVer = CSGiftInvitationSetInvitationTimeRsp.CURRVERSION;
			}
						
			if (CSGiftInvitationSetInvitationTimeRsp.BASEVERSION > cutVer) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
						__r = destBuf.writeUInt32(this.dwInvitationTime);
			if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __r;
			}
			
			return __r;
		}


		/// <summary>
		/// usedSize is set even when the read fails, so the return code decides whether
		/// dwInvitationTime holds a decoded value.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf hReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = unpack(ref hReadBuf, cutVer);

			usedSize = hReadBuf.getUsedSize();

			return __r;
		}
		
		/// <summary>
		/// Overwrites dwInvitationTime on this instance, so a response object reused across reads
		/// holds the most recently decoded time.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (CSGiftInvitationSetInvitationTimeRsp.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationSetInvitationTimeRsp.CURRVERSION;
			}
			
			if (CSGiftInvitationSetInvitationTimeRsp.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
                        __r = srcBuf.readUInt32(ref this.dwInvitationTime);
            if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return __r;
            }
            return __r;
		}
		
		public uint dwInvitationTime;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	}

	/// <summary>
	/// Container for request bodies keyed by a selector that it never writes itself. The enclosing
	/// message must store the selector and supply it again when reading. It holds one field per
	/// operation, and only the field matching the selector takes part in a given call.
	/// </summary>
	public class CSGiftInvitationDataReq 
	{
		
		/// <summary>
		/// Maps a selector to its body object, creating it on first request and caching it in the
		/// field so later calls return the same instance. For example, GIFT_INVITATION_SET_TIME
		/// always yields stSetInvitationTimeReq.
		/// </summary>
		public tsf4g_csharp_interface select(Int64 selector) 
		{
			switch (selector) 
			{
				// The int-cast case constants are widened to the Int64 selector, so a selector
				// matches only when it equals the enum value exactly.
				case (int)EmSubGiftInvitationCmd.GIFT_INVITATION_GET_INFO:
				{
					if (this.stGetInvitationInfoReq == null) 
						this.stGetInvitationInfoReq = new protocol.CSGiftInvitationGetInvitationInfoReq();
						return this.stGetInvitationInfoReq;
				}
				
				case (int)EmSubGiftInvitationCmd.GIFT_INVITATION_ACCEPT:
				{
					if (this.stAcceptInvitationReq == null) 
						this.stAcceptInvitationReq = new protocol.CSGiftInvitationAcceptInvitationReq();
						return this.stAcceptInvitationReq;
				}
				
				case (int)EmSubGiftInvitationCmd.GIFT_INVITATION_RECEIVE_GIFT:
				{
					if (this.stReceiveGiftReq == null) 
						this.stReceiveGiftReq = new protocol.CSGiftInvitationReceiveGiftReq();
						return this.stReceiveGiftReq;
				}
				
				case (int)EmSubGiftInvitationCmd.GIFT_INVITATION_SET_TIME:
				{
					if (this.stSetInvitationTimeReq == null) 
						this.stSetInvitationTimeReq = new protocol.CSGiftInvitationSetInvitationTimeReq();
						return this.stSetInvitationTimeReq;
				}
				 // A null result makes construct, pack and unpack return TDR_NO_ERROR without
				 // doing anything, so an unknown operation is encoded as an empty body.
				 default:
					return null;
			}
		}

		/// <summary>
		/// Goes through select, so this also creates the selected body if it does not exist yet; an
		/// unknown selector simply reports success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface cur = this.select(selector);
            if (null != cur)
            {
                return cur.construct();
            }
            return __r;
		}

		/// <summary>
		/// Checks that the array is non-empty and at least size long, then wraps it and delegates
		/// to the buffer overload with the same selector.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType __r = pack(selector,ref hWriteBuf, cutVer);
			if (__r == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer    = hWriteBuf.getBeginPtr();
				usedSize = hWriteBuf.getUsedSize();
            }
            return __r;
		}
		
		/// <summary>
		/// The body receives the cutVer as clamped here, and then clamps it again against its own
		/// versions.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{

			if (CSGiftInvitationDataReq.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationDataReq.CURRVERSION;
			}
						
			if (CSGiftInvitationDataReq.BASEVERSION > cutVer) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			

			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			tsf4g_csharp_interface cur = this.select(selector);
			 if (null != cur)
			 {
				// The body is written directly after whatever destBuf already holds, with no
				// length or tag, so a reader can only find the body's end by decoding it with the
				// right type.
				return cur.pack(ref destBuf, cutVer);
			 }
			 return __r;
		}

		/// <summary>
		/// usedSize is assigned even on failure, as in the body types' byte overloads.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{

			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf hReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = unpack(selector,ref hReadBuf, cutVer);

			usedSize = hReadBuf.getUsedSize();

			return __r;
		}
		/// <summary>
		/// Must be given the selector that was used for packing; a different one selects another
		/// body type, which reads the bytes by its own layout.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{


			if (CSGiftInvitationDataReq.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationDataReq.CURRVERSION;
			}
			
			if (CSGiftInvitationDataReq.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			tsf4g_csharp_interface cur = this.select(selector);
			 if (null != cur)
			 {
				return cur.unpack(ref srcBuf, cutVer);
			 }
			 return __r;
		
		}
		
		/// <summary>
		/// Each field stays null until select first asks for it. After several operations more than
		/// one may be set, and only the field matching the current selector reflects the last
		/// unpack.
		/// </summary>
		public CSGiftInvitationGetInvitationInfoReq stGetInvitationInfoReq;
		public CSGiftInvitationAcceptInvitationReq stAcceptInvitationReq;
		public CSGiftInvitationReceiveGiftReq stReceiveGiftReq;
		public CSGiftInvitationSetInvitationTimeReq stSetInvitationTimeReq;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	}

	/// <summary>
	/// Response counterpart of the request container, using the same selector values but mapping
	/// them to response bodies.
	/// </summary>
	public class CSGiftInvitationDataRsp 
	{
		
		/// <summary>
		/// Same lazily-creating, caching lookup as the request container; unmatched selectors give
		/// null, and pack or unpack then do nothing but still succeed.
		/// </summary>
		public tsf4g_csharp_interface select(Int64 selector) 
		{
			switch (selector) 
			{
				case (int)EmSubGiftInvitationCmd.GIFT_INVITATION_GET_INFO:
				{
					if (this.stGetInvitationInfoRsp == null) 
						this.stGetInvitationInfoRsp = new protocol.CSGiftInvitationGetInvitationInfoRsp();
						return this.stGetInvitationInfoRsp;
				}
				
				case (int)EmSubGiftInvitationCmd.GIFT_INVITATION_ACCEPT:
				{
					if (this.stAcceptInvitationRsp == null) 
						this.stAcceptInvitationRsp = new protocol.CSGiftInvitationAcceptInvitationRsp();
						return this.stAcceptInvitationRsp;
				}
				
				case (int)EmSubGiftInvitationCmd.GIFT_INVITATION_RECEIVE_GIFT:
				{
					if (this.stReceiveGiftRsp == null) 
						this.stReceiveGiftRsp = new protocol.CSGiftInvitationReceiveGiftRsp();
						return this.stReceiveGiftRsp;
				}
				
				case (int)EmSubGiftInvitationCmd.GIFT_INVITATION_SET_TIME:
				{
					if (this.stSetInvitationTimeRsp == null) 
						this.stSetInvitationTimeRsp = new protocol.CSGiftInvitationSetInvitationTimeRsp();
						return this.stSetInvitationTimeRsp;
				}
				 default:
					return null;
			}
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface cur = this.select(selector);
            if (null != cur)
            {
                return cur.construct();
            }
            return __r;
		}

		/// <summary>
		/// Validates array length and size, wraps the array, and writes the selected response body;
		/// usedSize is only set on success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType __r = pack(selector,ref hWriteBuf, cutVer);
			if (__r == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer    = hWriteBuf.getBeginPtr();
				usedSize = hWriteBuf.getUsedSize();
            }
            return __r;
		}
		
		/// <summary>
		/// With CURRVERSION 366, a cutVer of 0 or 500 becomes 366 and a cutVer of 200 stays 200.
		/// Each body then clamps again, and the set-time response takes any of these down to 1.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{

			if (CSGiftInvitationDataRsp.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationDataRsp.CURRVERSION;
			}
						
			if (CSGiftInvitationDataRsp.BASEVERSION > cutVer) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			

			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			tsf4g_csharp_interface cur = this.select(selector);
			 if (null != cur)
			 {
				// The error code from the body is returned as is, so the caller cannot tell a
				// container failure from a body failure.
				return cur.pack(ref destBuf, cutVer);
			 }
			 return __r;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{

			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf hReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = unpack(selector,ref hReadBuf, cutVer);

			usedSize = hReadBuf.getUsedSize();

			return __r;
		}
		/// <summary>
		/// Reads the body for the given selector in place, reusing any body instance that select
		/// already cached.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{


			if (CSGiftInvitationDataRsp.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationDataRsp.CURRVERSION;
			}
			
			if (CSGiftInvitationDataRsp.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			tsf4g_csharp_interface cur = this.select(selector);
			 if (null != cur)
			 {
				return cur.unpack(ref srcBuf, cutVer);
			 }
			 return __r;
		
		}
		
		/// <summary>
		/// As in the request container, these are created only through select and persist across
		/// calls.
		/// </summary>
		public CSGiftInvitationGetInvitationInfoRsp stGetInvitationInfoRsp;
		public CSGiftInvitationAcceptInvitationRsp stAcceptInvitationRsp;
		public CSGiftInvitationReceiveGiftRsp stReceiveGiftRsp;
		public CSGiftInvitationSetInvitationTimeRsp stSetInvitationTimeRsp;
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Larger than the request container's CURRVERSION, so cutVer values up to 366 reach the
		/// response bodies unclamped by this layer.
		/// </summary>
		public static readonly uint CURRVERSION = 366;
	}

	/// <summary>
	/// Notification container with a single selector case; every other selector, including the
	/// request and response operation codes, gets null and so encodes nothing.
	/// </summary>
	public class CSGiftInvitationDataNotify 
	{
		
		public tsf4g_csharp_interface select(Int64 selector) 
		{
			switch (selector) 
			{
				
				// This is the only value that produces a body here; the returned object is cached
				// in stAccetpInvitationNotify.
				case (int)EmSubGiftInvitationCmd.GIFT_INVITATION_GET_INFO_NOTIFY:
				{
					if (this.stAccetpInvitationNotify == null) 
						this.stAccetpInvitationNotify = new protocol.CSGiftInvitationAcceptNotify();
						return this.stAccetpInvitationNotify;
				}
				 default:
					return null;
			}
		}

		/// <summary>
		/// Creates the notification body through select if needed, then lets it run its own
		/// construct.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface cur = this.select(selector);
            if (null != cur)
            {
                return cur.construct();
            }
            return __r;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType __r = pack(selector,ref hWriteBuf, cutVer);
			if (__r == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer    = hWriteBuf.getBeginPtr();
				usedSize = hWriteBuf.getUsedSize();
            }
            return __r;
		}
		
		/// <summary>
		/// Clamps cutVer the same way as the other containers before passing it to the notification
		/// body.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{

			if (CSGiftInvitationDataNotify.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationDataNotify.CURRVERSION;
			}
						
			if (CSGiftInvitationDataNotify.BASEVERSION > cutVer) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			

			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			tsf4g_csharp_interface cur = this.select(selector);
			 if (null != cur)
			 {
				return cur.pack(ref destBuf, cutVer);
			 }
			 return __r;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{

			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf hReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = unpack(selector,ref hReadBuf, cutVer);

			usedSize = hReadBuf.getUsedSize();

			return __r;
		}
		/// <summary>
		/// A selector without a matching case reads no bytes and still returns TDR_NO_ERROR,
		/// leaving srcBuf where it was.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{


			if (CSGiftInvitationDataNotify.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationDataNotify.CURRVERSION;
			}
			
			if (CSGiftInvitationDataNotify.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			tsf4g_csharp_interface cur = this.select(selector);
			 if (null != cur)
			 {
				return cur.unpack(ref srcBuf, cutVer);
			 }
			 return __r;
		
		}
		
		public CSGiftInvitationAcceptNotify stAccetpInvitationNotify;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	}

	/// <summary>
	/// Complete gift invitation request: one signed byte chOperation followed by the body it
	/// selects. For a set-time request, that is one byte plus the eight-byte role id.
	/// </summary>
	public class CSGiftInvitationGameReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		 /// <summary>
		 /// Does not reset chOperation or stDataReq; it only reports success.
		 /// </summary>
		 public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r;
			__r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return __r;
		} 

		/// <summary>
		/// Same argument checks and write-back as the body types; on failure neither buffer nor
		/// usedSize is changed.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			 if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType __r = pack(ref hWriteBuf, cutVer);
			if (__r == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = hWriteBuf.getBeginPtr();
				usedSize = hWriteBuf.getUsedSize();
            }

            return __r;
		}
		
		/// <summary>
		/// The field order here is the wire order, and unpack reads in this same order.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			/*construct the data from high version to low version*/
			if (CSGiftInvitationGameReq.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationGameReq.CURRVERSION;
			}
						
			if (CSGiftInvitationGameReq.BASEVERSION > cutVer) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
						// The operation byte goes first so a reader knows which body type to
						// decode before reaching the body bytes.
						__r = destBuf.writeInt8(this.chOperation);
			if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __r;
			}
			
			// chOperation widens to the Int64 selector. A value with no matching case writes
			// nothing after the operation byte and still returns TDR_NO_ERROR.
			__r = this.stDataReq.pack(this.chOperation, ref destBuf, cutVer);
			if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __r;
			}
			
			return __r;
		}


		/// <summary>
		/// Decodes from the start of the array; usedSize is reported even when decoding stops with
		/// an error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf hReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = unpack(ref hReadBuf, cutVer);

			usedSize = hReadBuf.getUsedSize();

			return __r;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (CSGiftInvitationGameReq.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationGameReq.CURRVERSION;
			}
			
			if (CSGiftInvitationGameReq.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
                        // Must be read before the body, because stDataReq.unpack uses this value
                        // to choose which body type reads the following bytes.
                        __r = srcBuf.readInt8(ref this.chOperation);
            if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return __r;
            }

			// The body object cached inside stDataReq is reused, so decoding again into the same
			// request refills the same instance.
			__r = this.stDataReq.unpack(this.chOperation, ref srcBuf, cutVer);
            if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return __r;
            }

            return __r;
		}
		
		/// <summary>
		/// Serves both as an encoded field and as the selector for stDataReq in pack and unpack.
		/// </summary>
		public sbyte chOperation;
		/// <summary>
		/// Created together with the message, so pack and unpack always have a container; the
		/// bodies inside it are created lazily by select.
		/// </summary>
		public CSGiftInvitationDataReq stDataReq = new CSGiftInvitationDataReq();
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	}

	/// <summary>
	/// Complete gift invitation response: chOperation byte, 32-bit iEno, then the selected body.
	/// For a set-time response, the body is the four-byte time.
	/// </summary>
	public class CSGiftInvitationGameRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		 public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r;
			__r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return __r;
		} 

		/// <summary>
		/// Wraps the caller's array and delegates; buffer and usedSize are written back only when
		/// packing succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			 if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType __r = pack(ref hWriteBuf, cutVer);
			if (__r == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = hWriteBuf.getBeginPtr();
				usedSize = hWriteBuf.getUsedSize();
            }

            return __r;
		}
		
		/// <summary>
		/// The field order here is the wire order, and unpack reads in the same order.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			/*construct the data from high version to low version*/
			if (CSGiftInvitationGameRsp.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationGameRsp.CURRVERSION;
			}
						
			if (CSGiftInvitationGameRsp.BASEVERSION > cutVer) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
						__r = destBuf.writeInt8(this.chOperation);
			if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __r;
			}
			
						// iEno sits between the operation byte and the body, so it must be written
						// and read at this position for the body bytes to line up.
						__r = destBuf.writeInt32(this.iEno);
			if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __r;
			}
			
			// The body is chosen by chOperation, not by iEno; an unmatched operation writes
			// nothing after iEno.
			__r = this.stDataRsp.pack(this.chOperation, ref destBuf, cutVer);
			if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return __r;
			}
			
			return __r;
		}


		/// <summary>
		/// usedSize is set from the read buffer whether or not decoding succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf hReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			
			tsf4g_tdr_csharp.TdrError.ErrorType __r = unpack(ref hReadBuf, cutVer);

			usedSize = hReadBuf.getUsedSize();

			return __r;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType __r = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (CSGiftInvitationGameRsp.CURRVERSION < cutVer || cutVer == 0 ) 
			{
				cutVer = CSGiftInvitationGameRsp.CURRVERSION;
			}
			
			if (CSGiftInvitationGameRsp.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
                        // Read first so that stDataRsp can pick the matching response body after
                        // iEno.
                        __r = srcBuf.readInt8(ref this.chOperation);
            if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return __r;
            }

						// Read at the position it was written, between the operation byte and the
						// body.
						__r = srcBuf.readInt32(ref this.iEno);
            if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return __r;
            }

			// Passes this type's clamped cutVer, which can reach 366, to the container; the
			// container and then the body each clamp it again.
			__r = this.stDataRsp.unpack(this.chOperation, ref srcBuf, cutVer);
            if (__r != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return __r;
            }

            return __r;
		}
		
		/// <summary>
		/// Doubles as the selector for stDataRsp, so it must be set before packing and is filled
		/// first when unpacking.
		/// </summary>
		public sbyte chOperation;
		public int iEno;
		/// <summary>
		/// Created together with the message so the container is never null; its body fields are
		/// filled lazily through select.
		/// </summary>
		public CSGiftInvitationDataRsp stDataRsp = new CSGiftInvitationDataRsp();
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Equal to stDataRsp's CURRVERSION, so a cutVer clamped here passes through the container
		/// unchanged and is then clamped only by the body.
		/// </summary>
		public static readonly uint CURRVERSION = 366;
	}	
		


}

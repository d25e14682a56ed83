/*
 * Defines request and response messages for tasks and a seven-day task exchange, serialized with
 * the tsf4g_tdr_csharp write and read buffers. TaskReq and TaskRes write a one-byte chOp and then
 * pass it as the selector to a union class (TaskDataReq or TaskDataRes), which writes only the
 * branch that value picks. Every type first clamps the caller's cut version to CURRVERSION when it
 * is 0 or too high, and skips a versioned field when the cut version is older than that field's
 * version constant. The byte-array overloads wrap the array in a TdrWriteBuf or TdrReadBuf and
 * delegate to the buffer overloads. A reader must use the same cut version and selector as the
 * writer, or the fields shift.
 */
using System.Security.Cryptography;

namespace protocol
{
	/// <summary>
	/// Fixed record of a 16-bit nTaskID followed by an 8-bit chTaskType; it has no versioned
	/// fields, so every accepted cut version gives the same layout.
	/// </summary>
	public class TaskDataInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public TaskDataInfo()
		{
		}

		public static readonly uint BASEVERSION = 1 ;
		public static readonly uint CURRVERSION = 1 ;


		/// <summary>
		/// There is nothing to reset here; it reports success so union classes can call it
		/// uniformly through the interface.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ;

			return ret ;
		}



		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array; on success the caller's
		/// buffer is replaced by the write buffer's begin pointer and usedSize gets the bytes
		/// written, while on failure both ref arguments keep their old values.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// A cut version of 0 means "current", and any value above CURRVERSION is lowered to
			// it, so the check below compares against a value in range.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Fields are written in declaration order; unpack must read them in exactly this order
			// or every later field shifts.
			ret = destBuf.writeInt16 ((short)(this.nTaskID));
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}
			ret = destBuf.writeInt8 ((sbyte)(this.chTaskType));
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}



			return ret ;
		}

		/// <summary>
		/// Unlike pack, usedSize is assigned even when unpack fails, so the caller can see how far
		/// reading got before the error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Mirror of pack: 16-bit id then 8-bit type, returning on the first read error, with
			// the remaining fields left as they were.
			ret = srcBuf.readInt16 (ref this.nTaskID);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}
			ret = srcBuf.readInt8 (ref this.chTaskType);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}



			return ret ;
		}

		public short nTaskID;
		public sbyte chTaskType;
	}


	/// <summary>
	/// Union whose branch is chosen by the selector its owner passes in: 1 is the one-byte
	/// chIsFirstTime (only from version 94), 3 is a nested TaskDataInfo, and 4 is the one-byte
	/// chWinType. Any other selector writes and reads nothing.
	/// </summary>
	public class TaskDataReq
    {
		public TaskDataReq()
		{
		}

		public static readonly uint BASEVERSION = 1 ;
		public static readonly uint CURRVERSION = 94 ;
		/// <summary>
		/// Cut versions below 94 omit chIsFirstTime from the wire, and unpack zeroes it instead.
		/// </summary>
		public static readonly uint VERSION_chIsFirstTime = 94 ;


		/// <summary>
		/// Only struct branches are returned; the nested object is created on first use so unpack
		/// has an instance to fill. Scalar branches return null and are handled inline by the
		/// callers.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
        {
			switch (selector)
			{
			case 3:
				if(this.stTaskInfo == null)
				{
					this.stTaskInfo = new TaskDataInfo ();
				}
				return this.stTaskInfo;
			default:
				return null;
			}
        }

		/// <summary>
		/// Delegates to the nested struct for selector 3; otherwise it zeroes the scalar the
		/// selector names, and leaves everything alone for an unknown selector.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ;

			tsf4g_csharp_interface si = this.select(selector);
			if(si != null)
			{
				return si.construct() ;
			}
			if (1 == selector)
			{
				this.chIsFirstTime = (sbyte)(0) ;
			}
			else if (4 == selector)
			{
				this.chWinType = (sbyte)(0) ;
			}


			return ret ;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
			// Same wrapping as the struct overloads, with the selector passed through so only the
			// chosen branch is written.
			if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
			// Example: cutVer 0 or 200 becomes 94, while cutVer 50 stays 50 and so drops
			// chIsFirstTime below.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// When the selector names a struct branch, that struct does all the writing, and the
			// scalar cases below are skipped.
			tsf4g_csharp_interface si = this.select(selector);
			if(si != null)
			{
				return si.pack(ref destBuf, cutVer) ;
			}
			if (1 == selector)
			{
				// With selector 1 and cutVer 50 nothing is written here, so the message carries
				// only the owner's chOp byte.
				if(VERSION_chIsFirstTime <= cutVer)
                {
					ret = destBuf.writeInt8 ((sbyte)(this.chIsFirstTime));
					if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret ;
					}
                }
			}
			else if (4 == selector)
            {
				// chWinType has no version gate, so it is written for every accepted cut version.
				ret = destBuf.writeInt8 ((sbyte)(this.chWinType));
				if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret ;
				}
            }

			return ret ;
        }

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
			if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

			// usedSize reflects the bytes consumed for this single branch only, even on failure.
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// The lazily created nested object receives the decoded data, so the same instance can
			// be read across calls.
			tsf4g_csharp_interface si = this.select(selector);
			if(si != null)
			{
				return si.unpack(ref srcBuf, cutVer) ;
			}
			if (1 == selector)
			{
				// Must use the same version test as pack, or a one-byte field is read that the
				// writer never sent.
				if(VERSION_chIsFirstTime <= cutVer)
                {
					ret = srcBuf.readInt8 (ref this.chIsFirstTime);
					if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret ;
					}
				}
                else
                {
					// Zeroing here keeps an old value from surviving when the sender's version
					// predates the field.
					this.chIsFirstTime = 0 ;
                }
			}
            else if (4 == selector)
            {
				// Read unconditionally, matching the ungated write in pack.
				ret = srcBuf.readInt8 (ref this.chWinType);
				if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret ;
				}
            }

			return ret ;
        }

		public sbyte chIsFirstTime;
		public TaskDataInfo stTaskInfo;
		public sbyte chWinType;
	}


	/// <summary>
	/// Response union: selector 1 is a RoleTask list, 2 an updated single task and 3 an awarded
	/// single task. Selectors 2 and 3 share the OneTaskNotiy type but keep separate fields. Every
	/// branch is a struct, and other selectors give an empty payload.
	/// </summary>
	public class TaskDataRes
    {
		public TaskDataRes()
		{
		}

		public static readonly uint BASEVERSION = 1 ;
		public static readonly uint CURRVERSION = 590 ;
		public static readonly uint VERSION_stGetAwardOneRes = 56 ;


		/// <summary>
		/// Lazily creates the branch object so unpack always has an instance to fill for selectors
		/// 1 to 3.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
        {
			switch (selector)
			{
			case 1:
				if(this.stGetListRes == null)
				{
					this.stGetListRes = new RoleTask ();
				}
				return this.stGetListRes;
			case 2:
				if(this.stUpdateOneRes == null)
				{
					this.stUpdateOneRes = new OneTaskNotiy ();
				}
				return this.stUpdateOneRes;
			case 3:
				if(this.stGetAwardOneRes == null)
				{
					this.stGetAwardOneRes = new OneTaskNotiy ();
				}
				return this.stGetAwardOneRes;
			default:
				return null;
			}
        }

		/// <summary>
		/// Only struct branches exist, so an unknown selector changes nothing and still reports
		/// success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ;

			tsf4g_csharp_interface si = this.select(selector);
			if(si != null)
			{
				return si.construct() ;
			}

			return ret ;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
			if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

        /// <summary>
        /// All encoding is delegated to the selected struct; an unknown selector writes zero bytes
        /// and succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface si = this.select(selector);
			if(si != null)
			{
				return si.pack(ref destBuf, cutVer) ;
			}

			return ret ;
        }

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
			if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
        }

        /// <summary>
        /// An unknown selector consumes no bytes and succeeds, so a reader sees whatever follows as
        /// the next message data.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface si = this.select(selector);
			if(si != null)
			{
				return si.unpack(ref srcBuf, cutVer) ;
			}

			return ret ;
        }

		public RoleTask stGetListRes;
		public OneTaskNotiy stUpdateOneRes;
		public OneTaskNotiy stGetAwardOneRes;
	}


	/// <summary>
	/// Task request: one byte chOp, then the TaskDataReq branch chosen by that same value, so the
	/// operation code doubles as the union tag.
	/// </summary>
	public class TaskReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public TaskReq()
		{
			// Created up front because pack and unpack call into stDataReq without a null check.
			this.stDataReq = new TaskDataReq ();
		}

		public static readonly uint BASEVERSION = 1 ;
		/// <summary>
		/// Matches TaskDataReq's CURRVERSION, so a cut version clamped here passes through
		/// unchanged to the union's own clamp.
		/// </summary>
		public static readonly uint CURRVERSION = 94 ;


		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ;

			return ret ;
		}



		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// The order is fixed: the tag must precede the branch so the reader can learn the selector
		/// before decoding it.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeInt8 ((sbyte)(this.chOp));
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}

			// The signed byte is widened to long for the selector; a negative chOp matches no
			// branch, so nothing follows the tag.
			long seleted = this.chOp;
			ret = this.stDataReq.pack(seleted, ref destBuf, cutVer);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}


			return ret ;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		/// <summary>
		/// Reads chOp first and then uses the freshly read value to choose the branch, so the
		/// union's contents depend entirely on the byte just decoded.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt8 (ref this.chOp);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}

			long seleted = this.chOp;
			// The clamped cut version is forwarded so the union applies the same field gates the
			// writer used.
			ret = this.stDataReq.unpack(seleted, ref srcBuf, cutVer);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}


			return ret ;
		}

		public sbyte chOp;
		public TaskDataReq stDataReq;
	}


	/// <summary>
	/// Task response: an optional 32-bit iEno (present from version 56), then the one-byte chOp,
	/// then the TaskDataRes branch selected by chOp.
	/// </summary>
	public class TaskRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public TaskRes()
		{
			// Created up front because pack and unpack use stDataRes without a null check.
			this.stDataRes = new TaskDataRes ();
		}

		public static readonly uint BASEVERSION = 1 ;
		public static readonly uint CURRVERSION = 590 ;
		/// <summary>
		/// Below this cut version iEno is absent; unpack then sets it to 0.
		/// </summary>
		public static readonly uint VERSION_iEno = 56 ;


		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ;

			return ret ;
		}



		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Example: cutVer 40 skips iEno, so the output starts directly with chOp; cutVer 0
			// becomes 590 and writes all four bytes of iEno first.
			if(VERSION_iEno <= cutVer)
            {
				ret = destBuf.writeInt32 ((int)(this.iEno));
				if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret ;
				}
            }
			ret = destBuf.writeInt8 ((sbyte)(this.chOp));
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}

			// chOp written just above is reused as the selector, so the tag and the branch always
			// agree.
			long seleted = this.chOp;
			ret = this.stDataRes.pack(seleted, ref destBuf, cutVer);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}


			return ret ;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Same gate as pack; the two must stay in step or the reader takes chOp from inside
			// iEno.
			if(VERSION_iEno <= cutVer)
            {
				ret = srcBuf.readInt32 (ref this.iEno);
				if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret ;
				}
			}
            else
            {
				// Cleared so an older message does not leave a previous response's value in place.
				this.iEno = 0 ;
            }
			ret = srcBuf.readInt8 (ref this.chOp);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}

			long seleted = this.chOp;
			// stDataRes keeps any branch objects it created earlier, so repeated unpacking refills
			// the same instances.
			ret = this.stDataRes.unpack(seleted, ref srcBuf, cutVer);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}


			return ret ;
		}

		public int iEno;
		public sbyte chOp;
		public TaskDataRes stDataRes;
	}


	/// <summary>
	/// Union for seven-day task data: selector 1 is a SevenTaskAllInfo, 2 a single SevenTaskOne,
	/// and 3 a plain 32-bit iDay; other selectors carry nothing.
	/// </summary>
	public class SevenTaskDataRes
    {
		public SevenTaskDataRes()
		{
		}

		public static readonly uint BASEVERSION = 1 ;
		public static readonly uint CURRVERSION = 1 ;


		/// <summary>
		/// Lazily creates the struct branches; selector 3 is scalar and returns null so callers
		/// handle iDay inline.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
        {
			switch (selector)
			{
			case 1:
				if(this.stAll == null)
				{
					this.stAll = new SevenTaskAllInfo ();
				}
				return this.stAll;
			case 2:
				if(this.stUpdate == null)
				{
					this.stUpdate = new SevenTaskOne ();
				}
				return this.stUpdate;
			default:
				return null;
			}
        }

		/// <summary>
		/// Struct branches reset themselves; for selector 3 iDay is zeroed, and other selectors
		/// change nothing.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ;

			tsf4g_csharp_interface si = this.select(selector);
			if(si != null)
			{
				return si.construct() ;
			}
			if (3 == selector)
			{
				this.iDay = (int)(0) ;
			}


			return ret ;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
			if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

        /// <summary>
        /// The scalar branch is written only when select returned null, which for a known selector
        /// means selector 3.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface si = this.select(selector);
			if(si != null)
			{
				return si.pack(ref destBuf, cutVer) ;
			}
			if (3 == selector)
			{
				// iDay has no version gate and is always four bytes, given an accepted cut
				// version.
				ret = destBuf.writeInt32 ((int)(this.iDay));
				if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret ;
				}
			}

			return ret ;
        }

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
			if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
        }

        /// <summary>
        /// Mirror of pack: the struct branch decodes itself, or iDay is read for selector 3.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface si = this.select(selector);
			if(si != null)
			{
				return si.unpack(ref srcBuf, cutVer) ;
			}
			if (3 == selector)
			{
				ret = srcBuf.readInt32 (ref this.iDay);
				if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret ;
				}
			}

			return ret ;
        }

		public SevenTaskAllInfo stAll;
		public SevenTaskOne stUpdate;
		public int iDay;
	}


	/// <summary>
	/// Seven-day task request: one byte chOp followed by a 32-bit iDay. Here chOp selects no
	/// branch, so both fields are always present.
	/// </summary>
	public class CSSevenTaskReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public CSSevenTaskReq()
		{
		}

		public static readonly uint BASEVERSION = 1 ;
		public static readonly uint CURRVERSION = 1 ;


		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ;

			return ret ;
		}



		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// With both versions at 1, any cut version is clamped to 1 and the layout never changes.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeInt8 ((sbyte)(this.chOp));
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}
			// iDay is written regardless of chOp, unlike the tagged requests above.
			ret = destBuf.writeInt32 ((int)(this.iDay));
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}



			return ret ;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size) ;
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		/// <summary>
		/// Reads chOp then iDay in the same order pack wrote them; a failure on iDay leaves chOp
		/// already updated.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt8 (ref this.chOp);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}
			ret = srcBuf.readInt32 (ref this.iDay);
			if(ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret ;
			}



			return ret ;
		}

		public sbyte chOp;
		public int iDay;
	}
}

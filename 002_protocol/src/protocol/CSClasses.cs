/*
 * Defines match messages as classes with public fields. Each class packs itself into a byte buffer
 * and unpacks from one using the tsf4g_tdr_csharp writer and reader. Each direction has two entry
 * points. A byte-array overload checks the array, wraps it in a TdrWriteBuf or TdrReadBuf and
 * calls the buffer overload. The buffer overload writes or reads the fields in declaration order
 * and stops at the first error code. The cutVer argument picks the layout: 0, or anything above
 * CURRVERSION, means the newest layout, and a field tagged with a VERSION_ constant takes part
 * only once cutVer reaches that constant. Sender and receiver must share the field order and the
 * cutVer, or bytes land in the wrong fields.
 */
namespace protocol
{
	/// <summary>
	/// Carries a pickup id and a character id. The packed form is the 32-bit iPickupId followed by
	/// the 16-bit wCharacterId, six bytes in all. There are no version-gated fields, since
	/// BASEVERSION and CURRVERSION are both 1.
	/// </summary>
	public class CSMatchGainPickupNotify : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable
	{
		public CSMatchGainPickupNotify()
		{
		}
		/// <summary>
		/// BASEVERSION is the lowest cutVer this layout accepts and CURRVERSION the highest. Both
		/// pack and unpack clamp cutVer against them before touching any field.
		/// </summary>
		public static readonly uint BASEVERSION = (uint)(1);
		public static readonly uint CURRVERSION = (uint)(1);

		/// <summary>
		/// Declaration order here matches the write and read order below. Reordering these fields
		/// or changing their types changes the wire layout, and peers built from the old layout
		/// will then misread it.
		/// </summary>
		public int iPickupId;
		public ushort wCharacterId;

		/// <summary>
		/// 构造函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			// Sets no fields and returns TDR_NO_ERROR. Fields keep the C# default of zero until
			// they are assigned or unpacked.
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// A null or empty array, or a size larger than the array, returns
			// TDR_ERR_INVALID_BUFFER_PARAMETER before anything is written. A size smaller than the
			// array is accepted and is the span handed to the writer.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// The caller's array reference and usedSize are updated only on success. After any
				// error both keep their old values, so usedSize says nothing about a failed call.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    // A cutVer of 0 means the newest layout, and a cutVer above CURRVERSION is pulled
			    // down to it. For example, cutVer 0 and cutVer 5 both become 1 here.
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    // Returns before any byte is written, so a rejected cutVer leaves destBuf
			    // untouched.
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Each write returns an error code that ends packing at once. A failure on the second
			// field leaves the first field already in destBuf, and the byte-array overload then
			// leaves usedSize as it was.
			ret = destBuf.writeInt32(this.iPickupId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt16(this.wCharacterId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			return ret;
		}

		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Uses the same array checks as packing. A rejected array returns before usedSize is
			// set.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf  srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Unlike packing, usedSize is set whether or not unpacking succeeded. After an error
			// it reports how far the reader got, not the size of a whole record.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads mirror the write order and widths: the 32-bit id first, then the 16-bit id. On
			// an error, fields read before it already hold new values, while later fields keep
			// whatever they held before.
			ret = srcBuf.readInt32(ref this.iPickupId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readUInt16(ref this.wCharacterId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			return ret;
		}
		
	}
	
	
	/// <summary>
	/// Carries only a pickup id. Its packed form is a single 32-bit iPickupId, four bytes, with the
	/// same version range of 1 as the class above.
	/// </summary>
	public class CSMatchDestroyPickupNotify : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable
	{
		public CSMatchDestroyPickupNotify()
		{
		}
		public static readonly uint BASEVERSION = (uint)(1);
		public static readonly uint CURRVERSION = (uint)(1);

		public int iPickupId;
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a null or empty array, or a size beyond the array's length, before building
			// the writer.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// On success, the array reference is reassigned from the writer and usedSize is
				// set. Both stay unchanged after an error.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    // Any cutVer of 0, or above 1, is normalised to 1, the only layout this class has.
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// This is the only field, so a failed write returns its error code directly and
			// nothing else is packed.
			ret = destBuf.writeInt32(this.iPickupId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			return ret;
		}

		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf  srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is set even when the read failed, reporting the bytes consumed up to the
			// error.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads back the single field packed above. Any error from the reader is passed to the
			// caller unchanged.
			ret = srcBuf.readInt32(ref this.iPickupId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			return ret;
		}
		
	}
	
	
	/// <summary>
	/// Carries a widget id and three int timing values. All four are 32-bit and are written
	/// unconditionally, giving a fixed 16-byte packed form at version 1.
	/// </summary>
	public class CSMatchDynamicColliderNotify : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable
	{
		public CSMatchDynamicColliderNotify()
		{
		}
		public static readonly uint BASEVERSION = (uint)(1);
		public static readonly uint CURRVERSION = (uint)(1);

		/// <summary>
		/// The four fields are packed in declaration order. iOpenTime, iOpenDuration and
		/// iOpenInterval are plain ints, and this class fixes no unit or range for them.
		/// </summary>
		public int iWidgetId;
		public int iOpenTime;
		public int iOpenDuration;
		public int iOpenInterval;
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Array and size checks match the other classes. A failure here returns before the
			// writer exists.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    // With CURRVERSION at 1, every cutVer ends up as 1 after this step.
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Writing stops at the first failing field, so a short buffer can leave only some of
			// the 16 bytes written.
			ret = destBuf.writeInt32(this.iWidgetId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iOpenTime);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iOpenDuration);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iOpenInterval);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			return ret;
		}

		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf  srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Reports the bytes the reader consumed, including after an error partway through the
			// four fields.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads must follow the write order exactly. All four fields share one width, so
			// swapping two of them would still unpack without an error code but would put values
			// into the wrong members.
			ret = srcBuf.readInt32(ref this.iWidgetId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iOpenTime);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iOpenDuration);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iOpenInterval);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			return ret;
		}
		
	}
	
	
	/// <summary>
	/// Its layout grew over versions. The fields up to chIsFriend exist from version 1, while
	/// iInstGID and iDefence join at version 523, which is also CURRVERSION. The packed size is 23
	/// bytes (2 + 5×4 + 1) below cutVer 523 and 31 bytes with the two newer fields.
	/// </summary>
	public class CSMatchPawnBornReq : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable
	{
		public CSMatchPawnBornReq()
		{
		}
		public static readonly uint BASEVERSION = (uint)(1);
		public static readonly uint CURRVERSION = (uint)(523);
		/// <summary>
		/// Each VERSION_ constant is the lowest cutVer at which its field is on the wire. Adding a
		/// newer field needs a new constant, a higher CURRVERSION, and matching gated blocks in
		/// both pack and unpack.
		/// </summary>
		public static readonly uint VERSION_iInstGID = (uint)(523);
		public static readonly uint VERSION_iDefence = (uint)(523);

		public ushort wPawnId;
		public int iPawnType;
		public int iResID;
		public int iLevel;
		public int iTeamNum;
		public int iHp;
		/// <summary>
		/// chIsFriend is a signed byte and is packed as a single byte through writeInt8, which is
		/// why the base layout has an odd length.
		/// </summary>
		public sbyte chIsFriend;
		public int iInstGID;
		public int iDefence;
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a null or empty array, or a size beyond its length, with
			// TDR_ERR_INVALID_BUFFER_PARAMETER.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    // With CURRVERSION at 523, cutVer 0 and cutVer 900 both become 523 and produce the
			    // full 31-byte layout, while cutVer 200 stays 200.
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeUInt16(this.wPawnId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iPawnType);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iResID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iLevel);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iTeamNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iHp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt8(this.chIsFriend);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// Written only when cutVer is at least 523. For cutVer 200, this block and the next
			// are skipped and the record ends after chIsFriend.
			if(VERSION_iInstGID <= cutVer)
			{
			ret = destBuf.writeInt32(this.iInstGID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			}
			// Uses the same threshold as iInstGID, so under the current constants the two newer
			// fields are either both present or both absent.
			if(VERSION_iDefence <= cutVer)
			{
			ret = destBuf.writeInt32(this.iDefence);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			}
			return ret;
		}

		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf  srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Set even after a failed read. For a full record at cutVer 523 it comes out as 31.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    // Clamping must match the packing side exactly, or the two sides disagree on
			    // whether the gated fields exist.
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The seven base fields are read unconditionally, in the same order and widths as
			// written.
			ret = srcBuf.readUInt16(ref this.wPawnId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iPawnType);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iResID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iLevel);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iTeamNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iHp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt8(ref this.chIsFriend);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// The reader must use the same cutVer as the writer. Data packed at 523 but unpacked
			// at 200 leaves the last eight bytes unread. Data packed at 200 but unpacked at 523
			// tries to read eight bytes the record does not contain.
			if(VERSION_iInstGID <= cutVer)
			{
			ret = srcBuf.readInt32(ref this.iInstGID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			}
			else
			{
				// When the field is absent for this cutVer, it is reset to 0 rather than keeping a
				// value from an earlier unpack into the same object.
				this.iInstGID = 0;
			}
			if(VERSION_iDefence <= cutVer)
			{
			ret = srcBuf.readInt32(ref this.iDefence);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			}
			else
			{
				// Zeroed for the same reason as iInstGID, since both share the 523 threshold.
				this.iDefence = 0;
			}
			return ret;
		}
		
	}
	
	
	/// <summary>
	/// Has the same base fields and order as the request above, but is fixed at version 1 with no
	/// gated fields, so it always packs to 23 bytes. Below cutVer 523 the two layouts coincide byte
	/// for byte; from 523 the request adds eight bytes this class never reads.
	/// </summary>
	public class CSMatchPawnBornNotify : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable
	{
		public CSMatchPawnBornNotify()
		{
		}
		public static readonly uint BASEVERSION = (uint)(1);
		public static readonly uint CURRVERSION = (uint)(1);

		/// <summary>
		/// Order and widths match the first seven fields of CSMatchPawnBornReq: a 16-bit id, five
		/// 32-bit ints and a one-byte flag.
		/// </summary>
		public ushort wPawnId;
		public int iPawnType;
		public int iResID;
		public int iLevel;
		public int iTeamNum;
		public int iHp;
		public sbyte chIsFriend;
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a null or empty array, or a size beyond its length, before any writing
			// starts.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    // CURRVERSION is 1 here, so any cutVer is normalised to 1 and no field is ever
			    // skipped.
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Each write is checked in turn. The first failure is returned and the remaining
			// fields are not written.
			ret = destBuf.writeUInt16(this.wPawnId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iPawnType);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iResID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iLevel);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iTeamNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iHp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// chIsFriend goes through writeInt8 and is the last and only one-byte field of the
			// record.
			ret = destBuf.writeInt8(this.chIsFriend);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			return ret;
		}

		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf  srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Reports the bytes consumed, 23 after a complete read, or fewer if a read failed
			// partway.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads mirror the seven writes above. A failure leaves the earlier fields updated and
			// the later ones unchanged.
			ret = srcBuf.readUInt16(ref this.wPawnId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iPawnType);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iResID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iLevel);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iTeamNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iHp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt8(ref this.chIsFriend);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			return ret;
		}
		
	}
	
	
	/// <summary>
	/// Carries pawn stats. The base layout has seven fields, 26 bytes (2 + 6×4).
	/// iMainWeaponKickbackMax and iSubWeaponKickbackMax are added from version 675, which is
	/// CURRVERSION, for 34 bytes.
	/// </summary>
	public class CSMatchPawnDiedReq : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable
	{
		public CSMatchPawnDiedReq()
		{
		}
		public static readonly uint BASEVERSION = (uint)(1);
		public static readonly uint CURRVERSION = (uint)(675);
		public static readonly uint VERSION_iMainWeaponKickbackMax = (uint)(675);
		public static readonly uint VERSION_iSubWeaponKickbackMax = (uint)(675);

		public ushort wPawnId;
		public int iResID;
		public int iMaxHp;
		public int iMaxMoveSpeed;
		public int iWeaponResId;
		public int iDefence;
		/// <summary>
		/// dwLastAIUpdateTime is the only unsigned 32-bit field, and it goes through writeUInt32
		/// and readUInt32 to match its type.
		/// </summary>
		public uint dwLastAIUpdateTime;
		public int iMainWeaponKickbackMax;
		public int iSubWeaponKickbackMax;
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// The array and size checks are identical to the other classes and return before the
			// writer is built.
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// 打包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    // cutVer 0 or 1000 becomes 675 and packs all nine fields, while cutVer 600 stays
			    // 600 and packs only the first seven.
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeUInt16(this.wPawnId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iResID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iMaxHp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iMaxMoveSpeed);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iWeaponResId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iDefence);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// The last unconditional field. Everything after it depends on cutVer.
			ret = destBuf.writeUInt32(this.dwLastAIUpdateTime);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// Both kickback fields share the 675 threshold, so at cutVer 674 or lower neither is
			// written.
			if(VERSION_iMainWeaponKickbackMax <= cutVer)
			{
			ret = destBuf.writeInt32(this.iMainWeaponKickbackMax);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			}
			if(VERSION_iSubWeaponKickbackMax <= cutVer)
			{
			ret = destBuf.writeInt32(this.iSubWeaponKickbackMax);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			}
			return ret;
		}

		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf  srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// After a full read at cutVer 675 this is 34, and at a lower cutVer it is 26.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// 解包函数
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			//检查CutVer
			if(0 == cutVer || CURRVERSION < cutVer)
			{
			    // Must clamp exactly as packing does so both sides agree on whether the kickback
			    // fields are present.
			    cutVer = CURRVERSION;
			} 

			//检查Version是否在CutVer范围内
			if(BASEVERSION > cutVer)
			{
			    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = srcBuf.readUInt16(ref this.wPawnId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iResID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iMaxHp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iMaxMoveSpeed);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iWeaponResId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iDefence);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readUInt32(ref this.dwLastAIUpdateTime);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// Reading with a lower cutVer than the writer used leaves the eight kickback bytes
			// unconsumed, so usedSize in the byte-array overload comes out 26 instead of 34.
			if(VERSION_iMainWeaponKickbackMax <= cutVer)
			{
			ret = srcBuf.readInt32(ref this.iMainWeaponKickbackMax);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			}
			else
			{
				// Reset to 0 when absent, so an object reused for several unpacks does not carry
				// the previous message's value.
				this.iMainWeaponKickbackMax = 0;
			}
			if(VERSION_iSubWeaponKickbackMax <= cutVer)
			{
			ret = srcBuf.readInt32(ref this.iSubWeaponKickbackMax);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			}
			else
			{
				// Zeroed alongside iMainWeaponKickbackMax, since both depend on the same version
				// threshold.
				this.iSubWeaponKickbackMax = 0;
			}
			return ret;
		}
		
	}

}

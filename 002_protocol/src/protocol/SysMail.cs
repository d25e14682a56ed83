/*
 * Defines the in-memory mail record and its wire encoding: MemMail writes a signed type byte, then
 * a MemMailData union chosen by that byte, then an id, an attachment count and that many
 * AttachData entries. The type byte is both a field and the selector for the union, so a reader
 * must decode it first to know which union bytes follow. Cut versions flow from MemMail down to
 * each AttachData, where version 28 decides whether the two parameter fields are present. They
 * also flow into MemMailData, which clamps them to its own version 1.
 */
using tsf4g_tdr_csharp;

namespace protocol 
{
	/// <summary>
	/// A resource attachment whose id and count always travel, while the two parameters travel only
	/// at cut version 28 or later, so each entry is 16 bytes at version 28 and 8 bytes below it.
	/// </summary>
	public class AttachData : tsf4g_csharp_interface, IPackable, IUnpackable{
		public int iResId;
		public int iResNum;
		public int iParam1;
		public int iParam2;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 28;
		public static readonly uint VERSION_iParam1 = 28;
		public static readonly uint VERSION_iParam2 = 28;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf,cutVer);
			if(TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}			

			return ret;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			ret = destBuf.writeInt32(iResId);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32(iResNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// Writer and reader must use the same cut version: packing at 28 and unpacking at 27
			// would leave iParam1 and iParam2 unread and shift every later field.
			if(VERSION_iParam1 <= cutVer)
			{
				ret = destBuf.writeInt32(iParam1);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			if(VERSION_iParam2 <= cutVer)
			{
				ret = destBuf.writeInt32(iParam2);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			

			ret = srcBuf.readInt32(ref iResId);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iResNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			if(VERSION_iParam1 <= cutVer)
			{
				ret = srcBuf.readInt32(ref iParam1);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Older layouts carry no parameters, so they are zeroed instead of keeping values
				// from an earlier unpack.
				iParam1 = 0;
			}

			if(VERSION_iParam2 <= cutVer)
			{
				ret = srcBuf.readInt32(ref iParam2);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				iParam2 = 0;
			}
			
			return ret;
		}

	}
	/// <summary>
	/// A union with only scalar members, where select always returns null so every selector falls
	/// to the switches below; selector 1 carries an 8-byte unsigned id, 2 a 4-byte int, 3 and 4 one
	/// byte each, and any other value writes or reads nothing while returning TDR_NO_ERROR.
	/// </summary>
	public class MemMailData{
		public ulong ullFriendID;
		public int iActivityID;
		public byte bNotuse1;
		public byte bNotuse2;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;


		public tsf4g_csharp_interface select(long selector)
		{
			return null;
		}

		public TdrError.ErrorType construct(long selector)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface selected = select(selector);
			if (null != selected)
			{
				return selected.construct();
			}
			switch(selector)
			{
				case 1:
					this.ullFriendID = 0;
					break;
				case 2:
					this.iActivityID = 0;
					break;
				case 3:
					this.bNotuse1 = 0;
					break;
				case 4:
					this.bNotuse2 = 0;
					break;
			}

			return ret;
		}

		public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType ret = this.pack(selector, ref destBuf, cutVer);

			if(TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			// CURRVERSION is 1 here, so a cut version MemMail passes down, such as 28, becomes 1
			// for this union.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface selected = select(selector);
			if (null != selected)
			{
				return selected.pack(ref destBuf, cutVer);
			}

			switch(selector)
			{
				case 1:
					ret = destBuf.writeUInt64(ullFriendID);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 2:
					ret = destBuf.writeInt32(iActivityID);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 3:
					ret = destBuf.writeUInt8(bNotuse1);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 4:
					ret = destBuf.writeUInt8(bNotuse2);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
			}
		
			return ret;
		}

		public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(selector, ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface selected = select(selector);
			if (null != selected)
			{
				return selected.unpack(ref srcBuf, cutVer);
			}

			switch(selector)
			{
				case 1:
					ret = srcBuf.readUInt64(ref ullFriendID);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 2:
					ret = srcBuf.readInt32(ref iActivityID);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 3:
					ret = srcBuf.readUInt8(ref bNotuse1);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 4:
					ret = srcBuf.readUInt8(ref bNotuse2);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
			}
		
			return ret;
		}

	}
	/// <summary>
	/// Attachment slots are fixed at 10 by the constructor, but unpack swaps in an array sized to
	/// the decoded count.
	/// </summary>
	public class MemMail : tsf4g_csharp_interface, IPackable, IUnpackable{
		public sbyte chMailType;
		public MemMailData stMailData = new MemMailData();
		public int iID;
		public sbyte chAttachNum;
		public AttachData[] astAttachList = new AttachData[10];
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 28;

		public MemMail()
		{
			for(int i=0; i<10; ++i)
			{
				astAttachList[i] = new AttachData();
			}
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}

		/// <summary>
		/// A null, empty or too-small array is rejected before any write, and buffer and usedSize
		/// change only when packing succeeds.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf,cutVer);
			if(TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}			

			return ret;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			ret = destBuf.writeInt8(chMailType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		
			// The type byte just written doubles as the union selector, so a type of 2 writes
			// iActivityID, while a type outside 1 to 4 adds no union bytes at all.
			long stMailData_selector = chMailType;
			ret = this.stMailData.pack(stMailData_selector, ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32(iID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt8(chAttachNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// The count must lie in 0 to 10 and fit the current array; after an unpack that
			// produced 3 entries, raising chAttachNum to 5 and packing again gives
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			if(0 > chAttachNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(10 < chAttachNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (astAttachList.Length < chAttachNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first chAttachNum entries are written; for type 2, three attachments and
			// cut version 28 the record is 1 + 4 + 4 + 1 + 3 x 16 = 58 bytes.
			for(uint i=0; i<chAttachNum; ++i)
			{
				ret = astAttachList[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
				
			}
			
			return ret;
		}
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			

			// Each read stops at the first error, leaving the fields read so far updated and the
			// later ones as they were.
			ret = srcBuf.readInt8(ref chMailType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		
			// Reading mirrors packing: the decoded type selects which union member is read, so if
			// writer and reader disagree on chMailType, everything after it is misread.
			long stMailData_selector = chMailType;
			ret = this.stMailData.unpack(stMailData_selector, ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt8(ref chAttachNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// Range checks run before allocation, so a negative count or one above 10 never sizes
			// the new array.
			if(0 > chAttachNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(10 < chAttachNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Replaces the array with exactly chAttachNum fresh entries and discards earlier
			// attachments; with a count of 0 the list becomes empty.
			astAttachList = new AttachData[chAttachNum];
			for(uint i = 0; i <chAttachNum; ++i)
			{
				astAttachList[i] = new AttachData();
			}

			for(uint i=0; i<chAttachNum; ++i)
			{
				ret = astAttachList[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
				
			}
			
			return ret;
		}

	}
}

/*
 * Converts multiplayer PvE settlement, revive and all-dead message objects to and from TDR binary
 * buffers. Every class works the same way: a byte-array overload checks the buffer, wraps it in a
 * TdrWriteBuf or TdrReadBuf, and hands it to the buffer overload. That overload clamps cutVer to
 * the class's version range, then writes or reads the fields in one fixed order. Fields added
 * after the base version are written only when cutVer reaches their version, and are zeroed on
 * unpack when it does not. MultiPveEndSettleItem sits inside CSMultiPveEndSettleNotify, and each
 * item in turn packs MultiPropItem entries, so one cutVer flows down through all three levels.
 */
namespace protocol {
	/// <summary>
	/// One settlement record. On the wire it is a uint16, five int32 values, a counted run of
	/// MultiPropItem entries and, at cutVer 275 or above, one more int32. The element count travels
	/// as the last int32 before the entries, so the reader knows how many to read.
	/// </summary>
	public class MultiPveEndSettleItem : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Twelve slots are filled in advance so pack can run with any count from 0 to 12 without a
		/// VAR_ARRAY_CONFLICT. Unpack replaces this array with one sized to the count it receives,
		/// so after an unpack the Length may be less than 12.
		/// </summary>
		public MultiPveEndSettleItem()
		{
			astMultiPropInfo = new MultiPropItem[12];
			for (int i=0; i<12; ++i)
			{
				astMultiPropInfo[i] = new MultiPropItem();
			}
		}

		/// <summary>
		/// BASEVERSION is the lowest cutVer accepted. CURRVERSION is the value used when the caller
		/// passes 0 or anything larger.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 275;

		public ushort wCharacterId;
		public int iTotalScore;
		public int iTotalDamage;
		public int iExp;
		public int iGoldNum;
		/// <summary>
		/// Number of astMultiPropInfo entries actually serialized, not the array length. Pack and
		/// unpack both reject values below 0 or above 12.
		/// </summary>
		public int iPropSubLvlCnt;
		public MultiPropItem[] astMultiPropInfo;

		/// <summary>
		/// iNegativeFightFlag exists on the wire only when the effective cutVer is at least 275.
		/// For example, with cutVer 274 pack leaves it out and unpack sets it to 0.
		/// </summary>
		public static readonly uint VERSION_iNegativeFightFlag = 275;
		public int iNegativeFightFlag;

		/// <summary>
		/// Returns success without touching any field, so it does not reset an instance for reuse.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		
		/// <summary>
		/// Only the first size bytes of buffer are wrapped. The caller's buffer and usedSize are
		/// updated only when packing succeeds, so after an error usedSize still holds whatever the
		/// caller passed in.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				// The ref buffer is reassigned to the write buffer's begin pointer. Callers should
				// keep using this reference after the call, not the array they passed in.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Writes the fields in declaration order. The first write or check that fails returns its
		/// error at once, and nothing after it is written. The unpack overload must read in this
		/// exact order.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer ) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// Clamps cutVer. For example, 0 becomes 275, 300 becomes 275, and 200 stays 200; at
			// 200 the trailing flag is then skipped.
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt16(wCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iTotalScore);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iTotalDamage);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iExp);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iGoldNum);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iPropSubLvlCnt);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// These range checks mirror the ones in unpack. Unpack rejects any count outside
			// 0..12, so a larger count here could never be read back.
			if (0 > iPropSubLvlCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (12 < iPropSubLvlCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// The array must hold at least the count. For example, after an unpack that received 3
			// entries the array has Length 3; setting the count to 5 and packing then returns
			// VAR_ARRAY_CONFLICT until the array is replaced.
			if(astMultiPropInfo.Length < iPropSubLvlCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Each entry is packed with the already clamped cutVer, so every nested entry uses the
			// same version cut as this record.
			for (int i = 0; i < iPropSubLvlCnt; ++i)
			{ 
				iRet = astMultiPropInfo[i].pack(ref destBuf, cutVer );
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			// Version-gated fields come after all base fields, so a reader at an older cutVer
			// stops reading before them.
			if (VERSION_iNegativeFightFlag <= cutVer)
			{
				iRet = destBuf.writeInt32(iNegativeFightFlag);
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}	
			return iRet;
		}

		
		/// <summary>
		/// Unlike pack, usedSize is set even when unpack fails, and then reports how many bytes
		/// were consumed before the error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads fields in the same order pack writes them. Reordering either side would shift
		/// every later field. On failure, fields read before the error keep their new values and
		/// later fields keep their old ones.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) 
		{	
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}
			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readUInt16(ref wCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iTotalScore);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iTotalDamage);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iExp);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iGoldNum);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iPropSubLvlCnt);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The count is checked before any allocation, so a negative or oversized value on the
			// wire returns an error instead of reaching the array constructor.
			if (0 > iPropSubLvlCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (12 < iPropSubLvlCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Each unpack builds a fresh array with exactly count slots and new elements, so no
			// entry from an earlier message survives. The 12-slot array from the constructor is
			// discarded.
			astMultiPropInfo = new MultiPropItem[iPropSubLvlCnt];
			for (int i=0; i<iPropSubLvlCnt; ++i)
			{
				astMultiPropInfo[i] = new MultiPropItem();
			}
			// Entries are filled in order. If one fails, the entries before it are already filled
			// and the ones after it stay default-constructed.
			for (int i = 0; i < iPropSubLvlCnt; ++i)
			{
				iRet = astMultiPropInfo[i].unpack(ref srcBuf, cutVer );
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (VERSION_iNegativeFightFlag <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iNegativeFightFlag);
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				// Cleared explicitly because the field is not on the wire at this cutVer;
				// otherwise a value from an earlier unpack into the same object would remain.
				iNegativeFightFlag = 0;
			}
			
			return iRet;
		}
	}


	/// <summary>
	/// Top-level settlement message: three scalar fields, then 0 to 5 MultiPveEndSettleItem records
	/// counted by iPlayerCount, then iBattleId when cutVer is at least 257. Each record writes
	/// itself into the same buffer, directly after the one before it.
	/// </summary>
	public class CSMultiPveEndSettleNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public CSMultiPveEndSettleNotify()
		{
			// Five slots are filled in advance so pack accepts any count up to 5. Unpack swaps in
			// an array of exactly iPlayerCount records.
			astMultiPveEndSettleItems = new MultiPveEndSettleItem[5];
			for (int i=0; i<5; ++i)
			{
				astMultiPveEndSettleItems[i] = new MultiPveEndSettleItem();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 275;

		public sbyte chEndStatus;
		public int iFailReason;
		/// <summary>
		/// Count of records in astMultiPveEndSettleItems that go on the wire. It must be between 0
		/// and 5 and no more than the array length.
		/// </summary>
		public int iPlayerCount;
		public MultiPveEndSettleItem[] astMultiPveEndSettleItems;

		/// <summary>
		/// The battle id starts at version 257, below this class's CURRVERSION of 275. With cutVer
		/// 260, the message carries iBattleId, but each nested record leaves out its flag, which
		/// needs 275.
		/// </summary>
		public static readonly uint VERSION_iBattleId = 257;
		public int iBattleId;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Same flow as the record pack: clamp the version, write the scalars, validate the count,
		/// pack each record, then the gated trailing field.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer ) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt8(chEndStatus);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iFailReason);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iPlayerCount);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// Count checks run before any record is packed. A bad count therefore stops the
			// message before any nested data is written.
			if (0 > iPlayerCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (5 < iPlayerCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if(astMultiPveEndSettleItems.Length < iPlayerCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < iPlayerCount; ++i)
			{ 
				// The clamped cutVer is passed on. Each record clamps it again against its own
				// CURRVERSION, which is also 275 here, so the value does not change.
				iRet = astMultiPveEndSettleItems[i].pack(ref destBuf, cutVer );
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (VERSION_iBattleId <= cutVer)
			{
				iRet = destBuf.writeInt32(iBattleId);
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}	
			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads fields in the same order pack writes them. Each record consumes its own
		/// variable-length bytes from srcBuf, so the battle id is found only after all records
		/// parse correctly.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) 
		{	
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}
			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt8(ref chEndStatus);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iFailReason);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iPlayerCount);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (0 > iPlayerCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (5 < iPlayerCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Rebuilt at exactly the received count, replacing the five preallocated records, so
			// the array Length matches iPlayerCount after a successful unpack.
			astMultiPveEndSettleItems = new MultiPveEndSettleItem[iPlayerCount];
			for (int i=0; i<iPlayerCount; ++i)
			{
				astMultiPveEndSettleItems[i] = new MultiPveEndSettleItem();
			}
			// A failure in record i leaves records before i filled and records after i freshly
			// constructed. The caller should treat the whole object as incomplete.
			for (int i = 0; i < iPlayerCount; ++i)
			{
				iRet = astMultiPveEndSettleItems[i].unpack(ref srcBuf, cutVer );
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (VERSION_iBattleId <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iBattleId);
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				// Zeroed when cutVer is below 257 so a reused instance does not keep a battle id
				// from an earlier message.
				iBattleId = 0;
			}
			
			return iRet;
		}
	}


	/// <summary>
	/// Fixed-layout request of two uint16 values and one int32, with no counted or version-gated
	/// fields.
	/// </summary>
	public class CSMultiPveReliveReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public CSMultiPveReliveReq()
		{
		}

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// With CURRVERSION equal to BASEVERSION, every cutVer clamps to 1. For example, passing
		/// 275 packs the same three fields as passing 1.
		/// </summary>
		public static readonly uint CURRVERSION = 1;

		public ushort wCharacterId;
		public ushort wRebornCharacterId;
		public int iResType;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Writes the three fields in order and stops at the first write error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer ) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt16(wCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt16(wRebornCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iResType);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads the three fields in pack order. On error, fields already read keep their new
		/// values.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) 
		{	
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}
			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readUInt16(ref wCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readUInt16(ref wRebornCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iResType);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}
	}


	/// <summary>
	/// Response with an int32, a uint16 and two int32 values, plus iReliveCanUseCnt when cutVer is
	/// at least 220.
	/// </summary>
	public class CSMultiPveReliveRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public CSMultiPveReliveRsp()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 220;

		public int iErrNo;
		public ushort wCharacterId;
		public int iResType;
		public int iResCount;

		/// <summary>
		/// With cutVer 213, pack leaves out iReliveCanUseCnt and unpack sets it to 0. With cutVer 0
		/// or 220 and above, it is written and read.
		/// </summary>
		public static readonly uint VERSION_iReliveCanUseCnt = 220;
		public int iReliveCanUseCnt;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Base fields are written first and the gated field last, so an older cutVer simply ends
		/// the message earlier.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer ) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32(iErrNo);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt16(wCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iResType);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iResCount);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			if (VERSION_iReliveCanUseCnt <= cutVer)
			{
				iRet = destBuf.writeInt32(iReliveCanUseCnt);
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}	
			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads the base fields in pack order, then the gated field if cutVer allows it.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) 
		{	
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}
			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iErrNo);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readUInt16(ref wCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iResType);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readInt32(ref iResCount);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			if (VERSION_iReliveCanUseCnt <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iReliveCanUseCnt);
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				// Reset so a reused instance does not carry a count from an earlier, newer
				// message.
				iReliveCanUseCnt = 0;
			}
			
			return iRet;
		}
	}


	/// <summary>
	/// Two uint16 values in a fixed order. Its version range is 1..1, so cutVer has no effect on
	/// the layout.
	/// </summary>
	public class CSMultiPveReliveNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public CSMultiPveReliveNotify()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public ushort wCharacterId;
		public ushort wReliveCharacterId;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Writes both ids and stops at the first error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer ) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt16(wCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt16(wReliveCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads both ids in pack order. If the second read fails, the first id is already
		/// overwritten.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) 
		{	
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}
			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readUInt16(ref wCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			iRet = srcBuf.readUInt16(ref wReliveCharacterId);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}
	}


	/// <summary>
	/// An sbyte followed, at cutVer 213 and above, by a second sbyte, so the message has either one
	/// or two fields depending on version.
	/// </summary>
	public class CSMultiPveAllDeadNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public CSMultiPveAllDeadNotify()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 213;

		public sbyte chErrNo;

		/// <summary>
		/// The second sbyte exists from version 213. For example, with cutVer 100, pack writes only
		/// chErrNo and unpack zeroes chDeadlineTickTime.
		/// </summary>
		public static readonly uint VERSION_chDeadlineTickTime = 213;
		public sbyte chDeadlineTickTime;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Clamps cutVer to 1..213, writes chErrNo, then the gated field when the version allows
		/// it.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer ) 
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt8(chErrNo);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			if (VERSION_chDeadlineTickTime <= cutVer)
			{
				iRet = destBuf.writeInt8(chDeadlineTickTime);
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}	
			return iRet;
		}

		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;				
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads chErrNo, then reads or zeroes the gated field to match what pack would have
		/// written at the same cutVer.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) 
		{	
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}
			if( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt8(ref chErrNo);
			if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			if (VERSION_chDeadlineTickTime <= cutVer)
			{
				iRet = srcBuf.readInt8(ref chDeadlineTickTime);
				if (iRet  != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				// Zeroed because the field is absent from the wire below version 213; an earlier
				// value would otherwise remain.
				chDeadlineTickTime = 0;
			}
			
			return iRet;
		}
	}
}

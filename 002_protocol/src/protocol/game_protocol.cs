/*
 * Serializes skill-synchronization messages to and from TDR byte buffers, writing and reading
 * fields in a fixed order. Each message class has a byte-array pack/unpack that wraps the array in
 * a TdrWriteBuf or TdrReadBuf and calls the buffer-based overload, so nested structures write into
 * the same stream. Every overload first clamps the requested cut version to its own CURRVERSION,
 * and fields added in a later version are skipped when the cut version is older.
 * CSNewSkillSyncData works as a tagged union: the request, notify and effect-set messages write a
 * one-byte type, then pass that byte to the union, which creates and serializes only the matching
 * member.
 */
namespace protocol
{
	/// <summary>
	/// Carries a single 32-bit skill id. Because CURRVERSION is 1, any cut version passed down from
	/// a parent is clamped to 1, so a successful pack always writes exactly the four bytes of
	/// iSkillId.
	/// </summary>
	public class CSNewSkillStartSkillData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		
		/// <summary>
		/// BASEVERSION is the oldest cut version accepted and CURRVERSION the newest layout; pack
		/// and unpack clamp requests above the newest and refuse those below the oldest.
		/// </summary>
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;
		/// <summary>
		/// There are no fields that need setup, so this only reports TDR_NO_ERROR;
		/// CSNewSkillSyncData.construct forwards here after select creates the instance.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array, before anything is
		/// written; size limits how much of the array the TdrWriteBuf may use.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = pack(ref destBuf,cutVer);
			// buffer and usedSize are updated only on success, so after an error the caller's
			// usedSize keeps whatever value it had before the call.
			if (terr == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// A cut version of 0 means the newest layout, and anything above CURRVERSION is
			// lowered to it. Example: a cutVer of 634 passed down from CSNewSkillSyncData becomes
			// 1 here.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			// Refuses layouts older than the first one; with BASEVERSION 1 and the clamp above,
			// cutVer is at least 1 at this point.
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			terr = destBuf.writeInt32(iSkillId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}
		/// <summary>
		/// Unlike pack, this sets usedSize even when unpacking fails, reporting how far the read
		/// buffer got before the error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Must read the same fields in the same order that pack writes them, because the
			// stream carries no field tags or lengths.
			terr = srcBuf.readInt32(ref iSkillId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}	
		
		public CSNewSkillStartSkillData()
		{
		}
		
		
		//Element
		
		public int iSkillId;
	};
	/// <summary>
	/// The layout grows by version: iSkillId is always present, and chIsBreak is present only from
	/// version 634. At cut version 634 (or 0) the packed form is 5 bytes; at any cut version from 1
	/// to 633 it is 4 bytes.
	/// </summary>
	public class CSNewSkillFinishSkillData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		
		public static readonly uint BASEVERSION = (uint)1;
		/// <summary>
		/// CURRVERSION equals VERSION_chIsBreak, so the newest layout is the one that includes the
		/// break byte.
		/// </summary>
		public static readonly uint CURRVERSION = (uint)634;
		/// <summary>
		/// Both pack and unpack compare this against the clamped cutVer, so changing it shifts the
		/// wire format on both sides at once.
		/// </summary>
		public static readonly uint VERSION_chIsBreak = (uint)634;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = pack(ref destBuf,cutVer);
			if (terr == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// iSkillId is written first at every version, so older readers can still find it at
			// the start of the payload.
			terr = destBuf.writeInt32(iSkillId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			// Example: cutVer 600 skips this byte and keeps the older 4-byte layout; cutVer 0
			// clamps to 634 and writes it.
			if (VERSION_chIsBreak <= cutVer)
			{
				terr = destBuf.writeInt8(chIsBreak);
				if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return terr;
				}
			}
			return terr;
		
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads in the same order as pack: the id first, then the version-gated byte.
			terr = srcBuf.readInt32(ref iSkillId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			if (VERSION_chIsBreak <= cutVer)
			{
				terr = srcBuf.readInt8(ref chIsBreak);
				if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return terr;
				}
			}
			else
			{
				// In an older layout the byte is absent from the stream, so it is reset to 0
				// rather than keeping a value left over from an earlier unpack into this instance.
				chIsBreak = (sbyte)0;
			}
			return terr;
		
		}	
		
		public CSNewSkillFinishSkillData()
		{
		}
		
		
		//Element
		
		public int iSkillId;
		public sbyte chIsBreak;
	};
	/// <summary>
	/// Does not implement the packable interfaces itself. Every method takes an external selector,
	/// normally the chSyncDataType byte that the enclosing message wrote just before, and routes
	/// the call to one member.
	/// </summary>
	public class CSNewSkillSyncData
	{
		
		/// <summary>
		/// CURRVERSION 634 matches CSNewSkillFinishSkillData's CURRVERSION; the union forwards its
		/// clamped cutVer to the selected member, which clamps it again.
		/// </summary>
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)634;
		/// <summary>
		/// Maps a selector to its member, creating the member on first use and reusing it
		/// afterwards, so repeated unpacks overwrite the same object. Members for other selectors
		/// are left as they were, either null or holding earlier data. A selector with no matching
		/// case returns null.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_DO_PHASE:
				{
					if (stDoPhaseData == null)
					{
						stDoPhaseData = new CSNewSkillDoPhaseData();
					}
					return stDoPhaseData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_DEAMAGE_LIST:
				{
					if (stDamageListData == null)
					{
						stDamageListData = new CSNewSkillDamageList();
					}
					return stDamageListData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_ADD_BUFF:
				{
					if (stAddBuffData == null)
					{
						stAddBuffData = new CSNewSkillAddBuffData();
					}
					return stAddBuffData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_REMOVE_BUFF:
				{
					if (stRemoveBuffData == null)
					{
						stRemoveBuffData = new CSNewSkillRemoveBuffData();
					}
					return stRemoveBuffData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_SUMMON_PAWN:
				{
					if (stSummonPawnData == null)
					{
						stSummonPawnData = new CSNewSkillSummonPawnData();
					}
					return stSummonPawnData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_TRANSFORM_PAWN:
				{
					if (stPawnTransformData == null)
					{
						stPawnTransformData = new CSNewSkillPawnTransformData();
					}
					return stPawnTransformData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_TRANSPORT_PAWN:
				{
					if (stPawnTransportData == null)
					{
						stPawnTransportData = new CSNewSkillPawnTransportData();
					}
					return stPawnTransportData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_BREAK_SKILL:
				{
					if (stBreakSkillData == null)
					{
						stBreakSkillData = new CSNewSkillBreakSkillData();
					}
					return stBreakSkillData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_TRANSPORT_ATK:
				{
					if (stTransportAndAtkData == null)
					{
						stTransportAndAtkData = new CSNewSkillTransportAndAtk();
					}
					return stTransportAndAtkData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_ALLOCATE_SUMMON_PAWN_ID:
				{
					if (stAllocateSummonPawnIdData == null)
					{
						stAllocateSummonPawnIdData = new CSNewSkillAllocateSummonPawnIdData();
					}
					return stAllocateSummonPawnIdData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_START_SKILL:
				{
					if (stStartSkillData == null)
					{
						stStartSkillData = new CSNewSkillStartSkillData();
					}
					return stStartSkillData;
				}
			case (long)protocol.NEW_SKILL_SYNC_DATA.NEW_SKILL_SYNC_DATA_FINISH_SKILL:
				{
					if (stFinishSkillData == null)
					{
						stFinishSkillData = new CSNewSkillFinishSkillData();
					}
					return stFinishSkillData;
				}
			}
			return null;
		
		}
		/// <summary>
		/// Creates the selected member through select and runs its construct; for an unknown
		/// selector nothing is created and TDR_NO_ERROR is returned.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface selectStu = select(selector);
			if (selectStu != null)
			{
				return selectStu.construct();
			}
			return terr;
		
		}
		/// <summary>
		/// Uses the same wrapping as the message classes, forwarding the selector to the buffer
		/// overload.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = pack(selector, ref destBuf,cutVer);
			if (terr == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			// Example: cutVer 0 becomes 634 here, and CSNewSkillStartSkillData then lowers it to 1
			// for its own layout.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface selectStu = select(selector);
			// For an unknown selector nothing is written and TDR_NO_ERROR is returned, so the
			// stream then holds only the type byte written by the caller.
			if (selectStu != null)
			{
				return selectStu.pack(ref destBuf, cutVer);
			}
			return terr;
		
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = unpack(selector, ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface selectStu = select(selector);
			if (selectStu != null)
			{
				// No length prefix comes before the member, so the selector must match the one
				// used when packing; otherwise the following bytes are decoded as the wrong
				// structure.
				return selectStu.unpack(ref srcBuf, cutVer);
			}
			return terr;
		
		}	
		
		/// <summary>
		/// Leaves every member null; select creates each one on demand.
		/// </summary>
		public CSNewSkillSyncData()
		{
		}
		
		
		//Element
		
		public CSNewSkillDoPhaseData stDoPhaseData;
		public CSNewSkillDamageList stDamageListData;
		public CSNewSkillAddBuffData stAddBuffData;
		public CSNewSkillRemoveBuffData stRemoveBuffData;
		public CSNewSkillSummonPawnData stSummonPawnData;
		public CSNewSkillPawnTransformData stPawnTransformData;
		public CSNewSkillPawnTransportData stPawnTransportData;
		public CSNewSkillBreakSkillData stBreakSkillData;
		public CSNewSkillTransportAndAtk stTransportAndAtkData;
		public CSNewSkillAllocateSummonPawnIdData stAllocateSummonPawnIdData;
		public CSNewSkillStartSkillData stStartSkillData;
		public CSNewSkillFinishSkillData stFinishSkillData;
	};
	/// <summary>
	/// Wire layout: iSkillID (4 bytes), nSkillPhase (2), chSyncDataType (1), then the union payload
	/// chosen by that type byte. Example: with the START_SKILL selector at cutVer 0 the message is
	/// 4+2+1+4 = 11 bytes, because the start-skill member clamps to version 1.
	/// </summary>
	public class CSMatchSyncNewSkillReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)634;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = pack(ref destBuf,cutVer);
			if (terr == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			terr = destBuf.writeInt32(iSkillID);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeInt16(nSkillPhase);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeInt8(chSyncDataType);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			// The type byte is sign-extended to long and must equal a NEW_SKILL_SYNC_DATA value
			// for the union to write a payload. It is written before the payload so that unpack
			// reads it first and picks the same member.
			long sel = (long)chSyncDataType;
			terr = stNewSkillData.pack(sel, ref destBuf, cutVer);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads the fixed header fields in the order pack wrote them, so that chSyncDataType
			// is known before the union is decoded.
			terr = srcBuf.readInt32(ref iSkillID);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = srcBuf.readInt16(ref nSkillPhase);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = srcBuf.readInt8(ref chSyncDataType);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			long sel = (long)chSyncDataType;
			// chSyncDataType was just read from the stream, so the union decodes the member the
			// sender chose.
			terr = stNewSkillData.unpack(sel, ref srcBuf, cutVer);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}	
		
		/// <summary>
		/// Creates the union up front because pack and unpack call stNewSkillData without checking
		/// it for null; setting it to null would throw a NullReferenceException there.
		/// </summary>
		public CSMatchSyncNewSkillReq()
		{
			stNewSkillData = new CSNewSkillSyncData();
		}
		
		
		//Element
		
		public int iSkillID;
		public short nSkillPhase;
		public sbyte chSyncDataType;
		public CSNewSkillSyncData stNewSkillData;
	};
	/// <summary>
	/// A flat reply of four int32 fields (16 bytes) with no union and no versioned fields; because
	/// CURRVERSION is 1, every cut version is clamped to 1.
	/// </summary>
	public class CSMatchSyncNewSkillRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = pack(ref destBuf,cutVer);
			if (terr == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Writes the id and then the three parameters; unpack reads them in exactly this
			// order, so reordering one side breaks the other.
			terr = destBuf.writeInt32(iSkillId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeInt32(iSkillParam1);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeInt32(iSkillParam2);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeInt32(iSkillParam3);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			terr = srcBuf.readInt32(ref iSkillId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = srcBuf.readInt32(ref iSkillParam1);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = srcBuf.readInt32(ref iSkillParam2);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = srcBuf.readInt32(ref iSkillParam3);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}	
		
		public CSMatchSyncNewSkillRsp()
		{
		}
		
		
		//Element
		
		public int iSkillId;
		public int iSkillParam1;
		public int iSkillParam2;
		public int iSkillParam3;
	};

	/// <summary>
	/// Same layout and pack/unpack flow as CSMatchSyncNewSkillReq: id, phase, type byte, then the
	/// union member selected by that byte.
	/// </summary>
	public class CSMatchSyncNewSkillNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)634;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = pack(ref destBuf,cutVer);
			if (terr == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The header must come before the union payload because the payload's shape depends on
			// the chSyncDataType byte written here.
			terr = destBuf.writeInt32(iSkillID);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeInt16(nSkillPhase);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeInt8(chSyncDataType);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			long sel = (long)chSyncDataType;
			terr = stNewSkillData.pack(sel, ref destBuf, cutVer);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			terr = srcBuf.readInt32(ref iSkillID);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = srcBuf.readInt16(ref nSkillPhase);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = srcBuf.readInt8(ref chSyncDataType);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			long sel = (long)chSyncDataType;
			terr = stNewSkillData.unpack(sel, ref srcBuf, cutVer);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}	
		
		/// <summary>
		/// Allocates the union so that pack and unpack can dereference stNewSkillData directly.
		/// </summary>
		public CSMatchSyncNewSkillNotify()
		{
			stNewSkillData = new CSNewSkillSyncData();
		}
		
		
		//Element
		
		public int iSkillID;
		public short nSkillPhase;
		public sbyte chSyncDataType;
		public CSNewSkillSyncData stNewSkillData;
	};
	/// <summary>
	/// The smallest union carrier: just the type byte and the union payload, with no skill id or
	/// phase. Example: a FINISH_SKILL payload at cutVer 0 packs 1+4+1 = 6 bytes, because the
	/// finish-skill member clamps to 634 and includes chIsBreak.
	/// </summary>
	public class CSNewSkillEffectSetData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)634;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = pack(ref destBuf,cutVer);
			if (terr == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			terr = destBuf.writeInt8(chSyncDataType);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			// As in the request, the byte written just before decides which member follows. An
			// unmatched value leaves only that single byte in the stream.
			long sel = (long)chSyncDataType;
			terr = stNewSkillData.pack(sel, ref destBuf, cutVer);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The type byte is the first byte of this structure, so the union member is chosen
			// before any payload is read.
			terr = srcBuf.readInt8(ref chSyncDataType);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			long sel = (long)chSyncDataType;
			terr = stNewSkillData.unpack(sel, ref srcBuf, cutVer);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		
		}	
		
		/// <summary>
		/// Allocates the union so that pack and unpack can dereference stNewSkillData directly.
		/// </summary>
		public CSNewSkillEffectSetData()
		{
			stNewSkillData = new CSNewSkillSyncData();
		}
		
		
		//Element
		
		public sbyte chSyncDataType;
		public CSNewSkillSyncData stNewSkillData;
	};
}

/*
 * Serializes a set of activity drop records to and from a byte stream, each class writing its
 * fields in declaration order through one shared pack/unpack pattern. Every class has byte-array
 * pack and unpack methods that wrap the array in a TdrWriteBuf or TdrReadBuf and pass it to the
 * overload that takes that buffer. Nested classes call that overload directly, so one buffer and
 * its position run through the whole tree. Variable-length arrays go out as a count followed by
 * that many elements, with the count capped at 10, while ChlgDropList always sends exactly three
 * units and no count.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Holds two independent lists of ushort indexes, each preceded on the wire by a one-byte
	/// count.
	/// </summary>
	public class PickupEliteAndGoblinItem : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Preallocates both arrays at the cap of 10, so a caller can set counts up to 10 and fill
		/// entries without allocating.
		/// </summary>
		public PickupEliteAndGoblinItem ()
		{
			this.EliteIndex = new ushort[(int)10];
			this.GlobinIndex = new ushort[(int)10];
		}
		/// <summary>
		/// Number of leading EliteIndex entries that are packed; pack requires it to be at most 10
		/// and at most EliteIndex.Length.
		/// </summary>
		public byte bEliteCnt;
		public ushort[] EliteIndex;
		public byte bGoblinCnt;
		public ushort[] GlobinIndex;
		/// <summary>
		/// Version bounds used to normalize cutVer; with both equal to 1, any cutVer this class
		/// sees becomes 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Does nothing beyond reporting success; fields keep whatever the constructor or a
		/// previous unpack left in them.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// Convenience entry point: validates the raw array, packs into at most size bytes of it
		/// and reports how many bytes were written.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// A null or empty array is rejected, and so is a size larger than the array; a smaller
			// size is accepted and only limits how much may be written.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// buffer and usedSize are updated only on success, so after a failure the caller's
				// variables still hold what was passed in.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 or one above CURRVERSION is replaced by CURRVERSION, so cutVer 0 and
			// cutVer 5 both pack as version 1 here.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (PickupEliteAndGoblinItem.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = destBuf.writeUInt8(this.bEliteCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
	
			// The count has already been written at this point; the cap of 10 is checked next,
			// then the array length.
			if (10 < this.bEliteCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// Guards against an array shorter than the count, which can happen after unpack has
			// replaced the array with a smaller one.
			if (this.EliteIndex.Length < this.bEliteCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
	
			// Only the first bEliteCnt entries are sent: with bEliteCnt = 3, the count is followed
			// by EliteIndex[0], [1] and [2], and later slots are ignored.
			for (int i = 0; i < this.bEliteCnt; i++)
			{
			
				iRet = destBuf.writeUInt16(this.EliteIndex[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			// The goblin list follows directly after the elite entries with no separator, so the
			// reader depends on the elite count to find it.
			iRet = destBuf.writeUInt8(this.bGoblinCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
	
			if (10 < this.bGoblinCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			if (this.GlobinIndex.Length < this.bGoblinCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
	
			for (int i = 0; i < this.bGoblinCnt; i++)
			{
			
				iRet = destBuf.writeUInt16(this.GlobinIndex[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;
		}


		/// <summary>
		/// usedSize is set even when unpack fails, so it then shows how far reading got before the
		/// error.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}
		
		/// <summary>
		/// Reads fields in exactly the order pack writes them; any change to one method must be
		/// made in the other as well.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (PickupEliteAndGoblinItem.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readUInt8(ref this.bEliteCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The count is checked before allocating, so a larger count read from the stream fails
			// here instead of creating a larger array.
			if (10 < this.bEliteCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// The preallocated array is replaced by one of exactly bEliteCnt entries: after
			// reading a count of 3, EliteIndex.Length is 3, and a later pack with a larger count
			// needs a new array.
			this.EliteIndex = new ushort[this.bEliteCnt];
	
			for (int i = 0; i < this.bEliteCnt; i++)
			{
			
				// On a read error the method returns at once, leaving the array partly filled and
				// the goblin fields unchanged from before.
				iRet = srcBuf.readUInt16(ref this.EliteIndex[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = srcBuf.readUInt8(ref this.bGoblinCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (10 < this.bGoblinCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// Same exact-length replacement as for EliteIndex; a zero count yields an empty array.
			this.GlobinIndex = new ushort[this.bGoblinCnt];
	
			for (int i = 0; i < this.bGoblinCnt; i++)
			{
			
				iRet = srcBuf.readUInt16(ref this.GlobinIndex[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;	
		}
	}
	/// <summary>
	/// One level's goblin drop settings: a ushort wLevelSeq, then a ushort count of ChlgGoblinDrop
	/// records, at most 10.
	/// </summary>
	public class GoblinDropLevelCtrl : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Creates all 10 ChlgGoblinDrop instances up front so that pack can call into any slot
		/// below the cap without a null check.
		/// </summary>
		public GoblinDropLevelCtrl ()
		{
			this.astChlgGoblinDrop = new ChlgGoblinDrop[(int)10];
			for (int i=0; i<10; ++i)
			{
				this.astChlgGoblinDrop[i] = new ChlgGoblinDrop();
			}
		}
		public ushort wLevelSeq;
		/// <summary>
		/// Although stored as ushort, wCnt must stay at or below 10 for both pack and unpack to
		/// succeed.
		/// </summary>
		public ushort wCnt;
		public ChlgGoblinDrop[] astChlgGoblinDrop;
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Normalization clamps cutVer to this value: a cutVer of 0 or 700 becomes 624 before being
		/// forwarded to each ChlgGoblinDrop.
		/// </summary>
		public static readonly uint CURRVERSION = 624;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// Same wrapper pattern as the other classes: rejects a null or empty array or an oversize
		/// size, and updates buffer and usedSize only on success.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}
		
		/// <summary>
		/// Writes wLevelSeq, then wCnt, then the first wCnt drops, each packed by ChlgGoblinDrop
		/// into the same destBuf.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (GoblinDropLevelCtrl.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = destBuf.writeUInt16(this.wLevelSeq);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
	
			if (10 < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			if (this.astChlgGoblinDrop.Length < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
	
			for (int i = 0; i < this.wCnt; i++)
			{
			
				// The normalized cutVer, not the caller's raw value, is passed down, so every
				// child sees the same version.
				iRet = this.astChlgGoblinDrop[i].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;
		}


		/// <summary>
		/// usedSize reflects the read position whether or not unpack succeeded.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (GoblinDropLevelCtrl.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readUInt16(ref this.wLevelSeq);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (10 < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// The old drop array is discarded and fresh ChlgGoblinDrop instances are created, so
			// values from a previous unpack cannot carry over into the new entries.
			this.astChlgGoblinDrop = new ChlgGoblinDrop[this.wCnt];
			for (int i=0; i<this.wCnt; ++i)
			{
				this.astChlgGoblinDrop[i] = new ChlgGoblinDrop();
			}
			for (int i = 0; i < this.wCnt; i++)
			{
			
				// Each drop reads from the shared srcBuf, starting where the previous one stopped,
				// so one malformed drop makes every later read fail or shift.
				iRet = this.astChlgGoblinDrop[i].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;	
		}
	}
	/// <summary>
	/// Container of up to 10 GoblinDropLevelCtrl entries behind a ushort count; with up to 10 drops
	/// per level, one instance can carry at most 100 ChlgGoblinDrop records.
	/// </summary>
	public class GoblinDropCtrl : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Builds all 10 level objects, and each of those builds its own 10 drops, so a fresh
		/// instance allocates 100 ChlgGoblinDrop objects.
		/// </summary>
		public GoblinDropCtrl ()
		{
			this.astGoblinDropLevelCtrl = new GoblinDropLevelCtrl[(int)10];
			for (int i=0; i<10; ++i)
			{
				this.astGoblinDropLevelCtrl[i] = new GoblinDropLevelCtrl();
			}
		}
		public ushort wCnt;
		public GoblinDropLevelCtrl[] astGoblinDropLevelCtrl;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 624;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}
		
		/// <summary>
		/// Writes the count and then delegates each of the first wCnt levels to
		/// GoblinDropLevelCtrl.pack on the same buffer.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (GoblinDropCtrl.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = destBuf.writeUInt16(this.wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
	
			if (10 < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// After an unpack with, say, wCnt = 2, the array has length 2, so setting wCnt to 3
			// without reallocating makes pack return TDR_ERR_VAR_ARRAY_CONFLICT.
			if (this.astGoblinDropLevelCtrl.Length < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
	
			for (int i = 0; i < this.wCnt; i++)
			{
			
				iRet = this.astGoblinDropLevelCtrl[i].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;
		}


		/// <summary>
		/// Wrapper over the buffer overload; it rejects the same invalid arrays as pack and always
		/// sets usedSize.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (GoblinDropCtrl.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readUInt16(ref this.wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (10 < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// Fresh level objects are created before unpacking, and each one allocates 10 drops in
			// its constructor, which its own unpack then replaces with wCnt drops.
			this.astGoblinDropLevelCtrl = new GoblinDropLevelCtrl[this.wCnt];
			for (int i=0; i<this.wCnt; ++i)
			{
				this.astGoblinDropLevelCtrl[i] = new GoblinDropLevelCtrl();
			}
			for (int i = 0; i < this.wCnt; i++)
			{
			
				// A failing level stops the loop, and later levels keep only the default values
				// from construction.
				iRet = this.astGoblinDropLevelCtrl[i].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;	
		}
	}
	/// <summary>
	/// Combines an elite drop record, a goblin drop control and a signed byte, sent in that fixed
	/// order with no counts or tags between them.
	/// </summary>
	public class ChlgLevelEliteDropList : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Both nested members must exist before pack or unpack runs, because both methods call
		/// into them directly.
		/// </summary>
		public ChlgLevelEliteDropList ()
		{
			this.stChlgEliteDrop = new ChlgEliteDrop();
			this.stGoblinDropCtrl = new GoblinDropCtrl();
		}
		public ChlgEliteDrop stChlgEliteDrop;
		public GoblinDropCtrl stGoblinDropCtrl;
		/// <summary>
		/// Written and read as a single signed byte after the two nested structures.
		/// </summary>
		public sbyte chInActivity;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 624;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}
		
		/// <summary>
		/// Each nested member writes its own layout into destBuf in turn, so the byte position of
		/// chInActivity depends on how much the two members wrote.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (ChlgLevelEliteDropList.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			// Forwards the normalized cutVer, so ChlgEliteDrop receives at most 624 even when the
			// caller passed a larger value.
			iRet = this.stChlgEliteDrop.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// Runs only if the elite drop packed successfully; the first error ends the sequence
			// and is returned unchanged.
			iRet = this.stGoblinDropCtrl.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt8(this.chInActivity);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			return iRet;
		}


		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}
		
		/// <summary>
		/// Unlike the array members of the other classes, the two nested members are unpacked in
		/// place and not replaced with new objects.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (ChlgLevelEliteDropList.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			// A failure here leaves stGoblinDropCtrl and chInActivity holding their earlier
			// values.
			iRet = this.stChlgEliteDrop.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = this.stGoblinDropCtrl.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt8(ref this.chInActivity);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			return iRet;	
		}
	}

	/// <summary>
	/// A list of up to 10 PropItem records plus a matching list of quality bytes, both governed by
	/// the single wCnt field.
	/// </summary>
	public class ChlgDropUnit : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Allocates 10 items and 10 quality bytes so that any count up to the cap can be packed
		/// without further setup.
		/// </summary>
		public ChlgDropUnit ()
		{
			this.astItem = new PropItem[(int)10];
			for (int i=0; i<10; ++i)
			{
				this.astItem[i] = new PropItem();
			}
			this.szQuality = new byte[(int)10];
		}
		public ushort wCnt;
		public PropItem[] astItem;
		/// <summary>
		/// Holds one byte per entry of astItem; only its first wCnt bytes are sent.
		/// </summary>
		public byte[] szQuality;
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// With CURRVERSION = 1, normalization always turns cutVer into 1, so PropItem.pack and
		/// unpack are always called with version 1.
		/// </summary>
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}
		
		/// <summary>
		/// Layout is the count, then wCnt PropItem records, then wCnt quality bytes: wCnt = 2
		/// writes the count, item 0, item 1, szQuality[0] and szQuality[1].
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (ChlgDropUnit.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = destBuf.writeUInt16(this.wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
	
			if (10 < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// Both arrays are checked against the one count, so each needs at least wCnt elements.
			if (this.astItem.Length < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
	
			for (int i = 0; i < this.wCnt; i++)
			{
			
				iRet = this.astItem[i].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
	
			if (10 < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// If szQuality is shorter than wCnt, the items have already been written when this
			// error is returned.
			if (this.szQuality.Length < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
	
			for (int i = 0; i < this.wCnt; i++)
			{
			
				iRet = destBuf.writeUInt8(this.szQuality[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;
		}


		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}
		
		/// <summary>
		/// Reads the count once and uses it for both arrays, matching the single count written by
		/// pack.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (ChlgDropUnit.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readUInt16(ref this.wCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if (10 < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// Replaces astItem with exactly wCnt new PropItem instances before reading into them.
			this.astItem = new PropItem[this.wCnt];
			for (int i=0; i<this.wCnt; ++i)
			{
				this.astItem[i] = new PropItem();
			}
			for (int i = 0; i < this.wCnt; i++)
			{
			
				iRet = this.astItem[i].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (10 < this.wCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
	
			// Allocated only after all items have been read, so a failure among the items leaves
			// the previous szQuality array in place.
			this.szQuality = new byte[this.wCnt];
	
			for (int i = 0; i < this.wCnt; i++)
			{
			
				iRet = srcBuf.readUInt8(ref this.szQuality[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;	
		}
	}
	/// <summary>
	/// Exactly three ChlgDropUnit records; no count is written, so the reader must also expect
	/// exactly three.
	/// </summary>
	public class ChlgDropList : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// All three units must be non-null because pack and unpack index them without checks and
		/// never reallocate the array.
		/// </summary>
		public ChlgDropList ()
		{
			this.astDropUnit = new ChlgDropUnit[(int)3];
			for (int i=0; i<3; ++i)
			{
				this.astDropUnit[i] = new ChlgDropUnit();
			}
		}
		public ChlgDropUnit[] astDropUnit;
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Any cutVer the caller passes is normalized to 1 and forwarded to every unit.
		/// </summary>
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}
		
		/// <summary>
		/// Packs astDropUnit[0], [1] and [2] back to back; an error in any unit stops the loop and
		/// leaves the earlier units' bytes written.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (ChlgDropList.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			// The loop bound is the literal 3, not astDropUnit.Length, so the array must keep at
			// least three elements.
			for (int i = 0; i < 3; i++)
			{
			
				iRet = this.astDropUnit[i].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;
		}


		/// <summary>
		/// Wrapper over the buffer overload; usedSize is set even when one of the units fails to
		/// unpack.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}
		
		/// <summary>
		/// Unpacks into the three existing unit objects, each of which replaces its own arrays with
		/// ones sized by the count it reads.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (ChlgDropList.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			for (int i = 0; i < 3; i++)
			{
			
				// Units are read in order from the shared buffer, so unit 1 starts exactly where
				// unit 0's quality bytes end.
				iRet = this.astDropUnit[i].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}


			return iRet;	
		}
	}
}

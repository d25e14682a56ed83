/*
 * Holds a variable number of int entries, a variable number of OlderTaskOne records and a trailing
 * int, and converts them to and from the TDR byte layout. The byte[] overloads wrap the caller's
 * buffer in a TdrWriteBuf or TdrReadBuf and pass it to the buffer overloads. Those overloads
 * handle fields in one fixed order: a count byte, that many ints, a second count byte, that many
 * nested records through OlderTaskOne with the same cutVer, then iCurSection. The first failing
 * step's error is returned at once, and later fields are left unwritten or unread.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class OlderTaskAllInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Number of leading HaveGets entries that go on the wire; pack and unpack accept only 0 to
		/// 64.
		/// </summary>
		public sbyte chHaveGetCount;
		public int[] HaveGets;
		/// <summary>
		/// Number of leading astOlderTasks records in use; pack and unpack accept only 0 to 32.
		/// </summary>
		public sbyte chTaskCount;
		public OlderTaskOne[] astOlderTasks;
		public int iCurSection;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Preallocates all 64 int slots and all 32 task slots, each already an object, so a caller
		/// can fill entries and set the counts before packing without allocating anything.
		/// </summary>
		public OlderTaskAllInfo()
		{
			HaveGets = new int[64];
			astOlderTasks = new OlderTaskOne[32];
			for (int i = 0; i < 32; i++)
			{
				astOlderTasks[i] = new OlderTaskOne();
			}
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			// Only on success is the caller's buffer reference replaced by the write buffer's
			// start and usedSize set to the bytes written; on failure both keep their old values.
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			// Both version constants are 1, so any cutVer, including 0, ends up as 1 here.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeInt8(this.chHaveGetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// These range checks run after the count byte is already written. Example: 2 entries
			// and 1 task pack to 1 + 2*4 + 1 + 9 + 4 = 23 bytes.
			if ((long)this.chHaveGetCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.chHaveGetCount > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Rejects an array shorter than the count, which can happen after an unpack has sized
			// the array to fewer entries.
			if (this.HaveGets.Length < (int)this.chHaveGetCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.chHaveGetCount; i++)
			{
				tdr_error = destBuf.writeInt32(this.HaveGets[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = destBuf.writeInt8(this.chTaskCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.chTaskCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.chTaskCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.astOlderTasks.Length < (int)this.chTaskCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.chTaskCount; i++)
			{
				tdr_error = this.astOlderTasks[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = destBuf.writeInt32(this.iCurSection);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is set even when unpacking fails, so it then shows how far reading got.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = srcBuf.readInt8(ref this.chHaveGetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.chHaveGetCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.chHaveGetCount > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// After an unpack the array is exactly the received length, not 64, so its Length
			// matches chHaveGetCount for a later pack.
			this.HaveGets = new int[(int)this.chHaveGetCount];
			for (int i = 0; i < (int)this.chHaveGetCount; i++)
			{
				tdr_error = srcBuf.readInt32(ref this.HaveGets[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readInt8(ref this.chTaskCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.chTaskCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.chTaskCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The new array holds only nulls, so each slot gets a fresh OlderTaskOne before
			// reading; no record from before the call is reused.
			this.astOlderTasks = new OlderTaskOne[(int)this.chTaskCount];
			for (int i = 0; i < (int)this.chTaskCount; i++)
			{
				if (this.astOlderTasks[i] == null)
				{
					this.astOlderTasks[i] = new OlderTaskOne();
				}
				tdr_error = this.astOlderTasks[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readInt32(ref this.iCurSection);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}

/*
 * Packs and unpacks a variable-length list of OneTask records preceded by an unsigned byte count.
 * The byte[] overloads wrap the caller's buffer and delegate to the buffer overloads. Those
 * overloads write or read the count, check that it is at most 32, and then hand each of the first
 * bTaskNum records to OneTask with the same cutVer. The first nested error stops the loop and is
 * returned.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class RandTaskSet : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Number of leading astTaskList records used; accepted range is 0 to 32.
		/// </summary>
		public byte bTaskNum;
		public OneTask[] astTaskList;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Fills all 32 slots with OneTask objects, so entries can be set before packing without
		/// null checks.
		/// </summary>
		public RandTaskSet()
		{
			astTaskList = new OneTask[32];
			for (int i = 0; i < 32; i++)
			{
				astTaskList[i] = new OneTask();
			}
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// Fails on a null or empty buffer, or a size past its end; buffer and usedSize change only
		/// if packing succeeds.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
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
			// cutVer is forced into range here and passed on to every nested OneTask call, which
			// is always 1 with the current constants.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeUInt8(this.bTaskNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.bTaskNum < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			// The count byte has already been written when this check fails, so a count of 33
			// returns an error after 1 byte is written.
			if ((long)this.bTaskNum > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Guards against a list shortened by an earlier unpack, whose array length equals the
			// count it received.
			if (this.astTaskList.Length < (int)this.bTaskNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.bTaskNum; i++)
			{
				tdr_error = this.astTaskList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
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
			// usedSize is taken from the read buffer whether or not unpack succeeded.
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
			tdr_error = srcBuf.readUInt8(ref this.bTaskNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.bTaskNum < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.bTaskNum > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array is rebuilt at exactly the received count, all null, so each slot gets a
			// new OneTask before it is read; nothing from before the call survives.
			this.astTaskList = new OneTask[(int)this.bTaskNum];
			for (int i = 0; i < (int)this.bTaskNum; i++)
			{
				if (this.astTaskList[i] == null)
				{
					this.astTaskList[i] = new OneTask();
				}
				tdr_error = this.astTaskList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			return tdr_error;
		}
	}
}

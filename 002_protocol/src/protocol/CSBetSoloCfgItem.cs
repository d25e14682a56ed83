/*
 * Serializes one bet configuration record to and from a binary buffer. The byte-array overloads of
 * pack and unpack wrap the caller's array in a write or read buffer and delegate to the stream
 * overloads. The stream overloads emit or consume fields in one fixed order: iBetId, a
 * length-prefixed zero-terminated szName, iDayBetTimes, iCount, iCount CSStepOpen records, then
 * eight int32 reward and cost fields. Both directions stop at the first failing step and return
 * its error code, so earlier fields may already have been written or read. Pack and unpack must
 * keep the same field order for a record to round-trip.
 */
namespace protocol
{
	public class CSBetSoloCfgItem : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{
		public CSBetSoloCfgItem()
		{
			// szName holds a zero-terminated byte string; its capacity of 64 matches
			// LENGTH_szName, so at most 63 content bytes fit before the terminator.
			szName = new byte[64];
			// Three elements are preallocated to match the upper bound that pack and unpack
			// enforce on iCount.
			astStepOpen = new CSStepOpen[3];
			for (int i=0; i<3; ++i)
			{
				astStepOpen[i] = new CSStepOpen();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szName = 64;
		/// <summary>
		/// There is nothing to initialise; it always reports success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a null or empty array, and a size larger than the array, before any buffer
			// object is built.
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hostWriteBuf, cutVer);
			// Buffer and usedSize are updated only on success; on failure the caller's usedSize
			// keeps its old value.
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

			// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION; with both versions at
			// 1, every input ends up as 1, and that value is passed down to each CSStepOpen.
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeInt32(iBetId);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			uint szNameFiledSize = 0;
			int szNameFiledStartPos = destBuf.getUsedSize();
			// Reserves a four-byte slot for the name length, which is known only after the string
			// is written and is filled in afterwards.
			ret = destBuf.reserve(sizeof(uint));
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int szNameCStrLenInfoPos = destBuf.getUsedSize();
			int szNameCStrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
			// The limit applies to content bytes and leaves room for the terminator: a 63-byte
			// name passes, a 64-byte name fails.
			if (szNameCStrLen >= LENGTH_szName)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szName, szNameCStrLen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Appends the zero terminator explicitly after the content bytes.
			ret = destBuf.writeUInt8(0);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The length counts content plus terminator, measured from just after the slot: the
			// name "abc" gives 3 + 1 = 4, which is then written into the slot reserved at
			// szNameFiledStartPos.
			szNameFiledSize = (uint)(destBuf.getUsedSize() - szNameCStrLenInfoPos);
			ret = destBuf.writeUInt32(szNameFiledSize, szNameFiledStartPos);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iDayBetTimes);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iCount);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The count is checked against 0..3 and against the array's actual length. After an
			// unpack the array holds exactly iCount elements, so raising iCount afterwards without
			// growing astStepOpen returns TDR_ERR_VAR_ARRAY_CONFLICT here.
			if (0 > iCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (3 < iCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (astStepOpen.Length < iCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Only the first iCount step records are written; any further array elements are
			// ignored.
			for (int i=0; i<iCount; ++i)
			{
				ret = astStepOpen[i].pack(ref destBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.writeInt32(iApplyResType);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iApplyResNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iWinAwardType);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iWinAwardNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iWinPKMoney);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iFailAwardType);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iFailAwardNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iFailPKMoney);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref hostReadBuf, cutVer);
			// usedSize is set even when unpacking fails, and shows how far the read got.
			usedSize = hostReadBuf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iBetId);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			uint szNameFiledSize = 0;
			ret = srcBuf.readUInt32(ref szNameFiledSize);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The declared name length must fit in the remaining input before any bytes are
			// copied.
			if (szNameFiledSize > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// Grows szName only when it is shorter than the declared length and that length is at
			// most 64; the array is never shrunk.
			if (szNameFiledSize > szName.GetLength(0))
			{
				if (szNameFiledSize <= LENGTH_szName)
				{
					szName = new byte[szNameFiledSize];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A length of 0 is rejected because even an empty name carries its terminator.
			if (1 > szNameFiledSize)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szName, (int)szNameFiledSize);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The last byte read must be the terminator, and cstrlen + 1 must equal the declared
			// length, so a zero byte inside the content also fails. For example, a declared length
			// of 4 with the bytes "a\0b\0" gives 1 + 1 = 2 and is rejected.
			if (szName[szNameFiledSize - 1] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szNameActualLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName) + 1;
			if (szNameFiledSize != szNameActualLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			ret = srcBuf.readInt32(ref iDayBetTimes);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iCount);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Same 0..3 bounds as pack. The array is then replaced with exactly iCount fresh
			// elements, discarding the previous ones, and each is unpacked in turn.
			if (0 > iCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (3 < iCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			astStepOpen = new CSStepOpen[iCount];
			for (int i=0; i<iCount; ++i)
			{
				astStepOpen[i] = new CSStepOpen();
			}
			for (int i=0; i<iCount; ++i)
			{
				ret = astStepOpen[i].unpack(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref iApplyResType);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iApplyResNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iWinAwardType);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iWinAwardNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iWinPKMoney);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iFailAwardType);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iFailAwardNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iFailPKMoney);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			return ret;
		}
					
		/// <summary>
		/// Declared in the same order in which pack writes them on the wire.
		/// </summary>
		public int iBetId;
		public byte[] szName;
		public int iDayBetTimes;
		/// <summary>
		/// iCount is the number of valid entries in astStepOpen, from 0 to 3.
		/// </summary>
		public int iCount;
		public CSStepOpen[] astStepOpen;
		public int iApplyResType;
		public int iApplyResNum;
		public int iWinAwardType;
		public int iWinAwardNum;
		public int iWinPKMoney;
		public int iFailAwardType;
		public int iFailAwardNum;
		public int iFailPKMoney;

	}
}

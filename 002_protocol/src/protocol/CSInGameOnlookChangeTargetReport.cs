using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Carries the fields its callers use, in an order and with array bounds of its own: no file
	/// of the project gives them.
	/// </summary>
	public class CSInGameOnlookChangeTargetReport : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public sbyte chBlueScore;
		public sbyte chRedScore;
		public sbyte chResult;
		public uint dwGameStartTime;
		public uint dwNowClientTime;
		public uint dwNowServerTime;
		public ulong ullOnlookRoleId;
		public int iPlayerCount;
		public CSMatchPlayerStatusData[] astPlayerStatusList;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSInGameOnlookChangeTargetReport()
		{
			astPlayerStatusList = new CSMatchPlayerStatusData[10];
			for (int i = 0; i < 10; i++)
			{
				astPlayerStatusList[i] = new CSMatchPlayerStatusData();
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
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeInt8(chBlueScore);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeInt8(chRedScore);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeInt8(chResult);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeUInt32(dwGameStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeUInt32(dwNowClientTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeUInt32(dwNowServerTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeUInt64(ullOnlookRoleId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeInt32(iPlayerCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			if (0 > iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (10 < iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (astPlayerStatusList.Length < iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < iPlayerCount; i++)
			{
				tdr_error = astPlayerStatusList[i].pack(ref destBuf, cutVer);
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
			tdr_error = srcBuf.readInt8(ref chBlueScore);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readInt8(ref chRedScore);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readInt8(ref chResult);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readUInt32(ref dwGameStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readUInt32(ref dwNowClientTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readUInt32(ref dwNowServerTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readUInt64(ref ullOnlookRoleId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readInt32(ref iPlayerCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			if (0 > iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (10 < iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			astPlayerStatusList = new CSMatchPlayerStatusData[iPlayerCount];
			for (int i = 0; i < iPlayerCount; i++)
			{
				astPlayerStatusList[i] = new CSMatchPlayerStatusData();
			}
			for (int i = 0; i < iPlayerCount; i++)
			{
				tdr_error = astPlayerStatusList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			return tdr_error;
		}
	}
}

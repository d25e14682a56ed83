using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Carries the fields its callers use, in an order and with array bounds of its own: no file
	/// of the project gives them.
	/// </summary>
	public class CSInGameOnlookChangeTargetRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public byte bHeartBeatTick;
		public byte bShowDelaySec;
		public sbyte chBlueScore;
		public sbyte chRedScore;
		public uint dwCurrentTick;
		public uint dwGameStartTime;
		public uint dwMinNetdelay;
		public uint dwNowServerTime;
		public int iEno;
		public int iPlayerCount;
		public CSMatchPlayerData[] astPlayerDataList;
		public CSMatchPlayerStatusData[] astPlayerStatusList;
		public int iSpawnedWidgetCount;
		public CSMatchSpawnPickupNotify[] astSpawnedWidgetList;
		public int iDestroyedStaticWidgetCount;
		public CSMatchDestroyWidgetNotify[] astDestroyedStaticWidgetList;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSInGameOnlookChangeTargetRsp()
		{
			astPlayerDataList = new CSMatchPlayerData[10];
			for (int i = 0; i < 10; i++)
			{
				astPlayerDataList[i] = new CSMatchPlayerData();
			}
			astPlayerStatusList = new CSMatchPlayerStatusData[10];
			for (int i = 0; i < 10; i++)
			{
				astPlayerStatusList[i] = new CSMatchPlayerStatusData();
			}
			astSpawnedWidgetList = new CSMatchSpawnPickupNotify[32];
			for (int i = 0; i < 32; i++)
			{
				astSpawnedWidgetList[i] = new CSMatchSpawnPickupNotify();
			}
			astDestroyedStaticWidgetList = new CSMatchDestroyWidgetNotify[32];
			for (int i = 0; i < 32; i++)
			{
				astDestroyedStaticWidgetList[i] = new CSMatchDestroyWidgetNotify();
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
			tdr_error = destBuf.writeUInt8(bHeartBeatTick);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeUInt8(bShowDelaySec);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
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

			tdr_error = destBuf.writeUInt32(dwCurrentTick);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeUInt32(dwGameStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeUInt32(dwMinNetdelay);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeUInt32(dwNowServerTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = destBuf.writeInt32(iEno);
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
			if (astPlayerDataList.Length < iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < iPlayerCount; i++)
			{
				tdr_error = astPlayerDataList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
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

			tdr_error = destBuf.writeInt32(iSpawnedWidgetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			if (0 > iSpawnedWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (32 < iSpawnedWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (astSpawnedWidgetList.Length < iSpawnedWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < iSpawnedWidgetCount; i++)
			{
				tdr_error = astSpawnedWidgetList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}

			tdr_error = destBuf.writeInt32(iDestroyedStaticWidgetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			if (0 > iDestroyedStaticWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (32 < iDestroyedStaticWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (astDestroyedStaticWidgetList.Length < iDestroyedStaticWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < iDestroyedStaticWidgetCount; i++)
			{
				tdr_error = astDestroyedStaticWidgetList[i].pack(ref destBuf, cutVer);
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
			tdr_error = srcBuf.readUInt8(ref bHeartBeatTick);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readUInt8(ref bShowDelaySec);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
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

			tdr_error = srcBuf.readUInt32(ref dwCurrentTick);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readUInt32(ref dwGameStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readUInt32(ref dwMinNetdelay);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readUInt32(ref dwNowServerTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			tdr_error = srcBuf.readInt32(ref iEno);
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
			astPlayerDataList = new CSMatchPlayerData[iPlayerCount];
			for (int i = 0; i < iPlayerCount; i++)
			{
				astPlayerDataList[i] = new CSMatchPlayerData();
			}
			for (int i = 0; i < iPlayerCount; i++)
			{
				tdr_error = astPlayerDataList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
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

			tdr_error = srcBuf.readInt32(ref iSpawnedWidgetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			if (0 > iSpawnedWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (32 < iSpawnedWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			astSpawnedWidgetList = new CSMatchSpawnPickupNotify[iSpawnedWidgetCount];
			for (int i = 0; i < iSpawnedWidgetCount; i++)
			{
				astSpawnedWidgetList[i] = new CSMatchSpawnPickupNotify();
			}
			for (int i = 0; i < iSpawnedWidgetCount; i++)
			{
				tdr_error = astSpawnedWidgetList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}

			tdr_error = srcBuf.readInt32(ref iDestroyedStaticWidgetCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			if (0 > iDestroyedStaticWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (32 < iDestroyedStaticWidgetCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			astDestroyedStaticWidgetList = new CSMatchDestroyWidgetNotify[iDestroyedStaticWidgetCount];
			for (int i = 0; i < iDestroyedStaticWidgetCount; i++)
			{
				astDestroyedStaticWidgetList[i] = new CSMatchDestroyWidgetNotify();
			}
			for (int i = 0; i < iDestroyedStaticWidgetCount; i++)
			{
				tdr_error = astDestroyedStaticWidgetList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			return tdr_error;
		}
	}
}

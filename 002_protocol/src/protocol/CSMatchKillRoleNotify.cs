/*
 * Serializes a kill notification whose fields were added across versions. The character id is
 * always present, and each later field is written and read only when cutVer is at least that
 * field's VERSION_ constant. The byte[] overloads check the array, wrap it and delegate to the
 * buffer overloads. Those overloads clamp cutVer to CURRVERSION and step through the fields in
 * declaration order. pack and unpack walk the same gates, so the bytes line up only if both sides
 * use the same cutVer, and unpack zeroes each field it skips.
 */
namespace protocol
{
	public class CSMatchKillRoleNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 468;
		/// <summary>
		/// Each gate below compares one of these against the clamped cutVer. The values never
		/// decrease in field order, so a lower cutVer drops a tail of fields and never leaves a gap
		/// in the middle.
		/// </summary>
		public static readonly uint VERSION_wKillerMutiKillLevel = 8;
		public static readonly uint VERSION_wKillerHeadShootLevel = 8;
		public static readonly uint VERSION_bMultiPveReliveCoin = 211;
		public static readonly uint VERSION_bMultiPveLeftReliveTime = 211;
		public static readonly uint VERSION_chKillTargetDamageType = 402;
		public static readonly uint VERSION_iRedTeamScore = 405;
		public static readonly uint VERSION_iBlueTeamScore = 405;
		public static readonly uint VERSION_iKOBossAddScore = 451;
		public static readonly uint VERSION_nTotalKillCount = 468;
		public static readonly uint VERSION_nTotalHeadShootCount = 468;

		/// <summary>
		/// This is the only field without a version gate, so it is serialized first at every
		/// cutVer.
		/// </summary>
		public ushort wCharacterId;
		public ushort wKillerMutiKillLevel;
		public ushort wKillerHeadShootLevel;
		public byte bMultiPveReliveCoin;
		public byte bMultiPveLeftReliveTime;
		public sbyte chKillTargetDamageType;
		public int iRedTeamScore;
		public int iBlueTeamScore;
		public int iKOBossAddScore;
		public short nTotalKillCount;
		public short nTotalHeadShootCount;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}

		/// <summary>
		/// An error from the buffer overload is returned as is, without touching buffer or
		/// usedSize; on success usedSize is taken from the write buffer.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			/*get the used size in dest buf*/
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();

			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			/*init*/
			if((0 == cutVer) || (CURRVERSION < cutVer))
			{
				// Example: cutVer 0 and cutVer 9999 both become 468, so every field is written.
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeUInt16(wCharacterId);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			// With cutVer 7 only wCharacterId is written; from 8 on, the two kill levels follow
			// it.
			if (VERSION_wKillerMutiKillLevel <= cutVer)
			{
				ret = destBuf.writeUInt16(wKillerMutiKillLevel);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			if (VERSION_wKillerHeadShootLevel <= cutVer)
			{
				ret = destBuf.writeUInt16(wKillerHeadShootLevel);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			// The two PVE bytes need cutVer 211, so a cutVer of 210 writes only the id and the two
			// levels.
			if (VERSION_bMultiPveReliveCoin <= cutVer)
			{
				ret = destBuf.writeUInt8(bMultiPveReliveCoin);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			if (VERSION_bMultiPveLeftReliveTime <= cutVer)
			{
				ret = destBuf.writeUInt8(bMultiPveLeftReliveTime);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			if (VERSION_chKillTargetDamageType <= cutVer)
			{
				ret = destBuf.writeInt8(chKillTargetDamageType);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			// Example: cutVer 405 writes the id, both levels, both PVE bytes, the damage type and
			// both team scores, then stops before iKOBossAddScore.
			if (VERSION_iRedTeamScore <= cutVer)
			{
				ret = destBuf.writeInt32(iRedTeamScore);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			if (VERSION_iBlueTeamScore <= cutVer)
			{
				ret = destBuf.writeInt32(iBlueTeamScore);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			if (VERSION_iKOBossAddScore <= cutVer)
			{
				ret = destBuf.writeInt32(iKOBossAddScore);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			// Both totals share version 468, so they appear together or not at all.
			if (VERSION_nTotalKillCount <= cutVer)
			{
				ret = destBuf.writeInt16(nTotalKillCount);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			if (VERSION_nTotalHeadShootCount <= cutVer)
			{
				ret = destBuf.writeInt16(nTotalHeadShootCount);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			return ret;
		}
		/// <summary>
		/// usedSize is read back even when decoding fails partway, so it then reports the read
		/// buffer's used size at that point.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

			/*get the used size in dest buf*/
			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		/// <summary>
		/// This overwrites this object's fields in place and does not produce a separate result
		/// object.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			/*init*/
			if((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Fields are read in the same order, and behind the same gates, as pack writes them.
			// Reordering either side shifts every later field.
			ret = srcBuf.readUInt16(ref wCharacterId);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			// Each else branch zeroes a field that this cutVer does not carry, so a reused object
			// never keeps a value from an earlier message decoded at a higher version.
			if (VERSION_wKillerMutiKillLevel <= cutVer)
			{
				ret = srcBuf.readUInt16(ref wKillerMutiKillLevel);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		wKillerMutiKillLevel = 0;
			}

			if (VERSION_wKillerHeadShootLevel <= cutVer)
			{
				ret = srcBuf.readUInt16(ref wKillerHeadShootLevel);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		wKillerHeadShootLevel = 0;
			}

			if (VERSION_bMultiPveReliveCoin <= cutVer)
			{
				ret = srcBuf.readUInt8(ref bMultiPveReliveCoin);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		bMultiPveReliveCoin = 0;
			}

			if (VERSION_bMultiPveLeftReliveTime <= cutVer)
			{
				ret = srcBuf.readUInt8(ref bMultiPveLeftReliveTime);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		bMultiPveLeftReliveTime = 0;
			}

			if (VERSION_chKillTargetDamageType <= cutVer)
			{
				ret = srcBuf.readInt8(ref chKillTargetDamageType);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		chKillTargetDamageType = 0;
			}

			// Example: decoding at cutVer 402 reads through chKillTargetDamageType, then sets
			// iRedTeamScore, iBlueTeamScore, iKOBossAddScore and both totals to 0.
			if (VERSION_iRedTeamScore <= cutVer)
			{
				ret = srcBuf.readInt32(ref iRedTeamScore);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		iRedTeamScore = 0;
			}

			if (VERSION_iBlueTeamScore <= cutVer)
			{
				ret = srcBuf.readInt32(ref iBlueTeamScore);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		iBlueTeamScore = 0;
			}

			if (VERSION_iKOBossAddScore <= cutVer)
			{
				// A failed read returns at once, before any later else branch runs, so the fields
				// after the failing one keep whatever they held before.
				ret = srcBuf.readInt32(ref iKOBossAddScore);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		iKOBossAddScore = 0;
			}

			if (VERSION_nTotalKillCount <= cutVer)
			{
				ret = srcBuf.readInt16(ref nTotalKillCount);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		nTotalKillCount = 0;
			}

			if (VERSION_nTotalHeadShootCount <= cutVer)
			{
				ret = srcBuf.readInt16(ref nTotalHeadShootCount);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		nTotalHeadShootCount = 0;
			}

			return ret;
		}
	}
}

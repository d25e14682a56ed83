/*
 * Serializes a weapon record over TDR buffers: a fixed run of integer fields including a six-entry
 * Part array, then up to three fields added in later versions. chIsLock appears from version 152,
 * and iSkinAvatarId and iSkinId from version 497. pack and unpack normalize cutVer the same way,
 * then walk the same sequence and stop at the first failing call. On unpack, fields absent at the
 * chosen version are set to 0. The byte[] overloads validate a caller array, wrap it and delegate.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
	public class WeaponDetail:tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable 
	{
		public WeaponDetail ()
		{
			// Part must hold at least 6 entries, since both loops index 0 through 5; unpack fills
			// this array in place rather than allocating one.
			Part = new ushort[6];
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 497;
		public readonly static uint VERSION_chIsLock = 152;
		/// <summary>
		/// CURRVERSION matches the newest threshold, 497, so a clamped cutVer includes all three
		/// optional fields.
		/// </summary>
		public readonly static uint VERSION_iSkinAvatarId = 497;
		public readonly static uint VERSION_iSkinId = 497;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hostWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				// On failure the caller's buffer and usedSize are left as passed.
				buffer   = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// cutVer 0 or above 497 becomes 497; anything from 1 to 497 is kept and decides which
			// trailing fields appear.
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeInt32(iId);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iResId);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(bQuality);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(bQualityLimit);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// nLevel is a signed 16-bit value, unlike the unsigned 16-bit Part entries that
			// follow.
			ret = destBuf.writeInt16(nLevel);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt32(dwExp);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(iCombatScore);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// The six Part values are written as consecutive uint16s with no count in front. The
			// count is fixed by this loop, so the reader must use the same count.
			for ( int i=0;i < 6; ++i)
			{
				ret = destBuf.writeUInt16(Part[i]);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			ret = destBuf.writeUInt8(bFlag);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt32(dwSerial);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt32(dwExpireTime);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// Example: cutVer 200 writes chIsLock but neither skin id; cutVer 100 ends the record
			// after dwExpireTime; cutVer 0 or 497 writes all three.
			if(VERSION_chIsLock <= cutVer)
			{
				ret = destBuf.writeInt8(chIsLock);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			// iSkinAvatarId and iSkinId share threshold 497, so they always appear or disappear
			// together.
			if(VERSION_iSkinAvatarId <= cutVer)
			{
				ret = destBuf.writeInt32(iSkinAvatarId);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			if(VERSION_iSkinId <= cutVer)
			{
				ret = destBuf.writeInt32(iSkinId);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf;
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			hostReadBuf = new TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref hostReadBuf, cutVer);
			// usedSize is reported even when unpack returns an error.
			usedSize = hostReadBuf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iId);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iResId);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readUInt8(ref bQuality);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readUInt8(ref bQualityLimit);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt16(ref nLevel);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readUInt32(ref dwExp);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iCombatScore);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			for ( int i=0;i < 6; ++i)
			{
				// Each value is read by ref into the existing array slot. A failure at entry 3
				// leaves entries 0 to 2 updated and 3 to 5 unchanged.
				ret = srcBuf.readUInt16(ref Part[i]);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			ret = srcBuf.readUInt8(ref bFlag);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readUInt32(ref dwSerial);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readUInt32(ref dwExpireTime);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			if(VERSION_chIsLock <= cutVer)
			{
				ret = srcBuf.readInt8(ref chIsLock);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Below version 152 there is no lock byte, so chIsLock is cleared instead of
				// keeping a value from an earlier unpack into this object.
				chIsLock = 0;
			}

			if(VERSION_iSkinAvatarId <= cutVer)
			{
				ret = srcBuf.readInt32(ref iSkinAvatarId);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Below version 497 both skin fields are zeroed, for the same reason.
				iSkinAvatarId = 0;
			}

			if(VERSION_iSkinId <= cutVer)
			{
				ret = srcBuf.readInt32(ref iSkinId);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				iSkinId = 0;
			}

			return ret;
		}


		public int iId;
		public int iResId;
		public byte bQuality;
		public byte bQualityLimit;
		public short nLevel;
		public uint dwExp;
		public int iCombatScore;
		public ushort[] Part;
		public byte bFlag;
		public uint dwSerial;
		public uint dwExpireTime;
		public sbyte chIsLock;
		public int iSkinAvatarId;
		public int iSkinId;
	}
}

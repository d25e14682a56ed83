/*
 * Serializes one record of a character id, an HP value and a head-shot flag to and from a TDR
 * buffer, and the flag is present only at cutVer 634 and above. The byte[] overloads check the
 * array, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the buffer overloads. Those
 * overloads clamp cutVer and then move the fields one at a time in a fixed order. Both sides must
 * use the same cutVer, or the reader stops one field short or reads one field too many.
 */
namespace protocol
{
	public class CSHpChangeData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 634;
		/// <summary>
		/// This is the lowest cutVer at which chIsHeadShot is on the wire. It equals CURRVERSION,
		/// so the default cutVer of 0 includes the flag.
		/// </summary>
		public static readonly uint VERSION_chIsHeadShot = 634;

		public ushort wCharacterId;
		public int iHp;
		public sbyte chIsHeadShot;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}

		/// <summary>
		/// If the buffer overload fails, this returns at once and leaves buffer and usedSize as
		/// they were; usedSize is taken from the write buffer only on success.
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

			ret = destBuf.writeInt32(iHp);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			// Example: cutVer 500 writes only wCharacterId and iHp, while cutVer 0 is clamped to
			// 634 and also writes chIsHeadShot.
			if (VERSION_chIsHeadShot <= cutVer)
			{
				ret = destBuf.writeInt8(chIsHeadShot);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			} 

			return ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			// Unlike pack, usedSize below is set even when unpack fails, so it then reports the
			// read buffer's used size at the point of failure.
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

			/*get the used size in dest buf*/
			usedSize = srcBuf.getUsedSize();

			return ret;
		}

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

			ret = srcBuf.readUInt16(ref wCharacterId);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iHp);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			if (VERSION_chIsHeadShot <= cutVer)
			{
				ret = srcBuf.readInt8(ref chIsHeadShot);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			else
			{
        		// The flag is reset so that a record decoded below version 634 does not keep a
        		// flag left over from an earlier unpack into this object.
        		chIsHeadShot = 0;
			}

			return ret;
		}
	}
}

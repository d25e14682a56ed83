/*
 * Serializes and parses a guild-creation request and its response. The request carries two
 * zero-terminated byte strings, then single-byte fields. Each string is written as a four-byte
 * length slot that is reserved first and filled in once the string and its terminator are written.
 * The response carries an error code, a guild ID and a nested GuildGSData. In both types a field
 * is written and read only when the clamped cutVer reaches its VERSION_ constant, and unpack puts
 * a default in its place otherwise.
 */
namespace protocol 
{
	public class CSNewCreateGuildReq:tsf4g_csharp_interface
		,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
	{
		public byte[] szName;
		public byte[] szSlogon;
		public byte bBadge;
		public byte bJoinState;
		public byte bConsumType;
		/// <summary>
		/// Each string is allocated at its full LENGTH_ size, so unpack reads a valid string into
		/// the existing array instead of allocating.
		/// </summary>
		public CSNewCreateGuildReq()
		{
			szName = new byte[(int)(32)];
			szSlogon = new byte[(int)(255)];
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 267;
		/// <summary>
		/// bConsumType is on the wire only when cutVer is at least 267; packing for version 200
		/// sends the message without it.
		/// </summary>
		public static readonly uint VERSION_bConsumType = 267;

		/// <summary>
		/// These are capacities that include the terminator, so at most 31 name bytes and 254
		/// slogan bytes fit.
		/// </summary>
		public static readonly uint LENGTH_szName = 32;
		public static readonly uint LENGTH_szSlogon = 255;

		#region IPackable functions
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The string's length is known only after it is written. So the slot's offset is saved
			// and four bytes are reserved, and the measured length is later written back at that
			// offset.
			int _iCurUsedSizePosForHead = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			int _iPackageLen = destBuf.getUsedSize();
			// A cstrlen of 31 fits with its terminator in 32 bytes; 32 or more is refused after
			// the empty slot has already been reserved.
			int szName_in_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
			if (szName_in_len >= 32)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szName, szName_in_len);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// writeCString is given only the counted bytes, so the terminator is written
			// separately; a 3-byte name therefore records a length of 4.
			ret = destBuf.writeUInt8((byte)0);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// The length is measured from after the slot, so the prefix counts the string and its
			// terminator but not its own four bytes.
			uint _iTailorLen = (uint)(destBuf.getUsedSize() - _iPackageLen);
			ret = destBuf.writeUInt32(_iTailorLen, _iCurUsedSizePosForHead);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			int _iCurUsedSizePosForHead_0 = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			int _iPackageLen_0 = destBuf.getUsedSize();
			int szSlogon_in_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSlogon);
			if (szSlogon_in_len >= 255)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szSlogon, szSlogon_in_len);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt8((byte)0);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			uint _iTailorLen_0 = (uint)(destBuf.getUsedSize() - _iPackageLen_0);
			ret = destBuf.writeUInt32(_iTailorLen_0, _iCurUsedSizePosForHead_0);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(this.bBadge );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(this.bJoinState );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// Nothing on the wire marks whether this byte is present, so pack and unpack must be
			// given the same cutVer.
			if (VERSION_bConsumType <= cutVer)
			{
				ret = destBuf.writeUInt8(this.bConsumType );
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			return ret;
		}
		
		
		/// <summary>
		/// Unlike pack, this assigns usedSize even when the stream unpack fails.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			
			return ret;
		}
		
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

		//解析变长包长度
			uint szName_in_len = 0;
			ret = srcBuf.readUInt32(ref szName_in_len);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// The prefix must fit in the unread bytes before any array is touched; a prefix of 40
			// with 20 bytes left returns TDR_ERR_SHORT_BUF_FOR_READ.
			if ((int)szName_in_len > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}


			// The array is replaced only if it is shorter than the prefix, and a prefix above
			// LENGTH_szName (32) is refused. An array kept at its constructed length of 32 is
			// reused in place.
			if ((int)szName_in_len > szName.GetLength(0))
			{
				if(szName_in_len <= LENGTH_szName)
				{
					szName = new byte[szName_in_len];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A prefix of 0 passes the size checks but leaves no room for the terminator, so it is
			// refused here.
			if (1 > szName_in_len)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szName, (int)szName_in_len);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// The last byte must be zero, and cstrlen plus one must equal the prefix, which
			// refuses embedded zeros. For example, a prefix of 4 with bytes 'a','b',0,0 gives 3
			// and returns TDR_ERR_STR_LEN_CONFLICT.
			if (szName[(int)(szName_in_len - 1)] != (byte)0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// In a reused array, bytes past the prefix keep their old contents. cstrlen still
			// stops at or before index in_len - 1, because the previous check put a zero there.
			int szName_actualLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName) + 1;
			if (szName_in_len != szName_actualLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

		//解析变长包长度
			uint szSlogon_in_len = 0;
			ret = srcBuf.readUInt32(ref szSlogon_in_len);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			if ((int)szSlogon_in_len > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}


			// The slogan goes through the same checks as the name, with LENGTH_szSlogon (255) as
			// the limit.
			if ((int)szSlogon_in_len > szSlogon.GetLength(0))
			{
				if(szSlogon_in_len <= LENGTH_szSlogon)
				{
					szSlogon = new byte[szSlogon_in_len];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szSlogon_in_len)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szSlogon, (int)szSlogon_in_len);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			if (szSlogon[(int)(szSlogon_in_len - 1)] != (byte)0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szSlogon_actualLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSlogon) + 1;
			if (szSlogon_in_len != szSlogon_actualLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			ret = srcBuf.readUInt8(ref this.bBadge );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readUInt8(ref this.bJoinState );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			if (VERSION_bConsumType <= cutVer)
			{
				ret = srcBuf.readUInt8(ref this.bConsumType );
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// For a version below 267 no byte is consumed for this field, and it is set to 0
				// so that no value from an earlier unpack remains.
				this.bConsumType = 0;
			}
			return ret;
		}
		#endregion
	}
	public class CSNewCreateGuildRsp:tsf4g_csharp_interface
		,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
	{
		public int iEno;
		public ulong ullGuildID;
		public GuildGSData stGuildGSData;
		/// <summary>
		/// Only the nested object is created here; iEno and ullGuildID start at 0.
		/// </summary>
		public CSNewCreateGuildRsp()
		{
			stGuildGSData = new GuildGSData();
		}
		
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Fields join by version: iEno from the base version, ullGuildID from 255, and
		/// stGuildGSData from 297. A cutVer of 260 therefore sends only iEno and ullGuildID.
		/// </summary>
		public static readonly uint CURRVERSION = 550;
		public static readonly uint VERSION_ullGuildID = 255;
		public static readonly uint VERSION_stGuildGSData = 297;

		#region IPackable functions
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeInt32(this.iEno );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			if (VERSION_ullGuildID <= cutVer)
			{
				ret = destBuf.writeUInt64(this.ullGuildID );
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			if (VERSION_stGuildGSData <= cutVer)
			{
				// The same cutVer is passed down, so the nested struct is packed for the same
				// version as this message.
				ret = stGuildGSData.pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			return ret;
		}
		
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			
			return ret;
		}
		
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref this.iEno );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			if (VERSION_ullGuildID <= cutVer)
			{
				ret = srcBuf.readUInt64(ref this.ullGuildID );
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Below version 255 the ID is not in the stream, so it is reset to 0.
				this.ullGuildID = 0;
			}
			if (VERSION_stGuildGSData <= cutVer)
			{
				ret = stGuildGSData.unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Below version 297 nothing is read for the nested struct; its construct() runs
				// instead, and any error code it returns is passed back.
				ret = stGuildGSData.construct();
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			return ret;
		}
		#endregion
	}
}

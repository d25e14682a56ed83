/*
 * Defines a fixed set of byte-string fields plus one 64-bit timestamp and converts them to and
 * from a binary buffer through the tsf4g_tdr_csharp read and write buffers. Each string goes on
 * the wire as a 4-byte length followed by its characters and a terminating zero byte, and the
 * length counts that zero. pack and unpack walk the fields in the same fixed order, so changing
 * the order or type of a field in one method needs the same change in the other. Both entry points
 * first normalise cutVer, and both stop at the first failing step and return its error code.
 */
namespace protocol
{
	/// <summary>
	/// Each field is a fixed-capacity zero-terminated byte array, and its LENGTH_ constant is the
	/// capacity that pack and unpack check against; the timestamp is the only field that is not a
	/// string.
	/// </summary>
	public class SSCPayBaseInfo : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Both version constants are 1, so after the cutVer normalisation in pack and unpack every
		/// call works at version 1: a cutVer of 0 becomes 1, and a cutVer of 5 also becomes 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1U;
		public static readonly uint CURRVERSION = 1U;

	//szAppId
		public byte[] szAppId;
		/// <summary>
		/// The capacity includes the terminating zero, so pack accepts at most 63 characters here
		/// and unpack accepts a stored length of up to 64 bytes.
		/// </summary>
		public static readonly uint LENGTH_szAppId = 64U;


	//szAppKey
		public byte[] szAppKey;
		public static readonly uint LENGTH_szAppKey = 64U;


	//ullTs
		public ulong ullTs;


	//szSessionId
		public byte[] szSessionId;
		public static readonly uint LENGTH_szSessionId = 32U;


	//szSessionType
		public byte[] szSessionType;
		public static readonly uint LENGTH_szSessionType = 32U;


	//szOpenId
		public byte[] szOpenId;
		public static readonly uint LENGTH_szOpenId = 64U;


	//szOpenKey
		public byte[] szOpenKey;
		public static readonly uint LENGTH_szOpenKey = 256U;


	//szPf
		public byte[] szPf;
		public static readonly uint LENGTH_szPf = 64U;


	//szPfKey
		public byte[] szPfKey;
		public static readonly uint LENGTH_szPfKey = 64U;


	//szZoneId
		public byte[] szZoneId;
		public static readonly uint LENGTH_szZoneId = 64U;


	//szAccountType
		public byte[] szAccountType;
		public static readonly uint LENGTH_szAccountType = 32U;


	/// <summary>
	/// constructor
	/// </summary>
		public SSCPayBaseInfo()
		{
			// The array sizes match the LENGTH_ constants, so a fresh object holds all-zero
			// arrays, and each string packs as an empty string of stored length 1.
			szAppId = new byte[ 64 ];
			szAppKey = new byte[ 64 ];
			szSessionId = new byte[ 32 ];
			szSessionType = new byte[ 32 ];
			szOpenId = new byte[ 64 ];
			szOpenKey = new byte[ 256 ];
			szPf = new byte[ 64 ];
			szPfKey = new byte[ 64 ];
			szZoneId = new byte[ 64 ];
			szAccountType = new byte[ 32 ];
		}


	/// <summary>
	/// construct
	/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			// Does no work and reports success; the arrays already exist once the constructor has
			// run.
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return iRet;
		}


	/// <summary>
	/// 按cutver字节截断以后打包buffer到destBuf
	/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
				// Rejects a null or empty array, or a size larger than the array, before any byte
				// is written.
				if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}

				// The write buffer is limited to the first size bytes of the caller's array.
				tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

				// Delegates all field encoding to the TdrWriteBuf overload below.
				tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
				if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == (int)iRet)
				{
					// buffer and usedSize change only on success; on an error the caller's
					// reference and count stay as they were.
					buffer = destBuf.getBeginPtr();
					usedSize = destBuf.getUsedSize();
				}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
			// Normalises the requested version: both 0 and any value above CURRVERSION fall back
			// to CURRVERSION.
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
	//szAppId
				int szAppIdSizeInfoPos = destBuf.getUsedSize();
				// Reserves 4 bytes for the length prefix before the string is written, because the
				// length is known only once the string and its zero have been written; the saved
				// position lets the prefix be filled in afterwards.
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szAppIdBeginPos = destBuf.getUsedSize();


				
				// cstrlen gives the number of bytes before the first zero, so any bytes after an
				// embedded zero are not sent.
				int sizeAppId = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAppId );
				// A length of 64 or more would leave no room for the terminator within the 64-byte
				// capacity, so the pack fails here and nothing after this field is written.
				if(sizeAppId >= 64)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				// Only the counted characters are written; the terminator is added separately on
				// the next step.
				iRet = destBuf.writeCString(szAppId, sizeAppId);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				// Writes the terminating zero, which unpack later requires as the last byte of the
				// string.
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				// Worked example: for the string abc, cstrlen gives 3, three characters and one
				// zero are written, so the end position minus the begin position is 4.
				int szAppIdEndPos = destBuf.getUsedSize();
				int szAppIdLen = szAppIdEndPos - szAppIdBeginPos;
				// Writes the measured length into the 4 bytes reserved earlier, at its saved
				// position rather than at the current end of the buffer.
				iRet = destBuf.writeUInt32((uint) szAppIdLen, szAppIdSizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//szAppKey
				int szAppKeySizeInfoPos = destBuf.getUsedSize();
				// Same length-prefix, characters and terminator layout as the previous field, with
				// the same 64-byte limit.
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szAppKeyBeginPos = destBuf.getUsedSize();


				
				int sizeAppKey = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAppKey );
				if(sizeAppKey >= 64)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				iRet = destBuf.writeCString(szAppKey, sizeAppKey);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				int szAppKeyEndPos = destBuf.getUsedSize();
				int szAppKeyLen = szAppKeyEndPos - szAppKeyBeginPos;
				iRet = destBuf.writeUInt32((uint) szAppKeyLen, szAppKeySizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//ullTs
				iRet = destBuf.writeUInt64(ullTs);
				// The timestamp has a fixed width of 8 bytes, so it needs no length prefix.
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//szSessionId
				int szSessionIdSizeInfoPos = destBuf.getUsedSize();
				// Same string layout as above; this field and the session type field have a
				// 32-byte capacity, so at most 31 characters.
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szSessionIdBeginPos = destBuf.getUsedSize();


				
				int sizeSessionId = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSessionId );
				if(sizeSessionId >= 32)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				iRet = destBuf.writeCString(szSessionId, sizeSessionId);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				int szSessionIdEndPos = destBuf.getUsedSize();
				int szSessionIdLen = szSessionIdEndPos - szSessionIdBeginPos;
				iRet = destBuf.writeUInt32((uint) szSessionIdLen, szSessionIdSizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//szSessionType
				int szSessionTypeSizeInfoPos = destBuf.getUsedSize();
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szSessionTypeBeginPos = destBuf.getUsedSize();


				
				int sizeSessionType = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSessionType );
				if(sizeSessionType >= 32)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				iRet = destBuf.writeCString(szSessionType, sizeSessionType);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				int szSessionTypeEndPos = destBuf.getUsedSize();
				int szSessionTypeLen = szSessionTypeEndPos - szSessionTypeBeginPos;
				iRet = destBuf.writeUInt32((uint) szSessionTypeLen, szSessionTypeSizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//szOpenId
				int szOpenIdSizeInfoPos = destBuf.getUsedSize();
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szOpenIdBeginPos = destBuf.getUsedSize();


				
				int sizeOpenId = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenId );
				if(sizeOpenId >= 64)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				iRet = destBuf.writeCString(szOpenId, sizeOpenId);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				int szOpenIdEndPos = destBuf.getUsedSize();
				int szOpenIdLen = szOpenIdEndPos - szOpenIdBeginPos;
				iRet = destBuf.writeUInt32((uint) szOpenIdLen, szOpenIdSizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//szOpenKey
				int szOpenKeySizeInfoPos = destBuf.getUsedSize();
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szOpenKeyBeginPos = destBuf.getUsedSize();


				
				int sizeOpenKey = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenKey );
				// This field has the largest capacity, 256 bytes, so up to 255 characters pass
				// this check.
				if(sizeOpenKey >= 256)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				iRet = destBuf.writeCString(szOpenKey, sizeOpenKey);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				int szOpenKeyEndPos = destBuf.getUsedSize();
				int szOpenKeyLen = szOpenKeyEndPos - szOpenKeyBeginPos;
				iRet = destBuf.writeUInt32((uint) szOpenKeyLen, szOpenKeySizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//szPf
				int szPfSizeInfoPos = destBuf.getUsedSize();
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szPfBeginPos = destBuf.getUsedSize();


				
				int sizePf = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPf );
				// Same check as the other 64-byte fields: at most 63 characters followed by the
				// terminator.
				if(sizePf >= 64)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				iRet = destBuf.writeCString(szPf, sizePf);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				int szPfEndPos = destBuf.getUsedSize();
				int szPfLen = szPfEndPos - szPfBeginPos;
				iRet = destBuf.writeUInt32((uint) szPfLen, szPfSizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//szPfKey
				int szPfKeySizeInfoPos = destBuf.getUsedSize();
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szPfKeyBeginPos = destBuf.getUsedSize();


				
				int sizePfKey = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPfKey );
				if(sizePfKey >= 64)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				iRet = destBuf.writeCString(szPfKey, sizePfKey);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				int szPfKeyEndPos = destBuf.getUsedSize();
				int szPfKeyLen = szPfKeyEndPos - szPfKeyBeginPos;
				iRet = destBuf.writeUInt32((uint) szPfKeyLen, szPfKeySizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//szZoneId
				int szZoneIdSizeInfoPos = destBuf.getUsedSize();
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szZoneIdBeginPos = destBuf.getUsedSize();


				
				int sizeZoneId = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szZoneId );
				if(sizeZoneId >= 64)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				iRet = destBuf.writeCString(szZoneId, sizeZoneId);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				int szZoneIdEndPos = destBuf.getUsedSize();
				int szZoneIdLen = szZoneIdEndPos - szZoneIdBeginPos;
				iRet = destBuf.writeUInt32((uint) szZoneIdLen, szZoneIdSizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}





	//szAccountType
				int szAccountTypeSizeInfoPos = destBuf.getUsedSize();
				iRet = destBuf.reserve(sizeof(uint));
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				int szAccountTypeBeginPos = destBuf.getUsedSize();


				
				int sizeAccountType = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAccountType );
				// The last field uses the 32-byte limit; when it fails, the fields before it have
				// already been written into destBuf.
				if(sizeAccountType >= 32)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}


				iRet = destBuf.writeCString(szAccountType, sizeAccountType);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}

				int szAccountTypeEndPos = destBuf.getUsedSize();
				int szAccountTypeLen = szAccountTypeEndPos - szAccountTypeBeginPos;
				iRet = destBuf.writeUInt32((uint) szAccountTypeLen, szAccountTypeSizeInfoPos);
				if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
				{
					return iRet;
				}



			// Reaching this point means every field was written, so iRet still holds the success
			// code of the last write.
			return iRet;
		}


	/// <summary>
	/// 按cutver字节截断以后读取srcBuf到buffer
	/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Applies the same buffer checks as pack before anything is read.
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			// The read buffer covers only the first size bytes of the caller's array.
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

			// Unlike pack, usedSize is set even when unpacking fails, so it then shows how far
			// reading got before the error.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
			// Applies the same version normalisation as pack, so both sides always agree on
			// version 1.
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
		uint szAppIdSizeInfo = 0;

		// Reads the 4-byte length prefix that pack wrote ahead of the string.
		iRet = srcBuf.readUInt32(ref szAppIdSizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		// The stated length must fit in the bytes that remain unread, or the read fails before any
		// string bytes are consumed.
		if(szAppIdSizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// A stored length above the current array size gets a new array of exactly that size, as
		// long as it stays within LENGTH_szAppId; a length above 64 is rejected.
		if(szAppIdSizeInfo > szAppId.GetLength(0))
		{	
			if(szAppIdSizeInfo <= LENGTH_szAppId)
			{	
				// A smaller stored length keeps the existing array, which may be longer than the
				// string and may still hold older bytes after the new terminator.
				szAppId = new byte[szAppIdSizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		// A zero length is rejected, because every packed string carries at least its terminator,
		// and the index of the last byte below needs a length of at least 1.
		if(1 > szAppIdSizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			// Copies exactly the stated number of bytes, terminator included, into the field's
			// array.
			iRet = srcBuf.readCString(ref szAppId, (int)szAppIdSizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		// The last stated byte must be the zero that pack writes after the characters.
		if (szAppId[szAppIdSizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		// Worked example: a stored length of 4 holding abc and a zero gives cstrlen 3, plus 1
		// makes 4, which matches; a stored length of 4 holding a, a zero, b and a zero gives 2 and
		// is rejected as a conflict.
		int sizeszAppId =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAppId) + 1;
		if (szAppIdSizeInfo != sizeszAppId)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}


		uint szAppKeySizeInfo = 0;

		// Same length-prefix checks and string read as the previous field, with a 64-byte limit.
		iRet = srcBuf.readUInt32(ref szAppKeySizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		if(szAppKeySizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if(szAppKeySizeInfo > szAppKey.GetLength(0))
		{	
			if(szAppKeySizeInfo <= LENGTH_szAppKey)
			{	
				szAppKey = new byte[szAppKeySizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		if(1 > szAppKeySizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			iRet = srcBuf.readCString(ref szAppKey, (int)szAppKeySizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		if (szAppKey[szAppKeySizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int sizeszAppKey =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAppKey) + 1;
		if (szAppKeySizeInfo != sizeszAppKey)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}


			// The timestamp is read as 8 fixed bytes right after the second string, matching where
			// pack put it.
			iRet = srcBuf.readUInt64(ref ullTs);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		uint szSessionIdSizeInfo = 0;

		iRet = srcBuf.readUInt32(ref szSessionIdSizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		if(szSessionIdSizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// Session fields allow a stored length of up to 32, terminator included.
		if(szSessionIdSizeInfo > szSessionId.GetLength(0))
		{	
			if(szSessionIdSizeInfo <= LENGTH_szSessionId)
			{	
				szSessionId = new byte[szSessionIdSizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		if(1 > szSessionIdSizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			iRet = srcBuf.readCString(ref szSessionId, (int)szSessionIdSizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		if (szSessionId[szSessionIdSizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int sizeszSessionId =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSessionId) + 1;
		if (szSessionIdSizeInfo != sizeszSessionId)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}


		uint szSessionTypeSizeInfo = 0;

		iRet = srcBuf.readUInt32(ref szSessionTypeSizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		if(szSessionTypeSizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if(szSessionTypeSizeInfo > szSessionType.GetLength(0))
		{	
			if(szSessionTypeSizeInfo <= LENGTH_szSessionType)
			{	
				szSessionType = new byte[szSessionTypeSizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		if(1 > szSessionTypeSizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			iRet = srcBuf.readCString(ref szSessionType, (int)szSessionTypeSizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		if (szSessionType[szSessionTypeSizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int sizeszSessionType =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSessionType) + 1;
		if (szSessionTypeSizeInfo != sizeszSessionType)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}


		uint szOpenIdSizeInfo = 0;

		iRet = srcBuf.readUInt32(ref szOpenIdSizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		if(szOpenIdSizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if(szOpenIdSizeInfo > szOpenId.GetLength(0))
		{	
			if(szOpenIdSizeInfo <= LENGTH_szOpenId)
			{	
				szOpenId = new byte[szOpenIdSizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		if(1 > szOpenIdSizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			iRet = srcBuf.readCString(ref szOpenId, (int)szOpenIdSizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		if (szOpenId[szOpenIdSizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int sizeszOpenId =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenId) + 1;
		if (szOpenIdSizeInfo != sizeszOpenId)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}


		uint szOpenKeySizeInfo = 0;

		iRet = srcBuf.readUInt32(ref szOpenKeySizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		if(szOpenKeySizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// Allows a stored length of up to 256 for this field, matching its larger capacity in
		// pack.
		if(szOpenKeySizeInfo > szOpenKey.GetLength(0))
		{	
			if(szOpenKeySizeInfo <= LENGTH_szOpenKey)
			{	
				szOpenKey = new byte[szOpenKeySizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		if(1 > szOpenKeySizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			iRet = srcBuf.readCString(ref szOpenKey, (int)szOpenKeySizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		if (szOpenKey[szOpenKeySizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int sizeszOpenKey =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenKey) + 1;
		if (szOpenKeySizeInfo != sizeszOpenKey)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}


		uint szPfSizeInfo = 0;

		iRet = srcBuf.readUInt32(ref szPfSizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		if(szPfSizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if(szPfSizeInfo > szPf.GetLength(0))
		{	
			if(szPfSizeInfo <= LENGTH_szPf)
			{	
				szPf = new byte[szPfSizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		if(1 > szPfSizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			iRet = srcBuf.readCString(ref szPf, (int)szPfSizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		if (szPf[szPfSizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int sizeszPf =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPf) + 1;
		if (szPfSizeInfo != sizeszPf)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}


		uint szPfKeySizeInfo = 0;

		iRet = srcBuf.readUInt32(ref szPfKeySizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		if(szPfKeySizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if(szPfKeySizeInfo > szPfKey.GetLength(0))
		{	
			if(szPfKeySizeInfo <= LENGTH_szPfKey)
			{	
				szPfKey = new byte[szPfKeySizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		if(1 > szPfKeySizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			iRet = srcBuf.readCString(ref szPfKey, (int)szPfKeySizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		if (szPfKey[szPfKeySizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int sizeszPfKey =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPfKey) + 1;
		if (szPfKeySizeInfo != sizeszPfKey)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}


		uint szZoneIdSizeInfo = 0;

		iRet = srcBuf.readUInt32(ref szZoneIdSizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		if(szZoneIdSizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if(szZoneIdSizeInfo > szZoneId.GetLength(0))
		{	
			if(szZoneIdSizeInfo <= LENGTH_szZoneId)
			{	
				szZoneId = new byte[szZoneIdSizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		if(1 > szZoneIdSizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			iRet = srcBuf.readCString(ref szZoneId, (int)szZoneIdSizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		if (szZoneId[szZoneIdSizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int sizeszZoneId =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szZoneId) + 1;
		if (szZoneIdSizeInfo != sizeszZoneId)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}


		uint szAccountTypeSizeInfo = 0;

		iRet = srcBuf.readUInt32(ref szAccountTypeSizeInfo);
		if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}
		// The last field gets the same bounds check against the remaining unread bytes.
		if(szAccountTypeSizeInfo > srcBuf.getLeftSize())
		{
 			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if(szAccountTypeSizeInfo > szAccountType.GetLength(0))
		{	
			if(szAccountTypeSizeInfo <= LENGTH_szAccountType)
			{	
				szAccountType = new byte[szAccountTypeSizeInfo];
			}
			else
			{ 
			 	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}	
		}
		
		if(1 > szAccountTypeSizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}


			iRet = srcBuf.readCString(ref szAccountType, (int)szAccountTypeSizeInfo);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}



		
		if (szAccountType[szAccountTypeSizeInfo - 1] != '\0')
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int sizeszAccountType =  tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAccountType) + 1;
		// Confirms that the final string has no zero before its last stated byte.
		if (szAccountTypeSizeInfo != sizeszAccountType)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}



			// On success, the read position has moved past every field, and that position is what
			// the wrapper reports as usedSize.
			return iRet;
		}


	}
}

/*
 * Serializes and parses a guild-list query holding one keyword, a zero-terminated byte string of
 * at most 31 bytes plus its terminator. pack reserves a four-byte length slot, writes the keyword
 * bytes counted by cstrlen and a zero, then writes the measured length back into the slot. unpack
 * reads that prefix and checks it against the remaining input and the 32-byte limit. It then reads
 * that many bytes and requires them to end in the only zero. The buffer overloads validate the
 * byte array, wrap it and hand off to the stream overloads.
 */
namespace protocol 
{
	public class CSQueryGuildListReq:tsf4g_csharp_interface
		,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
	{
		public byte[] szKeyWord;
		public CSQueryGuildListReq()
		{
			// Sized to LENGTH_szKeyWord, so unpack can read any valid keyword without
			// reallocating.
			szKeyWord = new byte[(int)(32)];
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public static readonly uint LENGTH_szKeyWord = 32;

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

			// The length is not known until the keyword is written, so its slot is reserved now
			// and filled at the saved offset afterwards; a 5-byte keyword yields a prefix of 6.
			int _iCurUsedSizePosForHead = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			int _iPackageLen = destBuf.getUsedSize();
			int szKeyWord_in_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szKeyWord);
			// 31 bytes plus the terminator fill all 32; a cstrlen of 32 or more is refused.
			if (szKeyWord_in_len >= 32)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szKeyWord, szKeyWord_in_len);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt8((byte)0);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			uint _iTailorLen = (uint)(destBuf.getUsedSize() - _iPackageLen);
			ret = destBuf.writeUInt32(_iTailorLen, _iCurUsedSizePosForHead);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			return ret;
		}
		
		
		/// <summary>
		/// usedSize is assigned whether or not the stream unpack succeeds.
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
			uint szKeyWord_in_len = 0;
			ret = srcBuf.readUInt32(ref szKeyWord_in_len);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// This is checked before allocating or reading, so a prefix larger than the unread
			// input returns TDR_ERR_SHORT_BUF_FOR_READ and leaves szKeyWord unchanged.
			if ((int)szKeyWord_in_len > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}


			if ((int)szKeyWord_in_len > szKeyWord.GetLength(0))
			{
				// A prefix above 32 is refused here, before any array is allocated.
				if(szKeyWord_in_len <= LENGTH_szKeyWord)
				{
					szKeyWord = new byte[szKeyWord_in_len];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A prefix of 0 leaves no room for the terminator.
			if (1 > szKeyWord_in_len)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szKeyWord, (int)szKeyWord_in_len);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// Together these two checks require exactly one zero, at the end. "abcde" plus a zero
			// with a prefix of 6 passes, while 'a','b',0,0,0,0 fails because cstrlen plus one is
			// 3.
			if (szKeyWord[(int)(szKeyWord_in_len - 1)] != (byte)0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szKeyWord_actualLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szKeyWord) + 1;
			if (szKeyWord_in_len != szKeyWord_actualLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return ret;
		}
		#endregion
	}
}

using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Carries the fields its callers use, in an order and with array bounds of its own: no file
	/// of the project gives them.
	/// </summary>
	public class CSCloudLogReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iLogLevel;
		public byte[] szContent;
		public byte[] szModule;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public const int LENGTH_szContent = 256;
		public const int LENGTH_szModule = 256;

		public CSCloudLogReq()
		{
			szContent = new byte[256];
			szModule = new byte[256];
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
			tdr_error = destBuf.writeInt32(iLogLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			int pos_szContent = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(sizeof(uint));
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int len_szContent = TdrTypeUtil.cstrlen(szContent);
			if (len_szContent >= LENGTH_szContent)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(szContent, len_szContent);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32((uint)(len_szContent + 1), pos_szContent);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			int pos_szModule = destBuf.getUsedSize();
			tdr_error = destBuf.reserve(sizeof(uint));
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			int len_szModule = TdrTypeUtil.cstrlen(szModule);
			if (len_szModule >= LENGTH_szModule)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			tdr_error = destBuf.writeCString(szModule, len_szModule);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt8(0);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt32((uint)(len_szModule + 1), pos_szModule);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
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
			tdr_error = srcBuf.readInt32(ref iLogLevel);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}

			uint len_szContent = 0;
			tdr_error = srcBuf.readUInt32(ref len_szContent);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((int)len_szContent > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (len_szContent > LENGTH_szContent)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (len_szContent < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			tdr_error = srcBuf.readCString(ref szContent, (int)len_szContent);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if (szContent[len_szContent - 1] != 0 || TdrTypeUtil.cstrlen(szContent) + 1 != len_szContent)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			uint len_szModule = 0;
			tdr_error = srcBuf.readUInt32(ref len_szModule);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((int)len_szModule > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (len_szModule > LENGTH_szModule)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (len_szModule < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			tdr_error = srcBuf.readCString(ref szModule, (int)len_szModule);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if (szModule[len_szModule - 1] != 0 || TdrTypeUtil.cstrlen(szModule) + 1 != len_szModule)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return tdr_error;
		}
	}
}

/*
 * Converts a single signed 32-bit field to and from a binary buffer through the tsf4g_tdr_csharp
 * read and write buffers. The wrapper methods check the buffer arguments and delegate to overloads
 * that take a read or write buffer. The version argument is normalised the same way as in the
 * other message types, so with both constants at 1 every call works at version 1.
 */
namespace protocol
{
	public class TestOffLineMsg : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public static readonly uint BASEVERSION = 1U;
		public static readonly uint CURRVERSION = 1U;

	//iTestId
		public int iTestId;


	/// <summary>
	/// constructor
	/// </summary>
		public TestOffLineMsg()
		{
		}


	/// <summary>
	/// construct
	/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return iRet;
		}


	/// <summary>
	/// 按cutver字节截断以后打包buffer到destBuf
	/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
				// Rejects a null or empty array, or a size larger than the array.
				if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}

				tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

				tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
				if((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == (int)iRet)
				{
					// The caller's buffer and usedSize change only when packing succeeds.
					buffer = destBuf.getBeginPtr();
					usedSize = destBuf.getUsedSize();
				}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
		// The whole encoding is these 4 bytes, so a successful pack reports a usedSize of 4.
		iRet = destBuf.writeInt32(iTestId);
		if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
		{
			return iRet;
		}



			return iRet;
		}


	/// <summary>
	/// 按cutver字节截断以后读取srcBuf到buffer
	/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

			// usedSize is set even when reading fails, for example when fewer than 4 bytes are
			// available.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			// Reads the same 4 bytes that pack wrote, at the current read position.
			iRet = srcBuf.readInt32(ref iTestId);
			if ((int)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != (int)iRet)
			{
				return iRet;
			}





			return iRet;
		}


	}
}

/*
 * Serializes a response that holds a single 32-bit iReserve value. The version window is 1..1, so
 * any cutVer of 0 or above 1 becomes 1, and the value is written and read unconditionally. The
 * byte-array overloads check the buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and call the
 * buffer overloads. construct changes nothing and reports success.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
		public class CSTeamJoinRsp :  tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
		{
			public CSTeamJoinRsp ()
			{
			}
			public static readonly uint BASEVERSION = 1;
			public static readonly uint CURRVERSION = 1;
			public int iReserve;
			public TdrError.ErrorType construct()
			{
				TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
				return iRet;
			}
			/// <summary>
			/// Returns an invalid-buffer error for a null or empty array, or a size larger than the
			/// array; buffer and usedSize are only updated on success.
			/// </summary>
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
					buffer = destBuf.getBeginPtr() ;
					usedSize = destBuf.getUsedSize();
				}
					return iRet;
			}
			public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
			{
				TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
				// Since CURRVERSION is 1, every cutVer other than 1 is replaced by 1 here.
				if (cutVer == 0 || CURRVERSION < cutVer)
				{
					cutVer = CURRVERSION;
				}
				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				iRet = destBuf.writeInt32((System.Int32)(iReserve));
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				return iRet;
			}
			public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
				TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
				// usedSize is set even when the read failed.
				usedSize = srcBuf.getUsedSize();
				return iRet;
			}
			public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
			{
				TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
				if (cutVer == 0 || CURRVERSION < cutVer)
				{
					cutVer = CURRVERSION;
				}
				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				iRet = srcBuf.readInt32(ref iReserve);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				return iRet;
			}
		}
}

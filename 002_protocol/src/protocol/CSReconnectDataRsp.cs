/*
 * Serves as a union with a single branch: selector 2 maps to a CSMatchReconnectRsp, and every
 * other selector maps to nothing. The selector is passed in by the caller and is not stored, so
 * the same value must be supplied when unpacking. pack and unpack normalise cutVer to version 1,
 * then forward to the member that select creates on first use. When there is no member, they
 * return TDR_NO_ERROR without touching the buffer.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	[Serializable]
	public class CSReconnectDataRsp
	{
		public CSMatchReconnectRsp stMatchReconnectRsp;
		public CSReconnectDataRsp()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Any selector except 2 returns null, so calls that go through it become no-ops.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case 2:
				{
					if (null == stMatchReconnectRsp)
					{
						stMatchReconnectRsp = new CSMatchReconnectRsp();
					}
					return stMatchReconnectRsp;
				}
			}
			return null;
		}


		public TdrError.ErrorType construct(long selector)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.construct();
			}
			return iRet;
		}
		public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// buffer is dereferenced here without a prior null test.
			if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

			TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
			if ((int)TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			// 0 and any value above 1 collapse to 1 before reaching CSMatchReconnectRsp.
			if ( (0 == cutVer) || (CURRVERSION < cutVer) )
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.pack(ref destBuf, cutVer);
			}
			return iRet;
		}
		public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}
		public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			if ( (0 == cutVer) || (CURRVERSION < cutVer) )
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface o = select(selector);
			// Example: selector 2 reads the member's 32-bit iReserve; selector 3 reads nothing and
			// leaves the reader where it was.
			if (null != o)
			{
				return o.unpack(ref srcBuf, cutVer);
			}
			return iRet;
		}
	}
}

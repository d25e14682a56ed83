/*
 * Works as a union of the three request bodies a reconnect request can carry. A caller-supplied
 * selector picks the member, and CSReconnectReq passes its chOperation byte as that selector.
 * select creates the chosen member on first use. construct, pack and unpack each go through select
 * and forward cutVer, after clamping it to this type's version 1. A selector other than 2, 3 or 7
 * has no member, so nothing is encoded or decoded and the result is TDR_NO_ERROR.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	[Serializable]
	public class CSReconnectDataReq
	{
		public CSMatchReconnectReq stMatchReconnectReq;
		public CSMultiPveRelayReq stMultiPveRelayReq;
		public CSRelayLoadMapFinishReq stRelayLoadMapFinishReq;
		public CSReconnectDataReq()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public tsf4g_csharp_interface select(long selector)
		{
			// 2 maps to CSMatchReconnectReq, 3 to CSMultiPveRelayReq and 7 to
			// CSRelayLoadMapFinishReq; any other value returns null.
			switch (selector)
			{
				case 2:
				{
					if (null == stMatchReconnectReq)
					{
						stMatchReconnectReq = new CSMatchReconnectReq();
					}
					return stMatchReconnectReq;
				}
				case 3:
				{
					if (null == stMultiPveRelayReq)
					{
						stMultiPveRelayReq = new CSMultiPveRelayReq();
					}
					return stMultiPveRelayReq;
				}
				case 7:
				{
					if (null == stRelayLoadMapFinishReq)
					{
						stRelayLoadMapFinishReq = new CSRelayLoadMapFinishReq();
					}
					return stRelayLoadMapFinishReq;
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
			// The check reads buffer.GetLength before any null test.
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
			// Because CURRVERSION is 1, any cutVer reaching the member from here is 1.
			if ( (0 == cutVer) || (CURRVERSION < cutVer) )
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// Example: selector 2 packs CSMatchReconnectReq's single byte, while selector 5 packs
			// nothing and still succeeds.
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
			// select allocates the member if needed, so the decoded values land in that field for
			// the caller to read.
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.unpack(ref srcBuf, cutVer);
			}
			return iRet;
		}
	}
}

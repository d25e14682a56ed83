/*
 * Acts as a union of five notify bodies. A numeric selector chosen by the caller picks which
 * member is built, packed or unpacked. select maps the selector to a field and creates that field
 * on first use, and construct, pack and unpack all route through it. A selector with no matching
 * case yields null, and the call then writes or reads nothing and returns TDR_NO_ERROR. cutVer is
 * clamped against CURRVERSION 618 here and then passed to the chosen member, which clamps it again
 * against its own versions.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	[Serializable]
	public class CSReconnectDataNotify
	{
		public CSMatchReconnectNotify stMatchReconnectNotify;
		public CSMultiPveRelayRsp stMultiPveRelayRsp;
		public CSSyncNpcInfo stSyncNpcInfo;
		public CSSyncPlayer2TeamersNotify stSyncPlayer2TeamersNotify;
		public CSSyncTeamer2PlayerNotify stSyncTeamer2PlayerNotify;
		public CSReconnectDataNotify()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 618;
		/// <summary>
		/// Lazily allocates the member for the selector, so unpack has an object to fill. Repeated
		/// calls for one selector return the same instance, and members chosen earlier stay set.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			// Only 1, 4, 6, 8 and 9 are mapped; 2, 3, 5, 7 and every other value fall through to
			// null.
			switch (selector)
			{
				case 1:
				{
					if (null == stMatchReconnectNotify)
					{
						stMatchReconnectNotify = new CSMatchReconnectNotify();
					}
					return stMatchReconnectNotify;
				}
				case 4:
				{
					if (null == stMultiPveRelayRsp)
					{
						stMultiPveRelayRsp = new CSMultiPveRelayRsp();
					}
					return stMultiPveRelayRsp;
				}
				case 6:
				{
					if (null == stSyncNpcInfo)
					{
						stSyncNpcInfo = new CSSyncNpcInfo();
					}
					return stSyncNpcInfo;
				}
				case 8:
				{
					if (null == stSyncPlayer2TeamersNotify)
					{
						stSyncPlayer2TeamersNotify = new CSSyncPlayer2TeamersNotify();
					}
					return stSyncPlayer2TeamersNotify;
				}
				case 9:
				{
					if (null == stSyncTeamer2PlayerNotify)
					{
						stSyncTeamer2PlayerNotify = new CSSyncTeamer2PlayerNotify();
					}
					return stSyncTeamer2PlayerNotify;
				}
			}
			return null;
		}


		/// <summary>
		/// With an unknown selector there is nothing to construct, so this returns TDR_NO_ERROR.
		/// </summary>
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
			// Unlike the single-message classes, this check does not test buffer for null first.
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
			// Example: cutVer 0 becomes 618 here. With selector 6 it then reaches CSSyncNpcInfo,
			// which clamps 618 down to its own 524.
			if ( (0 == cutVer) || (CURRVERSION < cutVer) )
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// The selector is not stored in this object, so the reader must be given the same
			// value that was used to pack.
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
			if (null != o)
			{
				return o.unpack(ref srcBuf, cutVer);
			}
			return iRet;
		}
	}
}

/*
 * Holds the body of a login reply as one of two records chosen by a selector: 0 gives
 * CSRoleEnterData and every other value gives CSLoginError. construct, pack and unpack clamp the
 * cut version against 674 and forward to the chosen record. The selector is neither written nor
 * read here.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSLoginResult
	{
		public CSRoleEnterData stRoleEnterData;
		public CSLoginError stLoginError;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 674;

		/// <summary>
		/// Members are created on first use and then reused, so repeated unpacks refill the same
		/// objects.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case 0:
					if (null == this.stRoleEnterData)
					{
						this.stRoleEnterData = new CSRoleEnterData();
					}
					return this.stRoleEnterData;
				// default covers every nonzero value, negative ones included.
				default:
					if (null == this.stLoginError)
					{
						this.stLoginError = new CSLoginError();
					}
					return this.stLoginError;
			}
			return null;
		}

		public TdrError.ErrorType construct(long selector)
		{
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.construct();
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.pack(ref destBuf, cutVer);
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.unpack(ref srcBuf, cutVer);
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

/*
 * Union of two offline-event requests, keyed by an OflnEvtOp selector that the caller passes in.
 * OflnEvtOp_Handle maps to CSOflnEvtHandleReqData and OflnEvtOp_DelTypeEvt to CSOflnEvtDelTypeReq.
 * select creates the chosen member on first use. construct, pack and unpack forward to that
 * member, and for any other selector they do nothing and return success.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Union whose members no file of the project names; every selector packs nothing.
	/// </summary>
	public class CSOflnEvtReqData
	{
		public CSOflnEvtHandleReqData stOflnEvtHandleReqData;
		public CSOflnEvtDelTypeReq stOflnEvtDelTypeReq;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Members stay allocated once created, so switching selectors keeps the earlier one.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)OflnEvtOp.OflnEvtOp_Handle:
					if (null == this.stOflnEvtHandleReqData)
					{
						this.stOflnEvtHandleReqData = new CSOflnEvtHandleReqData();
					}
					return this.stOflnEvtHandleReqData;
				case (long)OflnEvtOp.OflnEvtOp_DelTypeEvt:
					if (null == this.stOflnEvtDelTypeReq)
					{
						this.stOflnEvtDelTypeReq = new CSOflnEvtDelTypeReq();
					}
					return this.stOflnEvtDelTypeReq;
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
			// cutVer 0 or above 1 is clamped to 1 before it reaches the member.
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
			// An unknown selector writes zero bytes yet reports TDR_NO_ERROR.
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

/*
 * Union of the two offline-event payloads. The caller passes an OflnEvtType selector on every call
 * instead of the union storing one. select creates the member for the selector on first use and
 * returns it, or returns null for any other value. construct, pack and unpack forward to that
 * member and treat null as a successful no-op.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSOfflineEventData
	{
		public OflnEvtAddFriReq stOflnEvtAddFriReq;
		public OflnEvtAddFriRes stOflnEvtAddFriRes;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Created members are kept, so after a selector change the previously used member stays
		/// allocated.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)OflnEvtType.OflnEvtType_AddFriReq:
					if (null == this.stOflnEvtAddFriReq)
					{
						this.stOflnEvtAddFriReq = new OflnEvtAddFriReq();
					}
					return this.stOflnEvtAddFriReq;
				case (long)OflnEvtType.OflnEvtType_AddFriRes:
					if (null == this.stOflnEvtAddFriRes)
					{
						this.stOflnEvtAddFriRes = new OflnEvtAddFriRes();
					}
					return this.stOflnEvtAddFriRes;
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
			// An unknown selector packs zero bytes and still reports success.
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

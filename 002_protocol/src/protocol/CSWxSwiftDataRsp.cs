/*
 * Holds the three possible reply bodies of a union and picks one by a caller-supplied selector: 1
 * gives the CSWxSwiftAuthRsp defined in this project, and 2 and 3 give the other two reply types.
 * select creates the chosen member lazily and caches it in its field, so repeated unpacks with the
 * same selector refill the same object. The selector is not part of the encoding, so both sides
 * have to agree on it outside this class.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Union whose members no file of the project names; every selector packs nothing.
	/// </summary>
	public class CSWxSwiftDataRsp
	{
		public CSWxSwiftAuthRsp stWxSwiftAuthRsp;
		public CSWxSwiftQQGetSigRsp stWxSwiftQQGetSigRsp;
		public CSWxSwiftGetRoomIdCrc32Rsp stWxSwiftGetRoomIdCrc32Rsp;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case 1:
					if (null == this.stWxSwiftAuthRsp)
					{
						this.stWxSwiftAuthRsp = new CSWxSwiftAuthRsp();
					}
					return this.stWxSwiftAuthRsp;
				case 2:
					if (null == this.stWxSwiftQQGetSigRsp)
					{
						this.stWxSwiftQQGetSigRsp = new CSWxSwiftQQGetSigRsp();
					}
					return this.stWxSwiftQQGetSigRsp;
				case 3:
					if (null == this.stWxSwiftGetRoomIdCrc32Rsp)
					{
						this.stWxSwiftGetRoomIdCrc32Rsp = new CSWxSwiftGetRoomIdCrc32Rsp();
					}
					return this.stWxSwiftGetRoomIdCrc32Rsp;
			}
			// Unknown selectors, including 0 and negative values, return null; pack and unpack
			// then succeed without touching the buffer.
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
			// Version clamping happens before select, so the member receives an already normalised
			// cutVer.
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

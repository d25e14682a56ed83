/*
 * Holds one of six broadcast records, chosen by an LmBroadcastType selector, and routes construct,
 * pack and unpack to the record that selector picks. The selector itself is not written or read
 * here. The caller must carry it on the wire and pass the same value to pack and to unpack. A
 * selector with no case packs and unpacks nothing and still reports no error.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSLmBroadcastData
	{
		public CSLmBroadcastPromote stLmBroadcastPromote;
		public CSLmBroadcastPlace stLmBroadcastPlace;
		public CSLmBroadcastKillGod stLmBroadcastKillGod;
		public CSLmBroadcastGodFirstChange stLmBroadcastGodFirstChange;
		public CSLmBroadcastBeGod stLmBroadcastBeGod;
		public CSLmBroadcastKillFirstGod stLmBroadcastKillFirstGod;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Each case creates its member on first use and returns that same instance afterwards.
		/// Unpacking into it overwrites the instance in place, while the other members keep
		/// whatever they held; an unknown selector gives null.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)LmBroadcastType.LmBroadcastType_Promote:
					if (null == this.stLmBroadcastPromote)
					{
						this.stLmBroadcastPromote = new CSLmBroadcastPromote();
					}
					return this.stLmBroadcastPromote;
				case (long)LmBroadcastType.LmBroadcastType_Place:
					if (null == this.stLmBroadcastPlace)
					{
						this.stLmBroadcastPlace = new CSLmBroadcastPlace();
					}
					return this.stLmBroadcastPlace;
				case (long)LmBroadcastType.LmBroadcastType_KillGod:
					if (null == this.stLmBroadcastKillGod)
					{
						this.stLmBroadcastKillGod = new CSLmBroadcastKillGod();
					}
					return this.stLmBroadcastKillGod;
				case (long)LmBroadcastType.LmBroadcastType_GodFirstChange:
					if (null == this.stLmBroadcastGodFirstChange)
					{
						this.stLmBroadcastGodFirstChange = new CSLmBroadcastGodFirstChange();
					}
					return this.stLmBroadcastGodFirstChange;
				case (long)LmBroadcastType.LmBroadcastType_BeGod:
					if (null == this.stLmBroadcastBeGod)
					{
						this.stLmBroadcastBeGod = new CSLmBroadcastBeGod();
					}
					return this.stLmBroadcastBeGod;
				case (long)LmBroadcastType.LmBroadcastType_KillFirstGod:
					if (null == this.stLmBroadcastKillFirstGod)
					{
						this.stLmBroadcastKillFirstGod = new CSLmBroadcastKillFirstGod();
					}
					return this.stLmBroadcastKillFirstGod;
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
			// The clamped cutVer is passed on, and the chosen record clamps it once more against
			// its own versions.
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
			// With an unknown selector no bytes are written, yet TDR_NO_ERROR is returned.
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
			// Likewise, an unknown selector consumes no input and reports success.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

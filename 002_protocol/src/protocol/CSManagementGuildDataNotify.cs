/*
 * Holds one of five guild-management notification records, picked by a ManagementGuildOpType
 * selector, and forwards construct, pack and unpack to the record that selector names. The
 * selector is kept by the caller, not written or read here, so the same value must reach both pack
 * and unpack. An op type with no case gets null from select. pack and unpack then do nothing and
 * still return no error.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSManagementGuildDataNotify
	{
		public CSModifyGuildJoinStateNotify stModifyGuildJoinStateNotify;
		public CSModifyGuildAnnouncementNotify stModifyGuildAnnouncementNotify;
		public CSModifyGuildBadgeNotify stModifyGuildBadgeNotify;
		public CSModifyGuildSlogonNotify stModifyGuildSlogonNotify;
		public CSModifyGuildLevelLimitNotify stModifyGuildLevelLimitNotify;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Creates the matching member on first use and reuses it afterwards; members for other op
		/// types are left untouched.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_JOIN_STATE:
					if (null == this.stModifyGuildJoinStateNotify)
					{
						this.stModifyGuildJoinStateNotify = new CSModifyGuildJoinStateNotify();
					}
					return this.stModifyGuildJoinStateNotify;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_ANNOUNCEMENT:
					if (null == this.stModifyGuildAnnouncementNotify)
					{
						this.stModifyGuildAnnouncementNotify = new CSModifyGuildAnnouncementNotify();
					}
					return this.stModifyGuildAnnouncementNotify;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_BADGE:
					if (null == this.stModifyGuildBadgeNotify)
					{
						this.stModifyGuildBadgeNotify = new CSModifyGuildBadgeNotify();
					}
					return this.stModifyGuildBadgeNotify;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_SLOGON:
					if (null == this.stModifyGuildSlogonNotify)
					{
						this.stModifyGuildSlogonNotify = new CSModifyGuildSlogonNotify();
					}
					return this.stModifyGuildSlogonNotify;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_LEVEL_LIMIT:
					if (null == this.stModifyGuildLevelLimitNotify)
					{
						this.stModifyGuildLevelLimitNotify = new CSModifyGuildLevelLimitNotify();
					}
					return this.stModifyGuildLevelLimitNotify;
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
			// cutVer is clamped to 1 here and handed to the record, which clamps it again against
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
			// For an op type that select does not know, no bytes are written and TDR_NO_ERROR is
			// returned.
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
			// For an unknown op type no bytes are consumed either.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

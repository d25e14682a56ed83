/*
 * Picks one of five guild-management response bodies by an operation selector and forwards
 * construct, pack and unpack to that body, so only the chosen body is written or read. The
 * selector is not stored here. The enclosing message writes or reads it first and passes it in,
 * and select maps it to a member, creating that member on first use. Every entry point goes
 * through select, so all three agree on which body is in play.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSManagementGuildDataRsp
	{
		public CSModifyGuildJoinStateRsp stModifyGuildJoinStateRsp;
		public CSModifyGuildAnnouncementRsp stModifyGuildAnnouncementRsp;
		public CSModifyGuildBadgeRsp stModifyGuildBadgeRsp;
		public CSModifyGuildSlogonRsp stModifyGuildSlogonRsp;
		public CSModifyGuildLevelLimitRsp stModifyGuildLevelLimitRsp;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Each case allocates its field only when it is still null. Repeated calls with one
		/// selector therefore return the same instance, and a body filled in before packing is
		/// kept. A selector that matches none of the five cases falls through to null.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_JOIN_STATE:
					if (null == this.stModifyGuildJoinStateRsp)
					{
						this.stModifyGuildJoinStateRsp = new CSModifyGuildJoinStateRsp();
					}
					return this.stModifyGuildJoinStateRsp;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_ANNOUNCEMENT:
					if (null == this.stModifyGuildAnnouncementRsp)
					{
						this.stModifyGuildAnnouncementRsp = new CSModifyGuildAnnouncementRsp();
					}
					return this.stModifyGuildAnnouncementRsp;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_BADGE:
					if (null == this.stModifyGuildBadgeRsp)
					{
						this.stModifyGuildBadgeRsp = new CSModifyGuildBadgeRsp();
					}
					return this.stModifyGuildBadgeRsp;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_SLOGON:
					if (null == this.stModifyGuildSlogonRsp)
					{
						this.stModifyGuildSlogonRsp = new CSModifyGuildSlogonRsp();
					}
					return this.stModifyGuildSlogonRsp;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_LEVEL_LIMIT:
					if (null == this.stModifyGuildLevelLimitRsp)
					{
						this.stModifyGuildLevelLimitRsp = new CSModifyGuildLevelLimitRsp();
					}
					return this.stModifyGuildLevelLimitRsp;
			}
			return null;
		}

		/// <summary>
		/// With an unmatched selector there is no body, so the call reports success without doing
		/// anything.
		/// </summary>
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
			// Clamps the requested version into the supported range. With both versions at 1, a
			// cutVer of 0 or 5 becomes 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// An unmatched selector writes nothing and still returns TDR_NO_ERROR, so the packed
			// union is then zero bytes long.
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
			// Unpack uses the same selector-to-member mapping as pack, so the body read matches
			// the body written for that operation. An unmatched selector consumes no bytes and
			// returns success.
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.unpack(ref srcBuf, cutVer);
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

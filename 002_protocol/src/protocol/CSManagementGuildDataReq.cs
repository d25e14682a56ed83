/*
 * Holds one of five guild-management request records, picked by a ManagementGuildOpType selector,
 * and routes construct, pack and unpack to the record that selector names. This class never writes
 * or reads the selector. The caller must send it separately and give pack and unpack the same
 * value. An op type outside the five cases makes select return null, and pack and unpack then
 * succeed without touching the stream.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSManagementGuildDataReq
	{
		public CSModifyGuildJoinStateReq stModifyGuildJoinStateReq;
		public CSModifyGuildAnnouncementReq stModifyGuildAnnouncementReq;
		public CSModifyGuildBadgeReq stModifyGuildBadgeReq;
		public CSModifyGuildSlogonReq stModifyGuildSlogonReq;
		public CSModifyGuildLevelLimitReq stModifyGuildLevelLimitReq;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Each member is built on its first selection and returned again later, so a second unpack
		/// with the same op type overwrites the earlier object.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_JOIN_STATE:
					if (null == this.stModifyGuildJoinStateReq)
					{
						this.stModifyGuildJoinStateReq = new CSModifyGuildJoinStateReq();
					}
					return this.stModifyGuildJoinStateReq;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_ANNOUNCEMENT:
					if (null == this.stModifyGuildAnnouncementReq)
					{
						this.stModifyGuildAnnouncementReq = new CSModifyGuildAnnouncementReq();
					}
					return this.stModifyGuildAnnouncementReq;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_BADGE:
					if (null == this.stModifyGuildBadgeReq)
					{
						this.stModifyGuildBadgeReq = new CSModifyGuildBadgeReq();
					}
					return this.stModifyGuildBadgeReq;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_SLOGON:
					if (null == this.stModifyGuildSlogonReq)
					{
						this.stModifyGuildSlogonReq = new CSModifyGuildSlogonReq();
					}
					return this.stModifyGuildSlogonReq;
				case (long)ManagementGuildOpType.CS_MANAGEMENT_GUILD_OP_TYPE_LEVEL_LIMIT:
					if (null == this.stModifyGuildLevelLimitReq)
					{
						this.stModifyGuildLevelLimitReq = new CSModifyGuildLevelLimitReq();
					}
					return this.stModifyGuildLevelLimitReq;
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
			// cutVer 0 or above 1 becomes 1; the chosen record then applies its own clamp to the
			// value passed in.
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
			// Reached only for an unknown op type: nothing is written, yet success is reported.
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
			// Same for reading: an unknown op type reads nothing and reports success.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

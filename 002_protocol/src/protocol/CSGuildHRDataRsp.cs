/*
 * Acts as a selector-driven union of seven guild response records that mirrors CSGuildHRDataReq
 * case for case. It has no case for CS_GUILD_HR_OP_TYPE_JOIN. select lazily creates and caches one
 * member per selector, and construct, pack and unpack route through select to that member. The
 * selector is not part of the serialized bytes, so the caller must pass the matching selector to
 * both pack and unpack.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSGuildHRDataRsp
	{
		public CSApplyForJoinGuildRsp stApplyForJoinGuildRsp;
		public CSGuildConfirmJoinApplyRsp stConfirmJoinApplyRsp;
		public CSLeaveGuildRsp stLeaveGuildRsp;
		public CSGuildMemberAppointmentRsp stGuildMemberAppointmentRsp;
		public CSGuildMemberFiredRsp stGuildMemberFiredRsp;
		public CSQueryApplyListRsp stQueryApplyListRsp;
		public CSQueryApplyGuildListRsp stQueryApplyGuildListRsp;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Creates the member on its first request and returns the same instance afterwards, so
		/// repeated unpacks refill one object.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_JOIN_APPLY:
					if (null == this.stApplyForJoinGuildRsp)
					{
						this.stApplyForJoinGuildRsp = new CSApplyForJoinGuildRsp();
					}
					return this.stApplyForJoinGuildRsp;
				// This selector yields CSGuildConfirmJoinApplyRsp, whose wire order is iEno,
				// ullRoleID, bResult.
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_CONFIRM_APPLY:
					if (null == this.stConfirmJoinApplyRsp)
					{
						this.stConfirmJoinApplyRsp = new CSGuildConfirmJoinApplyRsp();
					}
					return this.stConfirmJoinApplyRsp;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_LEAVE:
					if (null == this.stLeaveGuildRsp)
					{
						this.stLeaveGuildRsp = new CSLeaveGuildRsp();
					}
					return this.stLeaveGuildRsp;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_APPOINTMENT:
					if (null == this.stGuildMemberAppointmentRsp)
					{
						this.stGuildMemberAppointmentRsp = new CSGuildMemberAppointmentRsp();
					}
					return this.stGuildMemberAppointmentRsp;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_FIRED:
					if (null == this.stGuildMemberFiredRsp)
					{
						this.stGuildMemberFiredRsp = new CSGuildMemberFiredRsp();
					}
					return this.stGuildMemberFiredRsp;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_QUERY_APPLY_LIST:
					if (null == this.stQueryApplyListRsp)
					{
						this.stQueryApplyListRsp = new CSQueryApplyListRsp();
					}
					return this.stQueryApplyListRsp;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_APPLY_GUILD_LIST:
					if (null == this.stQueryApplyGuildListRsp)
					{
						this.stQueryApplyGuildListRsp = new CSQueryApplyGuildListRsp();
					}
					return this.stQueryApplyGuildListRsp;
			}
			// Selectors without a case, CS_GUILD_HR_OP_TYPE_JOIN among them, return null.
			return null;
		}

		public TdrError.ErrorType construct(long selector)
		{
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.construct();
			}
			// With no member to set up, construct reports success.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			// cutVer is clamped to 1 for 0 or anything above 1 before the member sees it.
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
			// An unmatched selector produces no output and no error.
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
			// When select returns null, no bytes are consumed and success is returned.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

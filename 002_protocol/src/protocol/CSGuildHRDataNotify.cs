/*
 * Acts as a selector-driven union of six notify records, one per GuildHROpType case. select maps a
 * selector to its member, creating it on first use and keeping it for later calls. construct, pack
 * and unpack each call select and forward to that member. The selector is never written to or read
 * from the stream, so the caller must keep it alongside the data and pass the same value to unpack
 * as was used for pack.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSGuildHRDataNotify
	{
		public CSJoinGuildNotify stJoinGuildNotify;
		public CSApplyForJoinGuildNotify stApplyForJoinGuildNotify;
		public CSGuildConfirmJoinApplyNotify stConfirmJoinApplyNotify;
		public CSLeaveGuildNotify stLeaveGuildNotify;
		public CSGuildMemberAppointmentNotify stGuildMemberAppointmentNotify;
		public CSGuildMemberFiredNotify stGuildMemberFiredNotify;

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// CURRVERSION is 618 here, while the shown CSGuildConfirmJoinApplyNotify has CURRVERSION 1
		/// and clamps any cutVer above 1 down to 1 inside its own pack.
		/// </summary>
		public static readonly uint CURRVERSION = 618;

		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_JOIN:
					// Members are created lazily, so an unpack into a reused object overwrites the
					// same CSJoinGuildNotify instead of allocating a new one.
					if (null == this.stJoinGuildNotify)
					{
						this.stJoinGuildNotify = new CSJoinGuildNotify();
					}
					return this.stJoinGuildNotify;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_JOIN_APPLY:
					if (null == this.stApplyForJoinGuildNotify)
					{
						this.stApplyForJoinGuildNotify = new CSApplyForJoinGuildNotify();
					}
					return this.stApplyForJoinGuildNotify;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_CONFIRM_APPLY:
					if (null == this.stConfirmJoinApplyNotify)
					{
						this.stConfirmJoinApplyNotify = new CSGuildConfirmJoinApplyNotify();
					}
					return this.stConfirmJoinApplyNotify;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_LEAVE:
					if (null == this.stLeaveGuildNotify)
					{
						this.stLeaveGuildNotify = new CSLeaveGuildNotify();
					}
					return this.stLeaveGuildNotify;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_APPOINTMENT:
					if (null == this.stGuildMemberAppointmentNotify)
					{
						this.stGuildMemberAppointmentNotify = new CSGuildMemberAppointmentNotify();
					}
					return this.stGuildMemberAppointmentNotify;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_FIRED:
					if (null == this.stGuildMemberFiredNotify)
					{
						this.stGuildMemberFiredNotify = new CSGuildMemberFiredNotify();
					}
					return this.stGuildMemberFiredNotify;
			}
			// No case is defined for the query selectors, so they and any unknown value get null.
			return null;
		}

		public TdrError.ErrorType construct(long selector)
		{
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.construct();
			}
			// With no member for the selector there is nothing to construct, and success is
			// reported.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			// cutVer 0 or above 618 becomes 618, e.g. 700 becomes 618 while 300 stays 300.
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
			// An unmatched selector writes nothing and still returns success, so pack cannot tell
			// a caller that the selector was wrong.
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
			// As in pack, an unknown selector consumes no bytes and reports TDR_NO_ERROR.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

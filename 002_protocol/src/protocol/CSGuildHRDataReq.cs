/*
 * Acts as a selector-driven union of seven guild request records keyed by GuildHROpType. It has a
 * case for each selector except CS_GUILD_HR_OP_TYPE_JOIN. select returns the member for a
 * selector, creating it on first call, and construct, pack and unpack forward to that member. The
 * selector itself never goes into the stream, so the sender and receiver must agree on it by other
 * means.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSGuildHRDataReq
	{
		public CSApplyForJoinGuildReq stApplyForJoinGuildReq;
		public CSGuildConfirmJoinApplyReq stConfirmJoinApplyReq;
		public CSLeaveGuildReq stLeaveGuildReq;
		public CSGuildMemberAppointmentReq stGuildMemberAppointmentReq;
		public CSGuildMemberFiredReq stGuildMemberFiredReq;
		public CSQueryApplyListReq stQueryApplyListReq;
		public CSQueryApplyGuildListReq stQueryApplyGuildListReq;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Returns the cached member for the selector, allocating it only when the field is still
		/// null; the same field is reused across calls.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				// There is no CS_GUILD_HR_OP_TYPE_JOIN case, so that selector falls through to
				// null and packs nothing.
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_JOIN_APPLY:
					if (null == this.stApplyForJoinGuildReq)
					{
						this.stApplyForJoinGuildReq = new CSApplyForJoinGuildReq();
					}
					return this.stApplyForJoinGuildReq;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_CONFIRM_APPLY:
					if (null == this.stConfirmJoinApplyReq)
					{
						this.stConfirmJoinApplyReq = new CSGuildConfirmJoinApplyReq();
					}
					return this.stConfirmJoinApplyReq;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_LEAVE:
					if (null == this.stLeaveGuildReq)
					{
						this.stLeaveGuildReq = new CSLeaveGuildReq();
					}
					return this.stLeaveGuildReq;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_APPOINTMENT:
					if (null == this.stGuildMemberAppointmentReq)
					{
						this.stGuildMemberAppointmentReq = new CSGuildMemberAppointmentReq();
					}
					return this.stGuildMemberAppointmentReq;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_FIRED:
					if (null == this.stGuildMemberFiredReq)
					{
						this.stGuildMemberFiredReq = new CSGuildMemberFiredReq();
					}
					return this.stGuildMemberFiredReq;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_QUERY_APPLY_LIST:
					if (null == this.stQueryApplyListReq)
					{
						this.stQueryApplyListReq = new CSQueryApplyListReq();
					}
					return this.stQueryApplyListReq;
				case (long)GuildHROpType.CS_GUILD_HR_OP_TYPE_APPLY_GUILD_LIST:
					if (null == this.stQueryApplyGuildListReq)
					{
						this.stQueryApplyGuildListReq = new CSQueryApplyGuildListReq();
					}
					return this.stQueryApplyGuildListReq;
			}
			// Any selector not listed above yields null.
			return null;
		}

		public TdrError.ErrorType construct(long selector)
		{
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.construct();
			}
			// An unmatched selector has nothing to construct and reports success.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			// cutVer 0 or above CURRVERSION becomes 1, and that value is passed on to the member's
			// own pack.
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
			// When no member matches, nothing is written and success is returned, so the output
			// holds no bytes for this union.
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
				// The chosen member unpacks in place; selecting a different type on a later call
				// leaves earlier members set.
				return o.unpack(ref srcBuf, cutVer);
			}
			// An unknown selector reads zero bytes and still returns TDR_NO_ERROR.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

/*
 * Packs and unpacks one of several friend-operation payloads, chosen by a FriendOpType selector
 * that the caller supplies. The selector itself is not written, so the caller must carry it
 * separately and pass the same value to unpack. select lazily creates the member for a selector,
 * and construct, pack and unpack all dispatch through it. FriendOpType_RemoveBlackList is the
 * exception: its payload is a bare UInt64 handled directly. Any other selector that select does
 * not list yields no bytes and still reports success.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Union whose members no file of the project names; every selector packs nothing.
	/// </summary>
	public class CSFriendDataReq
	{
		/// <summary>
		/// Each member stays null until select is called with its selector; only the member for the
		/// active selector is read or written.
		/// </summary>
		public CSGiveFriendVigorReq stGiveFriendVigorReq;
		public CSSetRefuseVigorStatusReq stSetRefuseVigorStatusReq;
		public FriendDetailReq stFriendDetailReq;
		public FriendAddReq stFriendAddReq;
		public FriendDelReq stFriendDelReq;
		public CSFriendGetInfoByIdReqData stFriendGetInfoByIdReqData;
		public CSOffFriInviteReportReqData stOffFriReportReq;
		public CSBlackListItem stAddBlackListRoleInfo;
		/// <summary>
		/// A plain value is used rather than an object, so this case cannot be returned by select
		/// and is special-cased in pack and unpack.
		/// </summary>
		public ulong ullRemoveBlacklistRoleId;
		public CSFriRefreshStatusReq stRefreshFriLstStatusReq;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Returns the same instance on repeated calls with one selector. It returns null for
		/// FriendOpType_RemoveBlackList and for any value not listed in the switch.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)FriendOpType.FriendOpType_GiveFriendVigor:
					if (null == this.stGiveFriendVigorReq)
					{
						this.stGiveFriendVigorReq = new CSGiveFriendVigorReq();
					}
					return this.stGiveFriendVigorReq;
				case (long)FriendOpType.FriendOpType_SetRefuseVigorStatus:
					if (null == this.stSetRefuseVigorStatusReq)
					{
						this.stSetRefuseVigorStatusReq = new CSSetRefuseVigorStatusReq();
					}
					return this.stSetRefuseVigorStatusReq;
				case (long)FriendOpType.FriendOpType_FriendDetail:
					if (null == this.stFriendDetailReq)
					{
						this.stFriendDetailReq = new FriendDetailReq();
					}
					return this.stFriendDetailReq;
				case (long)FriendOpType.FriendOpType_Add:
					if (null == this.stFriendAddReq)
					{
						this.stFriendAddReq = new FriendAddReq();
					}
					return this.stFriendAddReq;
				case (long)FriendOpType.FriendOpType_Del:
					if (null == this.stFriendDelReq)
					{
						this.stFriendDelReq = new FriendDelReq();
					}
					return this.stFriendDelReq;
				case (long)FriendOpType.FriendOpType_GetInfoById:
					if (null == this.stFriendGetInfoByIdReqData)
					{
						this.stFriendGetInfoByIdReqData = new CSFriendGetInfoByIdReqData();
					}
					return this.stFriendGetInfoByIdReqData;
				case (long)FriendOpType.FriendOpType_OffFriReport:
					if (null == this.stOffFriReportReq)
					{
						this.stOffFriReportReq = new CSOffFriInviteReportReqData();
					}
					return this.stOffFriReportReq;
				case (long)FriendOpType.FriendOpType_AddBlackList:
					if (null == this.stAddBlackListRoleInfo)
					{
						this.stAddBlackListRoleInfo = new CSBlackListItem();
					}
					return this.stAddBlackListRoleInfo;
				case (long)FriendOpType.FriendOpType_RefreshList:
					if (null == this.stRefreshFriLstStatusReq)
					{
						this.stRefreshFriLstStatusReq = new CSFriRefreshStatusReq();
					}
					return this.stRefreshFriLstStatusReq;
			}
			return null;
		}

		/// <summary>
		/// Forwards to the selected member's construct; a selector with no member returns
		/// TDR_NO_ERROR without doing anything.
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
			// The union clamps cutVer to 1, and the chosen member then clamps it again against its
			// own bounds.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// This test must come before select, which has no case for this selector; it writes
			// exactly 8 bytes.
			if (selector == (long)FriendOpType.FriendOpType_RemoveBlackList)
			{
				return destBuf.writeUInt64(this.ullRemoveBlacklistRoleId);
			}
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.pack(ref destBuf, cutVer);
			}
			// An unlisted selector writes nothing yet returns success, so both sides must agree on
			// the selector for their byte counts to match.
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
			// Reads the 8-byte id directly into the field, mirroring the special case in pack.
			if (selector == (long)FriendOpType.FriendOpType_RemoveBlackList)
			{
				return srcBuf.readUInt64(ref this.ullRemoveBlacklistRoleId);
			}
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				// The member is created on demand by select, so unpacking into a fresh union
				// allocates the payload object before reading it.
				return o.unpack(ref srcBuf, cutVer);
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

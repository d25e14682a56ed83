/*
 * Serializes room messages between client and server with the tsf4g TDR buffer library. CSRoomReq
 * is the wire-level request: it writes or reads a one-byte operation code, then a CSRoomCommon
 * block, then one payload from CSRoomDataReq chosen by that code. CSRoomDataReq, CSRoomDataRsp and
 * CSRoomDataNotify each act as a tagged union: select maps a selector to one member field,
 * creating it on first use, and construct, pack and unpack forward to that member. Every pack and
 * unpack first clamps the cut version into the range BASEVERSION to CURRVERSION, and the
 * byte-array overloads wrap the caller's array in a TDR buffer before calling the buffer
 * overloads. A selector that matches no case makes these calls return success without touching the
 * buffer.
 */
namespace protocol
{
	/// <summary>
	/// Holds one request payload per room operation, but only the member matching the selector
	/// passed in is created and serialized; the others stay null until some call selects them. The
	/// class stores no selector itself, so the caller must pass the same one to pack and to unpack.
	/// </summary>
	public class CSRoomDataReq
	{
		public CSRoomDataReq()
		{
		}

		/// <summary>
		/// Lowest cut version accepted; pack and unpack return TDR_ERR_CUTVER_TOO_SMALL for a cut
		/// version below it after clamping.
		/// </summary>
		public static readonly uint BASEVERSION = 1;

		/// <summary>
		/// Highest version this request union knows; a cut version of 0 or above this value is
		/// replaced by it, so passing 0 means the newest layout.
		/// </summary>
		public static readonly uint CURRVERSION = 522;

		public CSRoomListPvpSvrReq stListPvpSvrReq;

		public CSRoomListRoomReq stListRoomReq;

		public CSRoomCreateRoomReq stCreateRoomReq;

		public CSRoomReadyStartReq stReadyStartReq;

		public CSRoomMasterStartGameReq stMasterStartGameReq;

		public CSRoomJoinReq stJoinRoomReq;

		public CSRoomInviteReq stInviteReq;

		public CSRoomInvitedReq stInvitedReq;

		public CSRoomChatReq stRoomChatReq;

		public CSRoomKickoffReq stKickOffReq;

		public CSRoomAddAIReq stAddAIReq;

		public CSRoomQuitReq stQuitRoomReq;

		public CSRoomSetMapOptReq stSetMapOptReq;

		public CSRoomChangeTeamReq stChangeTeamReq;

		public CSRoomModCondReq stModCondReq;

		public CSRoomSearchReq stSearchRoomReq;

		public CSRoomQuickJoinReq stQuickJoinReq;

		public CSRoomEnterFightReq stEnterFightReq;

		public CSRoomLeaveFightReq stLeaveFightReq;

		public CSRoomUpdateWeaponInfoReq stUpdateWeaponInfoReq;

		public CSRoomListSimplePvpSvrInfoReq stListSimplePvpSvrInfoReq;

		public CSRoomGetRecommendPvpSvrInfoReq stGetRecommendPvpSvrInfoReq;

		public CSRoomMasterReadyWarningReq stMasterReadyWarningReq;

		public CSRoomOnlookFriReq stOnlookFriReq;


		/// <summary>
		/// Maps a selector to its member field, allocating the member on first request and
		/// returning the same instance afterwards. Unpacking twice with one selector therefore
		/// overwrites the earlier object's contents in place rather than producing a new object.
		/// </summary>
		public tsf4g_csharp_interface select( long selector )
		{
			switch(selector)
			{
			case (long)(SELECTOR.SELECTOR_STLISTPVPSVRREQ):
			{
				if (stListPvpSvrReq == null) { stListPvpSvrReq = new CSRoomListPvpSvrReq(); }
				return stListPvpSvrReq;
			}
			case (long)(SELECTOR.SELECTOR_STLISTROOMREQ):
			{
				if (stListRoomReq == null) { stListRoomReq = new CSRoomListRoomReq(); }
				return stListRoomReq;
			}
			case (long)(SELECTOR.SELECTOR_STCREATEROOMREQ):
			{
				if (stCreateRoomReq == null) { stCreateRoomReq = new CSRoomCreateRoomReq(); }
				return stCreateRoomReq;
			}
			case (long)(SELECTOR.SELECTOR_STREADYSTARTREQ):
			{
				if (stReadyStartReq == null) { stReadyStartReq = new CSRoomReadyStartReq(); }
				return stReadyStartReq;
			}
			case (long)(SELECTOR.SELECTOR_STMASTERSTARTGAMEREQ):
			{
				if (stMasterStartGameReq == null) { stMasterStartGameReq = new CSRoomMasterStartGameReq(); }
				return stMasterStartGameReq;
			}
			case (long)(SELECTOR.SELECTOR_STJOINROOMREQ):
			{
				if (stJoinRoomReq == null) { stJoinRoomReq = new CSRoomJoinReq(); }
				return stJoinRoomReq;
			}
			case (long)(SELECTOR.SELECTOR_STINVITEREQ):
			{
				if (stInviteReq == null) { stInviteReq = new CSRoomInviteReq(); }
				return stInviteReq;
			}
			case (long)(SELECTOR.SELECTOR_STINVITEDREQ):
			{
				if (stInvitedReq == null) { stInvitedReq = new CSRoomInvitedReq(); }
				return stInvitedReq;
			}
			case (long)(SELECTOR.SELECTOR_STROOMCHATREQ):
			{
				if (stRoomChatReq == null) { stRoomChatReq = new CSRoomChatReq(); }
				return stRoomChatReq;
			}
			case (long)(SELECTOR.SELECTOR_STKICKOFFREQ):
			{
				if (stKickOffReq == null) { stKickOffReq = new CSRoomKickoffReq(); }
				return stKickOffReq;
			}
			case (long)(SELECTOR.SELECTOR_STADDAIREQ):
			{
				if (stAddAIReq == null) { stAddAIReq = new CSRoomAddAIReq(); }
				return stAddAIReq;
			}
			case (long)(SELECTOR.SELECTOR_STQUITROOMREQ):
			{
				if (stQuitRoomReq == null) { stQuitRoomReq = new CSRoomQuitReq(); }
				return stQuitRoomReq;
			}
			case (long)(SELECTOR.SELECTOR_STSETMAPOPTREQ):
			{
				if (stSetMapOptReq == null) { stSetMapOptReq = new CSRoomSetMapOptReq(); }
				return stSetMapOptReq;
			}
			case (long)(SELECTOR.SELECTOR_STCHANGETEAMREQ):
			{
				if (stChangeTeamReq == null) { stChangeTeamReq = new CSRoomChangeTeamReq(); }
				return stChangeTeamReq;
			}
			case (long)(SELECTOR.SELECTOR_STMODCONDREQ):
			{
				if (stModCondReq == null) { stModCondReq = new CSRoomModCondReq(); }
				return stModCondReq;
			}
			case (long)(SELECTOR.SELECTOR_STSEARCHROOMREQ):
			{
				if (stSearchRoomReq == null) { stSearchRoomReq = new CSRoomSearchReq(); }
				return stSearchRoomReq;
			}
			case (long)(SELECTOR.SELECTOR_STQUICKJOINREQ):
			{
				if (stQuickJoinReq == null) { stQuickJoinReq = new CSRoomQuickJoinReq(); }
				return stQuickJoinReq;
			}
			case (long)(SELECTOR.SELECTOR_STENTERFIGHTREQ):
			{
				if (stEnterFightReq == null) { stEnterFightReq = new CSRoomEnterFightReq(); }
				return stEnterFightReq;
			}
			case (long)(SELECTOR.SELECTOR_STLEAVEFIGHTREQ):
			{
				if (stLeaveFightReq == null) { stLeaveFightReq = new CSRoomLeaveFightReq(); }
				return stLeaveFightReq;
			}
			case (long)(SELECTOR.SELECTOR_STUPDATEWEAPONINFOREQ):
			{
				if (stUpdateWeaponInfoReq == null) { stUpdateWeaponInfoReq = new CSRoomUpdateWeaponInfoReq(); }
				return stUpdateWeaponInfoReq;
			}
			case (long)(SELECTOR.SELECTOR_STLISTSIMPLEPVPSVRINFOREQ):
			{
				if (stListSimplePvpSvrInfoReq == null) { stListSimplePvpSvrInfoReq = new CSRoomListSimplePvpSvrInfoReq(); }
				return stListSimplePvpSvrInfoReq;
			}
			case (long)(SELECTOR.SELECTOR_STGETRECOMMENDPVPSVRINFOREQ):
			{
				if (stGetRecommendPvpSvrInfoReq == null) { stGetRecommendPvpSvrInfoReq = new CSRoomGetRecommendPvpSvrInfoReq(); }
				return stGetRecommendPvpSvrInfoReq;
			}
			case (long)(SELECTOR.SELECTOR_STMASTERREADYWARNINGREQ):
			{
				if (stMasterReadyWarningReq == null) { stMasterReadyWarningReq = new CSRoomMasterReadyWarningReq(); }
				return stMasterReadyWarningReq;
			}
			case (long)(SELECTOR.SELECTOR_STONLOOKFRIREQ):
			{
				if (stOnlookFriReq == null) { stOnlookFriReq = new CSRoomOnlookFriReq(); }
				return stOnlookFriReq;
			}
			}
			// Reached only when no case matches; construct, pack and unpack then return
			// TDR_NO_ERROR without doing anything.
			return null;
		}

		/// <summary>
		/// Allocates the selected member through select and runs that member's own construct. An
		/// unmatched selector returns TDR_NO_ERROR and changes nothing.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct( long selector )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface obj = select(selector);
			if (obj != null)
			{
				return obj.construct();
			}
			return iRet;
		}

		/// <summary>
		/// Byte-array entry point: rejects an empty array or a size larger than the array, wraps
		/// the array in a TdrWriteBuf limited to size, and packs into it.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
			// buffer and usedSize are written back only on success, so after a failure usedSize
			// keeps whatever value the caller passed in.
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// Clamps cutVer before dispatch so the member always receives a value between BASEVERSION
		/// and CURRVERSION. For example, 0 or 600 become 522, while 300 passes through unchanged.
		/// An unmatched selector writes zero bytes.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface obj = select(selector);
			if (obj != null)
			{
				return obj.pack(ref destBuf, cutVer);
			}
			return iRet;
		}

		/// <summary>
		/// Mirror of the byte-array pack: validates the array and size, reads through a TdrReadBuf,
		/// and reports the bytes consumed.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
			// Unlike pack, this sets usedSize from the read buffer whatever the result, including
			// after an error.
			usedSize   = srcBuf.getUsedSize();
			return iRet;
		}

		/// <summary>
		/// Applies the same clamp as pack, then lets the selected member read itself from srcBuf.
		/// The selector must be the one used when packing, because this union writes no tag of its
		/// own.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface obj = select(selector);
			if (obj != null)
			{
				return obj.unpack(ref srcBuf, cutVer);
			}
			return iRet;
		}

	}

	/// <summary>
	/// Response counterpart of CSRoomDataReq with the same select, construct, pack and unpack
	/// pattern. Its CURRVERSION is 659, so cut versions up to 659 pass through unchanged here.
	/// </summary>
	public class CSRoomDataRsp
	{/// <summary>
	/// 默认构造函数
	/// </summary>
		public CSRoomDataRsp()
		{
		}

		public static readonly uint BASEVERSION = 1;

		/// <summary>
		/// Cut versions of 0 or above 659 are clamped to this value; a cut version of 522 stays 522
		/// in this class.
		/// </summary>
		public static readonly uint CURRVERSION = 659;

		public CSRoomListPvpSvrRsp stListPvpSvrRsp;

		public CSRoomListRoomRsp stListRoomRsp;

		public CSRoomCreateRoomRsp stCreateRoomRsp;

		public CSRoomReadyStartRsp stReadyStartRsp;

		public CSRoomMasterStartGameRsp stMasterStartGameRsp;

		public CSRoomJoinRsp stJoinRoomRsp;

		public CSRoomInviteRsp stInviteRsp;

		public CSRoomInvitedRsp stInvitedRsp;

		public CSRoomChatRsp stRoomChatRsp;

		public CSRoomKickoffRsp stKickOffRsp;

		/// <summary>
		/// Declared with the type CSRoomAddAIReq, so the add-AI response selector packs and unpacks
		/// with that type's layout.
		/// </summary>
		public CSRoomAddAIReq stAddAIRsp;

		/// <summary>
		/// The field type is CSRoomQuitRep, and select creates that type for the quit-room response
		/// selector.
		/// </summary>
		public CSRoomQuitRep stQuitRoomRsp;

		public CSRoomSetMapOptRsp stSetMapOptRsp;

		public CSRoomChangeTeamRsp stChangeTeamRsp;

		public CSRoomModCondRsp stModCondRsp;

		public CSRoomSearchRsp stSearchRoomRsp;

		/// <summary>
		/// This slot holds a CSRoomQuickJoinRsp and is the one filled for the quick-join response
		/// selector.
		/// </summary>
		public CSRoomQuickJoinRsp stQuickJoinReq;

		public CSRoomEnterFightRsp stEnterFightRsp;

		public CSRoomLeaveFightRsp stLeaveFightRsp;

		public CSRoomUpdateWeaponInfoRsp stUpdateWeaponInfoRsp;

		public CSRoomListSimplePvpSvrInfoRsp stListSimplePvpSvrInfoRsp;

		public CSRoomGetRecommendPvpSvrInfoRsp stGetRecommendPvpSvrInfoRsp;

		public CSRoomMasterReadyWarningRsp stMasterReadyWarningRsp;

		public CSRoomOnlookFriRsp stOnlookFriRsp;


		/// <summary>
		/// As in the request union, creates the chosen member lazily and reuses it afterwards;
		/// unmatched selectors yield null.
		/// </summary>
		public tsf4g_csharp_interface select( long selector )
		{
			switch(selector)
			{
			case (long)(SELECTOR.SELECTOR_STLISTPVPSVRRSP):
			{
				if (stListPvpSvrRsp == null) { stListPvpSvrRsp = new CSRoomListPvpSvrRsp(); }
				return stListPvpSvrRsp;
			}
			case (long)(SELECTOR.SELECTOR_STLISTROOMRSP):
			{
				if (stListRoomRsp == null) { stListRoomRsp = new CSRoomListRoomRsp(); }
				return stListRoomRsp;
			}
			case (long)(SELECTOR.SELECTOR_STCREATEROOMRSP):
			{
				if (stCreateRoomRsp == null) { stCreateRoomRsp = new CSRoomCreateRoomRsp(); }
				return stCreateRoomRsp;
			}
			case (long)(SELECTOR.SELECTOR_STREADYSTARTRSP):
			{
				if (stReadyStartRsp == null) { stReadyStartRsp = new CSRoomReadyStartRsp(); }
				return stReadyStartRsp;
			}
			case (long)(SELECTOR.SELECTOR_STMASTERSTARTGAMERSP):
			{
				if (stMasterStartGameRsp == null) { stMasterStartGameRsp = new CSRoomMasterStartGameRsp(); }
				return stMasterStartGameRsp;
			}
			case (long)(SELECTOR.SELECTOR_STJOINROOMRSP):
			{
				if (stJoinRoomRsp == null) { stJoinRoomRsp = new CSRoomJoinRsp(); }
				return stJoinRoomRsp;
			}
			case (long)(SELECTOR.SELECTOR_STINVITERSP):
			{
				if (stInviteRsp == null) { stInviteRsp = new CSRoomInviteRsp(); }
				return stInviteRsp;
			}
			case (long)(SELECTOR.SELECTOR_STINVITEDRSP):
			{
				if (stInvitedRsp == null) { stInvitedRsp = new CSRoomInvitedRsp(); }
				return stInvitedRsp;
			}
			case (long)(SELECTOR.SELECTOR_STROOMCHATRSP):
			{
				if (stRoomChatRsp == null) { stRoomChatRsp = new CSRoomChatRsp(); }
				return stRoomChatRsp;
			}
			case (long)(SELECTOR.SELECTOR_STKICKOFFRSP):
			{
				if (stKickOffRsp == null) { stKickOffRsp = new CSRoomKickoffRsp(); }
				return stKickOffRsp;
			}
			case (long)(SELECTOR.SELECTOR_STADDAIRSP):
			{
				if (stAddAIRsp == null) { stAddAIRsp = new CSRoomAddAIReq(); }
				return stAddAIRsp;
			}
			case (long)(SELECTOR.SELECTOR_STQUITROOMRSP):
			{
				if (stQuitRoomRsp == null) { stQuitRoomRsp = new CSRoomQuitRep(); }
				return stQuitRoomRsp;
			}
			case (long)(SELECTOR.SELECTOR_STSETMAPOPTRSP):
			{
				if (stSetMapOptRsp == null) { stSetMapOptRsp = new CSRoomSetMapOptRsp(); }
				return stSetMapOptRsp;
			}
			case (long)(SELECTOR.SELECTOR_STCHANGETEAMRSP):
			{
				if (stChangeTeamRsp == null) { stChangeTeamRsp = new CSRoomChangeTeamRsp(); }
				return stChangeTeamRsp;
			}
			case (long)(SELECTOR.SELECTOR_STMODCONDRSP):
			{
				if (stModCondRsp == null) { stModCondRsp = new CSRoomModCondRsp(); }
				return stModCondRsp;
			}
			case (long)(SELECTOR.SELECTOR_STSEARCHROOMRSP):
			{
				if (stSearchRoomRsp == null) { stSearchRoomRsp = new CSRoomSearchRsp(); }
				return stSearchRoomRsp;
			}
			case (long)(SELECTOR.SELECTOR_STQUICKJOINRSP):
			{
				if (stQuickJoinReq == null) { stQuickJoinReq = new CSRoomQuickJoinRsp(); }
				return stQuickJoinReq;
			}
			case (long)(SELECTOR.SELECTOR_STENTERFIGHTRSP):
			{
				if (stEnterFightRsp == null) { stEnterFightRsp = new CSRoomEnterFightRsp(); }
				return stEnterFightRsp;
			}
			case (long)(SELECTOR.SELECTOR_STLEAVEFIGHTRSP):
			{
				if (stLeaveFightRsp == null) { stLeaveFightRsp = new CSRoomLeaveFightRsp(); }
				return stLeaveFightRsp;
			}
			case (long)(SELECTOR.SELECTOR_STUPDATEWEAPONINFORSP):
			{
				if (stUpdateWeaponInfoRsp == null) { stUpdateWeaponInfoRsp = new CSRoomUpdateWeaponInfoRsp(); }
				return stUpdateWeaponInfoRsp;
			}
			case (long)(SELECTOR.SELECTOR_STLISTSIMPLEPVPSVRINFORSP):
			{
				if (stListSimplePvpSvrInfoRsp == null) { stListSimplePvpSvrInfoRsp = new CSRoomListSimplePvpSvrInfoRsp(); }
				return stListSimplePvpSvrInfoRsp;
			}
			case (long)(SELECTOR.SELECTOR_STGETRECOMMENDPVPSVRINFORSP):
			{
				if (stGetRecommendPvpSvrInfoRsp == null) { stGetRecommendPvpSvrInfoRsp = new CSRoomGetRecommendPvpSvrInfoRsp(); }
				return stGetRecommendPvpSvrInfoRsp;
			}
			case (long)(SELECTOR.SELECTOR_STMASTERREADYWARNINGRSP):
			{
				if (stMasterReadyWarningRsp == null) { stMasterReadyWarningRsp = new CSRoomMasterReadyWarningRsp(); }
				return stMasterReadyWarningRsp;
			}
			case (long)(SELECTOR.SELECTOR_STONLOOKFRIRSP):
			{
				if (stOnlookFriRsp == null) { stOnlookFriRsp = new CSRoomOnlookFriRsp(); }
				return stOnlookFriRsp;
			}
			}
			return null;
		}

		/// <summary>
		/// Runs construct only on the selected member, allocating it if needed; the other members
		/// are left as they are.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct( long selector )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface obj = select(selector);
			if (obj != null)
			{
				return obj.construct();
			}
			return iRet;
		}

		/// <summary>
		/// Validates the array and size, packs through a TdrWriteBuf, and copies the resulting
		/// buffer and used size back only when packing returns TDR_NO_ERROR.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// Clamp example with this class's versions: a cutVer of 0 or 700 becomes 659, and 522
		/// stays 522. The selected member then packs with the clamped value.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface obj = select(selector);
			if (obj != null)
			{
				return obj.pack(ref destBuf, cutVer);
			}
			return iRet;
		}

		/// <summary>
		/// Byte-array unpack; usedSize is taken from the read buffer after the call, including
		/// after an error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
			usedSize   = srcBuf.getUsedSize();
			return iRet;
		}

		/// <summary>
		/// Reads the member named by selector. If selector matches no case, nothing is read and
		/// TDR_NO_ERROR is returned.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface obj = select(selector);
			if (obj != null)
			{
				return obj.unpack(ref srcBuf, cutVer);
			}
			return iRet;
		}

	}

	/// <summary>
	/// Union of room notifications using the same lazy select-and-forward pattern and versions as
	/// CSRoomDataRsp. Some members, such as the error and kick-off warning notices, appear only in
	/// this union.
	/// </summary>
	public class CSRoomDataNotify
	{
		public CSRoomDataNotify()
		{
		}

		public static readonly uint BASEVERSION = 1;

		/// <summary>
		/// Same ceiling as the response union: a cut version of 0 or above 659 becomes 659.
		/// </summary>
		public static readonly uint CURRVERSION = 659;

		public CSRoomReadyStartNotify stReadyStartNtf;

		public CSRoomMasterStartGameNotify stMasterStartGameNtf;

		public CSRoomJoinNotify stJoinRoomNtf;

		public CSRoomInviteNotify stInviteNfy;

		public CSRoomInvitedNotify stInvitedNtf;

		public CSRoomChatNotify stChatNtf;

		public CSRoomKickoffNotify stKickoffNtf;

		public CSRoomQuitNotify stQuitRoomNtf;

		public CSRoomSetMapOptNotify stSetMapOptNtf;

		public CSRoomChangeTeamNotify stChangeTeamNtf;

		public CSRoomModRoomPasswdNotify stModRoomPasswdNtf;

		public CSRoomErrorNotify stRoomErrorNtf;

		/// <summary>
		/// The field type is spelled CSRoomUpdateRoomListNoitfy, and select creates that type for
		/// the room-list update selector.
		/// </summary>
		public CSRoomUpdateRoomListNoitfy stUpdateRoomListNtf;

		public CSRoomResetRoomNotify stResetRoomNtf;

		public CSRoomBackToFrontEndNotify stBackToFrontEndNtf;

		public CSRoomUpdateWeaponInfoNotify stUpdateWeaponInfoNtf;

		public CSRoomKickoffWarningNotify stKickoffWarningNtf;

		public CSRoomCancelKickoffWarningNotify stCancelKickoffWarningNtf;

		public CSRoomOnlookFriNotify stOnlookFriNtf;


		/// <summary>
		/// Returns the notification member for selector, creating it on first use; later unpacks
		/// with the same selector refill that same object.
		/// </summary>
		public tsf4g_csharp_interface select( long selector )
		{
			switch(selector)
			{
			case (long)(SELECTOR.SELECTOR_STREADYSTARTNTF):
			{
				if (stReadyStartNtf == null) { stReadyStartNtf = new CSRoomReadyStartNotify(); }
				return stReadyStartNtf;
			}
			case (long)(SELECTOR.SELECTOR_STMASTERSTARTGAMENTF):
			{
				if (stMasterStartGameNtf == null) { stMasterStartGameNtf = new CSRoomMasterStartGameNotify(); }
				return stMasterStartGameNtf;
			}
			case (long)(SELECTOR.SELECTOR_STJOINROOMNTF):
			{
				if (stJoinRoomNtf == null) { stJoinRoomNtf = new CSRoomJoinNotify(); }
				return stJoinRoomNtf;
			}
			case (long)(SELECTOR.SELECTOR_STINVITENFY):
			{
				if (stInviteNfy == null) { stInviteNfy = new CSRoomInviteNotify(); }
				return stInviteNfy;
			}
			case (long)(SELECTOR.SELECTOR_STINVITEDNTF):
			{
				if (stInvitedNtf == null) { stInvitedNtf = new CSRoomInvitedNotify(); }
				return stInvitedNtf;
			}
			case (long)(SELECTOR.SELECTOR_STCHATNTF):
			{
				if (stChatNtf == null) { stChatNtf = new CSRoomChatNotify(); }
				return stChatNtf;
			}
			case (long)(SELECTOR.SELECTOR_STKICKOFFNTF):
			{
				if (stKickoffNtf == null) { stKickoffNtf = new CSRoomKickoffNotify(); }
				return stKickoffNtf;
			}
			case (long)(SELECTOR.SELECTOR_STQUITROOMNTF):
			{
				if (stQuitRoomNtf == null) { stQuitRoomNtf = new CSRoomQuitNotify(); }
				return stQuitRoomNtf;
			}
			case (long)(SELECTOR.SELECTOR_STSETMAPOPTNTF):
			{
				if (stSetMapOptNtf == null) { stSetMapOptNtf = new CSRoomSetMapOptNotify(); }
				return stSetMapOptNtf;
			}
			case (long)(SELECTOR.SELECTOR_STCHANGETEAMNTF):
			{
				if (stChangeTeamNtf == null) { stChangeTeamNtf = new CSRoomChangeTeamNotify(); }
				return stChangeTeamNtf;
			}
			case (long)(SELECTOR.SELECTOR_STMODROOMPASSWDNTF):
			{
				if (stModRoomPasswdNtf == null) { stModRoomPasswdNtf = new CSRoomModRoomPasswdNotify(); }
				return stModRoomPasswdNtf;
			}
			case (long)(SELECTOR.SELECTOR_STROOMERRORNTF):
			{
				if (stRoomErrorNtf == null) { stRoomErrorNtf = new CSRoomErrorNotify(); }
				return stRoomErrorNtf;
			}
			case (long)(SELECTOR.SELECTOR_STUPDATEROOMLISTNTF):
			{
				if (stUpdateRoomListNtf == null) { stUpdateRoomListNtf = new CSRoomUpdateRoomListNoitfy(); }
				return stUpdateRoomListNtf;
			}
			case (long)(SELECTOR.SELECTOR_STRESETROOMNTF):
			{
				if (stResetRoomNtf == null) { stResetRoomNtf = new CSRoomResetRoomNotify(); }
				return stResetRoomNtf;
			}
			case (long)(SELECTOR.SELECTOR_STBACKTOFRONTENDNTF):
			{
				if (stBackToFrontEndNtf == null) { stBackToFrontEndNtf = new CSRoomBackToFrontEndNotify(); }
				return stBackToFrontEndNtf;
			}
			case (long)(SELECTOR.SELECTOR_STUPDATEWEAPONINFONTF):
			{
				if (stUpdateWeaponInfoNtf == null) { stUpdateWeaponInfoNtf = new CSRoomUpdateWeaponInfoNotify(); }
				return stUpdateWeaponInfoNtf;
			}
			case (long)(SELECTOR.SELECTOR_STKICKOFFWARNINGNTF):
			{
				if (stKickoffWarningNtf == null) { stKickoffWarningNtf = new CSRoomKickoffWarningNotify(); }
				return stKickoffWarningNtf;
			}
			case (long)(SELECTOR.SELECTOR_STCANCELKICKOFFWARNINGNTF):
			{
				if (stCancelKickoffWarningNtf == null) { stCancelKickoffWarningNtf = new CSRoomCancelKickoffWarningNotify(); }
				return stCancelKickoffWarningNtf;
			}
			case (long)(SELECTOR.SELECTOR_STONLOOKFRINTF):
			{
				if (stOnlookFriNtf == null) { stOnlookFriNtf = new CSRoomOnlookFriNotify(); }
				return stOnlookFriNtf;
			}
			}
			return null;
		}

		/// <summary>
		/// Allocates and constructs only the selected notification; an unknown selector does
		/// nothing and reports success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct( long selector )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface obj = select(selector);
			if (obj != null)
			{
				return obj.construct();
			}
			return iRet;
		}

		/// <summary>
		/// Same buffer checks as the other unions; on failure the caller's array reference and
		/// usedSize are left unchanged.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// After clamping (for example, 0 becomes 659), calls the selected member's pack with the
		/// clamped version.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface obj = select(selector);
			if (obj != null)
			{
				return obj.pack(ref destBuf, cutVer);
			}
			return iRet;
		}

		/// <summary>
		/// usedSize is refreshed from the read buffer even when unpacking fails.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength(0) == 0|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
			usedSize   = srcBuf.getUsedSize();
			return iRet;
		}

		/// <summary>
		/// The caller supplies the selector because this union stores none, as CSRoomReq does when
		/// it passes its operation byte to the request union.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface obj = select(selector);
			if (obj != null)
			{
				return obj.unpack(ref srcBuf, cutVer);
			}
			return iRet;
		}

	}

	/// <summary>
	/// Complete room request message: an operation code, the common room block and the payload for
	/// that operation, packed and unpacked in that fixed order.
	/// </summary>
	public class CSRoomReq: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Both nested objects are created here, so pack and unpack call them directly; the payload
		/// members inside stRoomDataReq still start out null.
		/// </summary>
		public CSRoomReq()
		{
			stRoomCommon = new CSRoomCommon();
			stRoomDataReq = new CSRoomDataReq();
		}

		public static readonly uint BASEVERSION = 1;

		/// <summary>
		/// Matches the request union's ceiling of 522, so the clamped value passed down never
		/// exceeds what CSRoomDataReq accepts.
		/// </summary>
		public static readonly uint CURRVERSION = 522;

		/// <summary>
		/// Signed one-byte operation code that is written first and also serves as the selector for
		/// stRoomDataReq. Values from -128 to 127 are possible, and only those matching a request
		/// case carry a payload.
		/// </summary>
		public sbyte chOperation;

		public CSRoomCommon stRoomCommon;

		public CSRoomDataReq stRoomDataReq;

		/// <summary>
		/// Does no work and returns TDR_NO_ERROR; it does not call construct on stRoomCommon or
		/// stRoomDataReq.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// This overload also treats a null buffer as invalid and returns
		/// TDR_ERR_INVALID_BUFFER_PARAMETER, alongside the empty-array and oversize checks.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			// Only a successful pack updates buffer and usedSize.
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// Writes three parts in order and returns the first error it meets without attempting the
		/// later parts.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			{
				// The operation byte goes first so a reader learns which payload follows before it
				// reaches that payload.
				iRet = destBuf.writeInt8( chOperation);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			{
				iRet =stRoomCommon.pack( ref destBuf, cutVer );
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			{
				// Widening the sbyte to long keeps its sign: chOperation 5 selects whichever
				// SELECTOR case has value 5, and -3 becomes selector -3. A value with no matching
				// case packs no payload at all.
				long selector = chOperation;
				iRet = stRoomDataReq.pack( selector, ref destBuf, cutVer );
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			return iRet;
		}

		/// <summary>
		/// Validates the array like pack, including the null check, then reads through a
		/// TdrReadBuf. usedSize is set from the read buffer whether or not unpacking succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize   = srcBuf.getUsedSize();
			return iRet;
		}

		/// <summary>
		/// Reads back in the same order pack writes (operation byte, common block, then the payload
		/// chosen by that byte) and returns the first error it meets.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			{
				// Must be read before the payload, because its value picks which member of
				// stRoomDataReq is filled.
				iRet = srcBuf.readInt8( ref chOperation);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			{
				// The common block lies between the operation byte and the payload, so it has to
				// be read before the payload read starts.
				iRet = stRoomCommon.unpack( ref srcBuf, cutVer );
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			{
				// Uses the same sign-keeping widening as pack. An operation value with no matching
				// case leaves stRoomDataReq untouched, and reading stops after the common block.
				long selector = chOperation;
				iRet = stRoomDataReq.unpack( selector, ref srcBuf, cutVer );
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			return iRet;
		}

	}

}

using System;

namespace protocol
{
/// <summary>
/// Holds one response per match message kind, with the caller's selector choosing which field is
/// active, so only that one member is created, built, packed or unpacked at a time.
/// </summary>
public class CSMatchDataRes
{
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Together with BASEVERSION this bounds the cut version that pack and unpack accept: a cutVer
	/// of 0 or one above 621, such as 700, becomes 621, and anything below 1 is refused.
	/// </summary>
	public static readonly uint CURRVERSION = 621;
	public static readonly uint VERSION_stUseSkillStartRsp = 586;
	public static readonly uint VERSION_stConfirmSkillRsp = 608;
	public static readonly uint VERSION_stSyncNewSkillRsp = 586;
	public static readonly uint VERSION_stTriggerParallelRsp = 608;
	public static readonly uint VERSION_stMultiPveSubDropShowRsp = 218;
	public static readonly uint VERSION_stOnlookJoinRsp = 461;
	public static readonly uint VERSION_stOnlookQuitRsp = 461;
	public static readonly uint VERSION_stOnlookFriOpRsp = 461;
	public static readonly uint VERSION_stChangeVoipStateRsp = 434;
	public static readonly uint VERSION_stVoipMaskRsp = 467;
	public static readonly uint VERSION_stVoipInGameActiveRsp = 475;
	public static readonly uint VERSION_stVoipOneGameActiveRsp = 493;
	/// <summary>
	/// Each of these stays null until select is called with its selector. After that it keeps the
	/// same instance, so values set on it survive later calls with the same selector.
	/// </summary>
	public CSMatchJoinMatchRsp stJoinMatchRsp;
	public CSMatchLeaveMatchRsp stLeaveMatchRsp;
	public CSMatchUseSkillStartRsp stUseSkillStartRsp;
	public CSMatchConfirmSkillRsp stConfirmSkillRsp;
	public CSMatchSyncNewSkillRsp stSyncNewSkillRsp;
	public CSMatchSyncServerTimeRsp stServerTimeRsp;
	public CSMatchTriggerParallelRsp stTriggerParallelRsp;
	public CSMatchPvpRsp stPvpRsp;
	public CSMatchCancelRsp stPvpCancelRsp;
	public CSMatchInviteRsp stInviteRsp;
	public CSMatchBeInviteRsp stBeInviteRsp;
	public CSMatchCancelTeamMatchRsp stCancelTeamMatchRsp;
	public CSMatchLeaveTeamRsp stLeaveTeamRsp;
	public CSMatchForbitInviteRsp stForbitInviteRsp;
	public CSCancelPvpInviteRsp stCancelPvpInviteRsp;
	public CSMultiPveSubDropShowRsp stMultiPveSubDropShowRsp;
	public CSMultiPveReliveRsp stMultiPveReliveRsp;
	public CSMatchOnlookJoinRsp stOnlookJoinRsp;
	public CSMatchOnlookQuitRsp stOnlookQuitRsp;
	public CSMatchOnlookFriOpRsp stOnlookFriOpRsp;
	public CSMatchChangeVoipStateRsp stChangeVoipStateRsp;
	public CSMatchVoipMaskRsp stVoipMaskRsp;
	public CSMatchVoipInGameActiveRsp stVoipInGameActiveRsp;
	public CSMatchVoipOneGameActiveRsp stVoipOneGameActiveRsp;
	public CSMatchDataRes()
	{
	}
	/// <summary>
	/// Maps a selector to its member, creating it on first use and returning that instance from
	/// then on. The selector values are not contiguous: 1, 2, 17, 18 and so on up to 125. Any value
	/// not listed, such as 3, returns null. The methods below treat that as success with nothing
	/// done.
	/// </summary>
	public tsf4g_csharp_interface select(Int64 selector)
	{
		switch (selector)
		{
		case 1:
			if(null == stJoinMatchRsp)
			{
				stJoinMatchRsp = new CSMatchJoinMatchRsp();
			}
			return stJoinMatchRsp;
		case 2:
			if(null == stLeaveMatchRsp)
			{
				stLeaveMatchRsp = new CSMatchLeaveMatchRsp();
			}
			return stLeaveMatchRsp;
		case 17:
			if(null == stUseSkillStartRsp)
			{
				stUseSkillStartRsp = new CSMatchUseSkillStartRsp();
			}
			return stUseSkillStartRsp;
		case 18:
			if(null == stConfirmSkillRsp)
			{
				stConfirmSkillRsp = new CSMatchConfirmSkillRsp();
			}
			return stConfirmSkillRsp;
		case 26:
			if(null == stSyncNewSkillRsp)
			{
				stSyncNewSkillRsp = new CSMatchSyncNewSkillRsp();
			}
			return stSyncNewSkillRsp;
		case 34:
			if(null == stServerTimeRsp)
			{
				stServerTimeRsp = new CSMatchSyncServerTimeRsp();
			}
			return stServerTimeRsp;
		case 45:
			if(null == stTriggerParallelRsp)
			{
				stTriggerParallelRsp = new CSMatchTriggerParallelRsp();
			}
			return stTriggerParallelRsp;
		case 50:
			if(null == stPvpRsp)
			{
				stPvpRsp = new CSMatchPvpRsp();
			}
			return stPvpRsp;
		case 54:
			if(null == stPvpCancelRsp)
			{
				stPvpCancelRsp = new CSMatchCancelRsp();
			}
			return stPvpCancelRsp;
		case 60:
			if(null == stInviteRsp)
			{
				stInviteRsp = new CSMatchInviteRsp();
			}
			return stInviteRsp;
		case 61:
			if(null == stBeInviteRsp)
			{
				stBeInviteRsp = new CSMatchBeInviteRsp();
			}
			return stBeInviteRsp;
		case 66:
			if(null == stCancelTeamMatchRsp)
			{
				stCancelTeamMatchRsp = new CSMatchCancelTeamMatchRsp();
			}
			return stCancelTeamMatchRsp;
		case 67:
			if(null == stLeaveTeamRsp)
			{
				stLeaveTeamRsp = new CSMatchLeaveTeamRsp();
			}
			return stLeaveTeamRsp;
		case 68:
			if(null == stForbitInviteRsp)
			{
				stForbitInviteRsp = new CSMatchForbitInviteRsp();
			}
			return stForbitInviteRsp;
		case 71:
			if(null == stCancelPvpInviteRsp)
			{
				stCancelPvpInviteRsp = new CSCancelPvpInviteRsp();
			}
			return stCancelPvpInviteRsp;
		case 78:
			if(null == stMultiPveSubDropShowRsp)
			{
				stMultiPveSubDropShowRsp = new CSMultiPveSubDropShowRsp();
			}
			return stMultiPveSubDropShowRsp;
		case 94:
			if(null == stMultiPveReliveRsp)
			{
				stMultiPveReliveRsp = new CSMultiPveReliveRsp();
			}
			return stMultiPveReliveRsp;
		case 115:
			if(null == stOnlookJoinRsp)
			{
				stOnlookJoinRsp = new CSMatchOnlookJoinRsp();
			}
			return stOnlookJoinRsp;
		case 116:
			if(null == stOnlookQuitRsp)
			{
				stOnlookQuitRsp = new CSMatchOnlookQuitRsp();
			}
			return stOnlookQuitRsp;
		case 117:
			if(null == stOnlookFriOpRsp)
			{
				stOnlookFriOpRsp = new CSMatchOnlookFriOpRsp();
			}
			return stOnlookFriOpRsp;
		case 120:
			if(null == stChangeVoipStateRsp)
			{
				stChangeVoipStateRsp = new CSMatchChangeVoipStateRsp();
			}
			return stChangeVoipStateRsp;
		case 123:
			if(null == stVoipMaskRsp)
			{
				stVoipMaskRsp = new CSMatchVoipMaskRsp();
			}
			return stVoipMaskRsp;
		case 124:
			if(null == stVoipInGameActiveRsp)
			{
				stVoipInGameActiveRsp = new CSMatchVoipInGameActiveRsp();
			}
			return stVoipInGameActiveRsp;
		case 125:
			if(null == stVoipOneGameActiveRsp)
			{
				stVoipOneGameActiveRsp = new CSMatchVoipOneGameActiveRsp();
			}
			return stVoipOneGameActiveRsp;
		}
		return null;
	}
	/// <summary>
	/// Resets only the member named by the selector. Because select creates a missing member, the
	/// member is never left null after this call for a listed selector. For an unknown selector it
	/// returns TDR_NO_ERROR without touching anything.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface selectObject =  select(selector);
		if(null != selectObject){
			return selectObject.construct();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// The buffer is refused when it is empty or when size is larger than the array. Only the
		// first size bytes are handed to the write buffer.
		if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref hostWriteBuf, cutVer) ;
		// Only after a successful pack are buffer and usedSize written back. On any error the
		// caller's array reference and usedSize are left as they were.
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet ;
	}

	/// <summary>
	/// Does the version check before anything is written. This keeps a call with a refused cutVer
	/// from producing partial output in destBuf.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		// Zero means no limit, and a version newer than this code knows is cut down to the newest
		// it can write. Example: cutVer 0 or 900 is packed as 621, while 500 is kept as 500.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		// Packing a selector whose member was never set still writes data, because select creates
		// a default member first.
		tsf4g_csharp_interface selectObject =  select(selector);
		if(null != selectObject){
			// Returns whatever the member's own pack reports. Its writing stops at the buffer
			// limit set by the caller's size.
			return selectObject.pack(ref destBuf, cutVer);
		}
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Uses the same buffer checks as pack, so an empty array or an oversized size is rejected
		// before any reading starts.
		if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref hostReadBuf, cutVer);
		// Unlike pack, usedSize is written even when unpack fails. It reports the read buffer's
		// used size at the point the member's unpack returned.
		usedSize = hostReadBuf.getUsedSize();

		return iRet ;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		// Applies the same clamping as pack, so data must be read with the same cutVer rules it
		// was written with for both sides to agree on the layout.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface selectObject =  select(selector);
		if(null != selectObject){
			// Fills the member that select returned, creating it first if needed. The caller reads
			// the result from the field that matches the selector.
			return selectObject.unpack(ref srcBuf, cutVer);
		}
		// An unknown selector reads nothing from srcBuf and still reports TDR_NO_ERROR.
		return iRet;
	}
}
}

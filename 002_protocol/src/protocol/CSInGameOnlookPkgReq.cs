/*
 * Holds one request of many kinds and serializes only the kind chosen by a numeric selector, which
 * the caller passes in rather than this object storing it. select maps each selector to its own
 * field and creates that field's object on first use. construct, pack and unpack all go through
 * select and then hand the work to the chosen object. pack and unpack first normalize the cut
 * version against BASEVERSION and CURRVERSION, and the byte-array overloads wrap the buffer and
 * delegate to the buffer-object overloads. No tag is written for the union itself, so the reader
 * must be given the same selector the writer used.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSInGameOnlookPkgReq
{
	/// <summary>
	/// Each field is one arm of the union; it stays null until select is called with its selector
	/// or a caller assigns it.
	/// </summary>
	public CSMatchLeaveMatchReq stLeaveMatchReq;
	public CSMatchShotDataReq stShotDataReq;
	public CSMatchStopFireReq stStopFireReq;
	public CSMatchReloadWeaponReq stReloadWeaponReq;
	public CSMatchSwitchWeaponReq stSwitchWeaponReq;
	public CSMatchCrouchReq stCrouchReq;
	public CSMatchStandUpReq stStandUpReq;
	public CSMatchSwitchCoverEndReq stSwitchCoverEndReq;
	public CSMatchDestroyWidgetReq stDestroyWidgetReq;
	public CSMatchUseSkillStartReq stUseSkillStartReq;
	public CSMatchConfirmSkillReq stConfirmSkillReq;
	public CSMatchUseSkillEndReq stUseSkillEndReq;
	public CSMatchChangeHealthReq stChangeHealthReq;
	public CSMatchSwitchCoverWithPosStartReq stSwitchCoverWithPosStartReq;
	public CSMatchSyncNewSkillReq stSyncNewSkillReq;
	public CSMatchSyncNewSkillEffectSetReq stSyncNewSkillEffectSetReq;
	public CSMatchFaceDirectionReq stFaceDirectionReq;
	public CSMatchShotDataCountReq stMatchShotDataCountReq;
	public CSMatchSyncServerTimeReq stSyncServerTimeReq;
	public CSMatchGainPickupReq stGainPickupReq;
	public CSMatchStartFireReq stStartFireReq;
	public CSMatchAddBuffReq stAddBuffReq;
	public CSMatchRemoveBuffReq stRemoveBuffReq;
	public CSMatchSkillResultReq stSkillResultReq;
	public CSMatchTransportReq stTransportReq;
	public CSMatchSyncPositionReq stSyncPositionReq;
	public CSMatchWeaponSuperModeReq stWeaponSuperModeReq;
	public CSMatchOneSimpleShotDataReq stOneShootDataReq;
	public CSFreeMoveReq stFreeMoveReq;
	public CSJumpReq stFreeMoveJumpReq;
	public CSSimpleFreeMoveReq stSimpleFreeMoveReq;
	public CSMatchCameraChangeReq stCameraChangeReq;
	public CSMatchOnLookSyncNetDelayReq stOnLookSyncNetDelayReq;
	public CSMatchOnLookHeartBeatReq stOnLookHeartBeat;

	/// <summary>
	/// BASEVERSION and CURRVERSION bound the cut version: pack and unpack turn 0, or anything above
	/// 685, into 685 and reject anything below 1.
	/// </summary>
	public static readonly uint BASEVERSION = 1U;
	public static readonly uint CURRVERSION = 685U;

	public static readonly uint VERSION_stSyncNewSkillReq = 586U;
	public static readonly uint VERSION_stSyncNewSkillEffectSetReq = 586U;

	/// <summary>
	/// Returns the field object for a selector, allocating it first if the field is null, so
	/// repeated calls with one selector return the same instance. Selectors are not contiguous:
	/// values with no case, such as 14 or 22, return null.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		switch (selector)
		{
			case 2:
			{
				// Creating the arm here means that construct, pack and unpack on an arm the caller
				// never filled still get an object to work on instead of null.
				if (stLeaveMatchReq == null) { stLeaveMatchReq = new CSMatchLeaveMatchReq(); }
				return stLeaveMatchReq;
			}
			case 8:
			{
				if (stShotDataReq == null) { stShotDataReq = new CSMatchShotDataReq(); }
				return stShotDataReq;
			}
			case 9:
			{
				if (stStopFireReq == null) { stStopFireReq = new CSMatchStopFireReq(); }
				return stStopFireReq;
			}
			case 10:
			{
				if (stReloadWeaponReq == null) { stReloadWeaponReq = new CSMatchReloadWeaponReq(); }
				return stReloadWeaponReq;
			}
			case 11:
			{
				if (stSwitchWeaponReq == null) { stSwitchWeaponReq = new CSMatchSwitchWeaponReq(); }
				return stSwitchWeaponReq;
			}
			case 12:
			{
				if (stCrouchReq == null) { stCrouchReq = new CSMatchCrouchReq(); }
				return stCrouchReq;
			}
			case 13:
			{
				if (stStandUpReq == null) { stStandUpReq = new CSMatchStandUpReq(); }
				return stStandUpReq;
			}
			case 15:
			{
				if (stSwitchCoverEndReq == null) { stSwitchCoverEndReq = new CSMatchSwitchCoverEndReq(); }
				return stSwitchCoverEndReq;
			}
			case 16:
			{
				if (stDestroyWidgetReq == null) { stDestroyWidgetReq = new CSMatchDestroyWidgetReq(); }
				return stDestroyWidgetReq;
			}
			case 17:
			{
				if (stUseSkillStartReq == null) { stUseSkillStartReq = new CSMatchUseSkillStartReq(); }
				return stUseSkillStartReq;
			}
			case 18:
			{
				if (stConfirmSkillReq == null) { stConfirmSkillReq = new CSMatchConfirmSkillReq(); }
				return stConfirmSkillReq;
			}
			case 19:
			{
				if (stUseSkillEndReq == null) { stUseSkillEndReq = new CSMatchUseSkillEndReq(); }
				return stUseSkillEndReq;
			}
			case 20:
			{
				if (stChangeHealthReq == null) { stChangeHealthReq = new CSMatchChangeHealthReq(); }
				return stChangeHealthReq;
			}
			case 21:
			{
				if (stSwitchCoverWithPosStartReq == null) { stSwitchCoverWithPosStartReq = new CSMatchSwitchCoverWithPosStartReq(); }
				return stSwitchCoverWithPosStartReq;
			}
			case 26:
			{
				if (stSyncNewSkillReq == null) { stSyncNewSkillReq = new CSMatchSyncNewSkillReq(); }
				return stSyncNewSkillReq;
			}
			case 27:
			{
				if (stSyncNewSkillEffectSetReq == null) { stSyncNewSkillEffectSetReq = new CSMatchSyncNewSkillEffectSetReq(); }
				return stSyncNewSkillEffectSetReq;
			}
			case 32:
			{
				if (stFaceDirectionReq == null) { stFaceDirectionReq = new CSMatchFaceDirectionReq(); }
				return stFaceDirectionReq;
			}
			case 33:
			{
				if (stMatchShotDataCountReq == null) { stMatchShotDataCountReq = new CSMatchShotDataCountReq(); }
				return stMatchShotDataCountReq;
			}
			case 34:
			{
				if (stSyncServerTimeReq == null) { stSyncServerTimeReq = new CSMatchSyncServerTimeReq(); }
				return stSyncServerTimeReq;
			}
			case 36:
			{
				if (stGainPickupReq == null) { stGainPickupReq = new CSMatchGainPickupReq(); }
				return stGainPickupReq;
			}
			case 40:
			{
				if (stStartFireReq == null) { stStartFireReq = new CSMatchStartFireReq(); }
				return stStartFireReq;
			}
			case 41:
			{
				if (stAddBuffReq == null) { stAddBuffReq = new CSMatchAddBuffReq(); }
				return stAddBuffReq;
			}
			case 42:
			{
				if (stRemoveBuffReq == null) { stRemoveBuffReq = new CSMatchRemoveBuffReq(); }
				return stRemoveBuffReq;
			}
			case 53:
			{
				if (stSkillResultReq == null) { stSkillResultReq = new CSMatchSkillResultReq(); }
				return stSkillResultReq;
			}
			case 72:
			{
				if (stTransportReq == null) { stTransportReq = new CSMatchTransportReq(); }
				return stTransportReq;
			}
			case 73:
			{
				if (stSyncPositionReq == null) { stSyncPositionReq = new CSMatchSyncPositionReq(); }
				return stSyncPositionReq;
			}
			case 77:
			{
				if (stWeaponSuperModeReq == null) { stWeaponSuperModeReq = new CSMatchWeaponSuperModeReq(); }
				return stWeaponSuperModeReq;
			}
			case 81:
			{
				if (stOneShootDataReq == null) { stOneShootDataReq = new CSMatchOneSimpleShotDataReq(); }
				return stOneShootDataReq;
			}
			case 82:
			{
				if (stFreeMoveReq == null) { stFreeMoveReq = new CSFreeMoveReq(); }
				return stFreeMoveReq;
			}
			case 84:
			{
				if (stFreeMoveJumpReq == null) { stFreeMoveJumpReq = new CSJumpReq(); }
				return stFreeMoveJumpReq;
			}
			case 85:
			{
				if (stSimpleFreeMoveReq == null) { stSimpleFreeMoveReq = new CSSimpleFreeMoveReq(); }
				return stSimpleFreeMoveReq;
			}
			case 86:
			{
				if (stCameraChangeReq == null) { stCameraChangeReq = new CSMatchCameraChangeReq(); }
				return stCameraChangeReq;
			}
			case 87:
			{
				if (stOnLookSyncNetDelayReq == null) { stOnLookSyncNetDelayReq = new CSMatchOnLookSyncNetDelayReq(); }
				return stOnLookSyncNetDelayReq;
			}
			case 88:
			{
				if (stOnLookHeartBeat == null) { stOnLookHeartBeat = new CSMatchOnLookHeartBeatReq(); }
				return stOnLookHeartBeat;
			}
		}
		// Unknown selector: no field is created or changed.
		return null;
	}

	/// <summary>
	/// Prepares only the arm picked by the selector, creating it through select if needed; an
	/// unknown selector returns TDR_NO_ERROR and does nothing.
	/// </summary>
	public TdrError.ErrorType construct(long selector)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface stInterface = select(selector);

		if (stInterface != null)
		{
			return stInterface.construct();
		}

		return ret;
	}

	/// <summary>
	/// Wraps the caller's array, of which the first size bytes are usable, in a TdrWriteBuf and
	/// packs into it. An empty array, or a size larger than the array, is refused before any
	/// packing.
	/// </summary>
	public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		var srcBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(selector, ref srcBuf, cutVer);
		// buffer and usedSize are only updated on success; on an error they keep the values the
		// caller passed in.
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer	 = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}
		return iRet;
	}

	/// <summary>
	/// Normalizes cutVer, then packs only the selected arm. The selector itself is not written, so
	/// the enclosing message must carry it. Example: cutVer 0 or 700 becomes 685, while cutVer 586
	/// is passed on unchanged.
	/// </summary>
	public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer	= CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface stInterface = select(selector);

		if (stInterface != null)
		{
			return stInterface.pack(ref destBuf, cutVer);
		}

		// Unknown selector: nothing is written and success is still reported.
		return ret;
	}

	/// <summary>
	/// Read-side counterpart of the array pack overload; usedSize is set to what the read buffer
	/// reports even when unpacking fails, so a caller can see how far reading got.
	/// </summary>
	public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		var srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Uses the same version clamp as pack so both sides agree on cutVer. The selected arm reads
	/// into the existing field object if one is already there, otherwise into a newly created one.
	/// </summary>
	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer	= CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface stInterface = select(selector);

		if (stInterface != null)
		{
			return stInterface.unpack(ref srcBuf, cutVer);
		}

		// Unknown selector: no bytes are consumed and success is returned.
		return ret;
	}
}

}

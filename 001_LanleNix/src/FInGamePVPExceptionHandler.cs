/*
 * Handles PVP failures while a match is being played. On a disconnect, a failed end-match notice
 * or a heartbeat timeout, it clears all pending popups and shows one OK popup whose callback
 * leaves the game. Disconnects and heartbeat timeouts use QuitToFrontEndAndReconnect, which in
 * team PVE mode also sends an exit request through FMultiPVEConnectMgr before exiting. End-match
 * notices use QuitToFrontEnd, which only exits. Both callbacks do nothing unless the popup was
 * confirmed and the player is still in a PVP game.
 */
using UnityEngine;
using protocol;

public class FInGamePVPExceptionHandler : FPVPExceptionHandler
{
    /// <summary>
    /// While in game, a background timeout does nothing and shows no popup.
    /// </summary>
    public override void BackgroundTimeout()
    {
    }

    public override void OnPVPNetDisconnected(int retError, bool isReconnectError)
    {
        // Once the current game has ended, a disconnect shows nothing.
        if (FPVPManger.Instance.IsInPVPGame() && FGameManager.Instance != null && FGameManager.Instance.IsNowGameEnd())
        {
            return;
        }

        // Only negative error codes lead to a popup. A retError of zero or above returns without
        // any message.
        if (retError < 0)
        {
            FPopMsgMgr.Instance.ClearAll();
            // For a reconnect error, the message is looked up by the error code itself, so
            // retError -5 reads GetPopMsgStr(-5). Other disconnects use one fixed message id.
            if (isReconnectError)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(retError), POPMSG_TYPE.OK, string.Empty, QuitToFrontEndAndReconnect);
            }
            else
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700032), POPMSG_TYPE.OK, string.Empty, QuitToFrontEndAndReconnect);
            }
        }
    }

    override public void OnReceivedEndMatch(CSMatchEndMatchNotify notifyData)
    {
        // A successful match end needs no reaction.
        if (notifyData.iEndMatchReason != (int)EEndMatchReason.EMR_SUCCESS)
        {
			FPVPFileLogger.LogError("OnReceivedEndMatch in game,reason=" + (EEndMatchReason)notifyData.iEndMatchReason);
            string reasonDesc = string.Empty;

            // A reason not listed here leaves reasonDesc empty, so the wrapping message is
            // formatted with an empty string.
            switch((EEndMatchReason)notifyData.iEndMatchReason)
            {
                case EEndMatchReason.EMR_PVE_NOT_CHALLENGED:
                    reasonDesc = FTableMgr.Instance.GetPopMsgStr(638);
                    break;
                case EEndMatchReason.EMR_PVE_TIMEOUT:
                    reasonDesc = FTableMgr.Instance.GetPopMsgStr(639);
                    break;
                case EEndMatchReason.EMR_INTERNAL_ERROR:
                    reasonDesc = FTableMgr.Instance.GetPopMsgStr(357);
                    break;
                case EEndMatchReason.EMR_DAMAGE_TIMEOUT:
                    reasonDesc = FTableMgr.Instance.GetPopMsgStr(640);
                    break;
                case EEndMatchReason.EMR_SAME_TEAM_OFFLINE:
                    reasonDesc = FTableMgr.Instance.GetPopMsgStr(641);
                    break;
            }

            // Clearing first leaves this popup as the only one on screen.
            FPopMsgMgr.Instance.ClearAll();

            // The game mode picks which message template wraps the reason text.
            if (FGlobalMiscData.Instance.IsPVPMode () ) 
            {
                FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700033), reasonDesc), POPMSG_TYPE.OK, string.Empty, QuitToFrontEnd);
            }
            else
            {
                FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700139), reasonDesc), POPMSG_TYPE.OK, string.Empty, QuitToFrontEnd);
            }
        }
    }

    public override void HeartBeatTimeout()
    {
		// Logs the current network delay so the timeout can be read against latency.
		FPVPFileLogger.LogWarning("心跳超时，当前延迟 = " + FPVPManger.Instance.GetNetDelay () + "ms");
        FPopMsgMgr.Instance.ClearAll();
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700034), POPMSG_TYPE.OK, string.Empty, QuitToFrontEndAndReconnect);
    }

    public void QuitToFrontEndAndReconnect(bool isConfirmed)
    {
        if (false == isConfirmed)
        {
            return;
        }

        if (false == FPVPManger.Instance.IsInPVPGame())
        {
            return;
        }

        // In team PVE mode, handlePopUIEnd is reset and an exit request is sent before the local
        // exit below.
        if (FGlobalMiscData.Instance.IsTeamPVEMode() == true)
        {
            FFileLogger.Log("FInGamePVPExceptionHandler::QuitToFrontEndAndReconnect() set FMultiPVEConnectMgr.Instance.handlePopUIEnd to false");
            FMultiPVEConnectMgr.Instance.handlePopUIEnd = false;
            FMultiPVEConnectMgr.Instance.HandleReConnectMultiPveReq(protocol.REQTYPE.REQ_EXIT_PVE_CLIENT);
        }

        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }

    public void QuitToFrontEnd(bool isConfirmed)
    {
        if (false == isConfirmed)
        {
            return;
        }

        if (false == FPVPManger.Instance.IsInPVPGame())
        {
            return;
        }

        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }
}

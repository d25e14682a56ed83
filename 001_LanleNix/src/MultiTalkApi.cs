/*
 * Voice-talk entry points with no behaviour behind them. Init and auth always return
 * MultiTalkInitErrTypeFail, uninit, enter and exit always return true, and the setters do nothing.
 * Callers therefore see setup fail but room calls succeed.
 */
using UnityEngine;

internal class MultiTalkApi {

	public static void SetMultiTalkType(int multiTalkType) {
	}
   
	public static MultiTalkInitErrType InitMultiTalk(string clientID) {
		return MultiTalkInitErrType.MultiTalkInitErrTypeFail;
    }

	public static MultiTalkInitErrType AuthMultiTalk(string reqCode) {
		return MultiTalkInitErrType.MultiTalkInitErrTypeFail;
	}

	public static bool UnInitMultiTalk() {
        return true;
    }

	public static bool EnterMultiTalk(string roomID) {
        return true;
	}

	public static bool ExitMultiTalk() {
        return true;
	}
    
	public static void SetMultiTalkMute(bool isMuteOn) {
    }

	public static void SetMultiTalkSpeaker(bool isSpeakerOn) {
    }

	public static void SetClientMute(string clientID, bool isSpeakerOn) {
	}
}

/*
 * Wraps the MultiTalkApi voice chat calls in a lazily created singleton MonoBehaviour that tracks
 * init, authorization and room state. In the shown code only onAuthSucceed sets IsInited, while
 * UnInit and onErr clear it. The exit, mute, speaker and per-member mute calls refuse while it is
 * false. Entering a room runs a coroutine that waits frame by frame while authorization is in
 * progress and then calls the API. Per-member mute requests made before init are cached by id and
 * replayed in onEnterMultiTalk, and errors reset all flags, are logged by SDK type and raise a
 * game event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Only WX and QQ have branches in onErr; any other value skips error decoding there.
/// </summary>
public enum MultiTalkSdkType
{
    WX,
    QQ,
    Max,
    None = -1,
}

/// <summary>
/// 语音SDK接口PC-SDK接入文档
/// http://open.qq.com/pc-sdk/wyyv3#switch_button
/// </summary>
public class MultiTalkMgr : MonoBehaviour
{
    // 调试模式， 安卓单机开发使用多人模块
    public static bool SingleGameUseMultiTalk = false;

    private static MultiTalkMgr _instance = null;
    /// <summary>
    /// Holds the latest forbid flag per member id from requests made while not inited. A repeated
    /// id overwrites its earlier value, and the whole cache is emptied after the replay in
    /// onEnterMultiTalk.
    /// </summary>
    private Dictionary<ulong, bool> _speakStateCacheDict = new Dictionary<ulong, bool>(); 

    /// <summary>
    /// Chooses which error-code handler onErr runs.
    /// </summary>
    public MultiTalkSdkType CurSdkType{ get; private set; }

    public static MultiTalkMgr Instance
    {
        get
        {
            // The first access creates a GameObject and attaches the component. Because Unity
            // overloads the null check, a destroyed instance also counts as null and leads to a
            // fresh object.
            if (_instance == null)
            {
                var go = new GameObject("MultiTalkMgr");
                _instance = go.AddComponent<MultiTalkMgr>();
            }
            return _instance;
        }
    }

    public bool IsInited{ get; private set; }

    public bool IsInAuth{ get; private set; }

    public bool IsEnterMultiTalk{ get; private set; }

    void Awake()
    {
		// Gives the host object the same name that Instance uses, even when the component was
		// added to some other object.
		name = "MultiTalkMgr";
    }

    void OnDestroy()
    {
        // UnInitMultiTalk is skipped unless authorization had succeeded. Unlike UnInit, this does
        // not clear the flags.
        if (IsInited)
        {
            FFileLogger.Log("MultiTalkMgr::OnDestroy\tUnInitMultiTalk");
            MultiTalkApi.UnInitMultiTalk();
        }
    }

    /// <summary>
    /// Returns the fail code for any type and changes no state.
    /// </summary>
    public MultiTalkInitErrType Init(MultiTalkSdkType type)
    {
        return MultiTalkInitErrType.MultiTalkInitErrTypeFail;
    }

    public void UnInit()
    {
        FFileLogger.Log("MultiTalkMgr::UnInit\tUnInitMultiTalk");
        // The flags are cleared before the API call, so the calls guarded by IsInited refuse from
        // this point on.
        IsInited = false;
        IsInAuth = false;
        IsEnterMultiTalk = false;
        MultiTalkApi.UnInitMultiTalk();
    }

    public MultiTalkInitErrType ReqAuth(string authCode)
    {
        // Returns the fail code for any auth code and changes no state.
        return MultiTalkInitErrType.MultiTalkInitErrTypeFail;
    }

    public void EnterMultiTalk(string roomID)
    {
        // Returns at once. The room entry happens in the coroutine, possibly frames later, and its
        // result is only logged.
        StartCoroutine(DelayEnterMultiTalk(roomID));
    }

    IEnumerator DelayEnterMultiTalk(string roomID)
    {
        if (IsInAuth)
        {
            FFileLogger.Log("MultiTalkMgr::EnterMultiTalk\tInAuth, Start Wait Auth End");
        }

        // Polls at the end of every frame with no timeout, so it waits as long as IsInAuth stays
        // true.
        while (IsInAuth)
        {
            yield return new WaitForEndOfFrame();
        }

        // This check comes after the wait because a failed authorization, which goes through
        // onErr, leaves IsInited false.
        if (!IsInited)
        {
            FFileLogger.Log("MultiTalkMgr::EnterMultiTalk\tEnter Error, AuthFailed or Not Init");
            yield break;
        }
        // The returned flag is only logged. IsEnterMultiTalk is set later by onEnterMultiTalk, not
        // here.
        var isEnterMultiTalk = MultiTalkApi.EnterMultiTalk(roomID);
        FFileLogger.Log(string.Format("MultiTalkMgr::EnterMultiTalk\tisEnterMultiTalk:{0}, roomID:{1}", isEnterMultiTalk, roomID));
    }

    public bool ExitMultiTalk()
    {
        // When not inited it returns false without calling the API; otherwise it passes the API
        // result through. IsEnterMultiTalk is left unchanged.
        if (!IsInited)
        {
            FFileLogger.LogError("MultiTalkMgr::ExitMultiTalk\t!_isInited");
            return false;
        }
        var isExitMultiTalk = MultiTalkApi.ExitMultiTalk();
        FFileLogger.Log("MultiTalkMgr::ExitMultiTalk\tisExitMultiTalk:" + isExitMultiTalk);
        return isExitMultiTalk;
    }

    /// <summary>
    /// 自己静音的实现接口：
    /// </summary>
    public bool SetMultiTalkMute(bool isMuteOn)
    {
        if (!IsInited)
        {
            FFileLogger.LogError("MultiTalkMgr::SetMultiTalkMute\t!_isInited");
            return false;
        }
        // Reports true as soon as the call is forwarded, whatever the API does with it.
        MultiTalkApi.SetMultiTalkMute(isMuteOn);
        return true;
    }

    /// <summary>
    /// 扬声器(可以理解成免提)静音的实现接口：
    /// </summary>
    public bool SetMultiTalkSpeaker(bool isSpeakerOn)
    {
        if (!IsInited)
        {
            FFileLogger.LogError("MultiTalkMgr::SetMultiTalkSpeaker\t!_isInited");
            return false;
        }
        MultiTalkApi.SetMultiTalkSpeaker(isSpeakerOn);
        return true;
    }

    /// <summary>
    /// Before init the request is stored and false is returned, and onEnterMultiTalk applies it
    /// later. For example, calls (7, true) and then (7, false) before init leave the single entry 7
    /// → false.
    /// </summary>
    public bool SwitchPlayerSpeakState(ulong teamerGID, bool isForbid)
    {
        if (!IsInited)
        {
            FFileLogger.Log(string.Format("MultiTalkMgr::SwitchPlayerSpeakState\t!_isInited, add cache. teamerGID:{0}, isForbid:{1}", teamerGID, isForbid));
            if (_speakStateCacheDict.ContainsKey(teamerGID))
            {
                _speakStateCacheDict[teamerGID] = isForbid;
            }
            else
            {
                _speakStateCacheDict.Add(teamerGID, isForbid);
            }
            return false;
        }
        FFileLogger.Log(string.Format("MultiTalkMgr::SwitchPlayerSpeakState\tteamerGID:{0}, isForbid:{1}", teamerGID, isForbid));
        // The API takes the member id as a decimal string, so 12345ul is passed as "12345".
        MultiTalkApi.SetClientMute(teamerGID.ToString(), isForbid);
        return true;
    }

    public bool SwitchMultiTalk(bool isOn)
    {
        return true;
    }
  
    void unInitEnd(string paramStr)
    {
        FFileLogger.Log("MultiTalkMgr::unInitEnd\tunInitEnd");
        // paramStr is ignored; listeners get the event with null sender and arguments.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_UNINIT_MULTI_TALK_END, null, null);
    }

    void onEnterMultiTalk(string paramStr)
    {
        // Replays the cached mute choices once the room is entered. The cache is then cleared so
        // they are not applied a second time.
        foreach (var pair in _speakStateCacheDict)
        {
            SwitchPlayerSpeakState(pair.Key, pair.Value);
        }

        _speakStateCacheDict.Clear();
        IsEnterMultiTalk = true;
        FFileLogger.Log("MultiTalkMgr::onEnterMultiTalk");
    }

    void onExitMultiTalk(string paramStr)
    {
        FFileLogger.Log("MultiTalkMgr::onExitMultiTalk");
    }

    void onMemberChange(string paramStr)
    {
        FFileLogger.Log("MultiTalkMgr::onMemberChange");
    }

    void onMultiTalkReady(string paramStr)
    {
        FFileLogger.Log("MultiTalkMgr::onMultiTalkReady");
        // Turns the speaker on before notifying listeners. If IsInited is false, this call returns
        // false and does nothing.
        SetMultiTalkSpeaker(true);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_ON_MULTI_TALK_READY, null, null);
    }

    void CheckOpenVoiceTutorial()
    {
        // The conditions are evaluated left to right, so CreateTutorial runs only if the tutorial
        // is still locked, the server allows voice and the tutorial manager exists. Setting the
        // unlock flag afterwards stops it from running again.
        if (!FGlobalMiscData.Instance.IsTutorialVoiceUnLockInner
            && FGlobalMiscData.Instance.IsServerAllowMultiTalk()
            && FTutorialManager.Instance
            && FTutorialManager.Instance.CreateTutorial(FTutorialType.VoiceInner))
        {
            FGameRoot.Instance.loginMgr.HandleSwitchChangeReq(512ul, true);
            FGlobalMiscData.Instance.IsTutorialVoiceUnLockInner = true;
        }
    }
            
    void onMuteStateChange(string paramStr)
    {
        int result;
        // Whether the integer parses or not, the only effect is a log line.
        bool isParseOk = int.TryParse(paramStr, out result);

        if (isParseOk)
        {
            FFileLogger.Log(string.Format("MultiTalkMgr::onMuteStateChange\tisSpeakerOn:{0}", result));
        }
        else
        {
            FFileLogger.Log(string.Format("MultiTalkMgr::onMuteStateChange\tcannot parse result,paramStr:{0}", paramStr));
        }
    }

    void onSpeakerStateChange(string paramStr)
    {
        int result;
        bool isParseOk = int.TryParse(paramStr, out result);

        if (isParseOk)
        {
            FFileLogger.Log(string.Format("MultiTalkMgr::onSpeakerStateChange\tisSpeakerOn:{0}", result)); 
        }
        else
        {
            FFileLogger.Log(string.Format("MultiTalkMgr::onSpeakerStateChange\tcannot parse result,paramStr:{0}", paramStr));
        }
    }

    void onErr(string paramStr)
    {
        // State is cleared before parsing. An unparsable string still leaves the manager
        // uninitialized but returns before the error event is fired.
        IsInited = false;
        IsInAuth = false;
        IsEnterMultiTalk = false;
        int errCode;
        bool isParseOk = int.TryParse(paramStr, out errCode);
        if (!isParseOk)
        {
            FFileLogger.LogError(string.Format("MultiTalkMgr::onErr\tcannot parse result,paramStr:{0}", paramStr));
            return;
        }

        // Only WX and QQ have decoders, so for any other SDK type the event is fired without
        // decoding.
        switch (CurSdkType)
        {
            case MultiTalkSdkType.WX:
                {
                    HandleWXErrorCode(errCode);
                }
                break;
            case MultiTalkSdkType.QQ:
                {
                    HandleQQErrorCode(errCode);
                }
                break;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_ON_MULTI_ERROR, null, null);
    }

    void HandleQQErrorCode(int errCode)
    {
        FFileLogger.LogError(string.Format("MultiTalkMgr::HandleQQErrorCode\terrCode:{0}", errCode));
    }

    void HandleWXErrorCode(int errCode)
    {
        // The cast does no range check. Codes that match no listed member reach default and
        // produce no log.
        WXCMultiTalkErrType type = (WXCMultiTalkErrType)errCode;
        switch (type)
        {
            case WXCMultiTalkErrType.WXCMultiTalkErrTypeAuthFailed:
                {
                    FFileLogger.LogError("MultiTalkMgr::HandleWXErrorCode\tAuthFailed");
                }
                break;
            case WXCMultiTalkErrType.WXCMultiTalkErrTypeDeviceFailed:
                {
                    FFileLogger.LogError("MultiTalkMgr::HandleWXErrorCode\tDeviceFailed");
                }
                break;
            case WXCMultiTalkErrType.WXCMultiTalkErrTypeEngineFailed:
                {
                    FFileLogger.LogError("MultiTalkMgr::HandleWXErrorCode\tEngineFailed");
                }
                break;
            case WXCMultiTalkErrType.WXCMultiTalkErrTypeEnterFailed:
                {
                    FFileLogger.LogError("MultiTalkMgr::HandleWXErrorCode\tEnterFailed");
                }
                break;
            case WXCMultiTalkErrType.WXCMultiTalkErrTypeTalkingFailed:
                {
                    FFileLogger.LogError("MultiTalkMgr::HandleWXErrorCode\tTalkingFailed");
                }
                break;
            default:
                break;
        }
    }

    void onAuthSucceed(string paramStr)
    {
        // Ends authorization, which releases any DelayEnterMultiTalk coroutine waiting on
        // IsInAuth; that coroutine then proceeds because IsInited is now true.
        IsInited = true;
        IsInAuth = false;
        FFileLogger.Log("MultiTalkMgr::onAuthSucceed");
    }
}

/*
 * Drives the in-match HUD for a team PVE level: boss health bars, revive and death notices,
 * left/right pickup hints, one-at-a-time level sounds, a score-ordered teammate list, a boss rage
 * countdown and push-to-talk voice chat. Awake prepares the widgets and subscribes to the root
 * event dispatcher, Start asks to join voice chat, and from then on OnFireEvent reacts to voice,
 * boss-timer and HUD events while Update ticks the timers. Voice chat is a request/response loop:
 * a button click sends a match request, _needSrvReplay blocks further clicks until a success or
 * failure event clears it, and server notifications update the speaker, volume and cooldowns.
 * Teammate slot i in TeammateList is always paired with mTeammateIDList[i], which SortTeammateRank
 * reorders once a second. Time spent with the app paused is carried in _pauseCompensation and
 * taken off the next speak cooldown.
 */
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;
using UnityEngine;

/// <summary>
/// Implements IEventListener so the root dispatcher delivers the twelve keys registered in
/// AttachEvent to OnFireEvent.
/// </summary>
public class FInGameTeamPVEPanel : MonoBehaviour, IEventListener
{
    public GameObject ObjectReviveTips;
    public GameObject ObjectBossInfo;
    public GameObject ObjectReviveCoin;
    /// <summary>
    /// Slot i shows the teammate whose id sits at mTeammateIDList[i]; VoipSwitchState and
    /// SetTalking look slots up through that pairing or through each slot's CharactorID.
    /// </summary>
    public FUITeamPVETeammate[] TeammateList;
    public UITexture TextureBossIcon;
    public UISlider SliderBossHp;
    public UILabel LabelReviveCoinNum;

    //Information about Teammate Who you Rescued
    public UILabel LabelRescueName;
    //Information about Teammate Who Revive you
    public UILabel LabelReviveName;
    public UILabel LabelReviveGiftScore;

    public FUIMultPVEPlayerDiedTips TeammateDiedTips;

    public UISprite LeftPickupTip;
    public UISprite RightPickupTip;

    /// <summary>
    /// One entry per boss bar. A showBossID of 0 marks a free slot that ShowBossInfo may take for
    /// an npc that is not set up as a boss.
    /// </summary>
    public BossInfo[] bossInfos;
    /// <summary>
    /// Time.time of the last network-state report; Update sends a new report once more than 5
    /// seconds have passed.
    /// </summary>
    private float lastTellNetStateTime;
    /// <summary>
    /// Seconds left for the death notice at the head of mTeammateDiedTips. ShowTeammateDiedTips
    /// sets it to 4 and Update counts it down.
    /// </summary>
    private float mShowTeammateDiedTime;
    private AudioClip mCurrentSound;
    /// <summary>
    /// While true, PlaySound calls without isforce are dropped, so a new sound cannot cut off the
    /// one already playing.
    /// </summary>
    private bool mSoundPlaying;
    /// <summary>
    /// Starts at the clip length in seconds; Update calls EndSoundPlay when it reaches zero or
    /// below.
    /// </summary>
    private float mSoundPlayTime;
    /// <summary>
    /// Time.time of the last teammate re-sort; Update re-sorts once more than a second has passed.
    /// </summary>
    private float lastUpdateTime;
    public UISprite SpeakBtn;
    public UISprite SpeakLeftSec;
    /// <summary>
    /// Slot marked Speaking by the last notification with a nonzero speaker; cleared when a speaker
    /// of 0 arrives.
    /// </summary>
    private FUITeamPVETeammate _talkingTeammate;
    public UISprite NextSpeakCDSprite;
    public GameObject SwitchCanSpeakStateSucc;
    public UISprite CanSpeakLeftTimeSprite;
    /// <summary>
    /// realtimeSinceStartup at the moment the app was paused, read back on resume.
    /// </summary>
    private float _startPauseTime;
    /// <summary>
    /// Seconds the app spent paused, subtracted once from a speak cooldown and then set back to 0.
    /// </summary>
    private float _pauseCompensation;
    /// <summary>
    /// Whether the local player was talking at pause time. The resume branch uses it to keep the
    /// compensation for the cooldown that starts when the talk ends.
    /// </summary>
    private bool _pauseOnTalk;
    private bool _isSpeaking;
    private bool _isTeamerSpeaking;
    /// <summary>
    /// Built on first use and reused; later sends only change chIsStartTalking.
    /// </summary>
    private CSMatchReq _voipMathReq;
    /// <summary>
    /// True from sending a voice-state request until a success or failure event for it arrives;
    /// clicks are ignored while it is set.
    /// </summary>
    private bool _needSrvReplay;
    private bool _initMultiTalkSuccess;
    private bool _reInitMultiTalk;
    /// <summary>
    /// Seconds left in the local player's talk window, counted with RealTime.deltaTime. Update
    /// skips the cooldown below while this is positive.
    /// </summary>
    private float _speakCDLeftTime;
    /// <summary>
    /// Seconds before the player may ask to talk again. It only ticks once no talk window is
    /// running.
    /// </summary>
    private float _canNextSpeakCDLeftTime;
    /// <summary>
    /// FIFO queue of character ids for death notices; only index 0 is on screen.
    /// </summary>
    private List<ushort> mTeammateDiedTips = new List<ushort>();
    private List<ushort> mTeammateIDList = new List<ushort>();
    /// <summary>
    /// Full width of CanSpeakLeftTimeSprite. JoinMultiTalk replaces the default with the sprite's
    /// real width so the bar shrinks in proportion.
    /// </summary>
    private int maxLeftTimeSpriteRange = 80;
    /// <summary>
    /// Snapshot taken at pause of each other teammate's role id and whether it was Forbid_Speak.
    /// Resume undoes the speak-state switch only for the entries that are false.
    /// </summary>
    private Dictionary<ulong, bool> teamerSlientDict = new Dictionary<ulong, bool>();

    /// <summary>
    /// Added after clamping so a cooldown never sits at exactly 0: Update only ticks a value above
    /// 0, so 0.01 lets one more tick run and call EndNextSpeakCD, which sets _canSpeak back to
    /// true.
    /// </summary>
    private const float PauseCompensationBias = 0.01f;

    public FInGameTeamPVEPanel()
    {
    }

    enum PickUpDirDefine
    {
        PICKUP_DIR_LEFT = 0,
        PICKUP_DIR_RIGHT = 1
    }

    /// <summary>
    /// On pause: mutes the local mic and asks the server to stop if the player was talking,
    /// switches every other non-forbidden teammate through SwitchPlayerSpeakState(…, true), and
    /// records the time. On resume: reverses that switch, measures the pause and takes it off a
    /// running cooldown.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        FFileLogger.Log(string.Format("FInGameTeamPVEPanel::OnApplicationPause pause:{0}", pause));

        if (pause)
        {
            // Cleared first so the dictionary holds only this pause's teammates; resume iterates
            // it.
            teamerSlientDict.Clear();
            _pauseOnTalk = _isSpeaking;
            if (_isSpeaking)
            {
                MultiTalkMgr.Instance.SetMultiTalkMute(true);

                if (null == _voipMathReq)
                {
                    CSMatchChangeVoipStateReq reqData = new CSMatchChangeVoipStateReq();
                    CSMatchDataReq dataReq = new CSMatchDataReq() { stChangeVoipStateReq = reqData };
                    _voipMathReq = new CSMatchReq() { chOperation = 120, 
                                                        stMatchDataReq = dataReq,
                                                        stMatchCommon = {wCharacterId = FPlayerController.Instance.CharactorId }
                    };
                }
                // _isSpeaking is true on this path, so this sends 0, the same value
                // OnSpeakBtnClicked sends to stop a talk.
                _voipMathReq.stMatchDataReq.stChangeVoipStateReq.chIsStartTalking = (sbyte)(_isSpeaking ? 0 : 1);
                FMatchMsgManager.Instance.SendMsgToServer((int)SvrMsgType.SVR_MSG_TYPE_MATCH_REQ, _voipMathReq);
                // Leaves speak-button clicks blocked until the server answers the stop request.
                _needSrvReplay = true;
            }

            var teammateDict = FGameManager.Instance.TeamPVEBotMgr.mPVETeammateList;
            if (null != teammateDict)
            {
                foreach (var pair in teammateDict)
                {
                    ushort charId = pair.Key;
                    // The local player is skipped, so only teammates are switched and recorded.
                    if (FPlayerController.Instance.CharactorId == charId)
                        continue;
                    FTeamPVEGameRoleInfo info = pair.Value;

                    bool isSlience = info.GetVoipState() == EVoipState.Forbid_Speak;
                    teamerSlientDict.Add(info.ullRole, isSlience);
                    // Forbidden teammates are recorded as true and never switched, so the resume
                    // loop leaves them alone too.
                    if (isSlience)
                        continue;
                    MultiTalkMgr.Instance.SwitchPlayerSpeakState(info.ullRole, true);
                }
            }

            // realtimeSinceStartup is wall-clock based rather than scaled game time, so the
            // difference on resume measures the real length of the pause.
            _startPauseTime = Time.realtimeSinceStartup;
        }
        else
        {
            // Reverses the pause-time switch for each teammate recorded as not forbidden.
            foreach (var pair in teamerSlientDict)
            {
                if (pair.Value)
                    continue;
                MultiTalkMgr.Instance.SwitchPlayerSpeakState(pair.Key, false);
            }
            teamerSlientDict.Clear();

            // Example: paused at 100.0 and resumed at 103.5 gives a compensation of 3.5 seconds.
            _pauseCompensation = Time.realtimeSinceStartup - _startPauseTime;

            // A cooldown already running absorbs the pause at once: 5 seconds left minus 3.5 gives
            // 1.5, plus the bias gives 1.51. The compensation is zeroed so BeginNextSpeakCD cannot
            // take it off again.
            if (_canNextSpeakCDLeftTime > 0)
            {
                _canNextSpeakCDLeftTime -= _pauseCompensation;
                _pauseCompensation = 0;
                if (_canNextSpeakCDLeftTime < 0)
                    _canNextSpeakCDLeftTime = 0;
                _canNextSpeakCDLeftTime += PauseCompensationBias;
            }

            // If the player was not talking, no later cooldown should be shortened, so the
            // measured pause is discarded. If they were talking, it is kept for BeginNextSpeakCD
            // when the stop response arrives.
            if (!_pauseOnTalk)
                _pauseCompensation = 0;
        }
    }
        
    /// <summary>
    /// Routes each subscribed key to its handler. It returns true for every key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // The voice engine was shut down: countdowns and cooldowns are cleared, the button
            // sprite is reset and stays visible unless the player turned voice off, teammate voice
            // icons go off, and clicks will take the re-init path.
            case GameLogicEventDefs.EVENT_UNINIT_MULTI_TALK_END:
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700345));

                    StopTalkCountDown();
                    EndNextSpeakCD();

                    SpeakBtn.spriteName = "btn_heise";

                    SpeakBtn.gameObject.SetActive(!_playerDisableMultiTalk);

                    for (int i = 0; i < TeammateList.Length; ++i)
                        TeammateList[i].DisableVoipState();

                    _initMultiTalkSuccess = false;
                }
                break;
            case FEventDefine.EVENT_UNINIT_MULTI_TALK_END_TRIGGER_RESTART:
                {
                    // Restarts only when the shutdown came from OnSpeakBtnClicked, which sets
                    // _reInitMultiTalk. The flag also makes the next ready event show the rejoin
                    // tip.
                    if (_reInitMultiTalk)
                    {
                        _reInitMultiTalk = false;
                        _needShowJoinMultiTalkTips = true;

                        FFileLogger.Log("FInGameTeamPVEPanel::OnFireEvent\tGameLogicEventDefs.EVENT_UNINIT_MULTI_TALK_END, ReStart Engine");
                        JoinMultiTalk();
                    }
                }
                break;
            case GameLogicEventDefs.EVENT_ON_MULTI_TALK_READY:
                {
                    // Marks the engine ready before choosing the UI, so VoipSwitchState applies
                    // states directly from now on instead of caching them.
                    _initMultiTalkSuccess = true;

                    FFileLogger.Log(string.Format("FInGameTeamPVEPanel::OnFireEvent\tGameLogicEventDefs.EVENT_ON_MULTI_TALK_READY _initMultiTalkSuccess:{0}", _initMultiTalkSuccess));

                    // Voice UI stays off if the player disabled voice or the local teammate's
                    // state is Shutdown; otherwise the cached teammate states are shown.
                    if(_playerDisableMultiTalk || FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(FPlayerController.Instance.CharactorId).GetVoipState() == EVoipState.Shutdown)
                    {
                        DisableMultiTalkUI();

                        FFileLogger.Log("FInGameTeamPVEPanel::OnFireEvent\tGameLogicEventDefs.EVENT_ON_MULTI_TALK_READY DisableMultiTalkUI");
                    }
                    else
                    {
                        EnableMultiTalkUI();
                        FFileLogger.Log("FInGameTeamPVEPanel::OnFireEvent\tGameLogicEventDefs.EVENT_ON_MULTI_TALK_READY EnableMultiTalkUI");

                        // The flag is set only on the restart path, so the tip appears after a
                        // rejoin and not on the first join.
                        if (_needShowJoinMultiTalkTips)
                        {
                            _needShowJoinMultiTalkTips = false;
                            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700348));
                        }
                    }
                }
                break;
            case GameLogicEventDefs.EVENT_MULTI_TALK_ACTIVE:
                {
                    // param1 is a boxed bool meaning the player turned voice off. The UI changes
                    // now only if the engine is ready; otherwise the stored flag is read when the
                    // ready event comes.
                    _playerDisableMultiTalk = (bool)param1;
                    if (_playerDisableMultiTalk)
                    {
                        if(_initMultiTalkSuccess)
                        {
                            DisableMultiTalkUI();
                            FFileLogger.Log("FInGameTeamPVEPanel::OnFireEvent\tGameLogicEventDefs.EVENT_MULTI_TALK_ACTIVE DisableMultiTalkUI");
                        }
                    }
                    else
                    {
                        if (_initMultiTalkSuccess)
                        {
                            EnableMultiTalkUI();
                            FFileLogger.Log("FInGameTeamPVEPanel::OnFireEvent\tGameLogicEventDefs.EVENT_MULTI_TALK_ACTIVE EnableMultiTalkUI");
                        }
                    }
                }
                break;

            // The server is reporting who is speaking now; this may be a teammate or the local
            // player.
            case GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_NOTIFY:
                VoipStateChangeEvent voipStateEvent = param1 as VoipStateChangeEvent;
                if (null != voipStateEvent)
                {
                    VoipStateChangedNotify(voipStateEvent.speakerCharID, voipStateEvent.speakTimeSec, voipStateEvent.nextSpeakCD);
                }
                break;
            // The server accepted this client's own start or stop request.
            case GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_RSP_SUCCESS:
                VoipStateChangeEvent voipStateEvent2 = param1 as VoipStateChangeEvent;
                if (null != voipStateEvent2)
                {
                    VoipStateChangedRspSuccess(voipStateEvent2.speakerCharID, voipStateEvent2.speakTimeSec, voipStateEvent2.nextSpeakCD);
                }
                break;
            case GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_RSP_FAILED:
                // param1 is a boxed int holding the error code.
                VoipStateChangedRspFailed((VoipErrType)(int)param1);
                break;
            case GameLogicEventDefs.Event_Voip_Switch_State:
                // param1 is the character id and param2 the new state as an int.
                VoipSwitchState((ushort)param1, (int)param2);
                break;

            case GameLogicEventDefs.Event_Boss_Crazy_Start_Time:
                {
                   StartBossCrazyTimer((int)param1);
                }
                break;

            case GameLogicEventDefs.Event_Boss_Crazy_End_Time:
                {
                    EndBossCrazyTimer();
                }
                break;

            // Re-shows whichever rage widget is current; the countdown widget only comes back
            // while time remains.
            case FEventDefine.EVENT_HUD_SHOW:
                if (isCrazying)
                {
                    if (null != crazyingObject)
                        crazyingObject.SetActive(true);
                }
                else
                {
                    if (null != crazyObject && crazyLeftTime > 0)
                        crazyObject.SetActive(true);
                }
                break;

            case FEventDefine.EVENT_HUD_HIDE:
                if (isCrazying)
                {
                    if (null != crazyingObject)
                        crazyingObject.SetActive(false);
                }
                else
                {
                    if (null != crazyObject)
                        crazyObject.SetActive(false);
                }
                break;

        }
        return true;
    }

    /// <summary>
    /// Every event key gets the same priority, 0.
    /// </summary>
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Attach event
    /// </summary>
    public virtual void AttachEvent()
    {
        // The same twelve keys are removed in DetachEvent; both lists must change together or the
        // listener stays registered after OnDestroy.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_ON_MULTI_TALK_READY);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_UNINIT_MULTI_TALK_END_TRIGGER_RESTART);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UNINIT_MULTI_TALK_END);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_MULTI_TALK_ACTIVE);

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_NOTIFY);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_RSP_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_RSP_FAILED);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.Event_Voip_Switch_State);

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.Event_Boss_Crazy_Start_Time);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.Event_Boss_Crazy_End_Time);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_HUD_SHOW);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_HUD_HIDE);
    }

    /// <summary>
    /// Detach event
    /// </summary>
    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_ON_MULTI_TALK_READY);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_UNINIT_MULTI_TALK_END_TRIGGER_RESTART);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UNINIT_MULTI_TALK_END);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_MULTI_TALK_ACTIVE);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_NOTIFY);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_RSP_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_CHANGE_VOIP_STATE_RSP_FAILED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.Event_Voip_Switch_State);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.Event_Boss_Crazy_Start_Time);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.Event_Boss_Crazy_End_Time);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_HUD_SHOW);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_HUD_HIDE);

    }

    /// <summary>
    /// Runs before Start, so listeners are attached before JoinMultiTalk can cause voice events.
    /// Voice icons start off and are switched on only by the ready event.
    /// </summary>
    void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            // Registers this panel on the HUD so other code can reach it through
            // myHUD.inGameTeamPVEPanel.
            FPlayerController.Instance.myHUD.inGameTeamPVEPanel = this;
        }
        if (ObjectReviveTips)
        {
            ObjectReviveTips.SetActive(false);
        }
        // Every non-null boss bar starts cleared, so each slot's showBossID reads as free before
        // ShowBossInfo runs.
        for (int i = 0; i < bossInfos.Length; ++i)
        {
            if (bossInfos[i] != null)
            {
                bossInfos[i].Reset();
            }
        }
        if (LeftPickupTip)
        {
            LeftPickupTip.enabled = false;
        }

        if (RightPickupTip)
        {
            RightPickupTip.enabled = false;
        }

        LoadReliveTeammateTutorial();

        AttachEvent();

        for (int i = 0; i < TeammateList.Length; ++i)
            TeammateList[i].DisableVoipState();
    }

    private bool _canSpeak = true;
    private float _speakCDTotalTime = 1f;
    private float _canNextSpeakCDTotalTime = 1f;
    /// <summary>
    /// Joining voice chat waits until Start, after Awake has attached the event listeners.
    /// </summary>
    void Start()
    {
        JoinMultiTalk();
    }

    void OnDestroy()
    {
        DetachEvent();
        // Restores the global listener volume, which voice handling lowers to 0.2 or 0 while
        // someone talks.
        AudioListener.volume = 1;
    }

    private bool _needShowJoinMultiTalkTips;
    private bool _playerDisableMultiTalk;
    /// <summary>
    /// Guest logins never join. Otherwise all three allow checks must pass before the room id
    /// request is sent; the ready event arrives later through OnFireEvent.
    /// </summary>
    private void JoinMultiTalk()
    {
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            return;
        }

        if (FGlobalMiscData.Instance.IsServerAllowMultiTalk() && FGlobalMiscData.Instance.IsUserAllowMultiTalk() && FGlobalMiscData.Instance.IsUserAllowMultiTalk_SingleMatch())
        {
            FGameManager.Instance.MatchMsgDispatcher.SendWxSwiftGetRoomIdCrc32Req();
            if (CanSpeakLeftTimeSprite != null)
            {
                // Takes the designer-set width once, before any countdown shrinks the sprite.
                maxLeftTimeSpriteRange = CanSpeakLeftTimeSprite.width;
            }
        }
    }

    //load relive teammate tutorial
    void LoadReliveTeammateTutorial()
    {
        if (!FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            return;
        }

        int times = FGlobalMiscData.Instance.GetTeamPVEReliveTeammateTutorialTimes();
        if (times > 3)
        {
            return;
        }

        UnityEngine.GameObject prefab = Resources.Load(FDefaultValues.Instance.GetString("UIFingerClickAndDesc")) as UnityEngine.GameObject;
        if (null == prefab)
        {
            FFileLogger.LogError("FPlayerPrefabLoader::LoadReliveTeammateTutorial() reliveTeammateTutorialPrefab is null");
            return;
        }
        if (null == gameObject)
        {
            FFileLogger.LogError("FPlayerPrefabLoader::LoadReliveTeammateTutorial() gameObject is null");
            return ;
        }
        // Reads this component from its own gameObject, so gamePanelScript is this same instance.
        FInGameTeamPVEPanel gamePanelScript = gameObject.GetComponent<FInGameTeamPVEPanel>();
        if (null == gamePanelScript)
        {
            FFileLogger.LogError("FPlayerPrefabLoader::LoadReliveTeammateTutorial() fInGameTeamPVEPanel is null:");
            return;
        }
        if (gamePanelScript.TeammateList == null)
        {
            FFileLogger.LogError("FPlayerPrefabLoader::LoadReliveTeammateTutorial() fInGameTeamPVEPanel.TeammateList is null");
            return;
        }
        for (int i = 0; i < gamePanelScript.TeammateList.Length; i++)
        {
            // Slots without a revive-wait object get no marker.
            if (null == gamePanelScript.TeammateList[i].ObjectReviveWait)
            {
                continue;
            }
            GameObject reliveTeammateTutorialGo = UnityEngine.Object.Instantiate(prefab);
            if (reliveTeammateTutorialGo == null)
            {
                FFileLogger.LogError("FPlayerPrefabLoader::LoadReliveTeammateTutorial() reliveTeammateTutorialGo is null");
                return;
            }
            // The marker starts hidden and is named so it can be found under the revive-wait
            // object.
            reliveTeammateTutorialGo.SetActive(false);
            reliveTeammateTutorialGo.transform.parent = gamePanelScript.TeammateList[i].ObjectReviveWait.transform;
            reliveTeammateTutorialGo.transform.localPosition = new Vector3(100.0f, 0.0f, 0.0f);
            reliveTeammateTutorialGo.transform.localScale = Vector3.one;
            reliveTeammateTutorialGo.name = "reliveTeammateTutorialGo";
        }
    }

    /// <summary>
    /// Each frame it ticks, in order: the sound timer, the death-notice queue, the 5-second network
    /// report, boss bars, the 1-second re-sort, the talk window or speak cooldown, and the rage
    /// countdown.
    /// </summary>
    void Update()
    {
        if (mSoundPlaying) 
        {
            mSoundPlayTime -= Time.deltaTime;
            if (mSoundPlayTime <= 0)
            {
                EndSoundPlay();
            }
        }

        // The sound countdown above runs even without a bot manager; everything below needs one.
        if (FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
        {
            return;
        }

        // The head notice shows for 4 seconds. When its time runs out it is dropped and the next
        // one is shown, which resets the timer to 4.
        if (mTeammateDiedTips.Count > 0)
        {
            if (mShowTeammateDiedTime <= 0)
            {
                mTeammateDiedTips.RemoveAt(0);
                if (mTeammateDiedTips.Count > 0)
                {
                    ShowTeammateDiedTips(mTeammateDiedTips[0]);
                }
            }
            mShowTeammateDiedTime -= Time.deltaTime;
        }

        if (Time.time > lastTellNetStateTime + 5)
        {
            lastTellNetStateTime = Time.time;
            FGameManager.Instance.TeamPVEBotMgr.TellServerGameNetState();
        }

        for (int i = 0; i < bossInfos.Length; ++i)
        {
            bossInfos[i].Update();
        }

        if (Time.time  > lastUpdateTime + 1)
        {
            lastUpdateTime = Time.time;
            SortTeammateRank();
        }

        // Example: a 10-second window with 4 seconds left sets the fill to 0.4 and the bar width
        // to 80 × 0.4 = 32.
        if (_speakCDLeftTime > 0)
        {
            _speakCDLeftTime -= RealTime.deltaTime;
            if (SpeakLeftSec != null)
            {
                SpeakLeftSec.fillAmount = _speakCDLeftTime / _speakCDTotalTime;
            }
            if (CanSpeakLeftTimeSprite != null)
            {
                CanSpeakLeftTimeSprite.width = (int)(maxLeftTimeSpriteRange * _speakCDLeftTime / _speakCDTotalTime);
            }
            if(_speakCDLeftTime <= 0)
                StopTalkCountDown();
        }
        else if (_canNextSpeakCDLeftTime > 0)
        {
            _canNextSpeakCDLeftTime -= RealTime.deltaTime;
            if (NextSpeakCDSprite != null)
            {
                NextSpeakCDSprite.fillAmount = _canNextSpeakCDLeftTime / _canNextSpeakCDTotalTime;
            }
            if (_canNextSpeakCDLeftTime <= 0)
                EndNextSpeakCD();
        }

        // Times are in milliseconds, from the match timer in team PVE mode and from RealTime
        // otherwise. Example: start 5000, total 30000, now 20000 gives 15000 left and the label
        // "15". Once the value drops below zero the rage widget replaces the countdown and this
        // block stops running.
        if (crazyLeftTime > 0)
        {
            uint curTime = FGlobalMiscData.Instance.IsTeamPVEMode() ? FMatchTimerMgr.Instance.GetCurrentTime() : (uint)(RealTime.time * 1000.0f);
            crazyLeftTime = (int)(crazyTotalTime - (curTime - crazyStartTime));

            int second = (int)(crazyLeftTime / 1000f);
            if (crazyLeftTimeLabel != null)
                crazyLeftTimeLabel.text = string.Format("{0}", second);

            if (crazyLeftTime < 0)
            {
                isCrazying = true;
                if (null != crazyObject)
                    crazyObject.SetActive(false);
                if (null != crazyingObject)
                    crazyingObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clears every slot, then binds slot i to the i-th id from the manager's teammate keys until
    /// the slots run out. It rebuilds mTeammateIDList in the same order and finally updates the
    /// revive coin count.
    /// </summary>
    public void InitTeammateInfo()
    {
        mTeammateIDList.Clear();
        for (int i = 0; i < TeammateList.Length; ++i)
        {
            if (TeammateList[i] != null)
            {
                TeammateList[i].Reset();
            }
        }
        if (FGameManager.Instance != null && FGameManager.Instance.TeamPVEBotMgr != null)
        {
            int index = 0;
            foreach (ushort charactorID in FGameManager.Instance.TeamPVEBotMgr.mPVETeammateList.Keys)
            {
                mTeammateIDList.Add(charactorID);
                if (TeammateList[index] != null)
                {
                    TeammateList[index].InitData(charactorID);
                }
                ++index;
                if (index >= TeammateList.Length)
                {
                    break;
                }
            }
        }
        RefreshReviveCoin();
    }

    /// <summary>
    /// Rebuilds only the id list, capped at the number of slots. Slot contents follow at the next
    /// once-a-second SortTeammateRank.
    /// </summary>
    public void RefreshTeammateIDList()
    {
        if (FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
        {
            return;
        }
        mTeammateIDList.Clear();
        int index = 0;
        foreach (ushort charactorID in FGameManager.Instance.TeamPVEBotMgr.mPVETeammateList.Keys)
        {
            mTeammateIDList.Add(charactorID);
            ++index;
            if (index >= TeammateList.Length)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Activating the panel lets Update run; the coin widget is shown only when isShowReviveCoin is
    /// true.
    /// </summary>
    public void Show(bool isShowReviveCoin = true)
    {
        this.gameObject.SetActive(true);
        if (ObjectReviveCoin)
        {
            ObjectReviveCoin.SetActive(isShowReviveCoin);
        }
    }

    /// <summary>
    /// A configured boss uses the slot index from the level tips table. Any other npc takes a free
    /// slot if it is not shown already. The bar count from the table goes to Init together with the
    /// delay.
    /// </summary>
    public void ShowBossInfo(ushort unitID, float delayTime)
    {
        if (FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
        {
            FFileLogger.LogError("[FInGameTeamPVEPanel]:ShowBossInfo TeamPVEBotMgr is null.");
            return;
        }
        FPawn pawn = FGameManager.Instance.TeamPVEBotMgr.FindBotPawn(unitID);
        if (pawn == null)
        {
            FFileLogger.LogError("[FInGameTeamPVEPanel]:ShowBossInfo pawn=" + unitID + " is not exits.");
            return;
        }
        if(FLevelTipsMgr.Instance == null)
        {
            return;
        }
        int bossIndex = FLevelTipsMgr.Instance.FindBossBloodIndex(pawn.npcResId);
        int index = -1;
        if (bossIndex == -1)
        {
            //没有配置为Boss的npcID有默认值-1，但是在血条够的情况下允许显示任意npc的Boss血条。血条不够不显示
            bool isAlreadyExits = false;
            // The loop keeps the last free slot it sees. Example: showBossID values [5, 0, 0] for
            // unit 9 end with index 2.
            for (int i = 0; i < bossInfos.Length; ++i)
            {
                if (bossInfos[i].showBossID == unitID)
                {
                    isAlreadyExits = true;
                    break;
                }
                if (bossInfos[i].showBossID == 0)
                {
                    index = i;
                }
            }
            if (isAlreadyExits || index == -1)
            {
                return;
            }

        }
        else
        {
            if (bossIndex < 0 || bossIndex >= bossInfos.Length)
            {
                return;
            }
            index = bossIndex;
        }
        int bloodNum = FLevelTipsMgr.Instance.FindBossBloodNum(pawn.npcResId);
        bossInfos[index].Init(unitID, delayTime, bloodNum);
    }

    /// <summary>
    /// Clears the last slot showing the unit; nothing happens if no slot shows it.
    /// </summary>
    public void HideBossInfo(ushort unitID)
    {
        int index = -1;
        for (int i = 0; i < bossInfos.Length; ++i)
        {
            if (bossInfos[i].showBossID == unitID)
            {
                index = i;
            }
        }
        if (index != -1)
        {
            bossInfos[index].Reset();
        }
    }

    /// <summary>
    /// Shows a 3-second notice with charactorID's name in LabelRescueName and rebornID's name in
    /// LabelReviveName. Identical ids or an unknown teammate show nothing. A sound plays only when
    /// charactorID is the local player.
    /// </summary>
    public void ShowTeammateReborn(ushort charactorID, ushort rebornID)
    {
        if (FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
        {
            FFileLogger.LogError("[FInGameTeamPVEPanel]:ShowTeammateReborn TeamPVEBotMgr is null.");
            return;
        }
        if (charactorID == rebornID)
        {
            return;
        }

        FTeamPVEGameRoleInfo ubanObject = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(charactorID);
        if (ubanObject == null)
        {
            return;
        }
        FTeamPVEGameRoleInfo hyplanObject = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(rebornID);
        if (hyplanObject == null)
        {
            return;
        }
        if (ObjectReviveTips)
        {
            ObjectReviveTips.SetActive(true);
        }
        if (LabelRescueName)
        {
            LabelRescueName.text = ubanObject.playerName;
        }
        if (LabelReviveName)
        {
            LabelReviveName.text = hyplanObject.playerName;
        }
        if (LabelReviveGiftScore)
        {
            LabelReviveGiftScore.text = string.Format(FTableMgr.Instance.GetPopMsgStr(388), FGlobalMiscData.Instance.GetTeamPVERevivedGiftScore());
        }
        // Cancelling first restarts the 3-second hide timer, so a second revive inside the window
        // gets its full 3 seconds.
        this.CancelInvoke("HideReviveTips");
        this.Invoke("HideReviveTips", 3);

        if(charactorID == FPlayerController.Instance.CharactorId && FGameManager.Instance.TeamPVEBotMgr != null)
        {
            ResMultiPVELevelList table = FGameManager.Instance.TeamPVEBotMgr.GetCurMultiPVELevelTable();
            if (table != null)
            {
                PlaySound(FTableMgr.BytesToString(ref table.szTeamateReviveSound), false);
            }
        }
    }

    /// <summary>
    /// Uses the match manager's coin count when one exists, otherwise the stored item count.
    /// </summary>
    public void RefreshReviveCoin()
    {
        if (FGameManager.Instance != null && FGameManager.Instance.TeamPVEBotMgr != null)
        {
            if (LabelReviveCoinNum)
            {
                LabelReviveCoinNum.text = FGameManager.Instance.TeamPVEBotMgr.ReliveCoinCount.ToString();
            }
        }
        else
        {
            if (LabelReviveCoinNum)
            {
                LabelReviveCoinNum.text = StorageModule.Instance.GetItemCount(3201).ToString();
            }
        }
    }

    /// <summary>
    /// The death sound plays only for other players. While the level tips panel is showing, the
    /// notice is dropped rather than queued. The first queued entry is shown at once; later ones
    /// wait for Update.
    /// </summary>
    public void AddTeammateDiedTips(ushort teammate)
    {
        if(teammate != FPlayerController.Instance.CharactorId && FGameManager.Instance.TeamPVEBotMgr != null)
        {
            ResMultiPVELevelList table = FGameManager.Instance.TeamPVEBotMgr.GetCurMultiPVELevelTable();
            if (table != null)
            {
                PlaySound(FTableMgr.BytesToString(ref table.szTeamateDeadSound), false);
            }
        }

        if(null != FPlayerController.Instance.MyHUD.LevelipsPanel && FPlayerController.Instance.MyHUD.LevelipsPanel.IsInShow)
        {
            return;
        }

        mTeammateDiedTips.Add(teammate);
        if (mTeammateDiedTips.Count == 1)
        {
            ShowTeammateDiedTips(mTeammateDiedTips[0]);
        }
    }

    /// <summary>
    /// Removes only the first matching entry in the queue.
    /// </summary>
    public void RemoveTeammateDiedTips(ushort teammate)
    {
        for (int i = 0; i < mTeammateDiedTips.Count; ++i)
        {
            if (mTeammateDiedTips[i] == teammate)
            {
                mTeammateDiedTips.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Chooses left or right from the camera's facing and the offset from the player to the pickup.
    /// Exactly one hint is enabled.
    /// </summary>
    public void ShowPickupTip(Vector3 position)
    {
        PickUpDirDefine eDirNo = CalcuDirection(position - FPlayerController.Instance.transform.position);
        if (eDirNo == PickUpDirDefine.PICKUP_DIR_LEFT)
        {
            if (LeftPickupTip)
                LeftPickupTip.enabled = true;
            if (RightPickupTip)
                RightPickupTip.enabled = false;
        }
        else
        {
            if (RightPickupTip)
                RightPickupTip.enabled = true;
            if (LeftPickupTip)
                LeftPickupTip.enabled = false;
        }
    }


    public void HidePickupTip()
    {
        if (LeftPickupTip)
            LeftPickupTip.enabled = false;
        if (RightPickupTip)
            RightPickupTip.enabled = false;
    }

    /// <summary>
    /// Returns the sign of the cross product's projection on up. Example: v1 (0,0,1) and v2 (1,0,0)
    /// give a cross of (0,1,0) and a dot of 1, so a target to the right returns 1. Mathf.Sign
    /// returns 1 for 0, so a target straight ahead or behind also counts as right.
    /// </summary>
    float AngleDir(Vector3 v1, Vector3 v2, Vector3 up)
    {
        Vector3 cross = Vector3.Cross(v1, v2);
        float fRet = Mathf.Sign(Vector3.Dot(cross, up));
        return fRet;
    }

    PickUpDirDefine CalcuDirection(Vector3 dir)
    {
        Vector3 vPos = dir;
        Vector3 vForward = FPlayerController.Instance.CameraController.gameObject.transform.forward;

        float ret = AngleDir(vForward, vPos, Vector3.up);
        if (ret < 0)
            return PickUpDirDefine.PICKUP_DIR_LEFT;
        else
            return PickUpDirDefine.PICKUP_DIR_RIGHT;
    }

    /// <summary>
    /// Without isforce it is dropped while another sound plays. The clip is used only if the load
    /// request holds an asset right after Load returns.
    /// </summary>
    public void PlaySound(string sound, bool isforce)
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

        if (!isforce)
        {
            if (mSoundPlaying)
            {
                return;
            }
        }
        FLoadReq req = FResourceMgr.CreateLoadReq(sound);
        FResourceMgr.Instance.Load(req);
        if (req != null && req.asset != null)
        {
            PlaySound(req.asset as AudioClip, isforce);
        }

    }

    /// <summary>
    /// Fires the two hide-actor events with 0.1 and 0.2, plays the clip and stores its length so
    /// Update can call EndSoundPlay when it finishes.
    /// </summary>
    private void PlaySound(AudioClip ac, bool isforce)
    {
        if(!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

        if (ac == null)
        {
            return;
        }
        if (!isforce)
        {
            if (mSoundPlaying)
            {
                return;
            }
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_HIDE_OTHER_ACTOR, 0.1f);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_HIDE_OTHER_ACTOR_DISAPPEAR, 0.2f);
        NGUITools.PlaySound(ac);
        mCurrentSound = ac;
        mSoundPlayTime = ac.length;
        mSoundPlaying = true;
    }

    /// <summary>
    /// Fires the same two events with 1 and unloads the finished clip so it does not stay in
    /// memory.
    /// </summary>
    private void EndSoundPlay()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_HIDE_OTHER_ACTOR, 1f);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_HIDE_OTHER_ACTOR_DISAPPEAR, 1f);
        if (mCurrentSound)
        {
            Resources.UnloadAsset(mCurrentSound);
            mCurrentSound = null;
        }
        mSoundPlaying = false;
    }

    private void ShowTeammateDiedTips(ushort teammate)
    {
        // Set before the checks, so an entry whose teammate cannot be found still keeps the queue
        // head for 4 seconds.
        mShowTeammateDiedTime = 4;

        if (FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
        {
            FFileLogger.LogError("[FInGameTeamPVEPanel]:ShowTeammateDiedTips TeamPVEBotMgr is null.");
            return;
        }

        FTeamPVEGameRoleInfo ubanObject = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(teammate);
        if (ubanObject == null)
        {
            return;
        }

        if (TeammateDiedTips)
        {
           String showWord = string.Format(FTableMgr.Instance.GetPopMsgStr(389), ubanObject.playerName);
           TeammateDiedTips.PlayShow(showWord);
        }
        
    }

    void HideReviveTips()
    {
        if (ObjectReviveTips)
        {
            ObjectReviveTips.SetActive(false);
        }
    }

    /// <summary>
    /// Sorts ids by score, highest first, and rebinds slot i to the id at position i, so slot 0
    /// shows the current leader.
    /// </summary>
    void SortTeammateRank()
    {
        mTeammateIDList.Sort(CompareTeammateScoreFunc);
        if (FGameManager.Instance != null && FGameManager.Instance.TeamPVEBotMgr != null)
        {
            for (int i = 0; i < mTeammateIDList.Count && i < TeammateList.Length; ++i)
            {
                if (TeammateList[i] != null)
                {
                    TeammateList[i].RefreshData(mTeammateIDList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Sorts teammates by totalScore, highest first. Teammates the manager cannot find go last.
    /// Equal scores return 0. The case where both are missing returns −1 whichever order they
    /// come in, so the comparison is not symmetric there.
    /// </summary>
    public static int CompareTeammateScoreFunc(ushort a, ushort b)
    {

        if(FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
        {
            return -1;
        }
        if (a == b)
        {
            return 0;
        }
        FTeamPVEGameRoleInfo info_a = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(a);
        FTeamPVEGameRoleInfo info_b = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(b);
        if (info_a == null && info_b == null)
        {
            return -1;
        }
        else if (info_a == null && info_b != null)
        {
            return 1;
        }
        else if (info_a != null && info_b == null)
        {
            return -1;
        }
        // Example: a has 120 and b has 90, so -1 is returned and a sorts ahead of b.
        if (info_a.totalScore < info_b.totalScore)
        {
            return 1;
        }
        else if (info_a.totalScore > info_b.totalScore)
        {
            return -1;
        }
        return 0;
    }


    /// <summary>
    /// crazyStartTime and crazyTotalTime are in milliseconds, on the same clock Update reads.
    /// </summary>
    private uint crazyStartTime;
    private uint crazyTotalTime;
    private int crazyLeftTime = 0;
    public UILabel crazyLeftTimeLabel;
    public GameObject crazyObject;
    public UILabel crazyingLabel;
    public GameObject crazyingObject;
    public bool isCrazying = false;

    /// <summary>
    /// A leftTime of 0 means rage has already begun and shows the rage widget straight away. A
    /// positive value starts a countdown of that many milliseconds from now. A negative value
    /// changes nothing.
    /// </summary>
    void StartBossCrazyTimer(int leftTime)
    {
        if(leftTime == 0)
        {
            isCrazying = true;

            crazyLeftTime = 0;
            isCrazying = true;
            if (null != crazyObject)
                crazyObject.SetActive(false);
            if (null != crazyingObject)
                crazyingObject.SetActive(true);
        }
        else if (leftTime > 0)
        {
            isCrazying = false;
            crazyLeftTime = 0;
            crazyStartTime = FGlobalMiscData.Instance.IsTeamPVEMode() ? FMatchTimerMgr.Instance.GetCurrentTime() : (uint)(RealTime.time * 1000.0f);
            crazyTotalTime = (uint)leftTime;
            if (null != crazyObject)
                crazyObject.SetActive(true);
            if (null != crazyingObject)
                crazyingObject.SetActive(false);
            crazyLeftTime = leftTime;
        }
    }

    /// <summary>
    /// Hides both rage widgets and stops the countdown in Update.
    /// </summary>
    void EndBossCrazyTimer()
    {
        if (null != crazyObject)
            crazyObject.SetActive(false);
        crazyLeftTime = 0;
        if (null != crazyingObject)
            crazyingObject.SetActive(false);
    }

    /// <summary>
    /// Checks in order: cooldown running shows a tip; engine not ready shuts it down and hides the
    /// button so the restart event can rejoin; a teammate talking shows a tip; a request pending is
    /// ignored. Otherwise it asks the server to toggle the local talk state.
    /// </summary>
    public void OnSpeakBtnClicked()
    {
        // This event fires on every click, before any of the checks.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_GET_MULTI_TALK_HISTROY_INFO, null);

        if (!_canSpeak)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700347));
            return;
        }
        if (!_initMultiTalkSuccess)
        {
            _reInitMultiTalk = true;
            MultiTalkMgr.Instance.UnInit();
            SpeakBtn.gameObject.SetActive(false);
            return;
        }

        if (_isTeamerSpeaking)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700346));
            return;
        }
        if (_needSrvReplay)
        {
            return;
        }
        if (null == _voipMathReq)
        {
            CSMatchChangeVoipStateReq reqData = new CSMatchChangeVoipStateReq();
            CSMatchDataReq dataReq = new CSMatchDataReq() { stChangeVoipStateReq = reqData };
            _voipMathReq = new CSMatchReq()
            {
                chOperation = 120,
                stMatchDataReq = dataReq,
                stMatchCommon = { wCharacterId = FPlayerController.Instance.CharactorId }
            };
        }
        // Sends 1 to start talking when idle and 0 to stop when already talking.
        _voipMathReq.stMatchDataReq.stChangeVoipStateReq.chIsStartTalking = (sbyte)(_isSpeaking ? 0 : 1);
        FMatchMsgManager.Instance.SendMsgToServer((int)SvrMsgType.SVR_MSG_TYPE_MATCH_REQ, _voipMathReq);
        _needSrvReplay = true;
    }

    /// <summary>
    /// Ignored until the engine is ready. A speaker of 0 means nobody is talking now: if it was the
    /// local player, the server ended the talk, so the mic is muted and the cooldown starts;
    /// otherwise the teammate's talk has ended. A nonzero speaker lowers the volume to 0.2 unless
    /// that teammate is forbidden to speak.
    /// </summary>
    private void VoipStateChangedNotify(ushort speakerCharID, int speakTimeSec, int nextSpeakCD)
    {
        if (!_initMultiTalkSuccess)
            return;

        FFileLogger.Log(string.Format("FInGameTeamPVEPanel::VoipStateChangedNotify\tspeakerCharID:{0}, speakTimeSec:{1}, nextSpeakCD:{2}", speakerCharID, speakTimeSec, nextSpeakCD));            

        if (speakerCharID == 0)
        {
            AudioListener.volume = 1;
            SpeakBtn.spriteName = "btn_lanse";
            if (_isSpeaking)
            {
                _isSpeaking = false;
                MultiTalkMgr.Instance.SetMultiTalkMute(true);

                StopTalkCountDown();

                BeginNextSpeakCD(nextSpeakCD);
            }
            else
            {
                _isTeamerSpeaking = false;
            }
        }
        else
        {
            if (FGameManager.Instance.TeamPVEBotMgr != null)
            {
                FTeamPVEGameRoleInfo target = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(speakerCharID);
                if (target != null)
                {
                    if (target.GetVoipState() != EVoipState.Forbid_Speak)
                        AudioListener.volume = 0.2f;
                }
            }

            SpeakBtn.spriteName = "btn_huise";
            _isTeamerSpeaking = true;
        }
        // Updates the Speaking marks for both cases.
        SetTalking(speakerCharID);
    }

    /// <summary>
    /// Answers this client's own request. A speaker of 0 confirms a stop and starts the cooldown.
    /// Any other speaker confirms a start: the listener volume goes to 0, the mic is unmuted and a
    /// talk window of speakTimeSec seconds starts.
    /// </summary>
    private void VoipStateChangedRspSuccess(ushort speakerCharID, int speakTimeSec, int nextSpeakCD)
    {
        if (!_initMultiTalkSuccess)
            return;

        _needSrvReplay = false;

        FFileLogger.Log(string.Format("FInGameTeamPVEPanel::VoipStateChangedRspSuccess\tspeakerCharID:{0}, speakTimeSec:{1}, nextSpeakCD:{2}", speakerCharID, speakTimeSec, nextSpeakCD));            

        if (speakerCharID == 0)
        {
            AudioListener.volume = 1;
            SpeakBtn.spriteName = "btn_lanse";
            _isSpeaking = false;
            MultiTalkMgr.Instance.SetMultiTalkMute(true);

            StopTalkCountDown();
            BeginNextSpeakCD(nextSpeakCD);
        }
        else
        {
            AudioListener.volume = 0;
            SpeakBtn.spriteName = "btn_lvse";
            _isSpeaking = true;
            MultiTalkMgr.Instance.SetMultiTalkMute(false);

            // Clears any old window first so the new one starts from its full length.
            StopTalkCountDown();
            StartTalkCountDown(speakTimeSec);
        }
        SetTalking(speakerCharID);
    }

    /// <summary>
    /// Hides the talk countdown and zeroes it, which lets Update move on to the cooldown.
    /// </summary>
    private void StopTalkCountDown()
    {
        SpeakLeftSec.gameObject.SetActive(false);
        _speakCDLeftTime = 0;

        if (SwitchCanSpeakStateSucc != null)
        {
            SwitchCanSpeakStateSucc.SetActive(false);
        }
    }
    /// <summary>
    /// Left and total start equal, so the fill and bar width begin full.
    /// </summary>
    private void StartTalkCountDown(int leftSec)
    {
        SpeakLeftSec.gameObject.SetActive(true);
        _speakCDLeftTime = leftSec;
        _speakCDTotalTime = leftSec;

        if (SwitchCanSpeakStateSucc != null)
        {
            SwitchCanSpeakStateSucc.SetActive(true);
        }
    }

    /// <summary>
    /// Example: 10 seconds with 3.5 seconds of compensation gives 6.51 left and 10.01 total, so the
    /// fill starts near 0.65. A compensation of 12 is clamped to 0, then the bias gives 0.01, and
    /// the cooldown ends on the next tick.
    /// </summary>
    private void BeginNextSpeakCD(int leftSec)
    {
        NextSpeakCDSprite.gameObject.SetActive(true);
        _canNextSpeakCDLeftTime = leftSec - _pauseCompensation;
        _pauseCompensation = 0;
        if (_canNextSpeakCDLeftTime < 0)
            _canNextSpeakCDLeftTime = 0;
        _canNextSpeakCDLeftTime += PauseCompensationBias;

        _canNextSpeakCDTotalTime = leftSec + PauseCompensationBias;
        // Blocks clicks until EndNextSpeakCD runs.
        _canSpeak = false;
    }
    /// <summary>
    /// Ends the cooldown, which OnFireEvent also calls when the engine shuts down.
    /// </summary>
    private void EndNextSpeakCD()
    {
        NextSpeakCDSprite.gameObject.SetActive(false);
        _canNextSpeakCDLeftTime = 0;
        _canSpeak = true;
    }

    private void VoipStateChangedRspFailed(VoipErrType errType)
    {
        // Clears the pending flag so the player can click again. Only two error types show a tip;
        // every failure is logged.
        _needSrvReplay = false;
        switch (errType)
        {
            case VoipErrType.VOIP_ERR_TYPE__ERR_ALLOW_SPEAK_COUNT_REACH_LIMIT:
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700347));
                break;
            case VoipErrType.VOIP_ERR_TYPE__ERR_START_SPEAK_SOMEONE_SPEAKING:
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700346));
                }
                break;
        }
        FFileLogger.Log("FInGameTeamPVEPanel::VoipStateChangedRspFailed\tVoipStateChangedRspFailed");
    }

    /// <summary>
    /// A nonzero speaker marks the matching slot's teammate Speaking and sets any other listed
    /// teammate that is Speaking back to Normal. A speaker of 0 resets only the remembered talking
    /// teammate.
    /// </summary>
    private void SetTalking(ushort speakerCharID)
    {
        if (speakerCharID != 0)
        {
            for (int i = 0; i < mTeammateIDList.Count && i < TeammateList.Length; ++i)
            {
                if (speakerCharID == mTeammateIDList[i])
                {
                    if (TeammateList[i] != null)
                    {
                        _talkingTeammate = TeammateList[i];
                        if (FGameManager.Instance.TeamPVEBotMgr != null)
                        {
                            FGameManager.Instance.TeamPVEBotMgr.SetVoipState(speakerCharID, EVoipState.Speaking);
                        }
                            
                    }
                }
                else
                {
                    if (FGameManager.Instance.TeamPVEBotMgr != null)
                    {
                        FTeamPVEGameRoleInfo target = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(mTeammateIDList[i]);
                        if (target != null)
                        {
                            if (target.GetVoipState() == EVoipState.Speaking)
                                target.SetVoipState(EVoipState.Normal);
                        }
                    }
                }
            }
        }
        else
        {
            if (null != _talkingTeammate)
            {
                if (FGameManager.Instance.TeamPVEBotMgr != null)
                {
                    FTeamPVEGameRoleInfo target = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(_talkingTeammate.CharactorID);
                    if (target != null)
                    {
                        if (target.GetVoipState() == EVoipState.Speaking)
                            target.SetVoipState(EVoipState.Normal);
                    }
                       
                }
                _talkingTeammate = null;
            }
        }
    }

    /// <summary>
    /// Before the engine is ready the state is stored in CacheVoipState; afterwards it is applied
    /// at once. Every slot with a matching id is updated.
    /// </summary>
    private void VoipSwitchState(ushort characterId, int newState)
    {
        EVoipState state = (EVoipState)newState;
        for (int i = 0; i < TeammateList.Length; ++i)
        {
            if (TeammateList[i].CharactorID == characterId)
            {
                if (!_initMultiTalkSuccess)
                    TeammateList[i].CacheVoipState = state;
                else
                    TeammateList[i].SetVoipState(state);
            }
        }
    }

    /// <summary>
    /// Turns off voice icons on all slots and hides the speak button.
    /// </summary>
    private void DisableMultiTalkUI()
    {
        for (int i = 0; i < TeammateList.Length; ++i)
            TeammateList[i].DisableVoipState();
        if (SpeakBtn != null)
            SpeakBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each slot shows its own CurVoipState again.
    /// </summary>
    private void EnableMultiTalkUI()
    {
        for (int i = 0; i < TeammateList.Length; ++i)
            TeammateList[i].EnableVoipState(TeammateList[i].CurVoipState);
        if (SpeakBtn != null)
            SpeakBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds an editor context-menu entry that fires the ready event through the dispatcher, running
    /// the same path as a real engine ready.
    /// </summary>
    [ContextMenu("SetInitMultiTalk")]
    void SetInitMultiTalk()
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_ON_MULTI_TALK_READY, null);
    }
    
}

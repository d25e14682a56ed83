/*
 * Runs the level-loading screen, from choosing its art and tips to holding the next scene until
 * the screen has been shown long enough. Start clears any loading root left by an earlier screen,
 * then calls SetUIRes and SetTips. SetUIRes either slides the foreground texture with a
 * TweenPosition or calls OnTweenPosEnd at once. OnTweenPosEnd calls SetScene, which starts the
 * load for the current mode and sets allowSceneActivation to false, and it schedules
 * SetProcgressEnd two seconds later. Update releases the scene once progressEnd is set and the
 * load reports 0.9. Meanwhile Update drives a fake percentage on the active mode panel and, in
 * team games, watches for a dropped connection and a 40-second timeout.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using tdrStruct;
using protocol;

/// <summary>
/// 加载界面控制脚本
/// </summary>
public class FLevelLoading : MonoBehaviour
{
    #region Inspector Data

    /// <summary>
    /// 加载界面的音乐
    /// </summary>
    [Tooltip("加载界面的音乐")]
    public AudioClip LoadingAudioClip;

    /// <summary>
    /// Tips提示文字
    /// </summary>
    [Tooltip("Tips提示文字")]
    public UILabel TipsLabel;

    /// <summary>
    /// 章节背景图左侧
    /// </summary>
    [Tooltip("章节背景图左侧")]
    public UITexture imgBgL;

    /// <summary>
    /// 章节背景图右侧
    /// </summary>
    [Tooltip("章节背景图右侧")]
    public UITexture imgBgR;

    /// <summary>
    /// 章节前景图
    /// </summary>
    [Tooltip("章节前景图")]
    public UITexture imgFg;

    /// <summary>
    /// 退出关卡的3D加载模型
    /// </summary>
    [Tooltip("退出关卡的3D加载模型")]
    public GameObject Logo3DLoading;

    /// <summary>
    /// 2D的加载图标
    /// </summary>
    [Tooltip("2D的加载图标")]
    public UISprite LoadingIcon;

    /// <summary>
    /// 广告图片
    /// </summary>
    [Tooltip("广告图片")]
    public UITexture imgADL;

    /// <summary>
    /// Right half of the advertisement text image; it shares one texture with imgADL, which shows
    /// the top half while this shows the bottom half.
    /// </summary>
    public UITexture imgADR;
    #endregion

    /// <summary>
    /// Set by SetProcgressEnd two seconds after OnTweenPosEnd. Update lets the scene activate only
    /// once this is true, so the screen stays for at least two seconds after the slide ends.
    /// </summary>
    private bool progressEnd;
    /// <summary>
    /// AsyncOperation taken from FResourceMgr.GetProcess. Update reads it again every frame, so it
    /// always checks whichever load is current.
    /// </summary>
    private AsyncOperation async;
    /// <summary>
    /// TweenPosition on imgFg, fetched lazily in SetUIRes. Its finish callback is OnTweenPosEnd, so
    /// the end of the slide is what starts the load.
    /// </summary>
    private TweenPosition tweenPos;
    public FPVPUIRoomLoadingPanel pvpRoomLoadingPanel;
    public FPVETeamLoading pveTeamLoadingPanel;
    public FPVETeamReconnectLoading pveTeamReconnectLoadingPanel;
	public FChlgVSLoading chlgVSLoadingPanel;
	public FChallengeNewLevelLoading chlgNewLevelLoadingPanel;
    /// <summary>
    /// Objects turned off when the PVP room, team PVE or team reconnect panel is shown, so the
    /// generic loading art does not show under that panel.
    /// </summary>
    public GameObject[] roomLoadingHideList;
    /// <summary>
    /// Kept alive across the scene change in the PVP, team and reconnect paths. There it is stored
    /// in FPVPManger.loadingObject, and the next loading screen's Start destroys it.
    /// </summary>
    public GameObject rootobject;
    /// <summary>
    /// Objects turned off when the new-challenge level panel is shown during loading.
    /// </summary>
    public GameObject[] chlgNewLoadingHideList;
	public AudioClip PvpLoadingSound;
    /// <summary>
    /// Latches after the first disconnect report, so OnPVPNetDisconnected runs once per screen
    /// instead of every frame while the link stays down.
    /// </summary>
    bool isTriggerPVPException = false;

    /// <summary>
    /// Seconds spent on screen, used for the fake percentage. It stops growing once past 2, so 1
    /// second gives 50 percent and the value settles near 100.
    /// </summary>
    public float sliderTime;
    /// <summary>
    /// Time.time deadline set 40 seconds after a PVP or team load begins. It stays 0 for other
    /// loads, and Update skips any value not above 0.01.
    /// </summary>
    public float pvpLeaveTime;
    /// <summary>
    /// Set to true when the timeout dialog is shown. From then on, Update skips both the timeout
    /// check and the disconnect check.
    /// </summary>
    public bool IspvpLeave = false;
    /// <summary>
    /// The old loading root must be destroyed first, because PVP and team loads keep rootobject
    /// alive past the scene change; otherwise two loading roots would stack.
    /// </summary>
    private void Start()
    {
        if (FPVPManger.Instance.loadingObject != null)
        {
            Destroy(FPVPManger.Instance.loadingObject);
            FPVPManger.Instance.loadingObject = null;
        }
        if (Logo3DLoading != null)
        {
            Logo3DLoading.SetActive(false);
        }
        sliderTime = 0;
        SetUIRes();
        SetTips();
    }

    void Update()
    {
        // Fetched again each frame because SetScene can start the load after Start has already
        // run.
        async = FResourceMgr.Instance.GetProcess();
        // While allowSceneActivation is false, Unity holds progress at 0.9, so 0.9 means the scene
        // is ready and waiting. Activation also needs the two-second minimum marked by
        // progressEnd.
        if (progressEnd && async != null && async.progress >= 0.9f)
        {
            async.allowSceneActivation = true;
            // This block runs on every frame until the scene switches; the IsPvpMapLoadingFinsh
            // flag keeps InitBattlUI to a single call.
            if (FGlobalMiscData.Instance.IsTeamGame() && !FPVPManger.Instance.IsPvpMapLoadingFinsh)
            {
                FPVPManger.Instance.IsPvpMapLoadingFinsh = true;
                FPVPManger.Instance.InitBattlUI();
            }
            // OnEndLevelLoading is called from here only when no result panel is shown during
            // loading, or when this is the first level. Otherwise only IsLoadLevelFinish is set.
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                FChallengeNewManager.Instance.IsLoadLevelFinish = true;
                if (!FChallengeNewManager.Is_Show_Level_Result_When_Loading || FChallengeNewManager.Instance.IsCurrentFirstLevel())
                {
                    FChallengeNewManager.Instance.OnEndLevelLoading(FGlobalMiscData.ProgressInfo.CurLevelID);
                }
            }
        }

        // The checks below apply only to team games that are not returning to the front end, that
        // have not already timed out, and that are not reconnecting to team PVE.
        if (FGlobalMiscData.Instance.gameState != JalvoLiaState.FrontEnd
            && FGlobalMiscData.Instance.IsTeamGame()
            && !IspvpLeave
            && !FMultiPVEConnectMgr.Instance.isPveTeamReconnectting)
        {
			// The -1 and false arguments are passed to the exception manager unchanged.
			if(!isTriggerPVPException&& FMatchGCPConnection.Instance.GetNetState()==NetState.Disconnected)
			{
				FPVPManger.Instance.ExceptionMgr.OnPVPNetDisconnected(-1, false);
                isTriggerPVPException = true;
            }
            // Example: if SetScene runs at Time.time 10, the deadline is 50. If the screen is
            // still up after 50, the message is shown and its OK button calls QuitToFrontEnd.
            if (pvpLeaveTime > 0.01f 
                && Time.time > pvpLeaveTime 
                && !IspvpLeave)
            {
                IspvpLeave = true;
                FPopMsgMgr.Instance.ClearAll();
                // PVP and other team modes use different message texts, but both are formatted
                // with the same inserted string.
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700033), FTableMgr.Instance.GetPopMsgStr(357)), POPMSG_TYPE.OK,
                            string.Empty, QuitToFrontEnd);
                }
                else
                {
                    FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700139), FTableMgr.Instance.GetPopMsgStr(357)), POPMSG_TYPE.OK,
                            string.Empty, QuitToFrontEnd);
                }
            }
        }

        // The percentage below is sliderTime * 100 / 2, truncated to an int. For example, 0.5
        // seconds gives 25 and 1.5 seconds gives 75.
        if (sliderTime <= 2)
            sliderTime += Time.deltaTime;

        if (pvpRoomLoadingPanel != null && pvpRoomLoadingPanel.gameObject.activeSelf)
        {
            pvpRoomLoadingPanel.SetPercenet((int)(sliderTime * 100 / 2));
        }

        if (pveTeamLoadingPanel != null && pveTeamLoadingPanel.gameObject.activeSelf)
        {
            pveTeamLoadingPanel.SetPercent((int)(sliderTime * 100 / 2));
        }
        if (pveTeamReconnectLoadingPanel != null && pveTeamReconnectLoadingPanel.gameObject.activeSelf)
        {
            pveTeamReconnectLoadingPanel.SetPercent((int)(sliderTime * 100 / 2));
        }
		if (chlgVSLoadingPanel != null && chlgVSLoadingPanel.gameObject.activeSelf)
		{
			chlgVSLoadingPanel.SetPercent((int)(sliderTime * 100 / 2));
		}
    }

    /// <summary>
    /// Callback for the timeout dialog. It does nothing if the player declined or if the player is
    /// no longer in a PVP game; otherwise it resets PVP and lansquenet data and exits with
    /// EnterMode.
    /// </summary>
    void QuitToFrontEnd (bool isConfirmed)
    {
        if (!isConfirmed)
            return;
        if (!FPVPManger.Instance.IsInPVPGame())
            return;
        FGlobalMiscData.Instance.isLoadingLevel = false;
        FPVPManger.Instance.ResetPvpData(false, true);
        FLansquenetManager.Instance.ClearLansInfo();
        FGlobalMiscData.Instance.ExitGameInner (EExitGameType.EnterMode);
    }

    /// <summary>
    /// Same teardown as QuitToFrontEnd without the in-PVP-game check. It is used when the PVP map
    /// id is not valid.
    /// </summary>
    void ForceQuitToFrontEnd(bool isConfirmed)
    {
        if (!isConfirmed)
            return;
        FGlobalMiscData.Instance.isLoadingLevel = false;
        FLansquenetManager.Instance.ClearLansInfo();
        FPVPManger.Instance.ResetPvpData(false, true);
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }

    /// <summary>
    /// Frees caches and runs GC before starting the next load, then hides every mode panel. It
    /// picks one branch in this order: front end, PVP, team reconnect, new challenge, then team PVE
    /// or a normal level. Each branch ends by reading async, so the hold below applies to its load.
    /// </summary>
    void SetScene()
    {
        FResourceMgr.Instance.UnLoadCaches();
        FGameRoot.GC();
        FGlobalMiscData.Instance.IsInShowTeamPveReliveCD = false;
        if (pvpRoomLoadingPanel != null && pvpRoomLoadingPanel.gameObject != null)
        {
            pvpRoomLoadingPanel.gameObject.SetActive(false);
        }
        if (pveTeamLoadingPanel != null)
        {
            pveTeamLoadingPanel.gameObject.SetActive(false);
        }
        if (pveTeamReconnectLoadingPanel != null)
        {
            pveTeamReconnectLoadingPanel.gameObject.SetActive(false);
        }
		if(chlgVSLoadingPanel != null)
		{
			chlgVSLoadingPanel.gameObject.SetActive(false);
		}
		if(chlgNewLevelLoadingPanel != null){
            chlgNewLevelLoadingPanel.gameObject.SetActive(false);
		}
        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd)
        {
            FLansquenetManager.Instance.ClearLansInfo();
            GoBackToFrontHudDeal();
            // The free-move tutorial exit starts an offline match instead of loading the FrontEnd
            // scene.
            if (FGlobalMiscData.Instance.exitGameType == EExitGameType.FreeMoveTutorial)
            {
                FreeMoveTutorital();
            }
            else
            {
                if (MSDKUserMgr.HasInstance()) MSDKUserMgr.Instance.ClearUserIcons();
                FLoadReq req = FResourceMgr.CreateLoadReq("FrontEnd", ELoadResType.Normal_Scene);
                StartCoroutine(FResourceMgr.Instance.LoadLevelAsync(req));
            }
        }
        else if (FGlobalMiscData.Instance.IsPVPMode())
        {
            // Starts the 40-second timeout that Update watches.
            pvpLeaveTime = Time.time + 40.0f;
            IspvpLeave = false;

            FLoadReq req = FResourceMgr.CreateLoadReq(FPVPManger.Instance.PVPMapName, ELoadResType.MP_Scene);
			// A map id of zero or below starts no load. Its message's OK button leads to
			// ForceQuitToFrontEnd, while the panel below is still shown.
			if(FPVPManger.Instance.PVPMapId <= 0)
			{
				FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700595), POPMSG_TYPE.OK, string.Empty, ForceQuitToFrontEnd);
			}
			else
			{
			StartCoroutine (FResourceMgr.Instance.LoadLevelAsync (req));
			}
			// Both room branches show the room panel and hide the listed objects; only the
			// non-manual room also plays PvpLoadingSound.
			if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
			{
                pvpRoomLoadingPanel.gameObject.SetActive(true);
                for (int i = 0; i < roomLoadingHideList.Length; i++)
                {
                    if (roomLoadingHideList[i] != null)
                    {
                        roomLoadingHideList[i].SetActive(false);
                    }
                }
			}			
			else
			{
                pvpRoomLoadingPanel.gameObject.SetActive(true);
                for (int i = 0; i < roomLoadingHideList.Length; i++)
                {
                    if(roomLoadingHideList[i]!=null)
                    {
                        roomLoadingHideList[i].SetActive(false);
                    }
                }
				if (PvpLoadingSound)
				{
					NGUITools.PlaySound(PvpLoadingSound);
				}
			}

            // Offline free-move PVP does not keep rootobject alive, so its loading UI goes away
            // with this scene. Every other PVP load keeps the root and registers it for Start to
            // destroy.
            if (FPVPOfflineManager.instance.IsInOfflinePvp() && FGlobalMiscData.Instance.isFreeMoveMode)
            {

            }
            else
            {
                DontDestroyOnLoad(rootobject);
                FPVPManger.Instance.loadingObject = rootobject;
            }
            // If GetProcess returns null here, the hold at the end is skipped, and Update picks up
            // the operation on a later frame.
            async = FResourceMgr.Instance.GetProcess();
        }
        else if(FMultiPVEConnectMgr.Instance.isPveTeamReconnectting)
        {
            // The panel, hidden objects, section load and kept root all depend on the reconnect
            // panel being assigned; the sound plays either way.
            if(null != pveTeamReconnectLoadingPanel)
            {
                pveTeamReconnectLoadingPanel.gameObject.SetActive(true);

                for (int i = 0; i < roomLoadingHideList.Length; i++)
                {
                    if (roomLoadingHideList[i] != null)
                    {
                        roomLoadingHideList[i].SetActive(false);
                    }
                }
                pveTeamReconnectLoadingPanel.InitInfo();

                FSectionMgr.Instance.LoadSection(FMultiPVEConnectMgr.Instance.reconnectMapID);

                DontDestroyOnLoad(rootobject);
                FPVPManger.Instance.loadingObject = rootobject;
            }

            async = FResourceMgr.Instance.GetProcess();
            if (LoadingAudioClip)
            {
                NGUITools.PlaySound(LoadingAudioClip);
            }
        }
		else if(FGlobalMiscData.Instance.IsChallengeNewMode()){
            if (FGlobalMiscData.Instance.IsChlgVS())
            {
                chlgVSLoadingPanel.gameObject.SetActive(true);
                chlgVSLoadingPanel.UpdateInfo();
            }
			FSectionMgr.Instance.LoadSection(FGlobalMiscData.ProgressInfo.CurLevelID);
			// Showing the level result during loading clears both finish flags, so Update sets
			// IsLoadLevelFinish again once this load is ready. The root goes to
			// FChallengeNewManager.LoadingUIRoot rather than loadingObject, so the next Start does
			// not destroy it.
			if (FChallengeNewManager.Is_Show_Level_Result_When_Loading && chlgNewLevelLoadingPanel != null && !FChallengeNewManager.Instance.IsCurrentFirstLevel()) {
				FChallengeNewManager.Instance.IsLoadLevelFinish = false;
				FChallengeNewManager.Instance.IsTaskLevelLoadFinish = false;
                chlgNewLevelLoadingPanel.gameObject.SetActive(true);
				chlgNewLevelLoadingPanel.Show(3, true);
				for (int i = 0; i < chlgNewLoadingHideList.Length; i++) {
					if (chlgNewLoadingHideList [i] != null) {
                        chlgNewLoadingHideList[i].SetActive(false);
                    }
				}
				FChallengeNewManager.Instance.LoadingUIRoot = rootobject;
                DontDestroyOnLoad(rootobject);
			}
            async = FResourceMgr.Instance.GetProcess();
            if (LoadingAudioClip)
            {
                NGUITools.PlaySound(LoadingAudioClip);
            }
        }
        else
        {
            if (FGlobalMiscData.Instance.IsTeamGame() && pveTeamLoadingPanel != null)
            {
                // Team PVE uses the same 40-second timeout as PVP.
                pvpLeaveTime = Time.time + 40.0f;
                IspvpLeave = false;

                pveTeamLoadingPanel.gameObject.SetActive(true);

                for (int i = 0; i < roomLoadingHideList.Length; i++)
                {
                    if (roomLoadingHideList[i] != null)
                    {
                        roomLoadingHideList[i].SetActive(false);
                    }
                }
                pveTeamLoadingPanel.UpdateInfo();

                FSectionMgr.Instance.LoadSection(FTeamPVEMgr.Instance.curMapID);

                DontDestroyOnLoad(rootobject);
                FPVPManger.Instance.loadingObject = rootobject;
            }
            else
            {
                // When TestLevelData is set, the level goes through TestLoadSection instead of
                // LoadSection.
                if (FTestCasePanel.TestLevelData)
                {
                    FSectionMgr.Instance.TestLoadSection(FGlobalMiscData.ProgressInfo.CurLevelID);
                }
                else
                {
                    FSectionMgr.Instance.LoadSection(FGlobalMiscData.ProgressInfo.CurLevelID);
                }
                if (FGlobalMiscData.Instance.IsChlgMode() && FGlobalMiscData.Instance.IsChlgVS())
                {
                    chlgVSLoadingPanel.gameObject.SetActive(true);
                    chlgVSLoadingPanel.UpdateInfo();
                }
            }
            async = FResourceMgr.Instance.GetProcess();
            if (LoadingAudioClip)
            {
                NGUITools.PlaySound(LoadingAudioClip);
            }
        }
        // The scene keeps loading in the background but does not switch until Update sees
        // progressEnd.
        if (async != null)
        {
            async.allowSceneActivation = false;
        }
        FGameRoot.GC();
    }

    /// <summary>
    /// Picks a tip from the team list in team PVE and from the general list otherwise. A random
    /// index is used only when it falls inside the list.
    /// </summary>
    void SetTips()
    {
        LevelLoadTips tips = null;
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            List<LevelLoadTips> tipsList = FTableMgr.Instance.levelloadtips.FindRecord((int)TipsType.TipsType_Team);
            int listCount = tipsList.Count;
            int rdIndex = UnityEngine.Random.Range (0, listCount-1);
            if (0 <= rdIndex && rdIndex < tipsList.Count)
            {
                tips = tipsList [rdIndex];
            }
        }
        else
        {
            List<LevelLoadTips> tipsList = FTableMgr.Instance.levelloadtips.FindRecord((int)TipsType.TipsType_Crom);
            int listCount = tipsList.Count;
            int rdIndex = UnityEngine.Random.Range (0, listCount-1);
            if (0 <= rdIndex && rdIndex < tipsList.Count)
            {
                tips = tipsList [rdIndex];
            }
        }
		
        if (TipsLabel)
        {
            // In PVP the main label is hidden but still receives the text.
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                TipsLabel.gameObject.SetActive(false);
            }
            else
            {
                TipsLabel.gameObject.SetActive(true);
            }
            TipsLabel.text = FTableMgr.BytesToString(ref tips.szDesc);
        }
        // Each mode panel gets the same tip wrapped in message 1000015 as a format string.
        if (pvpRoomLoadingPanel.TipsLabel != null)
        {
            pvpRoomLoadingPanel.TipsLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000015),FTableMgr.BytesToString(ref tips.szDesc));
        }
        if (pveTeamLoadingPanel && pveTeamLoadingPanel.TipsLabel)
        {
            pveTeamLoadingPanel.TipsLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000015),FTableMgr.BytesToString(ref tips.szDesc));
        }
        if (pveTeamReconnectLoadingPanel && pveTeamReconnectLoadingPanel.TipsLabel)
        {
            pveTeamReconnectLoadingPanel.TipsLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000015), FTableMgr.BytesToString(ref tips.szDesc));
        }
        if (FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			// In VS challenges the VS panel shows the tip, and the main label is hidden.
			if(FGlobalMiscData.Instance.IsChlgVS() && chlgVSLoadingPanel && chlgVSLoadingPanel.tipsLabel)
			{
				chlgVSLoadingPanel.tipsLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000015),FTableMgr.BytesToString(ref tips.szDesc));
                if (TipsLabel)
                {
                    TipsLabel.gameObject.SetActive(false);
                }
            }
		}
        // In team PVE outside the front end, the team panel carries the tip, so the main label is
        // hidden.
        if (FGlobalMiscData.Instance.IsTeamPVEMode() && FGlobalMiscData.Instance.gameState != JalvoLiaState.FrontEnd && TipsLabel)
        {
            TipsLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the advertisement images first, then chooses the art by mode. PVP, team PVE, VS
    /// challenge and the mid-run result each skip the slide and call OnTweenPosEnd at once.
    /// Returning to the front end shows the 3D logo instead. Every other load slides the foreground
    /// texture in.
    /// </summary>
    void SetUIRes()
    {
        if (imgADL)
        {
            imgADL.gameObject.SetActive(false);
        }
        if (imgADR)
        {
            imgADR.gameObject.SetActive(false);
        }
        if (FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            int PvpMapId = FPVPManger.Instance.PVPMapId;
            ResMultiPlayerMap PvpMapConfig_ = FTableMgr.Instance.multiplayerMapTable.FindRecord(PvpMapId);
            if (PvpMapConfig_ != null)
            {
                string bgSrc = FTableMgr.BytesToString(ref PvpMapConfig_.szLoadingImage);
                // An empty path loads nothing, so imgBgL keeps the texture it already has.
                if (bgSrc != string.Empty)
                {

                    imgBgL.mainTexture = LoadImg(bgSrc);

                }
                // One texture is split across two widgets: uvRect (0, 0.5, 1, 0.5) shows the top
                // half on imgBgL, and (0, 0, 1, 0.5) shows the bottom half on imgBgR.
                imgBgL.uvRect = new Rect(0, 0.5f, 1, 0.5f);
                imgBgR.mainTexture = imgBgL.mainTexture;
                imgBgR.uvRect = new Rect(0, 0, 1, 0.5f);
                imgFg.mainTexture = null;
            }
            OnTweenPosEnd();
            return;
        }
        else if (FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (FGlobalMiscData.Instance.IsChlgVS())
            {
                OnTweenPosEnd();
                return;
            }
        }
        if (FGlobalMiscData.Instance.IsChallengeNewMode()
       && FChallengeNewManager.Is_Show_Level_Result_When_Loading && !FChallengeNewManager.Instance.IsCurrentFirstLevel())
        {
            OnTweenPosEnd();
            return;
        }
        // The 2D art, tips and icon are hidden behind the 3D logo, and the load starts after a
        // fixed 2-second Invoke rather than after a tween.
        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd
            && Logo3DLoading != null)
        {
            Logo3DLoading.SetActive(true); 
            if (imgBgL != null)
                imgBgL.gameObject.SetActive(false);
            if (imgBgR != null)
                imgBgR.gameObject.SetActive(false);
            if (imgFg != null)
                imgFg.gameObject.SetActive(false);
            if (TipsLabel != null)
                TipsLabel.gameObject.SetActive(false);
            if (LoadingIcon != null)
                LoadingIcon.gameObject.SetActive(false);
            Invoke("OnTweenPosEnd", 2);
        }
        else
        {
            // The tween stays disabled until OnTweenPos sets its range; its finish callback then
            // starts the load.
            if (tweenPos == null)
                tweenPos = imgFg.GetComponent<TweenPosition>();
            tweenPos.enabled = false;
            tweenPos.eventReceiver = this.gameObject;
            tweenPos.callWhenFinished = "OnTweenPosEnd";

            // An advertisement whose dwTimeEnd is earlier than the server's current time is
            // dropped, as if none were set.
            var tipsadBG = FGameRoot.Instance.idipTipsMgr.GetLoadingBGAD();
            if (tipsadBG != null)
            {
                if (tipsadBG.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
                {
                    tipsadBG = null;
                }
            }
            var tipsadFG = FGameRoot.Instance.idipTipsMgr.GetLoadingFGAD();
            if (tipsadFG != null)
            {
                if (tipsadFG.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
                {
                    tipsadFG = null;
                }
            }

            // The section is looked up by the level id divided by 1000 using integer division, so
            // 12003 gives 12.
            var section = FSectionMgr.Instance.GetSection(FGlobalMiscData.ProgressInfo.CurLevelID / 1000);            
            if (section != null)
            {
                int loadingType = section.loadingType;
                // A background advertisement replaces both background halves and clears the
                // foreground. Its optional text image fills imgADL and imgADR, split the same way.
                if (tipsadBG != null && !string.IsNullOrEmpty( GetidipADImageBG(tipsadBG.iParam)))
                {
                    imgBgL.mainTexture = LoadImg(GetidipADImageBG(tipsadBG.iParam));   
                    imgBgL.uvRect = new Rect(0, 0.5f, 1, 0.5f);
                    imgBgR.mainTexture = imgBgL.mainTexture;
                    imgBgR.uvRect = new Rect(0, 0, 1, 0.5f);
                    imgFg.mainTexture = null;            
                    if (!string.IsNullOrEmpty(GetidipADImageLoadingFront(tipsadBG.iParam)))
                    {
                        if (imgADL)
                        {
                            imgADL.gameObject.SetActive(true);
                            imgADL.mainTexture = LoadImg(GetidipADImageLoadingFront(tipsadBG.iParam));
                            imgADL.uvRect = new Rect(0, 0.5f, 1, 0.5f);
                        }
                        if (imgADR)
                        {
                            imgADR.gameObject.SetActive(true);
                            imgADR.mainTexture = LoadImg(GetidipADImageLoadingFront(tipsadBG.iParam));
                            imgADR.uvRect = new Rect(0, 0 , 1, 0.5f);
                        }
                    }
                }
                else
                {
                    imgBgL.mainTexture = LoadImg(section.loadingBg);
                    imgBgL.uvRect = new Rect(0, 0.5f, 1, 0.5f);
                    imgBgR.mainTexture = imgBgL.mainTexture;
                    imgBgR.uvRect = new Rect(0, 0, 1, 0.5f);
                    imgFg.mainTexture = LoadImg(section.loadingFg);

                    // In skip mode on the first level, the default "loading08img" image replaces
                    // the section art, and no foreground is shown.
                    if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsChallengeNewMode())
                    {
                        if (FChallengeNewManager.Instance != null && FChallengeNewManager.Instance.CheckIsNewChlgSkip() && FChallengeNewManager.Instance.IsCurrentFirstLevel())
                        {
                            imgBgL.mainTexture = LoadImg(FDefaultValues.Instance.GetString("loading08img"));
                            imgBgR.mainTexture = imgBgL.mainTexture;
                            imgFg.mainTexture = null;
                        }
                    }
                    else if (FChallengeManager.Instance.CheckIsChlgSkip() && FChallengeManager.curLevelIdx == FChallengeManager.firstLevelIdx)
                    {
                        imgBgL.mainTexture = LoadImg(FDefaultValues.Instance.GetString("loading08img"));
                        imgBgR.mainTexture = imgBgL.mainTexture;
                        imgFg.mainTexture = null;
                    }
                }

                // A role advertisement replaces the foreground and sets loadingType to 0. A type
                // that matches no case below starts no tween and ends the slide at once.
                if (tipsadFG != null && !string.IsNullOrEmpty(GetidipADImageRole(tipsadFG.iParam)))
                {
                    imgFg.mainTexture = LoadImg(GetidipADImageRole(tipsadFG.iParam));
                    loadingType = 0;
                }

                // sX is half the adjusted screen width. With a width of 1280, sX is 640, so Left
                // slides from -896 to 0 and Right slides from 896 to 0. The pivot is set on the
                // side facing the centre.
                float sX = UIRoot.GetAjustWidth() * 0.5f;
                switch (loadingType)
                {
                    case (int)SectionLoadingType.Left:
                        imgFg.pivot = UIWidget.Pivot.Right;
                        OnTweenPos((sX * -1) - 256, 0);
                        break;
                    case (int)SectionLoadingType.Right:
                        imgFg.pivot = UIWidget.Pivot.Left;
                        OnTweenPos(sX + 256, 0);
                        break;
                    default:
                        OnTweenPosEnd();
                        break;
                }
            }
            else
            {
                // With no section found, the foreground slides from x -800 to 0.
                OnTweenPos(-800, 0);
            }
        }
    }

    /// <summary>
    /// Only the x values are changed. The load starts only when this tween finishes and its
    /// callback calls OnTweenPosEnd.
    /// </summary>
    void OnTweenPos(float fX, float tX)
    {
        if (tweenPos != null)
        {
            tweenPos.from.x = fX;
            tweenPos.to.x = tX;
            tweenPos.ResetToBeginning();
            tweenPos.enabled = true;
        }
    }

    /// <summary>
    /// Starts the load now and allows activation two seconds later. This two-second gap is the
    /// minimum time the screen stays up.
    /// </summary>
    void OnTweenPosEnd()
    {
        Invoke("SetProcgressEnd", 2);
        SetScene();
    }

    void SetProcgressEnd()
    {
        progressEnd = true;
    }

    /// <summary>
    /// Loads synchronously and returns null when no request can be made or when the asset is not a
    /// Texture.
    /// </summary>
    Texture LoadImg(string src)
    {
        FLoadReq req = FResourceMgr.CreateLoadReq(src, ELoadResType.Default);
        if (null == req) return null;
        FResourceMgr.Instance.Load(req, false);

        if (null != req && null != req.asset)
            return req.asset as Texture;
        return null;
    }

    /// <summary>
    /// Unloads the three screen textures, clears the disconnect latch and marks the level as no
    /// longer loading.
    /// </summary>
    void OnDestroy()
    {
        async = null;
        Resources.UnloadAsset(imgBgL.mainTexture);
        imgBgL.mainTexture = null;
        Resources.UnloadAsset(imgBgR.mainTexture);
        imgBgR.mainTexture = null;
        Resources.UnloadAsset(imgFg.mainTexture);
        imgFg.mainTexture = null;
        isTriggerPVPException = false;
        FGlobalMiscData.Instance.isLoadingLevel = false;
    }

    /// <summary>
    /// Each idip path key is a fixed prefix plus the index, so index 2 gives "LoadingBackground2".
    /// Callers treat a null or empty path as having no image.
    /// </summary>
    string GetidipADImageBG(int index)
    {
        return FGameRoot.Instance.idipActiveMgr.GetIdipResPath("LoadingBackground"+ index);    
    }
    string GetidipADImageLoadingFront(int index)
    {
        return FGameRoot.Instance.idipActiveMgr.GetIdipResPath("LoadingADText" + index);      
    }
    string GetidipADImageRole(int index)
    {
        return FGameRoot.Instance.idipActiveMgr.GetIdipResPath("LoadingRole" + index);      
    }

    /// <summary>
    /// 自由移动引导流程测试
    /// </summary>
    void FreeMoveTutorital()
    {
        // Builds an offline PVP match by itself: the player is on team 0, and an opponent with the
        // first avatar record and a message-table name is on team 1. It then sets the map and
        // enters the game. The exit type is cleared first so the next front-end return does not
        // start the tutorial again.
        pvpLeaveTime = Time.time + 40.0f;
        IspvpLeave = false;

        FGlobalMiscData.Instance.exitGameType = EExitGameType.None;
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        FPVPManger.Instance.roomType = (protocol.RoomType)3;
        FPVPManger.Instance.PVPNetMode = EPVPNetMode.PVP_MODE_OFFLINE;
        FGlobalMiscData.Instance.isFreeMoveMode = true;
        FPVPManger.Instance.TeamPlayerList.Clear();
        protocol.CSMatchPlayerData playerData = new protocol.CSMatchPlayerData();
        playerData.ullRoleID = FGlobalPlayerData.Instance.PlayerGid;
        playerData.szPlayerName = System.Text.Encoding.UTF8.GetBytes(FGlobalPlayerData.Instance.PlayerName);
        playerData.stRoleInfo = StorageModule.Instance.GetNowMainRoleInfo().teamMemberDetail;
        playerData.iTeamNum = 0;
        FPVPManger.Instance.TeamPlayerList.Add(playerData);
        playerData = new protocol.CSMatchPlayerData();
        playerData.szPlayerName = System.Text.Encoding.UTF8.GetBytes(FTableMgr.Instance.GetPopMsgStr(358));
        playerData.iTeamNum = 1;
        tdrStruct.ResAvatarType avatarType = FTableMgr.Instance.resAvatarType.GetRecord(0);
        playerData.stRoleInfo = new protocol.TeamMemberDetail();
        playerData.stRoleInfo.iAvatarResId = avatarType.iAvatarID;
        FPVPManger.Instance.TeamPlayerList.Add(playerData);

        FPVPManger.Instance.PVPTeamNum = 0;
        FPVPManger.Instance.SetPVPMapId(6);
        FGlobalMiscData.Instance.isLoadingLevel = false;
        FGlobalMiscData.Instance.EnterGameInner(true);
        FGlobalPlayerData.Instance.InitLevelItems();
    }

    /// <summary>
    /// Team PVE data is kept when either friend-team panel should reopen on the front end;
    /// otherwise it is reset.
    /// </summary>
    public void GoBackToFrontHudDeal()
    {
        if (!FTeamPVEMgr.Instance.ShouldReturnPVPFriendTeamPanel(true)
                && !FTeamPVEMgr.Instance.ShouldReturnTeamPVEFriendTeamPanel(true))
        {
            FTeamPVEMgr.Instance.ResetData();
        }
    }
}

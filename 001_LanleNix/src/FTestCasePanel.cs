using System.Collections.Generic;
using UnityEngine;

public class FTestCasePanel : MonoBehaviour
{
    public GameObject chirldrens;
    public UIEventListener closeBtn;
    public UIInput gmInput;

    public GameObject logic;
    public GameObject anit;
    public GameObject perf;

    public GameObject shotTarget;
    public UILabel labelCount;
    public UILabel labelScore;

    public UILabel monoSizeLabel;

    // 测试用: 真正解锁的battleFieldID
    private int oldMaxPassedLevelID = 0;
    // 测试用: 重设一次走男主默认血量
    private int oldMaxHealth = 0;
    private int oldHealth = 0;

    private static bool testDataLevel = false;

    [HideInInspector]
    public bool alwaysShowFPS;

#if ENABLE_GM_FUNC
    public static bool EnableGM = true;
#else
    public static bool EnableGM = false;
#endif
    public static bool TestLevelData
    {
        get
        {
            return testDataLevel;
        }
    }

    // Use this for initialization
    void Start()
    {
        closeBtn.onClick = OnClose;

        // !! 每个场景都会走这边,所以开机屏显示fps的功能搬来这,保证全场景起效

        alwaysShowFPS = true;

    }

    void OnEnable()
    {
        if (CanShowGMPanel())
        {
            chirldrens.SetActive(true);
            FHUDDebug.UpdateQualityLevelLabel();
            OnLogicTab();
        }
        else
        {
            chirldrens.SetActive(false);
        }
    }

    void OnDisable()
    {
        chirldrens.SetActive(false);
    }

    public static bool CanShowGMPanel()
    {
        return EnableGM;
    }

    public void ShowTestCasePanel()
    {
        if (!chirldrens.activeSelf)
            chirldrens.SetActive(true);
    }

    public void HideTestCasePanel()
    {
        if (chirldrens.activeSelf)
            chirldrens.SetActive(false);
    }

    //----------------- 表页 ---------------------
    void OnLogicTab()
    {
        if (logic)
            logic.SetActive(true);
        if (anit)
            anit.SetActive(false);
        if (perf)
            perf.SetActive(false);

        if (shotTarget)
            shotTarget.SetActive(false);
    }

    void OnAntiTab()
    {
        if (logic)
            logic.SetActive(false);
        if (anit)
            anit.SetActive(true);
        if (perf)
            perf.SetActive(false);

        if (shotTarget)
            shotTarget.SetActive(false);
    }

    void OnPerfTab()
    {
        if (logic)
            logic.SetActive(false);
        if (anit)
            anit.SetActive(false);
        if (perf)
            perf.SetActive(true);

        if (shotTarget)
            shotTarget.SetActive(false);
    }


    void OnShotTarget()
    {
        if (logic)
            logic.SetActive(false);
        if (anit)
            anit.SetActive(false);
        if (perf)
            perf.SetActive(false);

        if (shotTarget)
            shotTarget.SetActive(true);

        ShowTestRes(0, 0f,0);
    }

    private static List<GameObject> GetSenceObjects()
    {
        int _floorLaye = LayerMask.NameToLayer("Floor");
        int _pvpSenceLayer = LayerMask.NameToLayer("PvpSence");
        List<GameObject> _senceObjects = new List<GameObject>();
        var gameObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject));
        for (int i=0;i<gameObjects.Length;i++)
        {
            var gameObj = (GameObject)gameObjects[i];

            if (_floorLaye == gameObj.layer || _pvpSenceLayer == gameObj.layer
                || gameObj.isStatic && gameObj.name.Equals("Player") == false)
            {
                _senceObjects.Add(gameObj);
            }
        }
        return _senceObjects;
    }

    void OnDestroy()
    {
        _staticObjects = null;
    }

    //-------------- 隐藏风格场景----------
    private static List<GameObject> _staticObjects;
    bool showScene = true;
    void OnTestCase_0()
    {
        showScene = !showScene;
        if (_staticObjects == null)
        {
            _staticObjects = GetSenceObjects();
        }
        FSystemSetting.SetSceneVisibility(showScene, _staticObjects);
    }

    //------------------ 角色显示开关--------------
    bool showAvatar = true;
    void OnTestCase_1()
    {
        FFileLogger.Log("GetFreeMemory: " + HWInfo.GetFreeMemory());
        FFileLogger.Log("GetFreeSDSize: " + HWInfo.GetFreeSDSize());

        showAvatar = !showAvatar;
        FSystemSetting.SetAvatarVisibility(showAvatar);
    }
    //------------------- 武器显示开关--------------
    bool showWeapon = true;
    void OnTestCase_2()
    {
        showWeapon = !showWeapon;
        FSystemSetting.SetWeaponVisibility(showWeapon);
    }
    //------------------- NPC显示开关--------------
    bool showNPC = true;
    void OnTestCase_3()
    {
        showNPC = !showNPC;
        FSystemSetting.SetNPCVisibility(showNPC);
    }

    //------------------ 界面显示开关--------------
    bool showHUD = true;
    void OnTestCase_4()
    {
        showHUD = !showHUD;
        FSystemSetting.SetHUDVisibility(showHUD);
    }

    //------------------ 特效显示开关--------------
    bool showEffect = true;
    void OnTestCase_5()
    {
        showEffect = !showEffect;
        FSystemSetting.SetEffectVisibility(showEffect);
    }

    //------------------ 雾色显示开关--------------
    bool showFog = true;
    void OnTestCase_6()
    {
        showFog = !showFog;
        FSystemSetting.SetFogVisibility(showFog);
    }

    //------------------ 模型光照反射开关 -------------------------
    bool showBloom = true;
    void OnTestCase_7()
    {
        showBloom = !showBloom;
        FSystemSetting.SetBloomVisibility(showBloom);
    }

    bool toggleMaxPassedLevelID = true;
    void OnTestCase_8()
    {
        FGlobalMiscData.Instance.isUnlockLevel = true;
        if(LoginControl.NET_TOGGLE)
        {
            // 全解锁
            FGMManager.Instance.SendGMCmd("##unlockall");
            // 等级
            int roleGid = FRoleManager.Instance.GetActiveRoleGID();
            string cmd = "##setlevelbygid ";
            cmd += roleGid.ToString();
            cmd += " ";
            cmd += 50;
            FGMManager.Instance.SendGMCmd(cmd);
        }
        else
        {
            toggleMaxPassedLevelID = !toggleMaxPassedLevelID;
            if (toggleMaxPassedLevelID)
            {
                FGlobalMiscData.ProgressInfo.MaxPassedLevelID = oldMaxPassedLevelID;
            }
            else
            {
                // 纪录
                oldMaxPassedLevelID = FGlobalMiscData.ProgressInfo.MaxPassedLevelID;
                FGlobalMiscData.ProgressInfo.MaxPassedLevelID = 9009001;
            }
        }
        
    }

    // 一键过关 forceGameover
    void OnTestCase_9()
    {
        FPlayerController pc = FPlayerController.Instance;
        if (pc == null)
            return;
        pc.GMForceGameEnd();
    }
    //无限血
    bool toggleHealth = true;
    void OnTestCase_10()
    {
        FPlayerController pc = FPlayerController.Instance;
        if (pc == null)
            return;

        toggleHealth = !toggleHealth;
        if (toggleHealth)
        {
            if (pc.DrivenVehicle != null)
            {
                pc.DrivenVehicle.maxHealth = oldMaxHealth;
                pc.DrivenVehicle.Health = oldHealth;
            }
            else
            {
                pc.MyPawn.maxHealth = oldMaxHealth;
                pc.MyPawn.Health = oldHealth;
            }
        }
        else
        {
            if (pc.DrivenVehicle != null)
            {
                oldMaxHealth = pc.DrivenVehicle.maxHealth;
                oldHealth = pc.DrivenVehicle.Health;

                pc.DrivenVehicle.maxHealth = 100000;             //为什么用或到开关,因为exceptData会重设maxhealth
                pc.DrivenVehicle.Health = 100000;
            }
            else
            {
                oldMaxHealth = pc.MyPawn.maxHealth;
                oldHealth = pc.MyPawn.Health;

                pc.MyPawn.maxHealth = 100000;             //为什么用或到开关,因为exceptData会重设maxhealth
                pc.MyPawn.Health = 100000;
            }
        }
    }

    bool toggleDamage = true;
    void OnTestCase_11()
    { 
        // 秒杀
        FPlayerController pc = FPlayerController.Instance;
        if (pc == null)
            return;

        if (pc.DrivenVehicle != null)
        {
            if (pc.DrivenVehicle.weaponManager.currentWeapon != null)
            {
                pc.DrivenVehicle.weaponManager.currentWeapon.bDebugMode = toggleDamage;
            }
        }
        else if (pc.MyPawn.weaponManager.currentWeapon != null)
        {
            pc.MyPawn.weaponManager.currentWeapon.bDebugMode = toggleDamage;
        }
        toggleDamage = !toggleDamage;

    }

    void OnTestCase_12()
    {
        Application.targetFrameRate = 30;
    }

    void OnTestCase_13()
    {
        Application.targetFrameRate = 45;
    }

    void OnTestCase_14()
    {
        Application.targetFrameRate = 60;
    }


    void OnTestCase_15()
    {
    }

    void OnTestCase_16()
    {
        FHUDDebug.SwitchQualityLevel();
    }

    void OnTestCase_17()
    {
        FHUDDebug.SwitchResolution();
    }

    void OnTestCase_18()
    {
        FGMManager.Instance.SendGMCmd("##addres gem 10000");
        FGMManager.Instance.SendGMCmd("##addres gold 1000000");
    }

    void OnTestCase_19()
    {
        FGMManager.Instance.SendGMCmd("##unlockplaylist");
    }

    // 清除本地数据之后重新进游戏
    void OnTestCase_20()
    {
        FGlobalMiscData.MonthSignDay = 1;
        FGlobalMiscData.TutorialDisabled = false;
        FGlobalMiscData.TutorialStatus = TutorialStatus.NA;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_START;
        FGlobalMiscData.MaxPassedLevelID = 0;
        FGlobalMiscData.ProgressInfo.CurChapterIndex = 1;
        PlayerPrefs.SetInt("MonthAwardDate", 0);
        FGMManager.Instance.SendGMCmd("##resetall");
        FPopMsgMgr.Instance.Show(2f, "Resetting...", OnResetUserDataCallback, false);
    }

    void OnTestCase_23()
    {
        FGlobalMiscData.Instance.IsUseNewOptMode = true;
    }

    void OnTestCase_24()
    {
        FGlobalMiscData.Instance.IsUseNewOptMode = false;
    }

    bool _isShow = true;
    void OnTestCase_21()
    {
        //特别注意:此开关为Debug开关，正常流程不应该运行。
        GameObject lodobj = GameObject.Find("_SceneLOD");
        if (lodobj)
        {
            FSceneLOD lod = lodobj.GetComponent<FSceneLOD>();
            if (lod)
            {
                _isShow = !_isShow;
                lod.ToggleObjects(lod.lowLODObjects, _isShow);
            }
        }
    }

    private bool _openPVPUI = true;
    GameObject _gameUIPanel = null;
    GameObject _pvpUIPanel = null;
    GameObject _damageNumbers = null;
    void OnTestCase_22()
    {
        if (!FGlobalMiscData.Instance.IsPVPMode()) return;
        _openPVPUI = !_openPVPUI;
        if (null == _gameUIPanel)
        {
            _gameUIPanel = GameObject.Find((FGlobalMiscData.Instance.IsFreeMovePVP() ? "Player_FreeMove" : "Player") + "/ObleRoUIRoot/UICamera/Panel");
        }
        if (null != _gameUIPanel)
        {
            _gameUIPanel.SetActive(_openPVPUI);
        }
        if (null == _pvpUIPanel)
        {
            _pvpUIPanel = GameObject.Find("Player_FreeMove/ObleRoUIRoot/UICamera/FPVPMainPanel");
        }
        if (null != _pvpUIPanel)
        {
            _pvpUIPanel.SetActive(_openPVPUI);
        }
        if (null == _damageNumbers)
        {
            _damageNumbers = GameObject.Find("DamageNumbers");
        }
        if (null != _damageNumbers)
        {
            _damageNumbers.SetActive(_openPVPUI);
        }
    }

    private void OnResetUserDataCallback(bool isTure)
    {
        FGlobalMiscData.Instance.isMSDKReLogin = true;
        MSDK.Instance.logout();
        //清理数据
        FNetMsgManager.Instance.OnLogout();
        MSDKUserMgr.Instance.ClearUserInfos();
        FGlobalMiscData.Instance.isLogin = false;
        FGlobalMiscData.ProgressInfo.MaxPassedStoryLevelID = 0;
        Application.LoadLevel("Level_Login");
    }

    //------------------ GOD模式 -------------------------
    void OnButtonBeTheGod()
    {
        FGMManager.Instance.ReqGM_BeTheGod();
    }
    //------------------ 测试关卡 -------------------------
    void OnTestCase_LoadExcelData()
    {
        testDataLevel = true;
        FGameManager gameMgr = FGameManager.GetGameManagerSlow();
        if (gameMgr == null)
            return;
        int maxPassedLevelId = FGlobalMiscData.ProgressInfo.MaxPassedLevelID;
        int energy = FGlobalPlayerData.Instance.Energy;
        FGameLevelBase gameLevel = gameMgr.GameLevel;        //只有这个拿的是实体,其他都是PPP模式预设有0-0-0的没有任何实物
        if (gameLevel == null)
            return;
        if (gameLevel is FTaskLevel == false)
            return;
        FTaskLevel taskLevel = gameLevel as FTaskLevel;
        if (taskLevel != null)
        {
            string name = taskLevel.gameObject.name.Replace("(Clone)", string.Empty);
            int sublevelId = taskLevel.GetSubLevelIdByPrefabName(name);
            if (sublevelId > 0)
            {
                StorageModule.Instance.MakeFakeRoleEnterDataForLevel(sublevelId);
                FSectionMgr.Instance.LoadSection(sublevelId);
            }
        }
        FGlobalPlayerData.Instance.Energy = energy;
        FGlobalMiscData.ProgressInfo.MaxPassedLevelID = maxPassedLevelId;
        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.DONE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_END;
    }

    bool SpawnBot(string prefabPath)
    {
        GameObject prefab = FResourceMgr.Instance.Load(prefabPath) as GameObject;
        if (prefab == null)
            return false;

        GameObject bot = Object.Instantiate(prefab);
        if (bot == null)
            return false;

        Vector3 pos = Camera.main.transform.position + Camera.main.transform.forward * Random.Range(3f, 6f);
        bot.transform.position = pos;
        bot.SetActive(true);
        return true;
    }

    void OnClose(GameObject go)
    {
        FGameRoot.Instance.debugPanel.ShowHUD = !FGameRoot.Instance.debugPanel.ShowHUD;
    }

    void ShowPVPFestivalPanel(GameObject go)
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEPVPFestivalEntranceState), null, null);
    }

    void OnAlwaysShowFPS()
    {
        alwaysShowFPS = !alwaysShowFPS;
    }

    public void SendGMmsg()
    {
        if (gmInput == null)
            return;
        FGMManager.Instance.SendGMCmd(gmInput.label.text);
        string inptStr = gmInput.label.text;
        if (inptStr.StartsWith("##setchlgprocess") == true)
        {
            string curString = inptStr.Trim(new char[] { ' ', '\n', '\t' });
            string[] parameters = curString.Split(' ');
            if (parameters.Length == 2)
            {
                // 设为UINT_MAX为立即跳关
                int chlgLeftTime = -1;
                if (int.TryParse(parameters[1], out chlgLeftTime) == true)
                {
                    if (FGlobalMiscData.Instance.IsChallengeNewMode())
                    {
                        FChallengeNewManager.Instance.GMSkipLevel(chlgLeftTime);
                    }
                }
            }
        }
        else if (inptStr.StartsWith("##setplayerhp") == true)
        {
            string curString = inptStr.Trim(new char[] { ' ', '\n', '\t' });
            string[] parameters = curString.Split(' ');
            if (parameters.Length == 2)
            {
                int hpValue = 0;
                if (int.TryParse(parameters[1], out hpValue) == true)
                {
                    if (FPlayerController.Instance != null)
                    {
                        FPlayerController.Instance.MyPawn.Health = hpValue;
                    }
                }
            }
        }
    }

    public void OnOpenWebTest()
    {
        MSDK.Instance.openUrl("http://pvp.game.example/ingame/all/index.shtml");
    }

    void OnTestCase_30()
    {       //子弹数翻倍
        FPlayerController pc = FPlayerController.Instance;
        if (pc != null)
        {
            if (pc.DrivenVehicle != null)
            {
                if (pc.DrivenVehicle.weaponManager.currentWeapon != null)
                {
                    pc.DrivenVehicle.weaponManager.currentWeapon.ammoPerCharge += 50;
                }
            }
            else if (pc.MyPawn.weaponManager.currentWeapon != null)
            {
                pc.MyPawn.weaponManager.currentWeapon.ammoPerCharge += 50;
            }
        }
    }

    void OnTestCase_31()
    {     //上弹快
        FPlayerController pc = FPlayerController.Instance;
        if (pc != null)
        {
            if (pc.DrivenVehicle != null)
            {
                if (pc.DrivenVehicle.weaponManager.currentWeapon != null)
                {
                    pc.DrivenVehicle.weaponManager.currentWeapon.reloadTime = 0;
                }
            }
            else if (pc.MyPawn.weaponManager.currentWeapon != null)
            {
                pc.MyPawn.weaponManager.currentWeapon._defaultReloadTime = 0;
                pc.MyPawn.weaponManager.currentWeapon.reloadTime = 0;
            }
        }
    }

    void OnTestCase_32()
    {    //爆头翻倍
        FLevelResult.ModifyHeadShootNum(10);        
    }

    void OnTestCase_33()
    {    //道具翻倍
        foreach (int key in new List<int>(FGlobalPlayerData.Instance.itemCarried.Keys))
        {
            FGlobalPlayerData.Instance.itemCarried[key] = 100;
        }
    }

    void OnTestCase_34()
    {    //射击速度加快
        FPlayerController pc = FPlayerController.Instance;
        if (pc != null)
        {
            if (pc.DrivenVehicle != null)
            {
                if (pc.DrivenVehicle.weaponManager.currentWeapon != null)
                {
                    pc.DrivenVehicle.weaponManager.currentWeapon.fireRate += 10;
                }
            }
            else if (pc.MyPawn.weaponManager.currentWeapon != null)
            {
                pc.MyPawn.weaponManager.currentWeapon.fireRate += 30;
                pc.MyPawn.weaponManager.currentWeapon.RecaculateWeapon();
            }
        }
    }

    void OnTestIngoreGunShake()
    {    //不击退
        FPlayerController pc = FPlayerController.Instance;
        if (pc != null && pc.MyPawn.weaponManager.currentWeapon != null)
        {
            pc.MyPawn.weaponManager.currentWeapon.TestIgnoreGunShake();
        }
    }
    void OnTestIngoreKickback()
    {    //不后座力
        FPlayerController pc = FPlayerController.Instance;
        if (pc != null && pc.MyPawn.weaponManager.currentWeapon != null)
        {
            pc.MyPawn.weaponManager.currentWeapon.TestIgnoreKickback();
        }
    }

    void OnTestCase_35()
    {    //技能无cd
        FPlayerController pc = FPlayerController.Instance;
        if (pc != null)
        {
            FWeaponManager wm = null;
            if (pc.DrivenVehicle != null)
            {
                wm = pc.DrivenVehicle.weaponManager;
            }
            else
            {
                wm = pc.MyPawn.weaponManager;
            }
            for (int i = 0; i < wm.skillRoutineList.Count; i++)
            {
                wm.skillRoutineList[i].coolDown = 0;
            }
        }
    }
    void OnTestCase_36()
    {    //技能值增加500
        FPlayerController pc = FPlayerController.Instance;
        if (pc != null)
        {
            FWeaponManager wm = null;
            if (pc.DrivenVehicle != null)
            {
                wm = pc.DrivenVehicle.weaponManager;
            }
            else
            {
                wm = pc.MyPawn.weaponManager;
            }
            for (int i = 0; i < wm.skillRoutineList.Count; i++)
            {
                wm.skillRoutineList[i].skillValue += 500;
            }
        }
    }
    void OnTestCase_37()
    {           //暴击率修改为100
        FPlayerController pc = FPlayerController.Instance;
        if (pc != null)
        {
            if (pc.DrivenVehicle != null)
            {
                if (pc.DrivenVehicle.weaponManager.currentWeapon != null)
                {
                    pc.DrivenVehicle.weaponManager.currentWeapon.critProbability = 1;
                }
            }
            else if (pc.MyPawn.weaponManager.currentWeapon != null)
            {
                pc.MyPawn.weaponManager.currentWeapon.critProbability = 1;
            }
        }
    }
    void OnTestCase_38()
    {
        Time.timeScale = 2.0f;
    }
    void OnTestCase_39()
    {
        FPawn[] pawns = FindObjectsOfType<FPawn>();
        for (int i = 0; i < pawns.Length; i++)
        {
            pawns[i].AIHitPercent = 0f;
        }
    }
    void OnTestCase_40()
    {
        FPawn[] pawns = FindObjectsOfType<FPawn>();
        for (int i = 0; i < pawns.Length; i++)
        {
            if (pawns[i].weaponManager.currentWeapon != null)
            {
                pawns[i].weaponManager.currentWeapon.damage = 0.0f;
            }
        }
    }
    void OnTestCase_41()
    {
        FPawn[] pawns = FindObjectsOfType<FPawn>();
        for (int i = 0; i < pawns.Length; i++)
        {
            for (int index = 0; index < pawns[i].weaponManager.skillRoutineList.Count; index++)
            {
                pawns[i].weaponManager.skillRoutineList[index].skillValue = 0;
            }
        }
    }

    void OnTestCase_42()
    {
        // 怪物1的伤害+100
        FLansquenetPawn[] pawns = FindObjectsOfType<FLansquenetPawn>();
        for (int i = 0; i < pawns.Length; i++)
        {
            if (pawns[i].weaponManager.currentWeapon != null)
            {
                pawns[i].weaponManager.currentWeapon.damage += 100;
            }
        }
    }

    void OnTestCase_43()
    {
        FGlobalMiscData.Instance.addMoneyTest = 10000;
    }
    void OnTestCase_44()
    {
        FGlobalMiscData.Instance.addScoreTest = 10000;
    }

    void OnTestCase_45()
    {
        FGMManager.Instance.SendGMCmd("##pvejumpnext");
        FDebug.LogForDebug("send ##pvejumpnext");
    }

    void OnTestCase_46()
    {
        FGMManager.Instance.SendGMCmd("##pvekillall");
    }

    void OnClickGodMode()
    {
        FPlayerController player = FPlayerController.Instance;
        if (player != null && player.MyPawn != null && player.MyPawn.maxHealth <= 10000)
        {
            player.MyPawn.maxHealth *= 100;
            player.MyPawn.Health = player.MyPawn.maxHealth;
            if (player.MyWeaponManager != null && player.MyWeaponManager.currentWeapon != null)
            {
                player.MyWeaponManager.currentWeapon.damage *= 100;
            }
        }
        FGMManager.Instance.SendGMCmd("##pvegod");
    }

    void OnClickSucide()
    {
        FGMManager.Instance.SendGMCmd("##pvesucide");
    }

    //------评测需求，输出当前的taskmanager信息...
    void OnPrintTaskMgr()
    {
        if (FTaskManager.Instance != null)
        {
            FFileLogger.Log("=========start");
            FTaskManager.Instance.PrintDebugInfo();
            FFileLogger.Log("=========end");
        }
        else
        {
            Debug.LogError("OnPrintTaskMgr, FTaskManager.Instance == null");
        }
    }

    void OnClickConnectPVP()
    {
        FGameManager.Instance.MatchMsgDispatcher.InGameReconnectMgr.DONT_BEGIN_RECONNECT = false;
        FGameManager.Instance.MatchMsgDispatcher.InGameReconnectMgr.BeginReconnect(FInGameReconnectMgr.RECONNECT_FAIL_ERROR);
    }

    void OnClickDisconnectPVP()
    {
        FGameManager.Instance.MatchMsgDispatcher.InGameReconnectMgr.DONT_BEGIN_RECONNECT = true;
        FMatchGCPConnection.Instance.CloseConnection();
    }
    public void OnButtonNextConnectPVPSvrFail()
    {
    }

    public void OnButtonConnectPVPSvrAlwaryFail()
    {
    }

    void OnTestCase_47()
    {
        FGMManager.Instance.SendGMCmd("##setgmpower 100");
    }

    void OnTestFinishLevelWithTreeStar()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._levelPanel != null)
        {
            FGMManager.Instance.SendGMCmd("##unlocksublevel " + FFrontEndHUD.Instance._levelPanel.curLevID.ToString());

            protocol.LevelScore _score = new protocol.LevelScore();
            _score.chPass = 1;
            _score.chStar = 7;
            _score.iHighScore = 100000;
            _score.iLevelId = FFrontEndHUD.Instance._levelPanel.curLevID;
            FGameRoot.Instance.levelMgr.SetLevelScore(_score);
            FGlobalMiscData.ProgressInfo.MaxPassedLevelID = FFrontEndHUD.Instance._levelPanel.curLevID;
            // 为了重刷关卡界面的锁页显示
            FFrontEndHUD.Instance._levelPanel.RefreshData();
        }
    }

    void OnChlgLevel22()
    {
        FGMManager.Instance.SendGMCmd("##setchlgprocess 22");
    }

    void OnChlgLevel28()
    {
        FGMManager.Instance.SendGMCmd("##setchlgprocess 28");
    }

    void ToggleAI()
    {
        var aiControllers = FindObjectsOfType<FAIController>();
        for (int i = 0; i < aiControllers.Length; i++)
        {
            if (aiControllers[i].enabled)
            {
                aiControllers[i].ToggleAI();
            }
        }
    }

    void OnShowMonoMemSize()
    {
        if (monoSizeLabel != null)
        {
            float used = FGMManager.Instance.MonoGcGetUsedSize() / (1024.0f * 1024.0f);
            float heapSize = FGMManager.Instance.MonoGcGetHeapSize() / (1024.0f * 1024.0f);
            string str = string.Format("Mono({0}M/{1}M)", used.ToString("0.0"), heapSize.ToString("0.0"));
            FFileLogger.Log(str);
            monoSizeLabel.text = str;
        }
    }

    void AutoTestChlg()
    {
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FChallengeNewManager.Instance.IsAutoTestMode = true;
            FChallengeNewManager.Instance.BotAliveMaxTime = 60;
        }
    }
    //-----------------------------  武器穿透 射击测试目标 开始-------------------------------
    protected FWeaponTargetTest targetTest = null;
    /// <summary>
    /// 设置射击目标点数为3
    /// </summary>
    public void TestThreeShot()
    {

        if (targetTest)
        {
            targetTest.SetTestShotCount(3);
        }
        if (labelCount)
        {
            labelCount.text = 3.ToString();
        }

    }

    /// <summary>
    /// 设置射击目标点数为6
    /// </summary>
    public void TestSixShot()
    {
        if (targetTest)
        {
            targetTest.SetTestShotCount(6);
        }
        if (labelCount)
        {
            labelCount.text = 6.ToString();
        }
    }

    /// <summary>
    ///  设置射击目标点数为9
    /// </summary>
    public void TesNineShot()
    {
        if (targetTest)
        {
            targetTest.SetTestShotCount(9);
        }
        if (labelCount)
        {
            labelCount.text = 9.ToString();
        }
    }

    /// <summary>
    /// 设置射击目标点数为30
    /// </summary>
    public void TestAllShot()
    {
        if (targetTest)
        {
            targetTest.SetTestShotCount(30);
        }
        if (labelCount)
        {
            labelCount.text = 30.ToString();
        }
    }

    /// <summary>
    ///点击按钮生成射击目标
    /// </summary>
    public void OnTestWeaponTarget()
    {
        if (FGlobalMiscData.Instance.gameState != JalvoLiaState.GameInner)
            return;
        if (FPlayerController.Instance == null)
            return;
        //为了方便测试的生成对象的数量!
        if (targetTest == null)
        {
            FLoadReq req = FResourceMgr.CreateLoadReq("$(Resources)prefabs/BOT/ShootTarget01", ELoadResType.Default);
            FResourceMgr.Instance.Load(req);
            if (req == null || req.asset == null)
                return;
            GameObject go = GameObject.Instantiate(req.asset) as GameObject;
            go.transform.parent = this.transform;

            //要瞄准已经阻挡后面的目标,防止目标阻挡了后面子弹穿透性传递
            Vector3 pos = Vector3.zero;
            if (FPlayerController.Instance.CurBunker)
            {
                pos = FPlayerController.Instance.CurBunker.GetCoverPosition();
                go.transform.localEulerAngles = new Vector3(0, FPlayerController.Instance.CurBunker.CameraYaw, 0);
                pos += 10f * Camera.main.transform.forward.normalized;
                go.transform.position = pos;
                go.transform.parent = null;
            }
            else
            {
                pos = FPlayerController.Instance.transform.position;
            }

            FTaskLevel taskLevel = FGameManager.Instance.GameLevel as FTaskLevel;
            if (taskLevel != null)
            {
                taskLevel.KillAll();
                taskLevel.enabled = false;
            }

            targetTest = go.GetComponentInChildren<FWeaponTargetTest>();

            //每次射击完成后面要刷新最后的射击结果进度和分数!
            if (targetTest)
            {
                targetTest.resultShowPanel = this;
            }
        }
        //设的目标武器
        targetTest.SetWeaponTarget(FPlayerController.Instance.MyWeaponManager.currentWeapon);
        FPlayerController.Instance.MyWeaponManager.currentWeapon.targetBulletTraceTest = targetTest;
    }


    /// <summary>
    /// 显示射击测试目标结果
    /// </summary>
    /// <param name="testCount"></param>
    /// <param name="score"></param>
    public void ShowTestRes(int testCount, float score,int times)
    {
        if (labelCount)
        {
            labelCount.text = testCount.ToString()+"("+times+")";
        }
        if (labelScore)
        {
            labelScore.text = score.ToString("F3");
        }
    }
    //-----------------------------武器穿透 射击测试目标 结束---------------------------------
}

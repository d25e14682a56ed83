/*
 * Chooses a graphics quality tier (LOW, MIDDLE, HIGH) for the device and pushes it to Unity
 * quality settings, scene LOD, the player vehicle's materials, bloom, fog, scene effects and the
 * physics step. It also holds debug toggles for visibility, resolution and damage. Init records
 * the startup resolution, then computes the tier from the Performance ranks and from device-name
 * overrides. ForceSetGraphicLevel is the only place that writes _graphicLevel, and it applies the
 * tier to scene, vehicle and misc settings; SetGraphicLevel skips it when the tier is unchanged.
 * The tier read back through GetGraphicLevel also drives SetEffectQualityRecursively. All state is
 * static, so every caller shares one tier and one set of toggles.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// 游戏系统画质调整脚本
/// </summary>
public class FSystemSetting
{
    #region 显卡类型判断，强制特定设备画质
    /// <summary>
    /// 计算所得显卡画质等级
    /// </summary>
    public static EGraphicLevel CalcGraphicLevel { get; private set; }

    /// <summary>
    /// Tier actually applied. It stays INVALID until the first ForceSetGraphicLevel and may differ
    /// from CalcGraphicLevel after the tier is changed.
    /// </summary>
    private static EGraphicLevel _graphicLevel = EGraphicLevel.INVALID;
    /// <summary>
    /// 初始化系统设置，以及画质设置
    /// </summary>
    public static void Init()
    {
        // The startup resolution is kept so SetResolution can switch back from 640x480.
        defaultRes = Screen.currentResolution;
        bDisableAllDamage = false;
        // isInited must be set before CalculateRankLevel. That path reaches SetMiscGrapicLevel,
        // which calls Init whenever isInited is false, so reversing the order would recurse
        // without end.
        isInited = true;

        //计算显卡画质等级
        CalculateRankLevel();
    }

    /// <summary>
    /// 设置目标渲染帧率
    /// </summary>
    /// <param name="frameRate"></param>
    public static void SetTargetFrameRate(int frameRate)
    {
        Application.targetFrameRate = frameRate;
    }

    /// <summary>
    /// 计算显卡画质等级
    /// </summary>
    private static void CalculateRankLevel()
    {
        // The tier starts from the overall rank: 4000 or less gives LOW, 4001 to 6000 gives
        // MIDDLE, and above 6000 stays HIGH. For example, a rank of 5000 yields MIDDLE before any
        // override below.
        EGraphicLevel graphicLevel = EGraphicLevel.HIGH;
        int rankLevel = Performance.defaultPerformance.getRank();
        if (rankLevel <= 4000)
        {
            graphicLevel = EGraphicLevel.LOW;
        }
        else if (rankLevel <= 6000)
        {
            graphicLevel = EGraphicLevel.MIDDLE;
        }

        //判断显卡类型，强制特定显卡画质
        if (SystemInfo.graphicsDeviceName.IndexOf("Immersion.16") != -1
            || SystemInfo.graphicsDeviceName.IndexOf("Imagination PowerVR SGX531") != -1
            || SystemInfo.graphicsDeviceName.IndexOf("PowerVR SGX 531") != -1
            || SystemInfo.graphicsDeviceName.IndexOf("PowerVR SGX 540") != -1)
        {
            // The listed GPU names force LOW whatever the rank. Only when none of them matches are
            // the Xiaomi model and sub-rank checks reached.
            graphicLevel = EGraphicLevel.LOW;
        }
        else if (SystemInfo.deviceModel.IndexOf("Xiaomi") != -1)
        {
            if (SystemInfo.deviceModel.IndexOf("Xiaomi MI 3") != -1 ||
                SystemInfo.deviceModel.IndexOf("Xiaomi MI 4") != -1 ||
                SystemInfo.deviceModel.IndexOf("Xiaomi MI 5") != -1)
            {
                // Xiaomi MI 3, MI 4 and MI 5 models get MIDDLE even when the rank alone would give
                // HIGH or LOW; any other Xiaomi model gets LOW.
                graphicLevel = EGraphicLevel.MIDDLE;
            }
            else
            {
                graphicLevel = EGraphicLevel.LOW;
            }
        }
        else if (Performance.defaultPerformance.cpuRank < 3000 ||
            Performance.defaultPerformance.randerRank < 1200 ||
            Performance.defaultPerformance.romRank < 1024)
        {
            // Any single weak sub-rank (CPU under 3000, render under 1200, memory under 1024)
            // drops the tier to LOW.
            graphicLevel = EGraphicLevel.LOW;
        }

        //记录理论计算的显卡类型
        CalcGraphicLevel = graphicLevel;

        //设置画质
        QualitySettings.SetQualityLevel((int)graphicLevel);
        // CalcGraphicLevel keeps the computed tier, while ForceSetGraphicLevel stores it in
        // _graphicLevel and applies it.
        ForceSetGraphicLevel(graphicLevel);

        FFileLogger.Log("RankLevel:" + graphicLevel);
    }

    /// <summary>
    /// 获取显卡画质等级
    /// </summary>
    /// <returns></returns>
    public static EGraphicLevel GetGraphicLevel()
    {
        return _graphicLevel;
    }

    /// <summary>
    /// 是否为低端机型
    /// </summary>
    /// <returns></returns>
    public static bool IsLowLevelMachine()
    {
        return _graphicLevel == EGraphicLevel.LOW;
    }

    /// <summary>
    /// 是否为中端机型
    /// </summary>
    /// <returns></returns>
    public static bool IsMiddleLevelMachine()
    {
        return _graphicLevel == EGraphicLevel.MIDDLE;
    }

    /// <summary>
    /// 内存是否不足
    /// </summary>
    /// <returns></returns>
    public static bool IsLowMemory()
    {
        // Uses the same memory rank as CalculateRankLevel but a lower cut-off: a rank of 768 or
        // less counts as low memory.
        return Performance.defaultPerformance.romRank <= 768;
    }

    /// <summary>
    /// 设置图像质量
    /// </summary>
    /// <param name="lv"></param>
    public static void SetGraphicLevel(EGraphicLevel lv)
    {
        // Settings are reapplied only when the tier changes, so a call with the current tier does
        // nothing. ForceSetGraphicLevel reapplies regardless.
        if (_graphicLevel != lv)
        {
            ForceSetGraphicLevel(lv);
        }
    }

    /// <summary>
    /// 强制设置图像质量
    /// </summary>
    /// <param name="lv"></param>
    public static void ForceSetGraphicLevel(EGraphicLevel lv)
    {
        // The tier is cast to int and also used as the Unity quality-level index.
        _graphicLevel = lv;
        QualitySettings.SetQualityLevel((int)lv);
        SetSceneGrapicLevel(lv);
        SetPlayerVehicleGrapicLevel(lv);
        SetMiscGrapicLevel(lv);
    }

    /// <summary>
    /// 设置场景画质
    /// </summary>
    /// <param name="lv"></param>
    public static void SetSceneGrapicLevel(EGraphicLevel lv)
    {
        GameObject obj = GameObject.Find("_SceneLOD");
        if (obj)
        {
            // Scene LOD is refreshed through the FSceneLOD on the object named _SceneLOD, and lv
            // itself is not passed on. A missing object is logged as an error.
            FSceneLOD sceneLOD = obj.GetComponent<FSceneLOD>();
            if (sceneLOD)
            {
                sceneLOD.ChangeSceneLOD();
            }
        }
        else
        {
            FDebug.LogError("FSystemSetting:SetSceneGrapicLevel\t");
        }
    }

    /// <summary>
    /// 设置Avatar贴图精度
    /// </summary>
    /// <param name="lv"></param>
    public static void SetAvatarGrapicLevel(EGraphicLevel lv)
    {
        //非vehicle模式，不做修改
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            return;
        }
        //_playerController
        if (FPlayerController.Instance == null)
        {
            return;
        }
        //_playerAvatarObject
        GameObject obj = FPlayerController.Instance.gameObject;
        SkinnedMeshRenderer smr = null;
        // The search stops at the renderer named Soldier_Model. If no renderer has that name, smr
        // is left as the last renderer found; only an empty array leaves it null.
        SkinnedMeshRenderer[] meshes = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < meshes.Length; ++i)
        {
            smr = meshes[i];
            if (smr != null && smr.gameObject.name == "Soldier_Model")
            {
                break;
            }
        }
        
        if (smr == null)
        {
            FDebug.LogError("FPlayerController:GetAvatarRoot\tsmr == null");
            return;
        }

        string avatarMatPath = null;
        // Each tier maps to a material path stored under its own FDefaultValues key: LOW, MIDDLE
        // and HIGH use the 03, 02 and 01 keys.
        switch (lv)
        {
            case EGraphicLevel.LOW:
                avatarMatPath = FDefaultValues.Instance.GetString("fk_ch_man03");
                break;
            case EGraphicLevel.MIDDLE:
                avatarMatPath = FDefaultValues.Instance.GetString("fk_ch_man02");
                break;
            case EGraphicLevel.HIGH:
                avatarMatPath = FDefaultValues.Instance.GetString("fk_ch_man01");
                break;
            default:
                break;
        }
        FLoadReq request = FResourceMgr.CreateLoadReq(avatarMatPath);
        FResourceMgr.Instance.Load(request, false);
        // The material is applied only when request.asset is set once Load returns; otherwise the
        // renderer keeps its current material.
        if (request != null
           && request.asset != null)
        {
            smr.sharedMaterial = request.asset as Material;
        }
    }

    /// <summary>
    /// 设置玩家载具贴图精度
    /// </summary>
    /// <param name="lv"></param>
    public static void SetPlayerVehicleGrapicLevel(EGraphicLevel lv)
    {
        // Works only on an object named Hummer_Player. If that object or its skinned renderers are
        // missing, nothing changes.
        GameObject obj = GameObject.Find("Hummer_Player");
        if (obj == null)
        {
            return;
        }
        SkinnedMeshRenderer[] smrs = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (smrs.Length <= 0)
        {
            return;
        }
        string vehicleMatPath = null;
        switch (lv)
        {
            case EGraphicLevel.LOW:
                vehicleMatPath = FDefaultValues.Instance.GetString("vh_gun01_L3");
                break;
            case EGraphicLevel.MIDDLE:
                vehicleMatPath = FDefaultValues.Instance.GetString("vh_gun01_L2");
                break;
            case EGraphicLevel.HIGH:
                vehicleMatPath = FDefaultValues.Instance.GetString("vh_gun01_L1");
                break;
            default:
                break;
        }
        FLoadReq request = FResourceMgr.CreateLoadReq(vehicleMatPath);
        FResourceMgr.Instance.Load(request, false);
        if (request != null
        && request.asset != null)
        {
            // Every skinned renderer under the vehicle gets the same shared material.
            for (int i = 0; i < smrs.Length; ++i)
            {
                smrs[i].sharedMaterial = request.asset as Material;
            }
        }
    }

    /// <summary>
    /// 设置其他
    /// </summary>
    /// <param name="lv"></param>
    public static void SetMiscGrapicLevel(EGraphicLevel lv)
    {
        // This can run before Init when a tier is set directly. Init then computes and applies the
        // device tier, which also overwrites _graphicLevel, before this method applies the misc
        // settings for lv.
        if (!isInited)
        {
            Init();
        }
        // A fixedDeltaTime of 0.067 runs physics at about 15 steps a second on LOW, against about
        // 30 at 0.033 on MIDDLE and HIGH. Bloom is switched off at every tier.
        switch (lv)
        {
            case EGraphicLevel.LOW:
                SetBloomVisibility(false);
                SetFogVisibility(true);
                SetSceneFXVisibility(false);
                Time.fixedDeltaTime = 0.067f;
                break;
            case EGraphicLevel.MIDDLE:
                SetBloomVisibility(false);
                SetFogVisibility(true);
                SetSceneFXVisibility(false);
                Time.fixedDeltaTime = 0.033f;
                break;
            case EGraphicLevel.HIGH:
                // HIGH differs from MIDDLE only in turning scene effects on.
                SetFogVisibility(true);
                SetSceneFXVisibility(true);
                Time.fixedDeltaTime = 0.033f;
                SetBloomVisibility(false);
                break;
            default:
                break;
        }
    }

    #endregion

    #region 隐藏和显示功能
    /// <summary>
    /// 设置玩家显示隐藏状态
    /// </summary>
    /// <param name="enable"></param>
    public static void SetAvatarVisibility(bool enable)
    {
        ////mapObjectList
        FMatchMsgDispatcher matchMsgDispatcher = FGameManager.Instance.MatchMsgDispatcher;
        // Players listed by the match dispatcher are switched first, then AI pawns, then the local
        // player. A missing pawn or renderer ends the whole call and leaves the remaining entries
        // unchanged.
        ushort[] playerIDList = matchMsgDispatcher.PlayerIDList;
        if (playerIDList != null)
        {
            for (int i = 0, playerIDListLen = playerIDList.Length; i < playerIDListLen; ++i)
            {
                FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(playerIDList[i]);
                if (null == pawn)
                {
                    FFileLogger.LogError(string.Format("FSystemSetting::SetAvatarVisibility\tplayerIDList null == pawn, charactorId:{0}", playerIDList[i]));
                    return;
                }
                // Only the first skinned renderer found under each pawn is toggled.
                SkinnedMeshRenderer smr = pawn.GetComponentInChildren<SkinnedMeshRenderer>();
                if (smr == null)
                {
                    FDebug.LogWarning("FPlayerController::SetAvatarVisibility\t");
                    return;
                }
                smr.enabled = enable;
            }
        }
        ////aiList
        List<ushort> aiIDList = matchMsgDispatcher.AIManager.AIIDList;
        if (aiIDList != null)
        {
            for (int i = 0, aiIDListLen = aiIDList.Count; i < aiIDListLen; ++i)
            {
                FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(aiIDList[i]);
                if (null == pawn)
                {
                    FFileLogger.LogError(string.Format("FSystemSetting::SetAvatarVisibility\taiIDList null == pawn, charactorId:{0}", aiIDList[i]));
                    return;
                }
                SkinnedMeshRenderer smr = pawn.GetComponentInChildren<SkinnedMeshRenderer>();
                if (smr == null)
                {
                    FDebug.LogWarning("FPlayerController::SetAvatarVisibility\t");
                    return;
                }
                smr.enabled = enable;
            }
        }
        /////mainplayer
        SkinnedMeshRenderer mainSMR = FPlayerController.Instance.GetComponentInChildren<SkinnedMeshRenderer>();
        if (mainSMR == null)
        {
            FDebug.LogWarning("FPlayerController::SetAvatarVisibility\t");
            return;
        }
        mainSMR.enabled = enable;

    }

    /// <summary>
    /// Toggles every MeshRenderer under the local player controller, not only weapon meshes.
    /// </summary>
    public static void SetWeaponVisibility(bool enable)
    {
        if (FPlayerController.Instance == null)
        {
            return;
        }
        MeshRenderer[] mrs = FPlayerController.Instance.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < mrs.Length; ++i)
        {
            mrs[i].enabled = enable;
        }
    }

    /// <summary>
    /// 设置NPC显示隐藏状态
    /// </summary>
    /// <param name="enable"></param>
    public static void SetNPCVisibility(bool enable)
    {
        SkinnedMeshRenderer smr;
        MeshRenderer mr;
        GameObject[] botAvatars = GameObject.FindGameObjectsWithTag("Bot");
        for (int i = 0; i < botAvatars.Length; ++i)
        {
            // Each Bot-tagged object must have both a skinned renderer and a mesh renderer among
            // its children; only the first of each is toggled.
            smr = botAvatars[i].GetComponentInChildren<SkinnedMeshRenderer>();
            smr.enabled = enable;
            //NPC武器
            mr = botAvatars[i].GetComponentInChildren<MeshRenderer>();
            mr.enabled = enable;
        }
    }

    /// <summary>
    /// 设置场景对象显示隐藏状态
    /// </summary>
    /// <param name="enable"></param>
    public static void SetSceneVisibility(bool enable, List<GameObject> sceneObjectList)
    {
        for (int i = 0, sceneObjectListLen = sceneObjectList.Count; i < sceneObjectListLen; ++i)
        {
            // Objects are activated or deactivated entirely, not just their renderers.
            sceneObjectList[i].SetActive(enable);
        }
    }

    /// <summary>
    /// 设置对HOD UI的相关显示状态
    /// </summary>
    /// <param name="enable"></param>
    public static void SetHUDVisibility(bool enable)
    {
        if (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null)
        {
            return;
        }

        FPlayerController.Instance.myHUD.SetHUDVisible(enable);
    }

    static bool isResolutionChanged = false;
    static Resolution defaultRes;
    /// <summary>
    /// 更改分辨率
    /// </summary>
    public static void SetResolution()
    {
        // Each call flips between 640x480 and the resolution recorded by Init, always full screen:
        // the first call goes to 640x480 and the second goes back.
        isResolutionChanged = !isResolutionChanged;
        int width = defaultRes.width;
        int height = defaultRes.height;
        if (isResolutionChanged)
        {
            width = 640;
            height = 480;
        }
        else
        {
            width = defaultRes.width;
            height = defaultRes.height;
        }

        Screen.SetResolution(width, height, true);
    }

    /// <summary>
    /// 设置特效对象显示隐藏状态
    /// </summary>
    /// <param name="enable"></param>
    public static void SetEffectVisibility(bool enable)
    {
        // Whatever enable is, this also flips bDisableAllDamage, the flag read by
        // IsIgnoreAllDamage, DisableAllDamage and EnableAllDamage.
        bDisableAllDamage = !bDisableAllDamage;

        // Effects are looked up only under the object named _DefaultPool. Mesh, line and particle
        // renderers are toggled while the objects themselves stay active.
        GameObject effectPrefab = GameObject.Find("_DefaultPool");
        if (effectPrefab == null)
        {
            FDebug.LogWarning("FPlayerController::SetEffectVisibility\t");
            return;
        }
        MeshRenderer[] mrs = effectPrefab.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < mrs.Length; ++i)
        {
            mrs[i].enabled = enable;
        }
        LineRenderer[] lrs = effectPrefab.GetComponentsInChildren<LineRenderer>();
        for (int i = 0; i < lrs.Length; ++i)
        {
            lrs[i].enabled = enable;
        }
        ParticleSystem[] pss = effectPrefab.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; ++i)
        {
            pss[i].renderer.enabled = enable;
        }
    }

    public static void SetBloomVisibility(bool enable)
    {
        if (Camera.main)
        {
            // If the main camera or its bloom component is missing, the call does nothing.
            BloomAndLensFlares bal = Camera.main.GetComponentInChildren<BloomAndLensFlares>();
            if (bal)
            {
                bal.enabled = enable;
            }
        }
    }

    public static void SetFogVisibility(bool enable)
    {
        RenderSettings.fog = (enable);
    }

    public static void SetSceneFXVisibility(bool enable)
    {
        // Only MeshRenderers under SceneFX-tagged objects are toggled.
        GameObject[] sceneFXObjs = GameObject.FindGameObjectsWithTag("SceneFX");
        MeshRenderer[] mrs;
        for (int i = 0; i < sceneFXObjs.Length; ++i)
        {
            mrs = sceneFXObjs[i].GetComponentsInChildren<MeshRenderer>();
            for (int j = 0; j < mrs.Length; ++j)
            {
                mrs[j].enabled = enable;
            }
        }
    }

    public static void SetEffectQualityRecursively(GameObject go)
    {
        int childCount = go.transform.childCount;
        bool lod1;
        bool lod2;
        GameObject child;
        for (int i = 0; i < childCount; ++i)
        {
            child = go.transform.GetChild(i).gameObject;

            lod1 = child.name.Contains("Lod1");
            lod2 = child.name.Contains("Lod2");

            // Visibility comes from the child's name and the current tier: HIGH shows every child,
            // MIDDLE only names containing Lod1 or Lod2, and LOW only Lod2. For example, a child
            // named FX_Lod1 shows on MIDDLE but hides on LOW.
            switch (GetGraphicLevel())
            {
                case EGraphicLevel.HIGH:
                    child.SetActive(true);
                    break;
                case EGraphicLevel.MIDDLE:
                    child.SetActive(lod1 || lod2);
                    break;
                case EGraphicLevel.LOW:
                    child.SetActive(lod2);
                    break;
                default:
                    break;
            }

            // Recursion continues into every child, including ones just deactivated, so each
            // descendant is judged by its own name. An INVALID tier leaves active states
            // unchanged.
            SetEffectQualityRecursively(child);
        }
    }
    #endregion

    #region 忽略所有伤害(目前测试用)
    public static void DisableAllDamage()
    {
        // The flag makes the invincibility call happen only on a change, so repeated
        // DisableAllDamage calls set the cut-scene reason once.
        if (!bDisableAllDamage)
        {
            SetPlayerCutSenceInvincible(true, EInvincibleReason.INVINCIBLE_REASON_CUT_SENCE);
        }
        bDisableAllDamage = true;
    }
    public static void EnableAllDamage()
    {
        if (bDisableAllDamage)
        {
            SetPlayerCutSenceInvincible(false, EInvincibleReason.INVINCIBLE_REASON_CUT_SENCE);
        }
        bDisableAllDamage = false;
    }
    public static bool IsIgnoreAllDamage()
    {
        return bDisableAllDamage;
    }

    /// <summary>
    /// Pass-through to the shared FGlobalMiscData value.
    /// </summary>
    public static float MoveInputFactor
    {
        get
        { return FGlobalMiscData.MoveInputFactor; }
        set
        { FGlobalMiscData.MoveInputFactor = value; }
    }

    public static float CameraUpSpeed
    {
        get { return FGlobalMiscData.CameraUpSpeed; }
        set { FGlobalMiscData.CameraUpSpeed = value; }
    }

    /// <summary>
    /// Does nothing without a player controller, or when its pawn is not an FPlayerPawn.
    /// </summary>
    private static void SetPlayerCutSenceInvincible(bool bInvincible, EInvincibleReason reason)
    {
        FPlayerController playerController = FPlayerController.Instance;
        if (playerController != null)
        {
            if (playerController.MyPawn != null)
            {
                FPlayerPawn pawn = playerController.MyPawn as FPlayerPawn;
                if (pawn != null)
                {
                    if (bInvincible)
                    {
                        pawn.SetCutSenseInvincible(reason);
                    }
                    else
                    {
                        pawn.ClearCutSenseInvincible(reason);
                    }
                }
            }
        }
    }
    #endregion

    #region 判断图像等级
    /// <summary>
    /// Scans the mobile info table for a record whose device name equals graphicDeviceName exactly.
    /// The first match sets graphicLevel from its nLevel and returns true.
    /// </summary>
    public static bool GetMobileGraphicDeviceLevel(string graphicDeviceName, ref EGraphicLevel graphicLevel)
    {
        int count = FTableMgr.Instance.ResMobileInfoTable.Count;
        ResMobileInfo data = null;
        string name = string.Empty;
        for (int i = 0; i < count; ++i)
        {
            data = FTableMgr.Instance.ResMobileInfoTable.GetRecord(i);
            if (data == null)
            {
                continue;
            }
            name = FTableMgr.BytesToString(ref data.stData.szGraphicDeviceName);
            if (name.Equals(graphicDeviceName))
            {
                graphicLevel = (EGraphicLevel)data.stData.nLevel;
                return true;
            }
        }

        // With no match the method returns false, and graphicLevel keeps the caller's value unless
        // it was INVALID, in which case it becomes LOW.
        if (graphicLevel == EGraphicLevel.INVALID)
        {
            graphicLevel = EGraphicLevel.LOW;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// isInited makes SetMiscGrapicLevel run Init first. bDisableAllDamage backs the damage toggles
    /// and is reset by Init.
    /// </summary>
    private static bool isInited = false;
    private static bool bDisableAllDamage = false;
}

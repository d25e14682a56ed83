/*
 * Builds front-end UI panels from prefabs under this object and keeps the number of loaded panels
 * within a limit. Awake fills a class-name-to-prefab table from the front UI config records, sets
 * the limit from the device rank, and pre-creates panels by their preload flag or because they are
 * the first panel to show after leaving a game. All creation goes through the private
 * CreatePanelFromPrefab, which reuses an existing child of the same name, evicts older inactive
 * queued panels, then instantiates. Only panels created with addToQueue are tracked in
 * loadedUIList, so only they can later be evicted or unloaded through OnUnloadUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FFrontEndUILoader : MonoBehaviour
{
    /// <summary>
    /// Entry in the eviction queue pairing a configured class name with its live instance.
    /// </summary>
    public struct LoadedUI
    {
        public string className;
        public GameObject instance;
    }

    /// <summary>
    /// Config row per class name; preload 1 creates it untracked at start, 2 creates it tracked at
    /// start unless memory is low.
    /// </summary>
    public struct UIInfo
    {
        public string prefabPath;
        public byte preload;
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before Awake runs and after this
    /// loader is destroyed.
    /// </summary>
    static FFrontEndUILoader mInstance = null;
    Dictionary<string, UIInfo> uiInfos = new Dictionary<string, UIInfo>();
    /// <summary>
    /// Newest panels are added at the front, so walking from Last visits the oldest first.
    /// </summary>
    LinkedList<LoadedUI> loadedUIList = new LinkedList<LoadedUI>();
    /// <summary>
    /// Overwritten in Awake by the device rank; 10 only holds until then.
    /// </summary>
    int maxUICount = 10;

    public static FFrontEndUILoader Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Must run before any load call, since uiInfos is empty and the limit unset until this
    /// finishes.
    /// </summary>
    void Awake()
    {
        mInstance = this;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        bool isLowMemory = FSystemSetting.IsLowMemory();

        // Rank thresholds pick both the panel limit and the low-memory flag, replacing the value
        // from FSystemSetting; for example a rank of 1000 gives a limit of 9 and counts as low
        // memory.
        if (Performance.defaultPerformance.romRank <= 768)
        {
            isLowMemory = true;
            maxUICount = 5;
        }
        else if (Performance.defaultPerformance.romRank <= 1024)
        {
            isLowMemory = true;
            maxUICount = 9;
        }
        else if (Performance.defaultPerformance.romRank <= 2048)
        {
            isLowMemory = false;
            maxUICount = 15;
        }
        else
        {
            isLowMemory = false;
            maxUICount = 30;
        }

        RecordTable<tdrStruct.ResFrontUICfg> resFrontUITable = FTableMgr.Instance.frontUIcfg;
        for (int i = 0; i < resFrontUITable.Count; i++)
        {
            tdrStruct.ResFrontUICfg ui = resFrontUITable.GetRecord(i);
            if (ui == null) continue;

            UIInfo info = new UIInfo();
            string className = FTableMgr.BytesToString(ref ui.szClassName);
            info.prefabPath = FTableMgr.BytesToString(ref ui.szPrefabPath);
            info.preload = ui.bPreLoad;

            // Dictionary.Add throws on a repeated class name, so each config row must name a
            // distinct class.
            uiInfos.Add(className, info);
        }

        String firstDisplayPanelName = GetFirstDisplayPanelName();
        foreach (KeyValuePair<string, UIInfo> pair in uiInfos)
        {
            if (pair.Value.preload == 1)
            {
                // Preload 1 panels are not queued, so they are never evicted and OnUnloadUI cannot
                // find them.
                CreatePanelFromPrefab(pair.Value, pair.Key, false);
            }
            else if (pair.Value.preload == 2 && !isLowMemory)
            {
                CreatePanelFromPrefab(pair.Value, pair.Key, true);
            }
            else if (pair.Key == firstDisplayPanelName)
            {
                CreatePanelFromPrefab(pair.Value, pair.Key, true);
            }
        }

        // Without a network connection, role data is faked so the front end can still start.
        if (!LoginControl.NET_TOGGLE)
        {
            FDebug.LogWarning("Net Connect failed, MakeFakeRoleEnterData ");
            StorageModule.Instance.MakeFakeRoleEnterData();
        }
    }

    void OnDestroy()
    {
        mInstance = null;
        uiInfos.Clear();
    }

    /// <summary>
    /// Looks up the panel by the full type name of T, so the config class name must match that
    /// string.
    /// </summary>
    public void LoadFrontEndPrefab<T>() where T : MonoBehaviour
    {
        string className = typeof(T).ToString();
        if (uiInfos.ContainsKey(className))
        {
            CreatePanelFromPrefab(uiInfos[className], className, true);
        }
        else
        {
            FDebug.Log("FFrontEndUILoader LoadFrontEndPrefab failed: " + className);
        }
    }

    /// <summary>
    /// Returns the existing child if one is present; otherwise the indexer on uiInfos throws for a
    /// class name that is not configured. Null comes back when the prefab failed to load.
    /// </summary>
    public GameObject CreatePanelFromPrefab(string className, bool addToQueue)
    {
        Transform trans = transform.FindChild(className);
        if (trans != null)
        {
            return trans.gameObject;
        }

        CreatePanelFromPrefab(uiInfos[className], className, addToQueue);
        trans = transform.FindChild(className);
        if (trans != null)
        {
            return trans.gameObject;
        }

        FFileLogger.LogError("Create UI failed, classname=" + className);
        return null;
    }

    void CreatePanelFromPrefab(UIInfo info, string className, bool addToQueue)
    {
        // Children are named by class name, so a name match means the panel is already built and
        // nothing is queued again.
        if (transform.FindChild(className) != null)
        {
            FDebug.Log("FFrontEndUILoader: " + className + " is existed");
            return;
        }

        // Trimming starts only once the queue is above the limit; with a limit of 5 and 6 queued
        // panels it removes one inactive panel, then the new one makes 6 again.
        if (loadedUIList.Count > maxUICount)
        {
            LinkedListNode<LoadedUI> node;
            LinkedListNode<LoadedUI> ptr = loadedUIList.Last;
            // Active panels are skipped, so if every queued panel is visible the queue stays over
            // the limit.
            while (ptr != null && loadedUIList.Count > maxUICount)
            {
                LoadedUI ui = ptr.Value;
                // An entry whose object was destroyed elsewhere is dropped without counting as an
                // unload.
                if (ui.instance == null)
                {
                    FDebug.LogWarning("Remove UI className=" + ui.className + ", ui.instance is null!");
                    node = ptr;
                    // The pointer moves to Previous before the node is removed, keeping the walk
                    // valid after removal.
                    ptr = ptr.Previous;
                    loadedUIList.Remove(node);
                }
                else if (!ui.instance.activeSelf)
                {
                    FDebug.LogWarning("Remove UI className=" + ui.className + ", ui.instance=" + ui.instance);
                    FDebug.Log("FFrontEndUILoader unload ui:" + ui.instance.name);
                    GameObject.DestroyImmediate(ui.instance);
                    node = ptr;
                    ptr = ptr.Previous;
                    loadedUIList.Remove(node);
                }
                else
                {
                    ptr = ptr.Previous;
                }
            }
        }

        // Runs before every load, including when nothing was evicted.
        FGameRoot.UnloadUnusedAssets();

        FLoadReq request = FResourceMgr.CreateLoadReq(info.prefabPath, ELoadResType.Default, null, null);
        FResourceMgr.Instance.Load(request, false);
        if (request == null || request.asset == null)
        {
            FDebug.LogError("FFrontEndUILoader invalid prefab Path:" + info.prefabPath);
            return;
        }

        GameObject prefabGO = request.asset as GameObject;
        GameObject instance = GameObject.Instantiate(prefabGO);
        // Naming the instance by class name is what the FindChild checks rely on to detect an
        // existing panel.
        instance.name = className;
        instance.transform.parent = transform;
        instance.transform.localScale = Vector3.one;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localEulerAngles = prefabGO.transform.localEulerAngles;

        // The prefab's own UIRoot is stripped so the instance sits as a plain child of this
        // loader.
        UIRoot root = instance.GetComponent<UIRoot>();
        if (root != null)
        {
            GameObject.DestroyImmediate(root, true);
        }

        if (addToQueue)
        {
            LoadedUI ui = new LoadedUI();
            ui.className = className;
            ui.instance = instance;
            loadedUIList.AddFirst(ui);
        }
    }

    /// <summary>
    /// Only queued panels are found and destroyed; an object not in the queue is left alone, yet
    /// the asset unload below still runs when forced or low on memory.
    /// </summary>
    public void OnUnloadUI(GameObject ui, bool forceUnload = false)
    {
        for (LinkedListNode<LoadedUI> ptr = loadedUIList.Last; ptr != null; ptr = ptr.Previous)
        {
            if (ptr.Value.instance == ui)
            {
                FDebug.Log("FFrontEndUILoader unload ui:" + ptr.Value.instance.name);
                GameObject.DestroyImmediate(ptr.Value.instance);
                loadedUIList.Remove(ptr);
                break;
            }
        }

        if (forceUnload || FSystemSetting.IsLowMemory())
        {
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Maps how the player last left a game to the panel to show first; the four challenge cases
    /// choose between two panels by IsChlgNormal. None, ReturnToLogin and OpenRanking keep
    /// "invalid", and an unknown type logs an error and keeps it too.
    /// </summary>
    String GetFirstDisplayPanelName()
    {
        string firstDisplayPanelName = "invalid";
        switch (FGlobalMiscData.Instance.ExitGameType)
        {
            case EExitGameType.None:
            case EExitGameType.ReturnToLogin:
                break;
            case EExitGameType.UpgradeLansquenet:
                firstDisplayPanelName = "FUITeamInfoPanel";
                break;
            case EExitGameType.UpgradeWeapon:
                firstDisplayPanelName = "UIWeaponUpgrade";
                break;
            case EExitGameType.UpgradeBazooka:
                firstDisplayPanelName = "FVehicleWeaponUpgradePanel";
                break;
            case EExitGameType.UpgradeCarrier:
                firstDisplayPanelName = "FVehicleUpgradePanel";
                break;
            case EExitGameType.PlayLevelAgain:
                firstDisplayPanelName = "FFightPrepareVehicle";
                break;
            case EExitGameType.EnterLevel:
                firstDisplayPanelName = "FLevelPanel";
                break;
            case EExitGameType.PlayChlgAgain:
                if (FGlobalMiscData.Instance.IsChlgNormal())
                    firstDisplayPanelName = "FChallengLevelPanel";
                else
                    firstDisplayPanelName = "FChlgMainPanel";
                break;
            case EExitGameType.PlayNewChlgAgain:
                if (FGlobalMiscData.Instance.IsChlgNormal())
                    firstDisplayPanelName = "FChallengLevelPanel";
                else
                    firstDisplayPanelName = "FChlgMainPanel";
                break;
            case EExitGameType.EnterChlg:
                if (FGlobalMiscData.Instance.IsChlgNormal())
                    firstDisplayPanelName = "FChallengLevelPanel";
                else
                    firstDisplayPanelName = "FChlgMainPanel";
                break;
            case EExitGameType.EnterNewChlg:
                if (FGlobalMiscData.Instance.IsChlgNormal())
                    firstDisplayPanelName = "FChallengLevelPanel";
                else
                    firstDisplayPanelName = "FChlgMainPanel";
                break;
            case EExitGameType.EnterPVP:
            case EExitGameType.PlayPVPAgain:
                firstDisplayPanelName = "FPVPEntrancePanel";
                break;
            case EExitGameType.PlayerRoomGameAgain:
                firstDisplayPanelName = "FPVPUICreateRoomPanel";
                break;
            case EExitGameType.ReturnPVPFriendTeamPanel:
                firstDisplayPanelName = "FPVPUIRoomTeamPanel";
                break;
            case EExitGameType.ReturnTeamPVEFriendTeamPanel:
                firstDisplayPanelName = "FPVETeamMemberPanel";
                break;
            case EExitGameType.OpenDailyTask:
                firstDisplayPanelName = "FTaskSysPanel";
                break;
            case EExitGameType.OpenRanking:
                break;

            case EExitGameType.EnterTeamPVE:
            case EExitGameType.PlayTeamPVEAgain:
                firstDisplayPanelName = "FPVETeamEntrancePanel";
                break;
            case EExitGameType.EnterFestival:
            case EExitGameType.FestivalUpgradeWeapon:
            case EExitGameType.FestivalUpgradeLansquenet:
                firstDisplayPanelName = "FFestivalBattleNewPanel";
                break;
            case EExitGameType.Competition:
                firstDisplayPanelName = "FUICompetitionMainPanel";
                break;
            case EExitGameType.Bounty:
                firstDisplayPanelName = "FCompetitionTotalPanel";
                break;
            case EExitGameType.OpenAchievePanel:
                firstDisplayPanelName = "FAchievementPanel";
                break;
            case EExitGameType.EnterExpedition:
                firstDisplayPanelName = "FLevelExpedition";
                break;
            default:
                FDebug.LogError("unsolve EExitGameType! type=" + FGlobalMiscData.Instance.ExitGameType);
                break;
        }

        return firstDisplayPanelName;
    }
}

/*
 * Creates in-game UI prefabs as children of this object, looked up through a map from class names
 * to prefab paths that Awake reads from the gameUIcfg table. Start registers the loader with the
 * player's HUD. If the PvP game has already ended, Start shows the result screen for the current
 * mode, and it lets an active festival mode load its own UI. On challenge award levels it also
 * loads the ObleRoDynamicCoin prefab from a configured path. LoadUIPrefab<T> turns a type into a
 * path for LoadGameUIPrefab, which does not load again when a child with that name already exists.
 * UnloadUselessRes destroys the panels the HUD holds and clears their references.
 */
using System.Collections.Generic;
using UnityEngine;
using tdrStruct;

/// <summary>
/// Marked serializable so Unity can show and save it in the inspector; it pairs a class name with
/// the name the loaded instance is attached under.
/// </summary>
[System.Serializable]
public class FGameUIPrefab
{
    public string className;    // 类名
    public string assignName;   // 挂载路径
}


// 用于在场景中动态加载游戏需要用到的预制件
public class FGameUILoader : MonoBehaviour
{
    /// <summary>
    /// Maps the string from Type.ToString() to a prefab path. It is filled once in Awake, so
    /// LoadUIPrefab can only find entries after Awake has run.
    /// </summary>
    private Dictionary<string, string> uiInfos = new Dictionary<string, string>();

    void Awake()
    {
         RecordTable<ResGameUICfg> _table = FTableMgr.Instance.gameUIcfg;
         for (int i = 0; i < _table.Count; i++)
         {
             ResGameUICfg _item = _table.GetRecord(i);
             
             // Null records are skipped. If a class name appears twice, Dictionary.Add throws, and
             // the map stops filling at that row.
             if (null == _item)
             {
                 continue;
             }

             uiInfos.Add(FTableMgr.BytesToString(ref _item.szClassName), FTableMgr.BytesToString(ref _item.szPrefabName));
         }
    }

    // Use this for initialization
    void Start()
    {
        var player = FPlayerController.Instance;
        if (null != player && null != player.myHUD)
        {
            player.myHUD.uiLoader = this;

            // Result screens are shown here only when this UI root starts after a PvP game has
            // already ended. LM mode is checked before bounty mode, and any other PvP mode uses
            // the plain result screen; bPlayerWin is passed to Show in each case.
            if (FGlobalMiscData.Instance.IsPVPMode() && FGameManager.Instance != null && FGameManager.Instance.IsNowGameEnd())
            {
                if (FCompetitionMgr.Instance.isLMMode)
                {
                    if (player.myHUD.PVPLMResuktNewUI != null)
                    {
                        player.myHUD.PVPLMResuktNewUI.Show(player.bPlayerWin);
                    }
                }
                else if (FBountyMgr.Instance.isBountyMode)
                {
                    if (player.myHUD.PVPBountyResuktNewUI != null)
                    {
                        player.myHUD.PVPBountyResuktNewUI.Show(player.bPlayerWin);
                    }
                }
                else
                {
                    if (player.myHUD.PVPResuktNewUI != null)
                    {
                        player.myHUD.PVPResuktNewUI.Show(player.bPlayerWin);
                    }
                }
            }
            if (FGlobalMiscData.Instance.IsPVPMode() && FPlayerController.Instance.myHUD.pvpMainPanel != null)
            {
            }

            if (FPVPManger.Instance.IsObMode() && FPlayerController.Instance.myHUD.oberserList == null)
            {
            }

            // Lets the current festival mode add its own UI once this loader is registered on the
            // HUD.
            if (null != FGameManager.Instance && FGameManager.Instance.PvpFestivalMgr.curFestivalMode != null)
            {
                FGameManager.Instance.PvpFestivalMgr.curFestivalMode.UIRootLoadUI();
            }
        }

        // The current level's sublevel is used below to decide whether the coin UI is needed; a
        // null sublevel only fails the first test.
        FSubLevel _subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);

        bool _isChlgNormalLast;
        // Both challenge modes count. IsChlgMode needs an Award-type sublevel, and
        // IsChallengeNewMode needs the manager's award-level check.
        if (FGlobalMiscData.Instance.IsChlgMode() && _subLevel != null && ELevelType.Award == _subLevel.levelType)
        {
            _isChlgNormalLast = true;
        }
        else if (FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsCurrentAwardLevel())
        {
            _isChlgNormalLast = true;
        }
        else
        {
            _isChlgNormalLast = false;
        }

        if (_isChlgNormalLast)
        {
            var _path = FDefaultValues.Instance.GetString("ObleRoDynamicCoin");
            // An empty or missing config value is written to the file log and nothing is loaded.
            if (!string.IsNullOrEmpty(_path))
            {
                LoadGameUIPrefab(_path, "ObleRoDynamicCoin");
            }
            else
            {
                FFileLogger.Log("[FGameUILoader] Load ObleRoDynamicCoin Failed path=" + _path);
            }
        }
    }

    // 加载UI预制件
    public void LoadUIPrefab<T>() where T : MonoBehaviour
    {
        var _type = typeof(T);
        // The key is the string from Type.ToString(), so for a type Foo in no namespace the key is
        // "Foo" and table entries must match it. The same key becomes the child's name, which
        // stops a second call from loading a copy.
        string _key = _type.ToString();
        if (uiInfos.ContainsKey(_key))
        {
            FDebug.Log("LoadGameUI:" + uiInfos[_key]);

            LoadGameUIPrefab(uiInfos[_key], _key);
        }
        else
        {
            FDebug.LogError("FGameUILoader LoadUIPrefab failed: " + _key);
        }
    }

    /// <summary>
    /// 销毁游戏外面的ui资源提前释放
    /// </summary>
    public void UnloadUselessRes()
    {
        // Each panel is destroyed immediately and its HUD field set to null, so later null checks
        // on the HUD treat it as gone. Without a player or HUD, nothing is touched.
        if (null == FPlayerController.Instance || null == FPlayerController.Instance.myHUD)
        {
            return;
        }

        FHUD _hud = FPlayerController.Instance.myHUD;

        if (null != _hud._countDown)
        {
            GameObject.DestroyImmediate(_hud._countDown.gameObject);
            _hud._countDown = null;
        }

        if (null != _hud._gamePause)
        {
            GameObject.DestroyImmediate(_hud._gamePause.gameObject);
            _hud._gamePause = null;
        }

        if (null != _hud._pvpFreeMoveGamePause)
        {
            GameObject.DestroyImmediate(_hud._pvpFreeMoveGamePause.gameObject);
            _hud._pvpFreeMoveGamePause = null;
        }

        if (null != _hud._sniperScope)
        {
            GameObject.DestroyImmediate(_hud._sniperScope.gameObject);
            _hud._sniperScope = null;
        }

        if (null != _hud._pvpMainPanel)
        {
            GameObject.DestroyImmediate(_hud._pvpMainPanel.gameObject);
            _hud._pvpMainPanel = null;
        }

        if (null != _hud._oberserList)
        {
            GameObject.DestroyImmediate(_hud._oberserList.gameObject);
            _hud._oberserList = null;
        }

        if (null != _hud._lansPKPanel)
        {
            GameObject.DestroyImmediate(_hud._lansPKPanel.gameObject);
            _hud._lansPKPanel = null;
        }

        if (null != _hud._fkVehicleLevelUI)
        {
            GameObject.DestroyImmediate(_hud._fkVehicleLevelUI.gameObject);
            _hud._fkVehicleLevelUI = null;
        }

        if (null != _hud._gameHitScreenDynamic)
        {
            GameObject.DestroyImmediate(_hud._gameHitScreenDynamic.gameObject);
            _hud._gameHitScreenDynamic = null;
        }

        // Also removes the first FMainPanel under the ObleRoUIRoot object. Passing true means
        // inactive panels are found too.
        GameObject _gameUIRoot = GameObject.Find("ObleRoUIRoot");
        if (_gameUIRoot != null)
        {
            var _gameUI = _gameUIRoot.GetComponentsInChildren<FMainPanel>(true);
            if (_gameUI.Length > 0 && _gameUI[0] != null)
            {
                GameObject.DestroyImmediate(_gameUI[0].gameObject);
            }
        }
    }

    #region 载入ui方法
    // 加载游戏UI预制件
    private GameObject LoadGameUIPrefab(string prefabPath, string assignName)
    {
        // Both the path and the child name must be non-empty; otherwise the call only logs and
        // returns null.
        if (prefabPath != string.Empty && assignName != string.Empty)
        {
            // An existing child with this name means the UI is already loaded, so null is returned
            // without loading again.
            if (null == transform.FindChild(assignName))
            {
                FLoadReq req = FResourceMgr.CreateLoadReq(prefabPath, ELoadResType.UI_InGame);
                FResourceMgr.Instance.Load(req);

                // req.asset is read right after Load returns, so a request that has no asset by
                // then is logged as a bad path and gives null.
                if (null == req || null == req.asset)
                {
                    FDebug.LogError("error FGameUILoader invalid prefab Path:" + prefabPath);

                    return null;
                }

                var _prefab = req.asset as GameObject;
                var _gameUI = Instantiate(_prefab);
                _gameUI.name = assignName;
                // The instance is parented under the loader, then its scale and position are
                // reset, so it sits at the root's origin at unit scale; its rotation is copied
                // from the prefab.
                _gameUI.transform.parent = transform;
                _gameUI.transform.localScale = Vector3.one;
                _gameUI.transform.localPosition = Vector3.zero;
                _gameUI.transform.localEulerAngles = _prefab.transform.localEulerAngles;

                return _gameUI;
            }
        }
        else
        {
            FDebug.Log("FGameUILoader fail! invalid prefabPath=" + prefabPath + ", or assignName=" + assignName);
        }

        return null;
    }

    #endregion
}

/*
 * Runs a debug HUD that measures frame rate, tracks average in-game FPS between game start and end
 * events, and lets touch gestures toggle a test-case panel. Each frame, Update reads touches, then
 * UpdateUI builds or shows the panel from Resources, and UpdateFPS refreshes the FPS label. The
 * static quality methods share CurQualityLevel, save it through FSystemSetting and refresh a label
 * found by name. The component subscribes to the root event dispatcher in Awake and unsubscribes
 * in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class FHUDDebug : MonoBehaviour, IEventListener
{
    public const int HighQualityLevel = 2;
    public const int MidQualityLevel = 1;
    public const int LowQualityLevel = 0;
    private bool _initGMPanel;
    private bool _showHUD;
    /// <summary>
    /// Indexed by quality level 0 to 2, so its length also sets how far SwitchQualityLevel cycles.
    /// </summary>
    public static readonly string[] QualityLevelNames = new string[] { "低配", "中配", "高配" };
    private uint[] eventKeyArray = { GameLogicEventDefs.GAME_START, GameLogicEventDefs.GAME_END };
    /// <summary>
    /// Set only by the ShowHUD setter, so the FPS label is never updated until the HUD has been
    /// turned on once.
    /// </summary>
    private FGameFPS _gameFPS;
    private float LastInterval;
    private int Frames;
    private float UpdateInterval = 1;
    private float Fps;
    private GUIStyle FpsStyle;
    private int m_rank = 0;
    public int m_rankLevel = 0;
    /// <summary>
    /// Static, so it is shared by every instance and by the static quality methods; Awake seeds it
    /// from the saved graphic level.
    /// </summary>
    private static int CurQualityLevel = 0;

    private GameObject testCasePanelPrefab;
    private GameObject testCasePanel;
    private FTestCasePanel ftestCasePanel;

    //Long press to show FPS
    private bool isCountingTime;
    private float startTouchTime;
    private float stopTouchTime;
    /// <summary>
    /// Counts frames since the last GAME_START and is divided by game time at GAME_END.
    /// </summary>
    private long _totalFrames;
    private float _startGameTime;
    private bool _gameEnd;
    public bool InitGMPanel
    {
        get { return _initGMPanel; }
        set { _initGMPanel = value; }
    }

    /// <summary>
    /// Turning the HUD on or off is refused when the GM panel is not allowed, which forces it to
    /// false. The FPS label is cached only when this set turns the HUD on.
    /// </summary>
    public bool ShowHUD
    {
        get { return _showHUD; }
        set
        {
            if (FTestCasePanel.CanShowGMPanel())
            {
                if (value && FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.fpsLabel != null)
                {
                    _gameFPS = FPlayerController.Instance.myHUD.fpsLabel;
                    _gameFPS.ShowMark(m_rank);
                }
                _showHUD = value;
            }
            else
            {
               _showHUD = false;
            } 
        }
    }
    public float FPS { get { return Fps; } }
        

    void Awake()
    {
        m_rankLevel = (int)FSystemSetting.GetGraphicLevel();
        m_rank = Performance.defaultPerformance.getRank();

        CurQualityLevel = m_rankLevel;

        // Pairs with DetachEvent in OnDestroy, so the dispatcher holds no reference to a destroyed
        // component.
        AttachEvent();
    }
    void OnDestroy()
    {
        DetachEvent();
    }
    void Start()
    {
        LastInterval = Time.realtimeSinceStartup;
        Frames = 0;
    }

    private bool Init()
    {
        testCasePanelPrefab = Resources.Load("Reserved/TestCasePanel") as GameObject;
        if (testCasePanelPrefab == null)
        {
            return false;
        }
        // If loading or instantiating fails, Init returns false and UpdateUI tries again on the
        // next frame.
        testCasePanel = Instantiate(testCasePanelPrefab);
        if (testCasePanel == null)
        {
            return false;
        }
        ftestCasePanel = testCasePanel.transform.GetComponentInChildren<FTestCasePanel>();
        // The label refresh runs here because the quality button may only exist once the panel is
        // instantiated.
        UpdateQualityLevelLabel();
        if (ftestCasePanel != null)
        {
            // Starts hidden; UpdateUI shows it on a later frame if ShowHUD is set.
            ftestCasePanel.HideTestCasePanel();
        }

        return true;
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // A single touch starting on the bottom row of the screen toggles the HUD at once.
                if (Input.GetTouch(0).position.y == 0)
                {
                    ShowHUD = !ShowHUD;
                }
            }
        }

        //If you touch the screen with three fingers at the very same moment and hold it for 3 seconds, the HUD will be toggled.
        if (Input.touchCount == 3)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    if ((Input.GetTouch(2).phase == TouchPhase.Began) && !isCountingTime)
                    {
                        // The flag stops a second three-finger press from restarting the timer
                        // while one is already running.
                        isCountingTime = true;
                        startTouchTime = Time.timeSinceLevelLoad;
                    }
                }
            }
        }
        // The hold only ends when every finger is lifted, so lifting one finger early does not
        // cancel it; a 3.5 s hold toggles the HUD and a 2 s hold does nothing.
        if ((Input.touchCount <= 0) && isCountingTime)
        {
            isCountingTime = false;
            stopTouchTime = Time.timeSinceLevelLoad;
            if ((stopTouchTime - startTouchTime) > 3)
            {
                ShowHUD = !ShowHUD;
            }
        }

        UpdateUI();
        UpdateFPS();
    }

    private void UpdateUI()
    {
        // Builds the panel when the GM panel is requested even while the HUD is off, so its
        // quality label exists.
        if (InitGMPanel && testCasePanel == null)
        {
            bool initalizeSucceed = Init();
            if (!initalizeSucceed)
                return;
        }
        if (ShowHUD)
        {
            if (testCasePanel == null)
            {
                bool initalizeSucceed = Init();
                if (!initalizeSucceed)
                    return;
            }
            if (ftestCasePanel != null)
            {
                ftestCasePanel.ShowTestCasePanel();
            }
        }
        else
        {
            if (ftestCasePanel != null)
            {
                ftestCasePanel.HideTestCasePanel();
            }
        }
    }

    public static void SwitchQualityLevel()
    {
        // Cycles 0, 1, 2, then back to 0.
        CurQualityLevel = (CurQualityLevel + 1) % QualityLevelNames.Length;
        FSystemSetting.SetGraphicLevel((EGraphicLevel)CurQualityLevel);
        UpdateQualityLevelLabel();
    }

    public static void SetQualityLevelByPreformance()
    {
        int quality = FHUDDebug.HighQualityLevel;
        int rank = Performance.defaultPerformance.getRank();
        // Maps performance rank to a level: 1500 or below is low, 1501 to 2400 is mid, and above
        // that is high; for example, rank 2000 gives level 1.
        if (rank <= 1500)
        {
            quality = FHUDDebug.LowQualityLevel;
        }
        else if (rank <= 2400)
        {
            quality = FHUDDebug.MidQualityLevel;
        }
        CurQualityLevel = quality;

        FSystemSetting.SetGraphicLevel((EGraphicLevel)CurQualityLevel);
        // Unlike SwitchQualityLevel and SetQualityLevel, this one also applies the level to
        // Unity's QualitySettings.
        QualitySettings.SetQualityLevel(CurQualityLevel);
        UpdateQualityLevelLabel();
    }

    public static void SetQualityLevel(int level)
    {
        // No range check here; an out-of-range level is saved as is and then only logged by
        // UpdateQualityLevelLabel.
        CurQualityLevel = level;
        FSystemSetting.SetGraphicLevel((EGraphicLevel)CurQualityLevel);
        UpdateQualityLevelLabel();
    }

    public static void UpdateQualityLevelLabel()
    {
        // Finds the button by object name, so the label is updated only while that object is
        // active in the scene.
        GameObject btn = GameObject.Find("QualityLevelButton");
        if (btn == null)
        {
            return;
        }

        UILabel label = btn.GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }

        if (CurQualityLevel >= 0 && CurQualityLevel < QualityLevelNames.Length)
        {
            label.text = QualityLevelNames[CurQualityLevel];
        }
        else
        {
            FDebug.LogError("invalid CurQualityLevel=" + CurQualityLevel + ", QualityLevelNames.Length=" + QualityLevelNames.Length);
        }
    }

    public static void SwitchResolution()
    {
        FSystemSetting.SetResolution();
    }

    private void UpdateFPS()
    {
        Frames++;
        _totalFrames++;
        // Recomputes about once per second. For example, 62 frames over 1.02 s gives 60.78 FPS,
        // after which the counter and interval restart.
        if (Time.realtimeSinceStartup > LastInterval + UpdateInterval)
        {
            Fps = Frames / (Time.realtimeSinceStartup - LastInterval);
            Frames = 0;
            LastInterval = Time.realtimeSinceStartup;
            if (_gameFPS != null)
            {
                // The panel's alwaysShowFPS flag keeps the FPS text updating even while the HUD is
                // hidden.
                if (ShowHUD || (ftestCasePanel != null && ftestCasePanel.alwaysShowFPS))
                {
                    _gameFPS.ShowFPS(Fps.ToString("f2"));
                }
            }
        }
    }

    /// <summary>
    /// Builds two lines, one with the FPS to two decimals and one with the performance rank.
    /// </summary>
    private string GetFpsString()
    {
        string str = string.Empty;

        str += "FPS:" + Fps.ToString("f2") + "\n";

        str += "评分:" + m_rank + "\n";
        return str;
    }

    public class TextureComparer : IComparer<Texture>
    {
        public int Compare(Texture x, Texture y)
        {
            int xSize = Profiler.GetRuntimeMemorySize(x);
            int ySize = Profiler.GetRuntimeMemorySize(y);
            // Compares y with x, so sorting puts the textures that use the most memory first.
            return ySize.CompareTo(xSize);
        }
    }

    private void PrintTextureMemory()
    {
        FFileLogger.Log("+++++++++++++++++++++Texture Info+++++++++++++++++++++");
        Texture[] textures = Resources.FindObjectsOfTypeAll<Texture>();
        float totalSize = 0f;
        System.Array.Sort(textures, new TextureComparer());
        foreach (Texture texture in textures)
        {
            // Divides by 1048576, which is 2^20, to turn bytes into megabytes.
            float size = Profiler.GetRuntimeMemorySize(texture) / 1048576.0f;
            FFileLogger.Log("Texture object " + texture.name + " using: " + size + "Mb");
            totalSize += size;
        }
        FFileLogger.Log("Texture TotalSize:" + totalSize);
    }

    bool IsHighPerformanceMobile(string mobileTypeName)
    {
        FFileLogger.Log("ResMobileInfoTable Count" + FTableMgr.Instance.ResMobileInfoTable.Count);

        for (int i = 0; i < FTableMgr.Instance.ResMobileInfoTable.Count; ++i)
        {
            tdrStruct.ResMobileInfo record = FTableMgr.Instance.ResMobileInfoTable.GetRecord(i);
            string str = FTableMgr.BytesToString(ref record.stData.szMobileName);
            // This is a substring match, so any table name that contains the given text counts as
            // a hit.
            if (str.Contains(mobileTypeName))
            {
                FFileLogger.Log("====You are a rich guy!=====ResMobileInfoTable[" + i + "]:" + str);
                return true;
            }
        }
        return false;
    }

    public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.GAME_START:
                _gameEnd = false;
                _startGameTime = Time.realtimeSinceStartup;
                _totalFrames = 0;
                break;
            case GameLogicEventDefs.GAME_END:
                // A repeated GAME_END is ignored, so the average is logged and stored only once
                // per game.
                if (_gameEnd)
                {
                    return false;
                }
                _gameEnd = true;
                float gameTime = Time.realtimeSinceStartup - _startGameTime;
                // For example, 5400 frames over 90 s gives 60.00. If no GAME_START came first, the
                // start time is 0 and the time runs from app startup.
                float inGameFPS = _totalFrames / gameTime;
                FFileLogger.Log("InGame FPS:" + inGameFPS.ToString("f2"));
                // Games of 30 s or less are logged but not stored as the average.
                if (gameTime > 30)
                {
                    FGlobalMiscData.Instance.SetInGameAvgFPS(inGameFPS);
                }
                break;
        }
        // Always returns false for both events.
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }
    public void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
}

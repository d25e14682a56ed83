/// <summary>
/// Game save data.
/// </summary>
public class PlayerProgress
{
    int _curLevelID = 0;
    /// <summary>
    /// Gets or sets the index of the cur chapter.
    /// </summary>
    /// <value>The index of the cur chapter.</value>
    public int CurChapterIndex
    {
        get
        {
            // An unset key reads as 0, and any value of 0 or below reads back as chapter 1.
            int index = UnityEngine.PlayerPrefs.GetInt("LevelInfo_CurChapterIndex");
            if (index <= 0) index = 1;
            return index;
        }
        set
        {
            // Out-of-range values are stored as 1. The upper bound comes from FSectionMgr, so it
            // must be loaded before this is set.
            if (value <= 0 || value > FSectionMgr.Instance.GetMaxSectionIndex())
            {
                value = 1;
            }
            UnityEngine.PlayerPrefs.SetInt("LevelInfo_CurChapterIndex", value);
        }
    }
    /// <summary>
    /// Gets or sets the cur chapter ID.
    /// </summary>
    /// <value>The ID of the cur chapter.</value>
    public int CurChapterID
    {
        get
        {
            int id = UnityEngine.PlayerPrefs.GetInt("LevelInfo_CurChapterID");
            // Chapter IDs read back as at least 1001, so a stored 0 or 1000 both come back as
            // 1001.
            if (id <= 1000) id = 1001;
            return id;
        }
        set
        {
            // An invalid ID is stored as 1, which the getter then reports as 1001.
            if (value <= 0 || value > FSectionMgr.Instance.GetMaxSectionID())
            {
                value = 1;
            }
            UnityEngine.PlayerPrefs.SetInt("LevelInfo_CurChapterID", value);
        }
    }
    /// <summary>
    /// Gets or sets the max passed level ID.
    /// </summary>
    /// <value>The index of the max passed sub level.</value>
    public int MaxPassedLevelID
    {
        get
        {
            int id = UnityEngine.PlayerPrefs.GetInt("LevelInfo_MaxPassedLevelID");
            if (id <= 0) id = 0;
            return id;
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            UnityEngine.PlayerPrefs.SetInt("LevelInfo_MaxPassedLevelID", value);

            // Saving progress refreshes tutorial-based access; it is skipped when the controller
            // is not yet created.
            if (FSysAccessController.Instance != null)
            {
                FSysAccessController.Instance.RefreshAccessByTutorial();
            }
        }
    }
    /// <summary>
    /// Gets or sets the current LevelID. (0 means main menu)
    /// </summary>
    /// <value>The index of the battle sub level.</value>
    public int CurLevelID
    {
        get
        {
            // Caches only positive IDs. A stored 0 (main menu) is read again from PlayerPrefs on
            // every access.
            if (_curLevelID <= 0)
            {
                _curLevelID = UnityEngine.PlayerPrefs.GetInt("LevelInfo_CurLevelID");
                if (_curLevelID < 0)
                {
                    _curLevelID = 0;
                }
                return _curLevelID;
            }
            else
                return _curLevelID;
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            UnityEngine.PlayerPrefs.SetInt("LevelInfo_CurLevelID", value);
            _curLevelID = value;
        }
    }
    /// <summary>
    /// Gets or sets the max passed story level ID.
    /// </summary>
    /// <value>The index of the max passed story sub level.</value>
    public int MaxPassedStoryLevelID
    {
        get
        {
            // The key carries the tutorial group suffix, so each group keeps its own story
            // progress.
            int id = UnityEngine.PlayerPrefs.GetInt("LevelInfo_PassedStoryGroupID" + FGlobalMiscData.gTutorialGIDStr);
            if (id < 0) id = 0;
            return id;
        }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            UnityEngine.PlayerPrefs.SetInt("LevelInfo_PassedStoryGroupID" + FGlobalMiscData.gTutorialGIDStr, value);
        }
    }
    /// <summary>
    /// Determines whether the level's story is shown or not.
    /// </summary>
    /// <returns><c>true</c> if this level's story is shown or not; otherwise, <c>false</c>.</returns>
    public bool IsLevelStoryShow(bool isFront, int subLevel)
    {
        var lvObj = FSectionMgr.Instance.GetSublevel(subLevel);
        if (lvObj == null)
            return false;

        var repo = FTableMgr.Instance.storyDescriCfg;
        var storyCfg = repo.FindRecord(subLevel);
        if (storyCfg == null)
        {
            return false;
        }

        if (isFront)
        {
            // A front story is skipped when the record is not marked front, or the level is
            // already passed.
            if (storyCfg.iIsFront == 0 || this.MaxPassedLevelID >= subLevel)
            {
                return false;
            }
        }
        else
        {
            // A back story is skipped when the record is marked front, or the level is not yet
            // passed.
            if (storyCfg.iIsFront == 1 || this.MaxPassedLevelID < subLevel)
            {
                return false;
            }
        }

        if (this.MaxPassedStoryLevelID >= subLevel)
        {
            return false;
        }
        return true;
    }

    public bool IsFirstPlayCurLevel()
    {
        return !FGameRoot.Instance.levelMgr.HasScoreRecord(this.CurLevelID);
    }

    bool uiLevelInfoIsShown = false;
    public bool LevelInfoIsShown
    {
        get
        {
            return uiLevelInfoIsShown;
        }
        set
        {
            uiLevelInfoIsShown = value;
        }
    }




    public int nowBattleLevelID = 0;

    public int DefaultFirstLevelID
    {
        get { return 1001001; }
    }
}

/// <summary>
/// Pause priority levels, ordered Low &lt; Middle &lt; High.
/// </summary>
public class EPausePriority
{
    public const int Low = 0;
    public const int Middle = 1;
    public const int High = 2;
}

//用户设置
public class FUserSetting
{
    //音乐
    public bool togMusic;
    //语音
    public bool togAssist;
    //摇杆
    public bool togJoystick;
    //摇杆操作方式
    public int freeMoveOperateID;
    //摇杆移动加速度
    public double moveInputFactor;
    //摄像机视角上移速度
    public double cameraUpSpeed;
    //Push Notification Settings
    public bool[] togPushMsgs;
    public bool togWorldChat;

    public FUserSetting()
    {

    }
    
}

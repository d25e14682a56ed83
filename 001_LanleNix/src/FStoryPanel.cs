using tdrStruct;
using UnityEngine;

/// <summary>
/// The story screen shown before or after a level (StoryDescriCfg, keyed by the level id): its
/// titles, its introduction and, when the record asks for one, its background picture. Closing it
/// records the level as the last story seen (MaxPassedStoryLevelID), so IsLevelStoryShow does not
/// offer it again; a level without a record closes at once.
/// </summary>
public class FStoryPanel : MonoBehaviour
{
    public UILabel insideTitleLabel;
    public UILabel titleLabel;
    public UILabel contentLabel;
    public UITexture background;
    public GameObject btnClose;

    private int curLevelID;

    void Awake()
    {
        FFrontEndHUD.Instance.storyPanel = this;
        if (btnClose != null)
        {
            UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        }
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._storyPanel == this)
        {
            FFrontEndHUD.Instance.storyPanel = null;
        }
    }

    public void ShowStory(int levelID)
    {
        curLevelID = levelID;
        StoryDescriCfg cfg = FTableMgr.Instance.storyDescriCfg.FindRecord(levelID);
        if (cfg == null)
        {
            FFileLogger.LogWarning("[FStoryPanel] no story for level " + levelID);
            Close();
            return;
        }
        gameObject.SetActive(true);
        if (insideTitleLabel != null)
        {
            insideTitleLabel.text = FTableMgr.BytesToString(ref cfg.szInsideTitle);
        }
        if (titleLabel != null)
        {
            titleLabel.text = FTableMgr.BytesToString(ref cfg.szTitle);
        }
        if (contentLabel != null)
        {
            contentLabel.text = FTableMgr.BytesToString(ref cfg.szTitlecontent);
        }
        if (background != null)
        {
            bool showBg = cfg.iIsShowbg != 0 && !string.IsNullOrEmpty(cfg.szBgPath);
            background.gameObject.SetActive(showBg);
            if (showBg)
            {
                FResourceMgr.Instance.LoadTexture(background, FTableMgr.BytesToString(ref cfg.szBgPath));
            }
        }
    }

    void OnBtnCloseClick(GameObject go)
    {
        Close();
    }

    public void Close()
    {
        if (curLevelID > FGlobalMiscData.ProgressInfo.MaxPassedStoryLevelID)
        {
            FGlobalMiscData.ProgressInfo.MaxPassedStoryLevelID = curLevelID;
        }
        gameObject.SetActive(false);
    }
}

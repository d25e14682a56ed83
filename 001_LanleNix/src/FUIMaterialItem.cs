/*
 * Holds the display data for one drop-level entry of the material popup. The setters for chapter
 * name, level name and difficulty copy the value onto their labels. LevelId is only stored, so a
 * click handler can read back which sub-level the entry stands for. OnDestroy unloads the level
 * icon texture and clears the reference.
 */
using UnityEngine;

public class FUIMaterialItem : MonoBehaviour
{
    public UILabel labelChapterName;
    public UILabel labelLevelName;
    public UILabel labelLock;
    public UILabel labelDiffculty;
    public UITexture txtLevelIcon;

    private string chapterName;
    private string levelName;
    private int levelId;
    private string levelDiffcuty;

    public string ChapterName
    {
        get { return chapterName; }
        set
        {
            chapterName = value;
            labelChapterName.text = chapterName;
        }

    }

    public string LevelName
    {
        get { return levelName; }
        set
        {
            levelName = value;
            labelLevelName.text = levelName;
        }
    }

    [HideInInspector]
    public int LevelId
    {
        get { return levelId; }
        set
        {
            this.levelId = value;
        }

    }

    public string LevelDiffcuty
    {
        get { return levelDiffcuty; }
        set
        {
            // An equal value returns early, so the label is not rewritten.
            if (this.levelDiffcuty == value)
                return;
            this.levelDiffcuty = value;
            if (labelDiffculty)
                this.labelDiffculty.text = value;
        }
    }
    private void OnDestroy()
    {
        if (txtLevelIcon != null && txtLevelIcon.mainTexture != null)
        {
            Resources.UnloadAsset(txtLevelIcon.mainTexture);
            txtLevelIcon.mainTexture = null;
        }
    }
}

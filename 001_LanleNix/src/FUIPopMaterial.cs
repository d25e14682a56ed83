/*
 * Implements the material-source popup. ShowUIPopMaterail records the requested item ID and the
 * caller's callback. It fills the name, icon, quality background and owned count from the item
 * table and storage, and lists up to three sub-levels from the drop-index table as clickable
 * entries. Clicking an entry checks the level lock, reports through the callback, sends the level
 * manager to that level and switches to the level-select state. targetResID is the shared state:
 * it suppresses repeated shows of the same ID and is cleared when the popup hides.
 * GetOptimizationLevel and CompareLeveDropFunc rank a material's drop levels by expected drop per
 * power.
 */
using UnityEngine;
using System.Collections.Generic;

public class FUIPopMaterial : MonoBehaviour
{
    public UISprite iconSprite;
    public UISprite iconSpriteBk;
    public UILabel labelMaterialName;
    public UILabel labelMaterialOwnNum;
    public FUIMaterialItem[] listDropItem;
    public UITexture txuItemIcon;

    TweenPosition tweenPos;
    TweenAlpha tweenAlpha;

    Vector3 startPos = new Vector3(0, 0);
    /// <summary>
    /// Slide target for the opening tween; the closing tween runs from here back to startPos.
    /// </summary>
    Vector3 toPos = new Vector3(312, 0);
    /// <summary>
    /// Selects the tween direction in DoTween. ShowUIPopMaterail clears it so the popup opens.
    /// </summary>
    bool bWantClose = false;
    protected List<FSubLevel> selectedDropLevels = new List<FSubLevel>();
    int targetResID = 0;
    /// <summary>
    /// Invoked with two flags: true,false on show; false,false on close; false,true just before
    /// travelling to a clicked level.
    /// </summary>
    protected DROPCARD_CALLBACK callBack = null;

    /// <summary>
    /// Maximum number of drop-level entries filled, further capped by listDropItem.Length.
    /// </summary>
    static int DEFAULT_DROPITEM_LEVLENUM = 3;

    private void Awake()
    {
        tweenAlpha = gameObject.GetComponent<TweenAlpha>();
        tweenPos = gameObject.GetComponent<TweenPosition>();
        // Init runs before the object is deactivated, so the click handlers are in place even
        // though the popup starts hidden.
        Init();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets from and to on both tweens in the direction chosen by bWantClose and enables them. A
    /// missing tween component is skipped.
    /// </summary>
    private void DoTween()
    {
        if (bWantClose)
        {
            if (tweenPos)
            {
                tweenPos.from = toPos;
                tweenPos.to = startPos;
                tweenPos.enabled = true;
            }

            if (tweenAlpha)
            {
                tweenAlpha.from = 1.0f;
                tweenAlpha.to = 0.0f;
                tweenAlpha.enabled = true;
            }
        }
        else
        {
            if (tweenPos)
            {
                tweenPos.from = startPos;
                tweenPos.to = toPos;
                tweenPos.enabled = true;
            }

            if (tweenAlpha)
            {
                tweenAlpha.from = 0.0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.enabled = true;
            }
        }
    }

    /// <summary>
    /// Disables both tweens, restores the opening direction with a 0.2 s duration and rewinds them
    /// to the beginning.
    /// </summary>
    public void ResetTween()
    {
        if (tweenAlpha)
        {
            tweenAlpha.duration = 0.2f;
            tweenAlpha.enabled = false;
            tweenAlpha.from = 0.0f;
            tweenAlpha.to = 1.0f;
            tweenAlpha.ResetToBeginning();
        }

        if (tweenPos)
        {
            tweenPos.duration = 0.2f;
            tweenPos.enabled = false;
            tweenPos.from = startPos;
            tweenPos.to = toPos;
            tweenPos.ResetToBeginning();
        }
    }

    void Init()
    {
        FUIMaterialItem item = null;
        // A null entry stops the loop, so entries after the first null slot get no click handler.
        for (int i = 0; i < this.listDropItem.Length; i++)
        {
            item = this.listDropItem[i];
            if (item == null)
            {
                return;
            }
            UIEventListener.Get(item.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnUIMaterialItemClick);
        }
    }

    public void HideUIPopMaterail()
    {
        targetResID = 0;
        this.gameObject.SetActive(false);
    }

    public void ShowUIPopMaterail(int resID, DROPCARD_CALLBACK callFun = null)
    {
        // While the fight preparation state exists the popup is kept hidden and the request is
        // dropped, with targetResID reset to 0.
        if (FFEStateManager.Instance.CheckIsExist(typeof(FFEFightPrepareState)))
        {
            targetResID = 0;
            gameObject.SetActive(false);//战斗进入, 显示素材的面板隐藏
            return;
        }

        // A repeat request for the ID already shown is ignored, callback included.
        // HideUIPopMaterail resets the ID, so the same item can be shown again.
        if (resID == targetResID)
            return;
        targetResID = resID;
        bWantClose = false;
        this.callBack = callFun;
        this.UpdateShowData();
        this.gameObject.SetActive(true);
        if (callBack != null)
        {
            callBack(true, false);
        }
    }

    public void OnReActiveUIPopMaterail()
    {
        // Refreshes the content for the current ID only while the popup is visible.
        if (!gameObject.activeSelf)
            return;
        this.UpdateShowData();
    }

    protected void UpdateShowData()
    {
        // An ID of 0 means nothing is selected.
        if (targetResID == 0)
            return;

        tdrStruct.ResItemInfo resInfo = FTableMgr.Instance.itemDescTable.FindRecord(targetResID);
        if (resInfo == null)
        {
            return;
        }
        if (this.labelMaterialName)
        {
            this.labelMaterialName.text = FTableMgr.BytesToString(ref resInfo.szItemName);
        }

        if (this.iconSprite)
        {
            this.iconSprite.spriteName = FTableMgr.BytesToString(ref resInfo.szAtlasSpriteName);
        }

        if (this.txuItemIcon)
        {
            FUICommon.SetItemIcon(targetResID, txuItemIcon);
        }

        if (this.iconSpriteBk)
        {
            this.iconSpriteBk.spriteName = StorageModule.Instance.GetQualityBgImg(resInfo.iColor);
        }

        int mNum = 0;
        FMaterialProp material = StorageModule.Instance.GetMaterialInfo(targetResID);
        if (material != null)
        {
            mNum = material.count;
        }
        if (this.labelMaterialOwnNum)
        {
            string strOwner = string.Empty;
            // Counts above 999 are capped in the text, so 1500 shows as 999+. The result goes into
            // the format string of message 300.
            if (mNum <= 999)
            {
                strOwner = mNum.ToString();
            }
            else
            {
                strOwner = "999+";
            }

            this.labelMaterialOwnNum.text = string.Format(FTableMgr.Instance.GetPopMsgStr(300), strOwner);
        }
        tdrStruct.ResDropIndex dropItemIndex = FTableMgr.Instance.dropIndexTable.FindRecord(targetResID);
        // Without a drop-index record, every entry is hidden.
        if (dropItemIndex == null)
        {
            for (int i = 0; i < listDropItem.Length; i++)
            {
                if (listDropItem[i] != null)
                    listDropItem[i].gameObject.SetActive(false);
            }
            return;
        }

        // Entry i shows the record's i-th level ID, and entries at or past iLevelNum are hidden.
        // An entry whose level or section is missing is skipped without its visibility changing.
        for (int i = 0; i < DEFAULT_DROPITEM_LEVLENUM; i++)
        {
            if (i >= listDropItem.Length)
                break;

            FUIMaterialItem item = listDropItem[i];
            if (item == null)
                continue;

            if (i >= dropItemIndex.iLevelNum)
            {
                item.gameObject.SetActive(false);
                continue;
            }

            int levelID = dropItemIndex.LevelIDs[i];
            FSubLevel level = FSectionMgr.Instance.GetSublevel(levelID);
            if (level == null)
            {
                FDebug.Log("level is null:" + levelID);
                continue;
            }
            FSection parent = FSectionMgr.Instance.GetSection(FSection.GetSectionIDFromSublevelID(levelID));
            if (parent == null)
            { 
                continue;
            }

            // Hidden before filling, so a later continue for a forbidden difficulty leaves it
            // hidden.
            item.gameObject.SetActive(false);

            if (FGameRoot.Instance.levelMgr.GetLevelLock(level))
            {
                // The [ff0000]...[-] wrapper is NGUI colour markup. Unlocked levels get no lock
                // text.
                item.labelLock.text = "[ff0000]" + FTableMgr.Instance.GetPopMsgStr(301) +"[-]";
            }
            else
            {
                item.labelLock.text = string.Empty;
            }

             // Function switches 14 and 15 drop common and nightmare levels respectively.
             if(FGlobalMiscData.Instance.CheckFuncForbid(14) && level.levelDiffulty == ELevelDIF.LEVEL_DIF_COMM)
            {
                continue;
            }
            if (FGlobalMiscData.Instance.CheckFuncForbid(15) && level.levelDiffulty == ELevelDIF.LEVEL_DIF_NIGHTMARE)
            {
                continue;
            }

            item.LevelId = levelID;
            // The chapter number is the section's index, inserted into message 302.
            int chapterIndex = FSectionMgr.Instance.GetSectionIndex(parent.sectionId);
            item.ChapterName = string.Format(FTableMgr.Instance.GetPopMsgStr(302), chapterIndex.ToString());
            item.LevelName = level.name.ToString();
            string strDiffculty = string.Empty;
            switch (level.levelDiffulty)
            {
                case ELevelDIF.LEVEL_DIF_EASY: strDiffculty = "[A2FFFF]"+FTableMgr.Instance.GetPopMsgStr(241)+"[-]";
                    break;
                case ELevelDIF.LEVEL_DIF_COMM: strDiffculty = "[ff8000]" + FTableMgr.Instance.GetPopMsgStr(242) + "[-]";
                    break;
                case ELevelDIF.LEVEL_DIF_NIGHTMARE: strDiffculty = "[ff0000]" + FTableMgr.Instance.GetPopMsgStr(243) + "[-]";
                    break;
                default:
                    break;
            }
            item.LevelDiffcuty = strDiffculty;

            if (item.txtLevelIcon != null)
            {
                // chapterId / 1000 is integer division, so 12005 gives 12. If the request already
                // holds an asset, that asset is assigned directly as the texture.
                FLoadReq loadreq = FResourceMgr.CreateLoadReq(level.icon, ELoadResType.SubLevel_Icon, level.chapterId / 1000);
                FResourceMgr.Instance.LoadTexture(item.txtLevelIcon, level.icon);
                if (loadreq != null && loadreq.asset != null)
                {
                    item.txtLevelIcon.mainTexture = loadreq.asset as UnityEngine.Texture;
                }
            }

            item.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds selectedDropLevels from the first loot entry of each level's first award package. A
    /// level is kept only if its chance reaches the minimum for the item's quality colour and its
    /// expected drop reaches fMinDropExpection on the same times-10000 scale. A missing restriction
    /// record leaves both minimums at 0, which keeps every level that has an entry.
    /// </summary>
    void GetOptimizationLevel(int dropItemResID)
    {
        selectedDropLevels.Clear();

        // 关卡掉落
        tdrStruct.ResDropIndex resInfo = FTableMgr.Instance.dropIndexTable.FindRecord(dropItemResID);
        if (resInfo == null)
        {
            return;
        }

        tdrStruct.ResItemInfo resItem = FTableMgr.Instance.itemDescTable.FindRecord(dropItemResID);
        if (resItem == null)
            return;
        uint expectedChanceMin = 0;
        float expectedDropMin = 0;
        int color = resItem.iColor;
        tdrStruct.ResDropRestrictions resRestrict = FTableMgr.Instance.dropRestrictionsTable.FindRecord(color);
        if (resRestrict != null)
        {
            expectedChanceMin = resRestrict.dwRestrictChance;
            expectedDropMin = resRestrict.fMinDropExpection;
        }

        int levelID = 0;
        FSubLevel level = null;
        int lootEntryID = 0;
        List<tdrStruct.ResLootEntry> entries = null;
        tdrStruct.ResLootEntry entry = null;
        for (int i = 0; i < resInfo.iLevelNum; ++i)
        {
            levelID = resInfo.LevelIDs[i];

            level = FSectionMgr.Instance.GetSublevel(levelID);
            if (level == null)
            {
                continue;
            }

            // 只固定第一个掉落宝包
            for (int j = 0; j < level.awardPkgID.Count; ++j)
            {
                if (j >= 1)
                {
                    break;
                }

                lootEntryID = level.awardPkgID[j];
                entries = FTableMgr.Instance.lootEntryCfg.FindRecord(lootEntryID);
                if (entries == null || entries.Count <= 0)
                {
                    continue;
                }
                entry = entries[0];
                if (entry == null)
                {
                    continue;
                }
                // Example: iMin 2 and power 8 give 2500, which passes an fMinDropExpection of 0.25
                // (2500).
                if (entry.dwChance < expectedChanceMin || GetExpectionDrop(entry.iMin, level.power) < expectedDropMin * 10000.0f)
                {
                    continue;
                }

                selectedDropLevels.Add(level);
            }

        }

        // 排序，规则还是取体力与期望比小的一个
        selectedDropLevels.Sort(CompareLeveDropFunc);
    }

    /// <summary>
    /// Divides num by power, treating any power below 1 as 1, then scales by 10000 and floors. Num
    /// 3 with power 6 gives 5000; with power 0 it gives 30000.
    /// </summary>
    protected int GetExpectionDrop(int num, int power)
    {
        return Mathf.FloorToInt((float)(num / Mathf.Max(1.0f, power)) * 10000.0f);
    }

    /// <summary>
    /// Puts higher expected drop first, then lower subLevelId first. Levels that are null, have no
    /// award package or are locked, and first packages with no loot entries, are decided before the
    /// drop comparison.
    /// </summary>
    protected int CompareLeveDropFunc(FSubLevel levelA, FSubLevel levelB)
    {
        if (levelA == null || levelA.awardPkgID.Count <= 0)
        {
            return -1;
        }
        if (levelB == null || levelB.awardPkgID.Count <= 0)
        {
            return 1;
        }
        if (FGameRoot.Instance.levelMgr.GetLevelLock(levelA))
        {
            return -1;
        }
        if (FGameRoot.Instance.levelMgr.GetLevelLock(levelB))
        {
            return -1;
        }


        List<tdrStruct.ResLootEntry> entries = null;
        tdrStruct.ResLootEntry entry = null;
        entries = FTableMgr.Instance.lootEntryCfg.FindRecord(levelA.awardPkgID[0]);
        if (entries == null || entries.Count <= 0)
        {
            return -1;
        }
        entry = entries[0];


        List<tdrStruct.ResLootEntry> entries1 = null;
        tdrStruct.ResLootEntry entry1 = null;
        entries1 = FTableMgr.Instance.lootEntryCfg.FindRecord(levelB.awardPkgID[0]);
        if (entries1 == null || entries1.Count <= 0)
        {
            return -1;
        }
        entry1 = entries1[0];

        int levelAdrop = GetExpectionDrop(entry.iMin, levelA.power);
        int levelBdrop = GetExpectionDrop(entry1.iMin, levelB.power);
        if (levelAdrop > levelBdrop)
        {
            return -1;
        }
        else if (levelAdrop < levelBdrop)
        {
            return 1;
        }

        if (levelA.subLevelId < levelB.subLevelId)
        {
            return -1;
        }
        else if (levelA.subLevelId > levelB.subLevelId)
        {
            return 1;
        }

        return 0;
    }

    public void OnUICloseMaterialPopup()
    {
        // The callback hears about the close before the popup hides and targetResID resets.
        if (this.callBack != null)
        {
            callBack(false, false);
        }
        HideUIPopMaterail();
    }

    protected void OnUIMaterialItemClick(GameObject slot)
    {
        // LevelId was stored on this entry by UpdateShowData.
        FUIMaterialItem material = slot.gameObject.transform.GetComponent<FUIMaterialItem>();
        
        int mapid = material.LevelId;
        FDebug.Log("OnUIMaterialItemClick, levelID:" + mapid);

        FSubLevel level = FSectionMgr.Instance.GetSublevel(mapid);
        if (level == null)
        {
            FDebug.Log("itemLevel is null:" + mapid);
            return;
        }
        // A locked level shows a 2-second tip and does not navigate.
        if (FGameRoot.Instance.levelMgr.GetLevelLock(level))
        {
            FDebug.Log("itemLevel is locked:" + mapid);
            string localString = FTableMgr.Instance.GetPopMsgStr(50008);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, localString, 2.0f, 0.0f, 0.0f);
            return;
        }
        // Progress is pointed at the chosen level before the level manager moves and the state is
        // replaced.
        FGlobalMiscData.ProgressInfo.CurLevelID = mapid;
        FSubLevel level1 = FSectionMgr.Instance.GetSublevel(mapid);
        if (level1 == null)
        {
            FDebug.Log("levelID:" + mapid + " is locked!");
            return;
        }

        if (callBack != null)
        {
            callBack(false, true);
        }

        FGameRoot.Instance.levelMgr.GoToLevel(level1.chapterId, level1.subLevelId);
        // The level's difficulty is handed to the level-select state.
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), level1.levelDiffulty);
    }
}

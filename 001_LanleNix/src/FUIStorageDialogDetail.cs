/*
 * FUIStorageDialogDetail 零件的详细
 */
using UnityEngine;
using tdrStruct;

/// <summary>
/// Lists up to three levels that drop the given item, marks locked ones, and lets the player jump
/// to a level.
/// </summary>
public class FUIStorageDialogDetail : MonoBehaviour 
{
	// 零件详细
	[Tooltip("对话框的尺寸")]
	public Vector2 DialogSize;

	[Tooltip("关卡掉落")]
	public FUIMaterialItem[] listDropItem;
	
	[Tooltip("没有掉落信息的提示")]
	public UILabel LabelEmptyTips;
	
	[HideInInspector]
	public FUIStorageDialogMgr mDialogManager;
	
	/// <summary>
	/// Set by each ShowDialog and invoked just before a level is entered.
	/// </summary>
	FUIStorageDialogParts.VoidDelegate callBack = null;

	// 默认是3个笑脸
	private static int DEFAULT_DROPITEM_LEVLENUM = 3;

	/// <summary>
	/// Click handlers are wired once; wiring stops at the first null entry, so later entries stay
	/// unclickable.
	/// </summary>
	void Start()
	{
		FUIMaterialItem item = null;
		for(int i = 0; i < listDropItem.Length; i++)
		{
			item = listDropItem[i];
			if(item == null)
			{
				return;
			}
			
			UIEventListener.Get(item.gameObject).onClick = OnUIPartsItemClick;
		}
	}
	
	/// <summary>
	/// Returns false only when the item has no drop index record; a record whose levels are all
	/// skipped still returns true.
	/// </summary>
	public bool ShowDialog(int nResID, FUIStorageDialogParts.VoidDelegate callBack) 
	{
		gameObject.SetActive(true);
		this.callBack = callBack;
		
		if (LabelEmptyTips) 
		{
			LabelEmptyTips.gameObject.SetActive(false);
		}
		
		if(SetDropSection(nResID))
		{
			return true;
		}
		
		return false;
	}

	bool SetDropSection(int nResID)
	{
		// is Have Drop Info?
		ResDropIndex indexInfo = FTableMgr.Instance.dropIndexTable.FindRecord(nResID);
		
		// With no record, every row is hidden and the empty tip is shown.
		if(indexInfo == null)
		{
			if(listDropItem != null && listDropItem.Length > 0)
			{
				for(int i = 0; i < listDropItem.Length; i++)
				{
					listDropItem[i].gameObject.SetActive(false);
				}
			}
			
			if(LabelEmptyTips)
			{
				LabelEmptyTips.text =  FTableMgr.Instance.GetPopMsgStr(200030); // "无"; 
				LabelEmptyTips.gameObject.SetActive(true);
			}
			
			return false;
		}
		
        bool isAvailable = false;
		if(indexInfo != null)
		{
			// The loop is bounded by both the cap and the array length. Example: iLevelNum 2 with
			// three rows fills rows 0 and 1 and hides row 2.
			for(int i = 0; i < DEFAULT_DROPITEM_LEVLENUM; i++)
			{
                if (i >= listDropItem.Length)
					break;
				
				FUIMaterialItem item = listDropItem[i];
				if(item == null)
				{
					continue;
				}
				
				if(i >= indexInfo.iLevelNum)
				{
					item.gameObject.SetActive(false);
					continue;
				}

                int levelID = indexInfo.LevelIDs[i];
                FSubLevel level = FSectionMgr.Instance.GetSublevel(levelID);
                // A skipped row keeps whatever active state it had before, since it is neither
                // shown nor hidden here.
                if (level == null)
                {
                    FDebug.Log("level is null:" + levelID);
                    continue;
                }

                // Locked levels are only logged here; they are still listed, with lock text set
                // below.
                if (FGameRoot.Instance.levelMgr.GetLevelLock(level))
                {
                    FDebug.Log("levelID:" + levelID + " is locked! level.levelDiffulty:" + level.levelDiffulty);
                }
			    			
                int sectionID = FSection.GetSectionIDFromSublevelID(levelID);
                
                FSection section = FSectionMgr.Instance.GetSection(sectionID);
                if (section == null)
                {
                    continue;
                }
				
                // Set once any row is actually shown; it decides whether the empty tip appears.
                item.gameObject.SetActive(true);
                isAvailable = true;

				FUIMaterialItem com = item.GetComponent<FUIMaterialItem>();
				if(com != null)
				{		
					// LockIcon
					if (FGameRoot.Instance.levelMgr.GetLevelLock(level))
					{
						com.labelLock.text = "[ff0000]" + FTableMgr.Instance.GetPopMsgStr(301) + "[-]" ; 
					}
					else
					{
						com.labelLock.text = string.Empty;
					}
					
					com.LevelId = levelID;
					
					// The chapter label uses the section's position from GetSectionIndex, not its
					// raw ID.
					int index = FSectionMgr.Instance.GetSectionIndex(section.sectionId);
					com.ChapterName = string.Format(FTableMgr.Instance.GetPopMsgStr(302), index.ToString());
					com.LevelName = level.name.ToString();
					
					//ELevelDIF
					string levelDiffculty = string.Empty;
					// Difficulty text is colored per level; an unlisted difficulty leaves it
					// empty.
					switch(level.levelDiffulty)
					{
						case ELevelDIF.LEVEL_DIF_EASY:
						levelDiffculty = "[A2FFFF]" + FTableMgr.Instance.GetPopMsgStr(241) + "[-]"; // 简单;
						break;
						
						case ELevelDIF.LEVEL_DIF_COMM:
						levelDiffculty = "[ff8000]" + FTableMgr.Instance.GetPopMsgStr(242) + "[-]"; //   普通; 
						break;
						
						case ELevelDIF.LEVEL_DIF_NIGHTMARE:
						levelDiffculty = "[ff0000]" +  FTableMgr.Instance.GetPopMsgStr(243) + "[-]"; // 噩梦; 	
						break;
						
						default:
						break;
					}
					com.LevelDiffcuty = levelDiffculty;
				}
			}
		}
            
		if (!isAvailable && LabelEmptyTips) 
		{
			LabelEmptyTips.text =  FTableMgr.Instance.GetPopMsgStr(200030);  // "无"
			LabelEmptyTips.gameObject.SetActive(true);
		}
		
		return true;
	}

	/// <summary>
	/// A locked level shows a tip and stops. Otherwise the level becomes the current progress
	/// level, the callback runs, and the game moves to that level and the level-select state.
	/// </summary>
	public void OnUIPartsItemClick(GameObject slot)
	{
		FUIMaterialItem com = slot.gameObject.transform.GetComponent<FUIMaterialItem>();
		var itemLevelID = com.LevelId;
		
		FDebug.Log("OnUIMaterialItemClick, levelID:" + itemLevelID);
		
		FSubLevel itemLevel = FSectionMgr.Instance.GetSublevel(itemLevelID);
		if (itemLevel == null)
		{
			FDebug.Log("itemLevel is null:" + itemLevelID);
			return;
		}
		
		if (FGameRoot.Instance.levelMgr.GetLevelLock(itemLevel))
		{
			FDebug.Log("itemLevel is locked:" + itemLevelID);
            string msg = FTableMgr.Instance.GetPopMsgStr(50008); // "前置关卡未通关。无此关卡权限。"
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, msg, 2.0f);
			return;
		}

        FGlobalMiscData.ProgressInfo.CurLevelID = itemLevelID;

	    FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(itemLevelID);
        if (subLevel == null)
        {
            FDebug.Log("levelID:" + itemLevelID + " is locked!");
            return;
        }

		if(callBack!=null)
			callBack.Invoke();
		
		FGameRoot.Instance.levelMgr.GoToLevel(subLevel.chapterId, subLevel.subLevelId);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), subLevel.levelDiffulty);		
	}
	
	/// <summary>
	/// Slides this dialog out by half its width; any open parts or props detail dialog slides back
	/// by half its own width and has its buttons reset.
	/// </summary>
	public void OnClickClose()
	{
		mDialogManager.DarkBack.enabled = false;
		mDialogManager.ActionPositionDialogAndClose(gameObject, -DialogSize.x / 2);
		
		if (mDialogManager.DialogPartsDetail.gameObject.activeSelf)
		{
			mDialogManager.ActionPositionDialog(mDialogManager.DialogPartsDetail.gameObject, mDialogManager.DialogPartsDetail.DialogSize.x / 2);
			mDialogManager.DialogPartsDetail.ResetButton();
		}
		
		if (mDialogManager.DialogPropsDetail.gameObject.activeSelf)
		{
			mDialogManager.ActionPositionDialog(mDialogManager.DialogPropsDetail.gameObject, mDialogManager.DialogPropsDetail.DialogSize.x / 2);
			mDialogManager.DialogPropsDetail.ResetButton();
		}
	}	
}

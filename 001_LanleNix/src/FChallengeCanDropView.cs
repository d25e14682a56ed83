/*
 * Shows a popup listing the items a challenge level can drop. Show looks up the drop-table row for
 * a level, opens the window and calls RefreshItemShow. That method binds one scroll-view cell per
 * positive entry in the row's LootShowList, and UpdateItemByIndex fills each cell from the entry
 * at the same index. The window registers itself with FFrontEndHUD in Awake and starts hidden;
 * both buttons only hide it.
 */
using UnityEngine;

public class FChallengeCanDropView :  MonoBehaviour,IEventListener{
	public  GameObject              btnClose;                      //关闭按钮、将关闭窗口
	public	FScrollView				svAwards;					//滚动视图
    public GameObject btnCloseCollider;   //关闭碰撞按钮

    /// <summary>
    /// Set by Show and read later by RefreshItemShow and by every cell callback, so it must be
    /// assigned before the scroll view is bound.
    /// </summary>
    private  tdrStruct.ResChlgDropInfo resChlgDropInfo = null;  //掉落显示表一行数据

    #region
    void Awake(){                                            //界面初始化
		FFrontEndHUD.Instance.challengeCanDropView = this;
		UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        UIEventListener.Get(btnCloseCollider).onClick = OnBtnCloseClick;
		// Starts hidden; only Show makes it visible, and only when a drop row is found.
		gameObject.SetActive (false);
	}
	
	void OnDestroy(){
		if(FFrontEndHUD.Instance != null){
			FFrontEndHUD.Instance.challengeCanDropView = null;
		}
		UIEventListener.Get(btnClose).onClick = null;
        UIEventListener.Get(btnCloseCollider).onClick = null;
	}

	void OnEnable(){
		AttachEvent ();
	}

	void OnDisable(){
		DetachEvent ();
	}

	public void  AttachEvent(){
	}
	public void DetachEvent(){
	}
	public bool OnFireEvent(uint key, object param1, object param2){
		return false;
	}
	public int  GetListenerPriority(uint eventKey){
		return -1;
	}
	#endregion

	void Init(){                                             //数据显示
	}
    //界面隐藏
	public void Hide(){
		gameObject.SetActive (false);
	}
    //关闭按钮
	private void OnBtnCloseClick(GameObject btn){
		Hide ();
	}
    //界面信息显示(所打过的最后一关ID)
    public void Show(int levelId)
    {
        // Non-positive ids are ignored, so the window keeps whatever state it had.
        if (levelId <= 0)
        {
            return;
        }
        // For ids beyond the last configured level this falls back to the highest row, so a fully
        // cleared player still sees drops.
        resChlgDropInfo = FindDropCfgByLevelId(levelId);
        
        if (resChlgDropInfo == null)
        {
            return;
        }
        gameObject.SetActive(true);

        RefreshItemShow();
	}

    //刷新道具显示
    public void RefreshItemShow()
    {
        if (svAwards == null)
        {
            return;
        }
        // Hidden before any checks, so a missing row leaves the scroll view hidden rather than
        // showing stale cells.
        svAwards.gameObject.SetActive(false);
        if (resChlgDropInfo == null)
        {
            return;
        }
        int itemcount = 0;
        // Only entries greater than zero count toward the cell total; for example a list of 101,
        // 205, 0 gives 2 cells.
        for(int i = 0; i < resChlgDropInfo.LootShowList.Length; i++)
        {
            if(resChlgDropInfo.LootShowList[i] > 0)
            {
                itemcount++;
            }
        }

        svAwards.BindDataSource(itemcount, UpdateItemByIndex, 0);
        svAwards.gameObject.SetActive(true);
    }

    private void UpdateItemByIndex(Transform item, int index)
    {
        FUIItem itemUI = item.GetComponent<FUIItem>();
        // Bounds-checks the cell index against the list length, because the view may ask for a
        // cell after the row has changed.
        if (itemUI != null && resChlgDropInfo != null && index < resChlgDropInfo.LootShowList.Length)
        {
            itemUI.SetData(resChlgDropInfo.LootShowList[index], 0, 0, 0, -1);
        }
    }

    //根据关卡ID查找对应的掉落表数据
    public tdrStruct.ResChlgDropInfo FindDropCfgByLevelId(int levelId)
    {
        // Linear scan that returns an exact iLevelId match at once, while tracking the row with
        // the highest iLevelId as a fallback. For example, with rows 10, 20 and 30, an id of 45
        // returns row 30, and an id of 15 returns null because it has no match and is not past the
        // end.
        tdrStruct.ResChlgDropInfo table = null;
        int maxLevelId = 0;
        tdrStruct.ResChlgDropInfo maxTable = null;
        for (int i = 0; i < FTableMgr.Instance.resChlgDropInfo.Count; i++)
        {
            table = FTableMgr.Instance.resChlgDropInfo.GetRecord(i);
            if (table != null)
            {
                if (table.iLevelId == levelId)
                {
                    return table;
                }
                if (table.iLevelId > maxLevelId)
                {
                    maxLevelId = table.iLevelId;
                    maxTable = table;
                }

            }
        }
        //估计通关了，直接返回最后一个
        if (levelId > 0 && maxLevelId > 0 && levelId > maxLevelId)
        {
            return maxTable;
        }
        return null;
    }
}

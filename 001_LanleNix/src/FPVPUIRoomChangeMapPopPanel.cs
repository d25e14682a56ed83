/*
 * Lets the player pick a room type for a PVP room and lists the multiplayer maps that fit it.
 * Awake pairs each toggle object with a RoomType by array position and wires the click handlers.
 * OnEnable shows the toggle group for the current mode, free or zhendi, and rebuilds the list.
 * Each toggle click sets nowRoomType and calls Updateinfo. Updateinfo runs DealMapList to refill
 * mapCfgList from the map table, then binds its count to the scroll view, which calls
 * UpdateItemInfo for each visible row. nowRoomType and isluandouMode are the state the filter
 * reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tdrStruct;
using protocol;

public class FPVPUIRoomChangeMapPopPanel : MonoBehaviour 
{
    /// <summary>
    /// Filtered maps shown in the scroll view; DealMapList rebuilds it and UpdateItemInfo indexes
    /// it, so both must see the same list.
    /// </summary>
    private List<ResMultiPlayerMap> mapCfgList = null;
    public FScrollView scrollview = null;
    [HideInInspector]
    public RoomType[] zhendiRoomTypeList;
    public GameObject[] zhendiTogObjectList;
    public GameObject nowzhenditog = null;
    public GameObject zhendiObject;
    [HideInInspector]
    public RoomType[] freeRoomTypeList;
	public GameObject[] freeTogObjectList;
    public GameObject nowfreetog = null;
    public GameObject freeObject;

    [HideInInspector]
    public RoomType nowRoomType;
    public GameObject freemove5v5LockObject = null;
    public BoxCollider freemove5v5collider = null;

    public bool isluandouMode = false;//是否是乱斗模式

    void Awake()
    {
        // Position matters: toggle i of zhendiTogObjectList selects entry i here, so there can be
        // no more zhendi toggles than these three entries.
        zhendiRoomTypeList = new RoomType[] {RoomType.ROOMTYPE_1V1,RoomType.ROOMTYPE_2V2,RoomType.ROOMTYPE_4V4};
        // The third and fourth entries are both ROOMTYPE_LUANDOU; OnfreeTogObject tells those two
        // toggles apart only through isluandouMode.
        freeRoomTypeList = new RoomType[] { RoomType.ROOMTYPE_FREE2V2, RoomType.ROOMTYPE_FREE4V4, RoomType.ROOMTYPE_LUANDOU, RoomType.ROOMTYPE_LUANDOU };
        FFrontEndHUD.Instance.PvpUIRoomChangeMapPopPanel = this;
        mapCfgList = new List<ResMultiPlayerMap>();
        for (int i = 0; i < zhendiTogObjectList.Length; i++ )
        {
            UIEventListener.Get(zhendiTogObjectList[i]).onClick = OnzhendiTogObject;
        }
        // Each group defaults to its first toggle, so both toggle arrays need at least one
        // element.
        nowzhenditog = zhendiTogObjectList[0];
        for (int i = 0; i < freeTogObjectList.Length; i++)
        {
            UIEventListener.Get(freeTogObjectList[i]).onClick = OnfreeTogObject;
        }
        nowfreetog = freeTogObjectList[0];
    }

	// Use this for initialization
	void Start () 
    {

	}
	
    /// <summary>
    /// A linear search maps the clicked object to its index; an object not in the list changes
    /// nothing and triggers no rebuild.
    /// </summary>
    public void OnzhendiTogObject(GameObject togObject)
    {
        for (int i = 0; i < zhendiTogObjectList.Length; i++)
        {
            if (togObject == zhendiTogObjectList[i])
            {
                nowzhenditog = togObject;
                nowRoomType = zhendiRoomTypeList[i];
                Updateinfo();
            }
        }
    }

    public void OnfreeTogObject(GameObject togObject)
    {
		for (int i = 0; i < freeTogObjectList.Length; i++)
		{
			if (togObject == freeTogObjectList[i])
            {
                nowfreetog = togObject;
				nowRoomType = freeRoomTypeList[i];
                // Only the last free toggle turns isluandouMode on. With four toggles, index 2
                // gives ROOMTYPE_LUANDOU with the flag false, and index 3 gives the same type with
                // it true.
                isluandouMode = false;
                if (i == (freeTogObjectList.Length - 1))
                {
                    isluandouMode = true;
                }
                Updateinfo();
            }
		}
    }

    /// <summary>
    /// In free mode the selected free toggle wins. If nowfreetog is not found, it falls through to
    /// the zhendi lookup, and if neither matches it returns ROOMTYPE_FREE2V2.
    /// </summary>
    public RoomType GetNowRoomType()
    {
        if(FPVPManger.Instance.RoomMgr.IsNowFreemode())
        {
             for (int i = 0; i < freeTogObjectList.Length; i++)
             {
                if(nowfreetog == freeTogObjectList[i])
                {
                    return freeRoomTypeList[i];
                }
             }
        }
        for (int i = 0; i < zhendiTogObjectList.Length; i++)
        {
            if (nowzhenditog == zhendiTogObjectList[i])
            {
                return zhendiRoomTypeList[i];
            }
        }
        return RoomType.ROOMTYPE_FREE2V2;
    }
    
    
    /// <summary>
    /// In free mode it keeps free-move maps whose iMinPlayerCount..iMaxPlayerCount range holds the
    /// per-side count for nowRoomType, dropping iModeType 0 maps when isluandouMode is set.
    /// Otherwise it keeps non-free maps whose iMaxPlayerCount equals that count exactly and whose
    /// iModeType is 0. Null and server-forbidden records are always skipped.
    /// </summary>
    private void DealMapList()
    {
        mapCfgList.Clear();
        // Example: if this gives 2, a free map with range 2..4 passes but one with 3..4 does not,
        // and a zhendi map needs iMaxPlayerCount of exactly 2.
        int maxPlayerNum = FPVPUtil.GetMaxplayerNum( nowRoomType );
        bool isFreemode = FPVPManger.Instance.RoomMgr.IsNowFreemode();
        for (int i = 0; i < FTableMgr.Instance.multiplayerMapTable.Count; i++ )
        {
            ResMultiPlayerMap resMulitPlayerMapRecord = FTableMgr.Instance.multiplayerMapTable.GetRecord(i);
            if (resMulitPlayerMapRecord == null)
            {
                continue;
            }
            if (resMulitPlayerMapRecord.iIsServerForbid == 1)//被屏蔽的地图
            {
                continue;
            }
            if (resMulitPlayerMapRecord.bIsFreeMoveMode <= 0 && isFreemode)
            {
                continue;//当选择自由地图时。禁止显示其他地图
            }

            if (resMulitPlayerMapRecord.bIsFreeMoveMode > 0 && isFreemode)//当前选择自由地图。
            {
                if (maxPlayerNum >= resMulitPlayerMapRecord.iMinPlayerCount && maxPlayerNum <= resMulitPlayerMapRecord.iMaxPlayerCount)
                {
                    if(isluandouMode)
                    {
                        if (resMulitPlayerMapRecord.iModeType == 0)//改地图不能运行于乱斗模式
                                continue;
                    }
                    mapCfgList.Add(resMulitPlayerMapRecord);
                    
                }
            }
            else if (resMulitPlayerMapRecord.bIsFreeMoveMode <= 0 && !isFreemode)//当前选择的真地模式地图
            {
                if ( resMulitPlayerMapRecord.iMaxPlayerCount == maxPlayerNum && resMulitPlayerMapRecord.iModeType == 0)
                {
                    mapCfgList.Add(resMulitPlayerMapRecord);
                }
            }
        }
    }

    /// <summary>
    /// isluandouMode is not reset here, so it keeps the value from the last free toggle click while
    /// nowRoomType is derived again.
    /// </summary>
    void OnEnable()
    {
        if (FPVPManger.Instance.IsDisableExplosion)
        {
            // Index 3 is the last free toggle, the one that sets isluandouMode, so this needs at
            // least four free toggles.
            this.freeTogObjectList[3].gameObject.SetActive(false);
        }
        

        zhendiObject.SetActive(false);
        freeObject.SetActive(false);
        if (FPVPManger.Instance.RoomMgr.IsNowFreemode())
        {
            freeObject.SetActive(true);
        }
        else
        {
            zhendiObject.SetActive(true);
        }
        nowRoomType = GetNowRoomType();
        


        // The lock overlay and the collider switch together, so the 5v5 toggle cannot be clicked
        // while it shows as locked.
        if (FPVPManger.Instance.IsOpenFreeMove5V5())
        {
            freemove5v5LockObject.SetActive(false);
            freemove5v5collider.enabled = true;
        }
        else
        {
            freemove5v5collider.enabled = false;
            freemove5v5LockObject.SetActive(true);
        }

        Updateinfo();
        
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Scroll view callback; index must stay below the count bound in Updateinfo, or
    /// mapCfgList[index] throws.
    /// </summary>
    public void UpdateItemInfo(Transform tran, int index)
    {
        int maxPlayerNum = FPVPUtil.GetMaxplayerNum(nowRoomType);
        ResMultiPlayerMap configRecord = mapCfgList[index];
        if (configRecord == null)
        {
            FDebug.LogError("ResMulitPlayerMap is null in PVPRoomChangeMapPanle UpdateitemInfo");
            return;
        }
        FPVPUIMapChangeItem mapChangeItem = tran.gameObject.GetComponent<FPVPUIMapChangeItem>();
        if (mapChangeItem == null)
        {
            FDebug.LogError("FPVPUIMapChangeItem is null in UpdateItemInfo");
            return;
        }
        mapChangeItem.SetResId(configRecord.iID, maxPlayerNum);
    }

    /// <summary>
    /// Must run after any change to nowRoomType or isluandouMode. The list is rebuilt even when no
    /// scroll view is assigned.
    /// </summary>
    public void Updateinfo()
    {
        DealMapList();
        if (scrollview != null)
        {
            scrollview.BindDataSource(mapCfgList.Count, UpdateItemInfo, 0);
        }
    }
    
}

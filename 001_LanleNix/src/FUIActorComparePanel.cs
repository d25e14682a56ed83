/*
 * Shows two units side by side. SetInfo stores the two gids; OnEnable then sets both portraits and
 * fills the two FUIActorCompareItemInfo items with either current or max-level data. Only the
 * right-hand item receives the other unit, so it alone shows difference arrows. The panel
 * registers itself on FFrontEndHUD in Awake and starts hidden. SetInfo must therefore run before
 * activation, or OnEnable reads stale gids.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FUIActorComparePanel : MonoBehaviour
{
    public int m_NowSelfId;
    public int m_CompareId;
    public FUIActorCompareItemInfo m_SelfInfoItem;
    public FUIActorCompareItemInfo m_CompreInfoItem;

    public UIToggle normalToggle;//默认对比
    public UIToggle maxLevelToggle;//满级对比

    public int m_Index;
    public int selfGid;
    public int compareGid;

    public UILabel LansquanetIndexLabel;
    // Use this for initialization
    void Awake()
    {
        // The HUD keeps a reference to the panel even while it is inactive. OnDestroy clears that
        // reference if the HUD still exists.
        FFrontEndHUD.Instance.actorcomparePanel = this;
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        { FFrontEndHUD.Instance.actorcomparePanel = null; }
    }

    public void SetInfo(int nowId, int compareId) //nowid是打开下方菜单的佣兵gid，也是对比时自我的
    {
        selfGid = nowId;
        compareGid = compareId;

        int up = FLansquenetManager.Instance.nowEnterPlayIndex;
        string[] tempLansquenetDescline = new string[] { "①", "②", "③" };
        // nowEnterPlayIndex values 0 to 2 map to a circled numeral inserted into a table message.
        // Any other value leaves the label text unchanged.
        if (LansquanetIndexLabel != null && up >= 0 && up < tempLansquenetDescline.Length)
        {
            LansquanetIndexLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000020), tempLansquenetDescline[up]);
        }
    }
    void OnEnable()
    {
        FTempLansquenetData sLData = FLansquenetManager.Instance.FindLansquenetData(selfGid, 0);
        FTempLansquenetData cLData = FLansquenetManager.Instance.FindLansquenetData(compareGid, 0);
        if(sLData != null && m_SelfInfoItem != null)
        {
            FUICommon.SetMainRoleIcon(sLData.resId, m_SelfInfoItem.m_ActorTex);
        }
        if(cLData != null && m_CompreInfoItem != null)
        {
            FUICommon.SetMainRoleIcon(cLData.resId, m_CompreInfoItem.m_ActorTex);
        }

        // normalToggle alone decides the view: on shows current stats, off shows max-level stats.
        if(normalToggle.value)
        {
            ShowNomalCompareInfo();
        }
        else
        {
            ShowMaxCompareInfo();
        }
        
    }

    //显示默认对比信息
    public void ShowNomalCompareInfo()
    {
        FTempLansquenetData selfcweapon = FLansquenetManager.Instance.FindLansquenetData(selfGid, 0);
        FTempLansquenetData compareweapon = FLansquenetManager.Instance.FindLansquenetData(compareGid, 0);
        if (m_SelfInfoItem)
        {
            m_SelfInfoItem.SetDataInfo(selfcweapon, null);
        }

        if (m_CompreInfoItem)
        {
            // The left item gets no comparison data, and the right item compares its unit against
            // the left one.
            m_CompreInfoItem.SetDataInfo(compareweapon, selfcweapon);
        }
    }

    //显示满级对比信息
    public void ShowMaxCompareInfo()
    {
        FTempLansquenetData selfcweapon = FLansquenetManager.Instance.FindLansquenetData(selfGid, 0);
        FTempLansquenetData compareweapon = FLansquenetManager.Instance.FindLansquenetData(compareGid, 0);


        // Each side is replaced by its GetMaxData result. A missing unit stays null, so its item
        // shows the empty label.
        selfcweapon = selfcweapon == null ? null : selfcweapon.GetMaxData();
        compareweapon = compareweapon == null ? null : compareweapon.GetMaxData();

        if (m_SelfInfoItem)
        {
            m_SelfInfoItem.SetDataInfo(selfcweapon, null);
        }
        else
        {
            FDebug.LogError("m_SelfInfoItem is null");
        }

        if (m_CompreInfoItem)
        {
            m_CompreInfoItem.SetDataInfo(compareweapon, selfcweapon);
        }
        else
        {
            FDebug.LogError("m_CompreInfoItem is null");
        }
    }


    //去出战
    private void OnClickGoBattle()
    {
        gameObject.SetActive(false);
    }
    //回关闭界面
    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}

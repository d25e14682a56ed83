/*
 * Lets the player choose an owned weapon to put into a weapon plan's main or vice slot, with tabs
 * that filter by weapon type. The caller sets the plan and mode with SetSelectModeConfig and then
 * calls ShowPanel. ShowPanel looks up the GID now in that plan slot, builds per-type lists of
 * owned weapons that are not already in the plan, binds the scroll view to the active tab's list
 * and opens the replace panel. The tab bar, list and replace panel then slide in. Clicking a cell
 * forwards to the replace panel. OnReturn slides everything out and exits the front-end state
 * after the tween, and isPlayAnimation makes OnReturn do nothing while a slide coroutine is
 * running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using protocol;
using tdrStruct;

//武器方案选择界面
public class FWeaponPlanSelectPanel : MonoBehaviour
{
    //页签类型
    public enum WeaponTabType
    {
        /// <summary>
        /// Values 1 to 4 match the iWeaponType codes sorted in RefreshWeaponData, and tab indexes
        /// are cast straight to this enum.
        /// </summary>
        Weapon_All = 0,       //所有
        Weapon_ChongFeng = 1, //冲锋枪
        Weapon_JuJi = 2,	  //狙击枪
        Weapon_SanDan = 3,	  //散弹枪
        Weapon_JiGuan = 4,     //机关枪
    }

    [Tooltip("道具显示列表容器")]
    public UIWidget StorageContainer;
    [Tooltip("道具显示列表")]
    public FScrollView ListScrollView;
    [Tooltip("顶部类型选菜单")]
    public FUIStorageTabBar WeaponTab;
    [Tooltip("选择替换面板")]
    public FUIWeaponPlanReplacePanel SelectReplacePanel;
    public UILabel NumLabel;
    //武器页签
    WeaponTabType mTopTypeTabIndex = WeaponTabType.Weapon_All;

    int mPlanId = 0; //当前选择武器方案ID
    int mSrcGID;	 //需要替换武器槽的武器GID
    /// <summary>
    /// Vice mode makes ShowWeaponReplace replace the off-hand weapon, and any other mode replaces
    /// the main weapon.
    /// </summary>
    SelectMode mWeaponSelectMode = SelectMode.SelectModeMajor; //选择模式：主武器或副武器
    //全部武器列表
    List<int> mAllGunWeaponList = new List<int>();
    //冲锋枪列表
    List<int> mChongFengList = new List<int>();
    //狙击枪列表
    List<int> mJuJiList = new List<int>();
    //散弹枪列表
    List<int> mSanDanList = new List<int>();
    //机关枪列表
    List<int> mJiGuanList = new List<int>();
    //动画播放时间
    float cutSceneDuration = 0.4f;
    //动画原始位置
    Vector3 ReplacePanelPos = Vector3.zero;
    Vector3 UpgradePanelPos = Vector3.zero;
    Vector3 UpQualityPanelPos = Vector3.zero;
    Vector3 WeaponTabPos = Vector3.zero;
    Vector3 SContainerPos = Vector3.zero;
    private bool isPlayAnimation = false;
    /// <summary>
    /// ShowPanel reads these fields, so this must be called before it. Defaults are plan 0 and
    /// major mode.
    /// </summary>
    public void SetSelectModeConfig(int nPlanID = 0, SelectMode select = SelectMode.SelectModeMajor)
    {
        mPlanId = nPlanID;
        mWeaponSelectMode = select;
    }
    public void ShowPanel()
    {
        gameObject.SetActive(true);
        // The replace panel is deactivated here and re-shown by ShowWeaponReplace. The object is
        // active by the time the coroutine starts, which StartCoroutine needs.
        if (SelectReplacePanel)
        {
            SelectReplacePanel.gameObject.SetActive(false);
        }
        // 显示界面
        ShowWeaponReplace(mPlanId, mWeaponSelectMode);

        StartCoroutine(PlayCutSceneAnimation());
    }

    /// <summary>
    /// Closes without the slide-out animation and without exiting the front-end state, unlike
    /// OnReturn.
    /// </summary>
    public void ClosePanel()
    {
        if (SelectReplacePanel)
        {
            SelectReplacePanel.HidePanel();
        }
        if(WeaponTab != null)
        {
            WeaponTab.EnableAllToggle();
        }
        gameObject.SetActive(false);
    }
    //显示替换界面
    void ShowWeaponReplace(int planId, SelectMode select)
    {
        gameObject.SetActive(true);
        
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(500), FTableMgr.Instance.GetPopMsgStr(278));
        }
        
        // mSrcGID is the weapon that the chosen one will replace. The replace panel receives it
        // together with the mode and the plan.
        mSrcGID = (select == SelectMode.SelectModeVice) ? FWeaponPlanMgr.Instance.GetOffWeaponGIdByPlanId(planId) : FWeaponPlanMgr.Instance.GetMainWeaponGIdByPlanId(planId);
        // Every opening resets the tab to All.
        mTopTypeTabIndex = WeaponTabType.Weapon_All;
        if (WeaponTab != null)
        {
            WeaponTab.gameObject.SetActive(true);
            //顶部类型修改为武器
            WeaponTab.SetToggleTitle(StorageModule.mItemWeaponTypeStr);
            WeaponTab.ActiveToggleIndex((int)mTopTypeTabIndex);
        }
        if (ListScrollView != null)
        {
            // Cells are 385 by 205 in a grid of 2 rows by 4 columns.
            ListScrollView.cellWidth = 385;
            ListScrollView.cellHeight = 205f;
            ListScrollView.enableShowRow = 2;
            ListScrollView.enableShowColumn = 4;
            ListScrollView.ReInit();
        }

        // The data lists must be rebuilt before RefreshWeaponPanel reads their counts.
        RefreshWeaponData(planId);//刷新武器列表数据
        RefreshWeaponPanel();//刷新界面武器数量和列表
        if (SelectReplacePanel != null)
        {
            SelectReplacePanel.ShowPanel(mSrcGID, select, planId);
        }
    }
    //点击武器槽选择武器
    void OnClickWeaponSlot(FUIStorageWeaponSlot slot)
    {
        SelectReplacePanel.OnClickWeaponSlot(slot);
    }
    //武器页签改变
    public void OnTopBarToggleChange(int index)
    {
        // Re-selecting the current tab skips the rebind. A new tab only rebinds the scroll view
        // and does not rebuild the lists.
        if ((int)mTopTypeTabIndex == index)//和现在页签一样，不作处理
        {
            return;
        }
        mTopTypeTabIndex = (WeaponTabType)index;
        RefreshWeaponPanel();
    }

    //==============================
    void Awake()
    {
        FFrontEndHUD fUI = FFrontEndHUD.Instance;
        if (fUI)
        {
            fUI.uiWeaponPlanSelectPane = this;
        }
        if (WeaponTab != null)
        {
            WeaponTab.SetToggleGroup(1);
            // Tab changes arrive as the index of the toggle, which OnTopBarToggleChange casts to
            // WeaponTabType.
            WeaponTab.onTabChange = OnTopBarToggleChange;//注册顶部页签改变回调函数
            WeaponTab.gameObject.SetActive(false);
        }
        //解决高分辨机型显示范围不够问题
        Vector4 offset = ListScrollView.panel.baseClipRegion;
        // z is the clip region's width, so adding offsetW twice widens it equally on both sides.
        // For example, width 1600 with offsetW 100 becomes 1800.
        offset.z = offset.z + FLayoutConst.offsetW * 2;
        ListScrollView.panel.baseClipRegion = offset;
        gameObject.SetActive(false);

    }
    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.uiWeaponPlanSelectPane = null;
        }
    }
    void Start()
    {
    }
    public void OnReturn()
    {
        // A slide that is still in progress blocks a second return, so ExitState cannot be queued
        // twice.
        if (isPlayAnimation)
            return;

        if (WeaponTab != null)
        {
            WeaponTab.EnableAllToggle();
            // The tab bar is hidden before the slide, and StartTweenPos skips inactive objects, so
            // the tab bar vanishes at once instead of sliding out.
            WeaponTab.gameObject.SetActive(false);
        }
        if (!gameObject.activeSelf)
        {
            // Coroutines need an active object, so the panel is reactivated before the slide-out
            // starts.
            gameObject.SetActive(true);
        }
        StartCoroutine(PlayCutSceneAnimation(false));
    }

    //刷新武器数据
    void RefreshWeaponData(int planId)
    {
        mAllGunWeaponList.Clear();
        mChongFengList.Clear();
        mJuJiList.Clear();
        mSanDanList.Clear();
        mJiGuanList.Clear();
        List<int> lis = StorageModule.Instance.GetOwnWeaponList();
        //默认按品质降序排序
        StorageModule.Instance.SortWeaponListByDesc(lis);
        WeaponDetail_TssSdt detail = null;
        for (int i = 0; i < lis.Count; i++)
        {
            //剔除方案中的武器
            if (FWeaponPlanMgr.Instance.IsInWeaponPlan(lis[i], planId))
            {
                continue;
            }
            detail = FWeaponUtil.Instance.GetWeaponDetail(lis[i]);
            if (detail == null)
            {
                continue;
            }

            // Weapons without a detail or a type record are dropped from all lists.
            ResWeaponType weaponType = FWeaponUtil.Instance.GetWeaponResInfo(lis[i]);
            if (weaponType == null)
            {
                continue;
            }
            if (weaponType != null)
            {
                mAllGunWeaponList.Add(lis[i]);
                // Every kept weapon goes into the All list. Types 1 to 4 also go into their own
                // list, and other types appear only under All. Each list keeps the sorted order.
                switch (weaponType.iWeaponType)
                {
                    case 1:
                        mChongFengList.Add(lis[i]);
                        break;
                    case 2:
                        mJuJiList.Add(lis[i]);
                        break;
                    case 3:
                        mSanDanList.Add(lis[i]);
                        break;
                    case 4:
                        mJiGuanList.Add(lis[i]);
                        break;
                }
            }
        }
    }

    void RefreshWeaponNumAndAll(UILabel label)
    {
        if (label == null)
        {
            return;
        }
        if (mAllGunWeaponList != null)
        {
            // Shows the All-list count against a fixed 300. For example, 37 selectable weapons
            // give "(37/300)", and weapons already in the plan are not counted.
            label.text = "(" + mAllGunWeaponList.Count + "/" + 300 + ")";
        }
        else
        {
            label.text = "(" + 0 + "/" + 300 + ")";
        }
    }
    void RefreshWeaponPanel()
    {
        RefreshWeaponNumAndAll(NumLabel);
        int itemCout = 0;
        // The item count comes from the active tab's list. The scroll view then calls
        // UpdateWeaponSlot once per visible cell with an index below that count.
        switch (mTopTypeTabIndex)
        {
            case WeaponTabType.Weapon_ChongFeng:
                itemCout = mChongFengList.Count;
                break;
            case WeaponTabType.Weapon_JuJi:
                itemCout = mJuJiList.Count;
                break;
            case WeaponTabType.Weapon_SanDan:
                itemCout = mSanDanList.Count;
                break;
            case WeaponTabType.Weapon_JiGuan:
                itemCout = mJiGuanList.Count;
                break;
            case WeaponTabType.Weapon_All:
            default:
                itemCout = mAllGunWeaponList.Count;
                break;
        }
        if (ListScrollView != null)
        {
            ListScrollView.BindDataSource(itemCout, UpdateWeaponSlot);
        }
    }

    //刷新list
    void UpdateWeaponSlot(Transform item, int dataIndex)
    {
        int weaponGID = 0;
        switch (mTopTypeTabIndex)
        {
            case WeaponTabType.Weapon_All:
                // An index past the list's end leaves the GID at 0.
                if (dataIndex < mAllGunWeaponList.Count)
                {
                    weaponGID = mAllGunWeaponList[dataIndex];
                }
                break;
            case WeaponTabType.Weapon_ChongFeng:
                if (dataIndex < mChongFengList.Count)
                {
                    weaponGID = mChongFengList[dataIndex];
                }
                break;
            case WeaponTabType.Weapon_JuJi:
                if (dataIndex < mJuJiList.Count)
                {
                    weaponGID = mJuJiList[dataIndex];
                }
                break;
            case WeaponTabType.Weapon_SanDan:
                if (dataIndex < mSanDanList.Count)
                {
                    weaponGID = mSanDanList[dataIndex];
                }
                break;
            case WeaponTabType.Weapon_JiGuan:
                if (dataIndex < mJiGuanList.Count)
                {
                    weaponGID = mJiGuanList[dataIndex];
                }
                break;
        }

        FUIStorageWeaponSlot comp = item.GetComponent<FUIStorageWeaponSlot>();
        if (comp != null)
        {
            // The click handler is set again on every bind.
            comp.onClickSlot = OnClickWeaponSlot;
            List<FBaseProp> ret = FWeaponUtil.Instance.GetSelectedWeaponList();
            // A cell is drawn with the extra highlight flags only when its GID equals the first
            // entry of FWeaponUtil's selected list.
            if (ret.Count > 0 && ret[0].gID == weaponGID)
            {
                comp.SetWeaponInfo(weaponGID, true, 4, true,true);
            }
            else
            {
                comp.SetWeaponInfo(weaponGID, true, 4);
            }
        }
    }

    //进入改造界面动画
    IEnumerator PlayCutSceneAnimation(bool isEnter = true)
    {
        isPlayAnimation = true;
        // The tweens start after a 0.01 s delay.
        yield return new WaitForSeconds(0.01f);
        if (WeaponTab != null)
        {
            // The tab bar enters from 150 above, the list from 1200 to the right, and the replace
            // panel from 150 below.
            StartTweenPos(WeaponTab.gameObject, isEnter, ref WeaponTabPos, new Vector3(0f, 150f, 0f));
        }

        if (StorageContainer != null)
        {
            StartTweenPos(StorageContainer.gameObject, isEnter, ref SContainerPos, new Vector3(1200, 0f, 0f));
        }

        if (SelectReplacePanel != null)
        {
            StartTweenPos(SelectReplacePanel.gameObject, isEnter, ref ReplacePanelPos, new Vector3(0, -150f, 0f));
        }
        if (!isEnter)
        {
            // On exit the coroutine waits the 0.4 s tween plus 0.01 s before ExitState, so the
            // slide finishes first. On entry the flag clears right after the tweens start.
            yield return new WaitForSeconds(cutSceneDuration + 0.01f);
            FFEStateManager.Instance.ExitState();
        }
        isPlayAnimation = false;
    }

    //开始ui动画缓动
    void StartTweenPos(GameObject obj, bool isEnter, ref Vector3 targetPos, Vector3 offset)
    {
        TweenPosition tp = null;
        // Inactive objects get no tween, and their resting position is not captured.
        if (obj.activeSelf)
        {
            tp = UITweener.Begin<TweenPosition>(obj, cutSceneDuration);
            // On the first entry, the object's current local position is stored through ref into
            // the caller's field and reused by later slides. For example, a rest position of (0,
            // 300, 0) with offset (0, 150, 0) slides in from (0, 450, 0), and exit reverses that
            // path.
            if (isEnter && targetPos == Vector3.zero)
            {
                targetPos = obj.transform.localPosition;
            }
            Vector3 offPos = targetPos + offset;
            if (isEnter)
            {
                tp.from = offPos;
                tp.to = targetPos;
            }
            else
            {
                tp.from = targetPos;
                tp.to = offPos;
            }

        }
    }
}

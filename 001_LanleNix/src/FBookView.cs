/*
 * Builds and shows two catalogue views, one for weapons and one for lansquenets, and both use the
 * same scroll view. Each Show method first sets up the scroll view's prefab and cell layout. It
 * then rebuilds an id-to-owned map, either from the local book manager or from the friend
 * currently being shown. Next it sorts the ids that have a table record into an "all" list plus
 * four lists keyed by table type 1 to 4, and binds the list for the active sub-tab. Toggle clicks
 * change the tab field and rebind, and each item callback reads the current tab list and owned
 * flag when its slot is filled.
 */
using System.Collections.Generic;
using UnityEngine;

public class FBookView : MonoBehaviour
{
    public Transform weaponBookItemPrefab;
    public Transform lansquenetBookItemPrefab;
    public GameObject weaponMenuBarGo;
    public GameObject weaponDetailGo;
    public FWeaponBookDetail weaponDetail;
    public GameObject lansquenetMenuBarGo;
    public GameObject lansquenetDetailGo;
    public FLansquenetBookDetail lansquenetDetailView;
    public FScrollView bookScrollView;
    public GameObject lansAllToggleGo;
    public GameObject lansChongFengToggleGo;
    public GameObject lansJuJiToggleGo;
    public GameObject lansXianDanToggleGo;
    public GameObject lansJiGuanToggleGo;
    public GameObject weaponAllToggleGo;
    public GameObject weaponChongFengToggleGo;
    public GameObject weaponJuJiToggleGo;
    public GameObject weaponXianDanToggleGo;
    public GameObject weaponJiGuanToggleGo;

    /// <summary>
    /// Sub-tab selection for each book. Both start at Book_All (0) and keep their value between
    /// Show calls, so reopening a book shows the last chosen tab.
    /// </summary>
    private BookTabType mWeaponTabIndex;
    private BookTabType mLansquenetTabIndex;

    /// <summary>
    /// Maps every catalogued weapon id to whether it is owned. Its keys feed the lists below, and
    /// UpdateWeaponSlot looks up the flag for each slot.
    /// </summary>
    private Dictionary<int, bool> weaponAllDic = new Dictionary<int, bool>();
    /// <summary>
    /// Rating-sorted weapon ids that have a table record. The four lists below are subsets in the
    /// same order, split by iWeaponType 1 to 4.
    /// </summary>
    private List<int> mAllGunWeaponList = new List<int>();
    private List<int> mChongFengList = new List<int>();
    private List<int> mJuJiList = new List<int>();
    private List<int> mXianDanList = new List<int>();
    private List<int> mJiGuanList = new List<int>();

    /// <summary>
    /// Lansquenet counterpart of weaponAllDic and the weapon lists. Here the "all" list is sorted
    /// by id instead of by rating.
    /// </summary>
    private Dictionary<int, bool> lansAllDic = new Dictionary<int, bool>();
    private List<int> mAllLansquenetList = new List<int>();
    private List<int> mLansquenetChFList = new List<int>();
    private List<int> mLansquenetJuJiList = new List<int>();
    private List<int> mLansquenetXianDanList = new List<int>();
    private List<int> mLansquenetJiGuanList = new List<int>();

    /// <summary>
    /// Runs Init once when the component wakes, before any Show call can bind data.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        // Both detail panels start hidden. ShowWeaponDetail and ShowLanquenetDetail make them
        // visible.
        if (weaponDetailGo != null)
        {
            weaponDetailGo.SetActive(false);
        }
        if (lansquenetDetailGo != null)
        {
            lansquenetDetailGo.SetActive(false);
        }

        if (lansAllToggleGo != null && lansChongFengToggleGo != null && lansJuJiToggleGo != null && lansJiGuanToggleGo != null)
        {
            // All five toggles of a book share one handler, which tells the tabs apart by
            // comparing the clicked object.
            UIEventListener.Get(lansAllToggleGo).onClick = OnToggleLansSubTab;
            UIEventListener.Get(lansChongFengToggleGo).onClick = OnToggleLansSubTab;
            UIEventListener.Get(lansJuJiToggleGo).onClick = OnToggleLansSubTab;
            UIEventListener.Get(lansXianDanToggleGo).onClick = OnToggleLansSubTab;
            UIEventListener.Get(lansJiGuanToggleGo).onClick = OnToggleLansSubTab;
            UIEventListener.Get(weaponChongFengToggleGo).onClick = OnToggleWeaponSubTab;
            UIEventListener.Get(weaponAllToggleGo).onClick = OnToggleWeaponSubTab;
            UIEventListener.Get(weaponJuJiToggleGo).onClick = OnToggleWeaponSubTab;
            UIEventListener.Get(weaponXianDanToggleGo).onClick = OnToggleWeaponSubTab;
            UIEventListener.Get(weaponJiGuanToggleGo).onClick = OnToggleWeaponSubTab;
        }
        else
        {
            FFileLogger.LogError("FBookView::Init() same sub book tab go is null");
        }

        if (bookScrollView)
        {
            // baseClipRegion is a Vector4 struct, so the local copy is widened by twice
            // FLayoutConst.offsetW and then assigned back. ResetPosition afterwards realigns the
            // content to the new clip.
            Vector4 clipRegion = bookScrollView.panel.baseClipRegion;
            clipRegion.z += FLayoutConst.offsetW * 2f;
            if (bookScrollView.panel != null)
            {
                bookScrollView.panel.baseClipRegion = clipRegion;
            }
            UIScrollView scrollView = bookScrollView.GetComponent<UIScrollView>();
            if (scrollView)
            {
                scrollView.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Maps the clicked toggle to a weapon sub-tab and rebinds the scroll view to that tab's list.
    /// </summary>
    private void OnToggleWeaponSubTab(GameObject go)
    {
        if (go == weaponAllToggleGo)
        {
            mWeaponTabIndex = BookTabType.Book_All;
        }
        else if (go == weaponChongFengToggleGo)
        {
            mWeaponTabIndex = BookTabType.Book_ChongFeng;
        }
        else if (go == weaponJuJiToggleGo)
        {
            mWeaponTabIndex = BookTabType.Book_JuJi;
        }
        else if (go == weaponXianDanToggleGo)
        {
            mWeaponTabIndex = BookTabType.Book_XianDan;
        }
        else if (go == weaponJiGuanToggleGo)
        {
            mWeaponTabIndex = BookTabType.Book_JiGuan;
        }
        // Rebinds even when the clicked object matched no toggle; in that case the previous tab
        // stays selected.
        RefreshWeaponPanel();
    }

    /// <summary>
    /// Order matters here: the shared scroll view must get its prefab and layout (two rows of
    /// 400x200 cells) and ReInit before data is rebuilt and bound. The lansquenet book uses a
    /// different prefab and size.
    /// </summary>
    public void ShowWeaponBook(bool isFriend = false)
    {
        bookScrollView.itemPrefab = weaponBookItemPrefab;
        bookScrollView.enableShowRow = 2;
        bookScrollView.cellWidth = 400f;
        bookScrollView.cellHeight = 200f;
        bookScrollView.ReInit();

        InitWeaponAllBookData(isFriend);
        RefreshWeaponData();
        RefreshWeaponPanel();

        lansquenetMenuBarGo.SetActive(false);
        weaponMenuBarGo.SetActive(true);
    }

    private void InitWeaponAllBookData(bool isFriend)
    {
        // Cleared first so no ids from an earlier call or the other mode remain. If the friend
        // data is missing, the method returns right after this and the book shows zero items.
        weaponAllDic.Clear();
        if (isFriend)
        {
            protocol.FriendDetailRes friendData = FFriendSysManager.Instance.GetNowShowFriendData();
            if (friendData == null)
            {
                return;
            }
            foreach (int weaponId in FBookMgr.Instance.weaponBookDicAll.Keys)
            {
                // Every catalogued weapon starts unowned. Only ids in the friend's handbook that
                // are also in the catalogue are set to true, so friend ids outside the catalogue
                // are ignored.
                weaponAllDic.Add(weaponId, false);
            }
            int[] ownedIds = friendData.stHandbookInfo.WeaponId;
            for (int i = 0; i < ownedIds.Length; i++)
            {
                if (weaponAllDic.ContainsKey(ownedIds[i]))
                {
                    weaponAllDic[ownedIds[i]] = true;
                }
            }
        }
        else
        {
            foreach (int weaponId in FBookMgr.Instance.weaponBookDicAll.Keys)
            {
                // Local mode copies the manager's owned flags unchanged.
                weaponAllDic.Add(weaponId, FBookMgr.Instance.weaponBookDicAll[weaponId]);
            }
        }
    }

    private void RefreshWeaponData()
    {
        mAllGunWeaponList.Clear();
        mChongFengList.Clear();
        mJuJiList.Clear();
        mXianDanList.Clear();
        mJiGuanList.Clear();

        // Ids with no weaponTypeTable record are logged and left out of every list, although they
        // stay in weaponAllDic.
        foreach (int weaponId in weaponAllDic.Keys)
        {
            tdrStruct.ResWeaponType weaponInfo = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponId);
            if (weaponInfo == null)
            {
                FFileLogger.LogWarning("FBookView::RefreshWeaponData weapon is null, weaponId:" + weaponId);
            }
            else
            {
                mAllGunWeaponList.Add(weaponId);
            }
        }

        // Sorting before the split lets every category list inherit the rating order.
        mAllGunWeaponList.Sort(SortWeaponList);

        foreach (int weaponId in mAllGunWeaponList)
        {
            tdrStruct.ResWeaponType weaponInfo = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponId);
            if (weaponInfo == null)
            {
                continue;
            }
            // Weapons whose type is outside 1 to 4 appear only under Book_All.
            switch (weaponInfo.iWeaponType)
            {
                case 1:
                    mChongFengList.Add(weaponId);
                    break;
                case 2:
                    mJuJiList.Add(weaponId);
                    break;
                case 3:
                    mXianDanList.Add(weaponId);
                    break;
                case 4:
                    mJiGuanList.Add(weaponId);
                    break;
            }
        }
    }

    /// <summary>
    /// Comparer for descending rating. For example, "S" (9) against "A" (7) returns -1, so S comes
    /// first. A missing record or an unrated string (0) compares equal to anything, and List.Sort
    /// is not stable, so equal entries have no fixed order.
    /// </summary>
    public static int SortWeaponList(int weaponA, int weaponB)
    {
        tdrStruct.ResWeaponType infoA = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponA);
        tdrStruct.ResWeaponType infoB = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponB);
        if (infoA == null || infoB == null)
        {
            FFileLogger.LogError("FWeaponBookItem::SetWeaponInfo() weaponInfo is null, resIdA:" + weaponA + "resIdB:" + weaponB);
            return 0;
        }

        // szWeaponRatings is a byte field, converted to a string before it is mapped to a number.
        int ratingA = TransRatingsToInt(FTableMgr.BytesToString(ref infoA.szWeaponRatings));
        int ratingB = TransRatingsToInt(FTableMgr.BytesToString(ref infoB.szWeaponRatings));
        if (ratingA == 0 || ratingB == 0)
        {
            return 0;
        }
        if (ratingA > ratingB)
        {
            return -1;
        }
        if (ratingB > ratingA)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Maps the rating names D through SSS to 1..11 in order of strength. Any other string,
    /// including other letter cases, gives 0.
    /// </summary>
    public static int TransRatingsToInt(string rating)
    {
        switch (rating)
        {
            case "D":
                return 1;
            case "DPlus":
                return 2;
            case "C":
                return 3;
            case "CPlus":
                return 4;
            case "B":
                return 5;
            case "BPlus":
                return 6;
            case "A":
                return 7;
            case "APlus":
                return 8;
            case "S":
                return 9;
            case "SS":
                return 10;
            case "SSS":
                return 11;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Returns the live list rather than a copy. It returns null only for a tab value outside the
    /// enum.
    /// </summary>
    private List<int> GetWeaponTabList(BookTabType tab)
    {
        switch (tab)
        {
            case BookTabType.Book_All:
                return mAllGunWeaponList;
            case BookTabType.Book_ChongFeng:
                return mChongFengList;
            case BookTabType.Book_JuJi:
                return mJuJiList;
            case BookTabType.Book_XianDan:
                return mXianDanList;
            case BookTabType.Book_JiGuan:
                return mJiGuanList;
            default:
                return null;
        }
    }

    /// <summary>
    /// Binds only the item count and a callback, starting at index 0. The scroll view then asks for
    /// each id through UpdateWeaponSlot as it fills slots.
    /// </summary>
    private void RefreshWeaponPanel()
    {
        List<int> tabList = GetWeaponTabList(mWeaponTabIndex);
        if (tabList != null && bookScrollView != null)
        {
            bookScrollView.BindDataSource(tabList.Count, new FListView.UpdateItemByIndex(UpdateWeaponSlot), 0);
        }
    }

    private void UpdateWeaponSlot(Transform item, int dataIndex)
    {
        // Reads the tab again at fill time so slots follow the current tab. The bounds check
        // covers indices past the end of a shorter list.
        List<int> tabList = GetWeaponTabList(mWeaponTabIndex);
        if (tabList == null || dataIndex >= tabList.Count)
        {
            return;
        }

        int weaponId = tabList[dataIndex];
        FWeaponBookItem bookItem = item.GetComponent<FWeaponBookItem>();
        if (bookItem != null)
        {
            // The id came from the keys of weaponAllDic, so the indexer finds it.
            bookItem.SetWeaponInfo(weaponId, weaponAllDic[weaponId]);
        }
    }

    /// <summary>
    /// Shows the detail only when both the panel object and its view are assigned.
    /// </summary>
    public void ShowWeaponDetail(tdrStruct.ResWeaponType weaponInfo)
    {
        if (weaponDetailGo != null && weaponDetail != null)
        {
            weaponDetail.Show(weaponInfo);
            weaponDetailGo.SetActive(true);
        }
    }

    /// <summary>
    /// Lansquenet counterpart of OnToggleWeaponSubTab, writing mLansquenetTabIndex.
    /// </summary>
    private void OnToggleLansSubTab(GameObject go)
    {
        if (go == lansAllToggleGo)
        {
            mLansquenetTabIndex = BookTabType.Book_All;
        }
        else if (go == lansChongFengToggleGo)
        {
            mLansquenetTabIndex = BookTabType.Book_ChongFeng;
        }
        else if (go == lansJuJiToggleGo)
        {
            mLansquenetTabIndex = BookTabType.Book_JuJi;
        }
        else if (go == lansXianDanToggleGo)
        {
            mLansquenetTabIndex = BookTabType.Book_XianDan;
        }
        else if (go == lansJiGuanToggleGo)
        {
            mLansquenetTabIndex = BookTabType.Book_JiGuan;
        }
        RefreshLansquenetPanel();
    }

    /// <summary>
    /// Same sequence as ShowWeaponBook but with one row of 250x400 cells, then swaps which menu bar
    /// is visible.
    /// </summary>
    public void ShowLansquenetBook(bool isFriend = false)
    {
        bookScrollView.itemPrefab = lansquenetBookItemPrefab;
        bookScrollView.enableShowRow = 1;
        bookScrollView.cellWidth = 250f;
        bookScrollView.cellHeight = 400f;
        bookScrollView.ReInit();

        InitLansquenetAllData(isFriend);
        RefreshLansquenetData();
        RefreshLansquenetPanel();

        weaponMenuBarGo.SetActive(false);
        lansquenetMenuBarGo.SetActive(true);
    }

    private void InitLansquenetAllData(bool isFriend)
    {
        // Same rules as the weapon map: cleared first, left empty when friend data is missing, and
        // friend ids outside the catalogue are ignored.
        lansAllDic.Clear();
        if (isFriend)
        {
            protocol.FriendDetailRes friendData = FFriendSysManager.Instance.GetNowShowFriendData();
            if (friendData == null)
            {
                return;
            }
            foreach (int lansId in FBookMgr.Instance.lansBookDicAll.Keys)
            {
                lansAllDic.Add(lansId, false);
            }
            int[] ownedIds = friendData.stHandbookInfo.LansquenetId;
            for (int i = 0; i < ownedIds.Length; i++)
            {
                if (lansAllDic.ContainsKey(ownedIds[i]))
                {
                    lansAllDic[ownedIds[i]] = true;
                }
            }
        }
        else
        {
            foreach (int lansId in FBookMgr.Instance.lansBookDicAll.Keys)
            {
                lansAllDic.Add(lansId, FBookMgr.Instance.lansBookDicAll[lansId]);
            }
        }
    }

    private void RefreshLansquenetData()
    {
        mAllLansquenetList.Clear();
        mLansquenetChFList.Clear();
        mLansquenetJuJiList.Clear();
        mLansquenetXianDanList.Clear();
        mLansquenetJiGuanList.Clear();

        // Ids with no lansquenetBaseTable record are logged and left out of every list but stay in
        // lansAllDic.
        foreach (int lansId in lansAllDic.Keys)
        {
            tdrStruct.ResLansquenetBase lansInfo = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansId);
            if (lansInfo == null)
            {
                FFileLogger.LogWarning("FBookView::RefreshWeaponData lansquenet is null, lansquenetId:" + lansId);
            }
            else
            {
                mAllLansquenetList.Add(lansId);
            }
        }

        mAllLansquenetList.Sort(SortLansList);

        foreach (int lansId in mAllLansquenetList)
        {
            tdrStruct.ResLansquenetBase lansInfo = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansId);
            if (lansInfo == null)
            {
                continue;
            }
            // Lansquenets are split by their own iWeaponType, using the same 1 to 4 mapping as
            // weapons.
            switch (lansInfo.iWeaponType)
            {
                case 1:
                    mLansquenetChFList.Add(lansId);
                    break;
                case 2:
                    mLansquenetJuJiList.Add(lansId);
                    break;
                case 3:
                    mLansquenetXianDanList.Add(lansId);
                    break;
                case 4:
                    mLansquenetJiGuanList.Add(lansId);
                    break;
            }
        }
    }

    /// <summary>
    /// Ascending by id only, with no rating involved. For example, 1003 and 1001 come out as 1001,
    /// 1003.
    /// </summary>
    public static int SortLansList(int lansA, int lansB)
    {
        if (lansA < lansB)
        {
            return -1;
        }
        if (lansB < lansA)
        {
            return 1;
        }
        return 0;
    }

    private List<int> GetLansquenetTabList(BookTabType tab)
    {
        switch (tab)
        {
            case BookTabType.Book_All:
                return mAllLansquenetList;
            case BookTabType.Book_ChongFeng:
                return mLansquenetChFList;
            case BookTabType.Book_JuJi:
                return mLansquenetJuJiList;
            case BookTabType.Book_XianDan:
                return mLansquenetXianDanList;
            case BookTabType.Book_JiGuan:
                return mLansquenetJiGuanList;
            default:
                return null;
        }
    }

    /// <summary>
    /// Binds the current lansquenet tab list. Slots are filled later through UpdateLansquenetSlot.
    /// </summary>
    private void RefreshLansquenetPanel()
    {
        List<int> tabList = GetLansquenetTabList(mLansquenetTabIndex);
        if (tabList != null && bookScrollView != null)
        {
            bookScrollView.BindDataSource(tabList.Count, new FListView.UpdateItemByIndex(UpdateLansquenetSlot), 0);
        }
    }

    /// <summary>
    /// Same guards as UpdateWeaponSlot. The owned flag comes from lansAllDic, whose keys the id was
    /// taken from.
    /// </summary>
    private void UpdateLansquenetSlot(Transform item, int dataIndex)
    {
        List<int> tabList = GetLansquenetTabList(mLansquenetTabIndex);
        if (tabList == null || dataIndex >= tabList.Count)
        {
            return;
        }

        int lansId = tabList[dataIndex];
        FLansquenetBookItem bookItem = item.GetComponent<FLansquenetBookItem>();
        if (bookItem != null)
        {
            bookItem.SetLansquenetBookItemInfo(lansId, lansAllDic[lansId]);
        }
    }

    /// <summary>
    /// Activates the panel before passing it the record.
    /// </summary>
    public void ShowLanquenetDetail(tdrStruct.ResLansquenetBase lansInfo)
    {
        if (lansquenetDetailGo != null)
        {
            lansquenetDetailGo.SetActive(true);
            lansquenetDetailView.Show(lansInfo);
        }
    }

    /// <summary>
    /// Has the signature of a UI click handler; the argument is not used.
    /// </summary>
    public void OnCloseLanquenetDetailClick(GameObject go)
    {
        if (lansquenetDetailGo != null)
        {
            lansquenetDetailGo.SetActive(false);
        }
    }

    /// <summary>
    /// The numeric values 1 to 4 equal the iWeaponType cases used when the category lists are
    /// built.
    /// </summary>
    private enum BookTabType
    {
        Book_All = 0,
        Book_ChongFeng = 1,
        Book_JuJi = 2,
        Book_XianDan = 3,
        Book_JiGuan = 4,
    }

    private enum RatingLvl
    {
        Level_1 = 1,
        Level_2 = 2,
        Level_3 = 3,
        Level_4 = 4,
        Level_5 = 5,
        Level_6 = 6,
        Level_7 = 7,
        Level_8 = 8,
        Level_9 = 9,
        Level_10 = 10,
        Level_11 = 11,
        Level_12 = 12,
    }
}

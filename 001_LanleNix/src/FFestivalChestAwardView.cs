/*
 * Popup that reveals a chest's lottery rewards one at a time. Show wires the OK button once and,
 * for a result holding at least one good, opens the view and fills a reusable set of award items
 * under the grid. The set of up to ten items is created on first use. Each time, items are filled
 * and then hidden, the grid is positioned for the count, and AnimShowAwardItem shows them in order
 * before the OK button appears. SetShopItemInfo stores the shop entry that OnBtnAgainClick uses to
 * send a buy request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using protocol;

public class FFestivalChestAwardView : MonoBehaviour
{
    public GameObject awardPrefab;

    public GameObject btnOK;
    public UILabel title;
    public UIGrid awardGrid;

    private bool isInit = false;
    private int animShowIndex = 0;//当前显示的物品id，从0开始（第一个物品显示完毕则animShowIndex为1，）
    private int animShowMaxIndex = 0; //需要动态显示的物品数量

    private FShopItemInfo info;

    /// <summary>
    /// 视图中的奖励Item列表
    /// </summary>
    private List<FLAwardItem> listAwardShow = new List<FLAwardItem>();

    private void Awake()
    {
        FFrontEndHUD.Instance.festivalChestAwardView = this;
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.festivalChestAwardView = null;
        }
    }

    /// <summary>
    /// 显示宝箱掉落
    /// </summary>
    /// <param name="result"></param>
    public void Show(protocol.LotteryResult result)
    {
        if (!this.isInit)
        {
            this.isInit = true;
            UIEventListener.Get(this.btnOK).onClick = this.OnBtnOKClick;
        }

        // A null result or one with no goods leaves the view as it was, neither opened nor
        // refreshed.
        if (result == null || result.stLotteryGoods == null || result.stLotteryGoods.iGoodsNum <= 0)
        {
            return;
        }

        gameObject.SetActive(true);
        RefreshAwardList(result.stLotteryGoods);
    }

    /// <summary>
    /// 隐藏视图
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetShopItemInfo(FShopItemInfo info)
    {
        this.info = info;
        if (info != null && info.cfg != null && info.res != null)
        {
            
        }
    }
    /// <summary>
    /// 刷新物品
    /// </summary>
    /// <param name="goodsInfo"></param>
    private void RefreshAwardList(protocol.LotteryGoodsInfo goodsInfo)
    {
        //初始化时移除所有，创建所有物品
        if (this.listAwardShow.Count <= 0)
        {
            // Runs only while no award items exist: it clears the grid's children and creates ten
            // copies of the prefab; only copies that have an FLAwardItem join the list.
            this.RemoveChild(this.awardGrid.transform);
            for (int i = 0; i < 10; i++)
            {
                this.LoadPrefab(awardPrefab, "awardItem" + i, this.awardGrid.transform);
            }
            this.awardGrid.Reposition();
        }

        //重置所有物品属性
        animShowMaxIndex = Mathf.Min(listAwardShow.Count, goodsInfo.iGoodsNum);
        for (int i = 0; i < animShowMaxIndex; ++i)
        {
            this.SetAwardItemData(this.listAwardShow[i], goodsInfo.astNode[i]);
        }

        //清楚动画显示列表
        for (int i = 0; i < listAwardShow.Count; ++i)
        {
            // Every item is hidden after being filled, so the animation can reveal them one by
            // one, and items left over from a larger earlier result disappear.
            listAwardShow[i].gameObject.SetActive(false);
        }

        animShowIndex = 0;
        // The OK button stays hidden until AnimShowAwardItem has run past the last item.
        btnOK.SetActive(false);
        SetAwardListPos();
        AnimShowAwardItem();
    }

    /// <param name="item"></param>
    /// <param name="info"></param>
    private void SetAwardItemData(FLAwardItem item, protocol.GoodsNode info)
    {
        if (item == null || info == null)
        {
            return;
        }

        item.gameObject.SetActive(true);
        item.SetData(info.iGoodsId, info.iRevID, info.iNum);
    }

    private void AnimShowAwardItem()
    {
        // Each call shows the next item and passes this GameObject together with this method's own
        // name to the item's AnimShow. After animShowMaxIndex items have been shown, the next call
        // enables the OK button instead.
        if (this.listAwardShow.Count > 0 && this.animShowIndex < this.animShowMaxIndex)
        {
            listAwardShow[animShowIndex].AnimShow(base.gameObject, "AnimShowAwardItem");
            ++animShowIndex;
        }
        else
        {
            this.btnOK.SetActive(true);
        }
    }

    private void SetAwardListPos()
    {
        int itemNum = animShowMaxIndex;//显示的物品总数
        int rowIndex = Mathf.Min(itemNum, 5);

        // Centres the grid horizontally on at most five items per row and moves it up 75 units per
        // row. Example: 7 items gives x = (5 - 1) / 2 * -150 = -300 and y = ((7 - 1) / 5 + 1) * 75
        // = 150.
        this.awardGrid.transform.localPosition = new Vector3((rowIndex - 1) / 2.0f * -150.0f, ((itemNum - 1) / 5 + 1) * 75.0f);
    }

    private void LoadPrefab(GameObject prefab, string name, Transform parent)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        if (go != null)
        {
            // The copy is parented, named and reset to local origin at unit scale so that the grid
            // can lay it out.
            go.transform.parent = parent;
            go.name = name;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            FLAwardItem item = go.GetComponent<FLAwardItem>();
            if (item != null)
            {
                listAwardShow.Add(item);
            }
        }
    }

    private void RemoveChild(Transform parent)
    {
        // Walks children from the end so that detaching each one does not shift the indices still
        // to be visited; detaching first removes the child from the grid before Destroy runs.
        for (int i = parent.childCount - 1; i >= 0; --i)
        {
            Transform child = parent.GetChild(i);
            child.transform.parent = null;
            Destroy(child.gameObject);
        }
    }

    private void OnBtnOKClick(GameObject btn)
    {
        this.Hide();
    }

    private void OnBtnAgainClick(GameObject btn)
    {
        // Uses the shop type, id and price count of the entry stored by SetShopItemInfo, so that
        // method must have been given a non-null entry with a config first.
        FGameRoot.Instance.businessMgr.HandleBuyReq(this.info.cfg.chShopType, this.info.cfg.iID, this.info.cfg.iPriceItemNum, 0, 1);
    }
}

/*
 * Shows the rewards returned by a guild liveness-gift claim in a pooled grid of ten award items,
 * revealing them one at a time. Show wires the OK button once, then RefreshAwardList fills the
 * first items from the response, hides the whole pool, positions the grid and starts
 * AnimShowAwardItem. AnimShowAwardItem advances a shared index on each call and enables the OK
 * button after the last item. The panel registers itself with FFrontEndHUD on Awake and clears
 * that reference when destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FUIGuildGiftAwardPanel : MonoBehaviour {

    public GameObject awardPrefab;
    public GameObject btnOK;
    public UILabel title;
    public UIGrid awardGrid;

    private bool isInit = false;
    /// <summary>
    /// Pool of award items, built on the first refresh and reused afterwards, so no more than ten
    /// awards are ever shown.
    /// </summary>
    List<FLAwardItem> listAwardShow = new List<FLAwardItem>();
    private int animShowIndex = 0;
    private int animShowMaxIndex = 0;
    private FShopItemInfo info;

    void Awake()
    {
        FFrontEndHUD.Instance.guildGiftAwardPanel = this;
        gameObject.SetActive(false);
    }

	void OnDestroy () 
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.guildGiftAwardPanel = null;
        }
    }

    public void Show(CSGuildGetLivenessGiftRsp result)
    {
        if (!isInit)
        {
            isInit = true;
            UIEventListener.Get(btnOK).onClick = OnBtnOKClick;
        }
        // A missing response or one with no awards returns before activation, leaving the panel as
        // it was.
        if (result == null || result.iAwardCount <= 0)
        {
            return;
        }
        gameObject.SetActive(true);
        RefreshAwardList(result);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void RefreshAwardList(CSGuildGetLivenessGiftRsp goodsInfo)
    {
        if (listAwardShow.Count <= 0)
        {
            RemoveChild(awardGrid.transform);
            for (int i = 0; i < 10; i++)
            {
                LoadPrefab(awardPrefab, "awardItem" + i, awardGrid.transform);
            }
	        awardGrid.Reposition();
        }

        // With 3 awards and 10 pooled items, animShowMaxIndex is 3; awards past the tenth are
        // dropped.
        animShowMaxIndex = Mathf.Min(listAwardShow.Count, goodsInfo.iAwardCount);
        for (int i = 0; i < animShowMaxIndex; ++i)
        {
            SetAwardItemData(listAwardShow[i], goodsInfo.astAwards[i]);
        }
        // Every item, including the ones just filled, is hidden so the animation can reveal them
        // in order; OK stays off until the sequence ends.
        for (int i = 0; i < listAwardShow.Count; ++i)
        {
            listAwardShow[i].gameObject.SetActive(false);
        }
        animShowIndex = 0;
        btnOK.SetActive(false);

        SetAwardListPos();
        AnimShowAwardItem();
    }

    private void SetAwardItemData(FLAwardItem item, AwardNode info)
    {
        if (item == null || info == null)
        {
            return;
        }
        item.gameObject.SetActive(true);
        item.SetData(info.iResID, info.iRevID, info.iNum);
    }

    private void AnimShowAwardItem()
    {
        if (listAwardShow.Count > 0 && animShowIndex < animShowMaxIndex)
        {
            // The panel and this method's name are passed along, so the sequence continues only if
            // AnimShow calls back; once animShowIndex reaches animShowMaxIndex, the else branch
            // shows OK.
            listAwardShow[animShowIndex].AnimShow(gameObject, "AnimShowAwardItem");
            ++animShowIndex;
        }
        else
        {
            btnOK.SetActive(true);
        }
    }

    private void SetAwardListPos()
    {
        // Rows hold five items 150 units apart; for 7 awards maxCount is 5, x = 4 / 2 * -150 =
        // -300, and y = (6 / 5 + 1) * 75 = 150 with integer row division.
        int count = animShowMaxIndex;
        int maxCount = Mathf.Min(count, 5);
        awardGrid.transform.localPosition = new Vector3((maxCount - 1) / 2f * (-150), ((count - 1) / 5 + 1) * 75f);
    }

    private void LoadPrefab(GameObject prefab, string name, Transform parent)
    {
        GameObject child = Instantiate(prefab);
        if (child != null)
        {
            child.transform.parent = parent;
            child.name = name;
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = Vector3.one;
            FLAwardItem itemInfo = child.GetComponent<FLAwardItem>();
            if (itemInfo != null)
            {
                listAwardShow.Add(itemInfo);
            }
        }
    }

    private void RemoveChild(Transform parent)
    {
        // Walks backwards and detaches each child first, because Destroy is deferred to the end of
        // the frame and the Reposition that follows would otherwise still lay out the old items.
        for (int i = parent.childCount - 1; i >= 0; --i)
        {
            Transform child = parent.GetChild(i);
            child.transform.parent = null;
            Destroy(child.gameObject);
        }
    }

    void OnBtnOKClick(GameObject btn)
    {
        Hide();
    }
}

/*
 * Shows a time-filtered set of image activities as pooled network-image items under a grid, and
 * feeds the same items into a banner view. SetData keeps only images whose optional start and end
 * times surround the current server time. It then reuses or instantiates items, maps each item to
 * its entry in a dictionary, and hides leftover items. Clicking an item looks up its entry and
 * passes the entry's ClickUrl to OnUrlClickedListener, which the owning component assigns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FActiveImgLayout : MonoBehaviour
{
    public Action<string> OnUrlClickedListener;
    public GameObject ItemPrefab;
    public UIGrid Grid;
    public FBannerView BannerView;

    /// <summary>
    /// _itemList and _bannerViewItems grow together, so index i in each refers to the same prefab
    /// instance.
    /// </summary>
    List<FNetImageView> _itemList = new List<FNetImageView>();
    /// <summary>
    /// Maps each shown item back to the entry it displays, so OnImgClicked can find the URL for the
    /// sender.
    /// </summary>
    Dictionary<FNetImageView, FImgActiveDetal> _activeDetalDict = new Dictionary<FNetImageView, FImgActiveDetal>();
    List<FBannerViewItem> _bannerViewItems = new List<FBannerViewItem>();
    #region 系统消息
    void OnDestroy()
    {
        for (int i = 0, imax = _itemList.Count; i < imax; ++i)
        {
            FNetImageView tempItem = _itemList[i];
            tempItem.OnImageViewClicked = null;
        }
        _itemList.Clear();
        _activeDetalDict.Clear();
        _bannerViewItems.Clear();

        if (null != BannerView)
        {
            BannerView.Clear();
        }

        OnUrlClickedListener = null;
    }

    /// <summary>
    /// Missing or unparseable bounds are skipped, so an entry with neither is always shown. Both
    /// comparisons are strict: a now exactly equal to the start or end time fails. With a valid
    /// start, the end is only checked once the start has passed.
    /// </summary>
    bool IsTimeMatch(DateTime nowTime, string startTime, string endTime)
    {
        bool result = true;

        bool hasStart = !string.IsNullOrEmpty(startTime);
        if (hasStart)
        {
            DateTime resultStartTime;
            bool isVaild = DateTime.TryParse(startTime, out resultStartTime);
            if (isVaild)
            {
                result = nowTime > resultStartTime;
            }
        }
        if (!string.IsNullOrEmpty(endTime))
        {
            DateTime resultEndTime;
            bool isVaild = DateTime.TryParse(endTime, out resultEndTime);
            if (isVaild)
            {
                if (hasStart)
                {
                    if (result)
                    {
                        result = nowTime < resultEndTime;
                    }
                }
                else
                {
                    result = nowTime < resultEndTime;
                }
            }
        }
        return result;
    }
    #endregion

    public void SetData(List<FImgActiveDetal> imgDetals)
    {
        BannerView.Clear();

        // The epoch is converted to local time, then advanced by NowServerTime seconds. This gives
        // the server time as a local DateTime to compare with the parsed entry times.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(
            new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime nowTime = dtStart.AddSeconds(
            FGlobalPlayerData.Instance.NowServerTime);

        List<FImgActiveDetal> tempActiveDetalList =
            new List<FImgActiveDetal>();
        for (int i = 0, imax = imgDetals.Count; i < imax; ++i)
        {
            FImgActiveDetal tempDetal = imgDetals[i];
            if (IsTimeMatch(nowTime, tempDetal.StartTime, tempDetal.EndTime))
            {
                tempActiveDetalList.Add(tempDetal);
            }
        }

        // index counts how many pooled items have been reused, and iMax is the last pooled index.
        // Example: three pooled items and two matching entries reuse items 0 and 1, leaving index
        // at 2, so item 2 is hidden afterwards.
        int index = 0;
        int iMax = _itemList.Count - 1;
        for (int i = 0, imax = tempActiveDetalList.Count; i < imax; ++i)
        {
            FImgActiveDetal tempDetal = tempActiveDetalList[i];

            FNetImageView tempItem = null;
            FBannerViewItem tempBannerViewItem = null;
            if (index <= iMax)
            {
                tempItem = _itemList[index];
                tempItem.gameObject.SetActive(true);
                // Removing the old mapping first keeps the Add below from throwing on a key that
                // is already present.
                _activeDetalDict.Remove(tempItem);

                tempBannerViewItem = _bannerViewItems[index];
                ++index;
            }
            else
            {
                GameObject itemGo = UnityEngine.Object.Instantiate(ItemPrefab);
                // A failed instantiation, or a prefab missing either component, skips this entry,
                // and that instance is not added to the pools.
                if (null == itemGo)
                {
                    continue;
                }

                Transform itemTransform = itemGo.transform;
                itemTransform.parent = Grid.gameObject.transform;
                itemTransform.localScale = Vector3.one;
                tempItem = itemTransform.GetComponent<FNetImageView>();
                tempBannerViewItem = itemTransform.GetComponent<FBannerViewItem>();
                if ((null == tempItem) || (null == tempBannerViewItem))
                {
                    continue;
                }

                _itemList.Add(tempItem);
                _bannerViewItems.Add(tempBannerViewItem);
            }
            _activeDetalDict.Add(tempItem, tempDetal);
            tempItem.OnImageViewClicked = OnImgClicked;
            // The image address is the CDN base followed by the entry's relative ImgUrl, with the
            // entry's MD5 passed along.
            tempItem.SetData(
                FGlobalMiscData.Instance.CDNUrl + tempDetal.ImgUrl,
                tempDetal.MD5,
                false);

            tempBannerViewItem.ShowTime = tempDetal.ShowTime;
            BannerView.Add(tempBannerViewItem);
        }

        // Leftover pooled items are hidden and their click delegate cleared, so they no longer
        // report clicks.
        if (index <= iMax)
        {
            for (int i = index; i <= iMax; ++i)
            {
                FNetImageView tempItem = _itemList[i];
                tempItem.OnImageViewClicked = null;
                tempItem.gameObject.SetActive(false);
            }
        }

        // The banner starts only after every item has been added. The grid is repositioned to lay
        // out both reused and new children.
        BannerView.Run();
        Grid.Reposition();
    }

    void OnImgClicked(FNetImageView sender)
    {
        FImgActiveDetal tempDetal;
        // Unmapped senders, null entries and empty ClickUrls are ignored, as is any click when no
        // listener is set.
        if (!_activeDetalDict.TryGetValue(sender, out tempDetal)||
            (null == tempDetal))
        {
            return;
        }

        string url = tempDetal.ClickUrl;
        if (!string.IsNullOrEmpty(url))
        {
            if (null != OnUrlClickedListener)
            {
                OnUrlClickedListener(url);
            }
        }
    }
}

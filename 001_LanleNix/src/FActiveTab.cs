/*
 * Shows a selectable list of activity entries and drives one shared content panel for the chosen
 * entry. SetData filters the given details by their start and end times against the server clock.
 * It then binds each supported detail to a pooled FActiveItem under Grid, and can auto-select the
 * first item. Item clicks come back through OnItemClicked, which tracks the single selected item,
 * fills ContentLayout, and raises OnShowContentChanged when the panel opens or closes. Clear hides
 * the pool and empties the lists so SetData can rebuild them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FActiveTab : MonoBehaviour
{
    /// <summary>
    /// Raised with the new IsShowContent value and this tab only when the panel flips between shown
    /// and hidden, not on every change of selection.
    /// </summary>
    public Action<bool, FActiveTab> OnShowContentChanged;

    public GameObject ItemPrefab;
    public UIGrid Grid;
    public FActiveContentLayout ContentLayout;

    public bool IsInit { get; private set; }
    /// <summary>
    /// When true, clicking the already selected item closes the panel and clears the selection;
    /// when false, that click does nothing.
    /// </summary>
    public bool ClickSelectToClose { get; set; }
    public bool IsShowContent { get; private set; }

    /// <summary>
    /// Details that passed the time filter. SetData appends here without emptying the list, so
    /// entries from an earlier call remain until Clear empties it.
    /// </summary>
    List<FActiveDetal> _activeDetals = new List<FActiveDetal>();
    /// <summary>
    /// Pool of item views, created on demand and never destroyed here. SetData reuses them in order
    /// before instantiating more.
    /// </summary>
    List<FActiveItem> _itemList = new List<FActiveItem>();
    /// <summary>
    /// Maps each bound item to the detail it shows; OnItemClicked looks the clicked item up here to
    /// find what to display.
    /// </summary>
    Dictionary<FActiveItem, FActiveDetal> _activeDetalDict = new Dictionary<FActiveItem, FActiveDetal>();

    /// <summary>
    /// The one item whose content is shown, or null when nothing is selected.
    /// </summary>
    FActiveItem _curSelectItem;

    void OnDestroy()
    {
        // Clear hides the items and drops their click handlers before the callback and the
        // collections are released.
        Clear();

        OnShowContentChanged = null;

        _itemList.Clear();
        _activeDetalDict.Clear();
    }

    /// <summary>
    /// Returns whether nowTime lies strictly between the bounds, so a time equal to either bound
    /// counts as outside. An empty or unparseable bound is ignored, and with both bounds missing
    /// every time matches.
    /// </summary>
    bool IsTimeMatch(DateTime nowTime, string startTime, string endTime)
    {
        var isMatch = true;
        var isExistStartTime = !string.IsNullOrEmpty(startTime);
        if (isExistStartTime)
        {
            DateTime startTimeDateTime;
            if (DateTime.TryParse(startTime, out startTimeDateTime))
            {
                isMatch = nowTime > startTimeDateTime;
            }
        }

        if (!string.IsNullOrEmpty(endTime))
        {
            DateTime endTimeDateTime;
            if (DateTime.TryParse(endTime, out endTimeDateTime))
            {
                // The end bound is checked only if the start check passed, so a start failure is
                // never overwritten by the end check.
                if (isExistStartTime)
                {
                    if (isMatch)
                        isMatch = nowTime < endTimeDateTime;
                }
                else
                {
                    isMatch = nowTime < endTimeDateTime;
                }
            }
        }

        return isMatch;
    }

    public void SetData(FActiveDetal[] activeDetals, bool isAutoSelect = true)
    {
        // Builds the current time as the Unix epoch in the local zone plus NowServerTime seconds;
        // for example, 3600 gives one hour past the local epoch. The result is compared with
        // StartTime and EndTime as DateTime.TryParse reads them.
        var zoneTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        var nowTime = zoneTime.AddSeconds(FGlobalPlayerData.Instance.NowServerTime);

        for (int i = 0, count = activeDetals.Length; i < count; i++)
        {
            var detal = activeDetals[i];
            var isVaildTime = IsTimeMatch(nowTime, detal.StartTime, detal.EndTime);
            if (isVaildTime)
            {
                _activeDetals.Add(detal);
            }
        }

        if (_activeDetals.Count() != 0)
        {
            var itemIndex = 0;
            var itemMaxIndex = _itemList.Count - 1;

            // Details whose IsSupport returns false get no item. itemIndex advances only when a
            // pooled item is reused, so the pool slots are filled in order.
            for (int i = 0, count = _activeDetals.Count; i < count; i++)
            {
                var detal = _activeDetals[i];
                if (!detal.IsSupport())
                    continue;

                FActiveItem it;
                if (itemIndex <= itemMaxIndex)
                {
                    it = _itemList[itemIndex];
                    it.gameObject.SetActive(true);
                    ++itemIndex;
                    // The reused item may still be mapped from an earlier call; removing it first
                    // keeps the Add below from throwing on a duplicate key.
                    _activeDetalDict.Remove(it);
                }
                else
                {
                    // The pool is used up, so a new item is spawned under Grid at unit scale. If
                    // Instantiate fails or the object has no FActiveItem, this detail is skipped.
                    var obj = Instantiate(ItemPrefab);
                    if (null == obj)
                        continue;

                    var trans = obj.transform;
                    trans.parent = Grid.gameObject.transform;
                    trans.localScale = Vector3.one;
                    it = trans.GetComponent<FActiveItem>();
                    if (null == it)
                        continue;

                    _itemList.Add(it);
                }

                _activeDetalDict.Add(it, detal);
                // Binds the detail's display fields to the item and routes the item's clicks back
                // to OnItemClicked.
                it.Init(detal.Chapter, detal.Tag, detal.Icon, false);
                it.OnClicked = OnItemClicked;
            }
        }

        // Asks the first pooled item to run its own click handling, so one entry starts out
        // selected.
        if (isAutoSelect && _itemList.Count != 0)
            _itemList[0].OnActiveItemClicked();

        // Lets the grid lay out the items after they were activated or added.
        if (null != Grid)
            Grid.Reposition();

        IsInit = true;
    }

    public void Clear()
    {
        IsInit = false;

        // Items are hidden and detached rather than destroyed, so the next SetData can reuse them.
        for (var i = _itemList.Count - 1; i > -1; i--)
        {
            _itemList[i].gameObject.SetActive(false);
            _itemList[i].OnClicked = null;
        }

        _activeDetalDict.Clear();
        _activeDetals.Clear();

        _curSelectItem = null;
    }

    /// <summary>
    /// Handles a click from an item. Selection is exclusive, and ContentLayout is refilled only
    /// when the selection changes.
    /// </summary>
    public void OnItemClicked(FActiveItem sender)
    {
        // Clicking the selected item again either closes the panel, when ClickSelectToClose is
        // set, or is ignored.
        if (_curSelectItem == sender)
        {
            if (ClickSelectToClose)
            {
                ContentLayout.Close();
                _curSelectItem.IsSelected = false;
                _curSelectItem = null;

                IsShowContent = false;
                if (OnShowContentChanged != null)
                    OnShowContentChanged(IsShowContent, this);
            }

            return;
        }

        if (null != _curSelectItem)
            _curSelectItem.IsSelected = false;

        // The sender becomes current even if no detail is mapped to it; in that case the panel is
        // left as it is.
        _curSelectItem = sender;
        FActiveDetal detal;
        if (!_activeDetalDict.TryGetValue(sender, out detal) || detal == null)
            return;

        // The change event fires only on the hidden-to-shown transition; switching between items
        // just refills ContentLayout.
        if (!IsShowContent)
        {
            IsShowContent = true;
            if (OnShowContentChanged != null)
                OnShowContentChanged(IsShowContent, this);
        }
        ContentLayout.SetData(detal);
    }
}

/*
 * Shows a title above a list of sub-sections and reuses FTxt_SubContent items across calls.
 * SetData first turns on and refills the existing items, creates SubTextPrefab under the grid for
 * any extra entries and hides leftover items. It then resets the scroll view and repositions the
 * grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class FTxtLayout_WithSub : MonoBehaviour
{
    public GameObject SubTextPrefab;
    public FStackStyleGrid StackStyleGrid;
    public UIScrollView ScrollView;
    public UILabel TitleLabel;
    public UISprite AnchorTitleBg;

    private List<FTxt_SubContent> _itemList = new List<FTxt_SubContent>();

    public void SetData(string title, List<FTxtActiveDetal> txtActive)
    {
        TitleLabel.text = title;
        AnchorTitleBg.UpdateAnchors();
        int index = 0;
        int count = _itemList.Count;
        for (int i = 0, imax = txtActive.Count; i < imax; i++)
        {
            var info = txtActive[i];
            FTxt_SubContent item = null;
            // index counts the items reused so far; e.g. with 5 items in the pool and 3 entries,
            // items 0 to 2 are reused and items 3 to 4 are hidden.
            if (index < count)
            {
                item = _itemList[index];
                item.gameObject.SetActive(true);
                ++index;
            }
            else
            {
                // If instantiation fails or the prefab has no FTxt_SubContent, the entry is
                // skipped, so fewer items may show than there are entries.
                GameObject go = Instantiate(SubTextPrefab);
                if (null == go)
                    continue;
                Transform t = go.transform;
                t.parent = StackStyleGrid.gameObject.transform;
                t.localScale = Vector3.one;
                item = t.GetComponent<FTxt_SubContent>();
                if (null == item)
                    continue;
                _itemList.Add(item);
            }
            item.SetData(info);
        }

        if (index < count)
        {
            for (int i = index; i < count; ++i)
            {
                var item = _itemList[i];
                item.gameObject.SetActive(false);
            }
        }
        ScrollView.ResetPosition();
        StackStyleGrid.RePosition();

    }

   
}

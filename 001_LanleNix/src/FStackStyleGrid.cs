/*
 * Stacks the active children that carry FStackStyleGridItem downward from local y 0. Each item
 * sits below the previous one by that item's GetHeight plus EachMargin. Children that are inactive
 * or lack the component are skipped and keep their own positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class FStackStyleGrid : MonoBehaviour
{
    public float EachMargin;

    [ContextMenu ("Execute")]
    public void RePosition()
    {
        Transform t = transform;

        if (t.childCount == 0)
        {
            return;
        }

        List<FStackStyleGridItem> items = new List<FStackStyleGridItem>();

        for ( int i = 0; i < t.childCount; ++i )
        {
            Transform item = t.GetChild(i);
            
            if ( null == item || !item.gameObject.activeSelf )
            {
                continue;
            }

            FStackStyleGridItem grid = item.GetComponent<FStackStyleGridItem>();
            
            if ( null == grid )
            {
                continue;
            }

            items.Add(grid);
        }

        if ( items.Count == 0 )
        {
            return;
        }

        float currentHeight = 0f;

        for ( int i = 0, iMax = items.Count; i < iMax; ++i )
        {
            FStackStyleGridItem cur = items[i];
            Vector3 curPos = cur.gameObject.transform.localPosition;

            // The local x and z are kept; only the local y is set.
            cur.gameObject.transform.localPosition = new Vector3(curPos.x, currentHeight, curPos.z);

            // Example: heights 100 and 40 with margin 10 place the items at y 0, -110 and then
            // -160 for a third.
            currentHeight -= (cur.GetHeight() + EachMargin);
        }
    }

}

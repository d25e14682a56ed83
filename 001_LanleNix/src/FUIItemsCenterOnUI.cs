/*
 * Lays the active children in a row of equal-width slots centred on InCenterWidget's x position.
 * Children keep their own y and z.
 */
using System.Collections.Generic;
using UnityEngine;

public class FUIItemsCenterOnUI : MonoBehaviour
{
    public UIRect InCenterWidget;
    public float ItemMargin;
    public float ItemWidth;

    [ContextMenu("Execute")]
    public void RePlace()
    {
        Transform t = transform;

        if (t.childCount == 0)
        {
            return;
        }

        List<Transform> items = new List<Transform>();

        for (int i = 0; i < t.childCount; ++i)
        {
            Transform item = t.GetChild(i);

            if (null == item || !item.gameObject.activeSelf)
            {
                continue;
            }
            items.Add(item);
        }

        if (items.Count == 0)
        {
            return;
        }

        float centerPos = InCenterWidget.transform.position.x;
        float itemWithMargin = ItemWidth + ItemMargin;
        float totalWidth = items.Count * itemWithMargin - ItemMargin;
        float halfTotalWidht = totalWidth / 2;
        // Example: 3 items 100 wide with margin 20 around centre 0 give a total width of 340 and a
        // half of 170. leftPoint is -170 + 50 = -120, so the items sit at -120, 0 and 120.
        float leftPoint = centerPos - halfTotalWidht + ItemWidth/2;
        for (int i = 0; i < items.Count; i++)
        {
            Transform cur = items[i];
            cur.localPosition = new Vector3(leftPoint+i*itemWithMargin, cur.localPosition.y, cur.localPosition.z); 
        }
    }
}

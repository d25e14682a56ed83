/*
 * Measures an item as the vertical gap between TopWidget and BottomWidget plus both widgets'
 * heights.
 */
using UnityEngine;
using System;

public class FStackStyleGridItem : MonoBehaviour
{
    public UIWidget TopWidget;
    public UIWidget BottomWidget;

    public float GetHeight()
    {
        float distanceHeight = Math.Abs(BottomWidget.transform.localPosition.y - TopWidget.transform.localPosition.y);
        return distanceHeight + TopWidget.height + BottomWidget.height;       
    }

}

/*
 * Fills a title-and-content panel: it sets the title, refreshes the title background's anchors and
 * the scroll position, then applies the content with an integer pivot, using TopLeft when the
 * value is not a defined UIWidget.Pivot.
 */
using UnityEngine;
using System;

public class FTxtLayout_NoSub : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel ContentLabel;
    public UISprite AnchorTitleBg;
    public UIScrollView ScrollView;

    public void SetData(string title, string content, int pivot)
    {
        TitleLabel.text = title;
        AnchorTitleBg.UpdateAnchors();
        ScrollView.ResetPosition();
        UIWidget.Pivot pivot2;
        if (Enum.IsDefined(typeof(UIWidget.Pivot), pivot))
        {
            pivot2 = (UIWidget.Pivot)(int)Enum.ToObject(typeof(UIWidget.Pivot), pivot);
        }
        else
        {
            pivot2 = UIWidget.Pivot.TopLeft;
        }

        ContentLabel.pivot = pivot2;
        ContentLabel.text = content;
        ContentLabel.ResizeCollider();
    }
}

/*
 * Fills one sub-section's title and content from an FTxtActiveDetal, turning each integer pivot
 * into a UIWidget.Pivot and using TopLeft for any value the enum does not define.
 */
using UnityEngine;
using System;

public class FTxt_SubContent : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel ContentLabel;

    public void SetData(FTxtActiveDetal detal)
    {
        TitleLabel.text = detal.SubTitle;
        UIWidget.Pivot pivot5;
        if (Enum.IsDefined(typeof(UIWidget.Pivot), detal.TitlePivot))
        {
            pivot5 = (UIWidget.Pivot)(int)Enum.ToObject(typeof(UIWidget.Pivot), detal.TitlePivot);
        }
        else
        {
            pivot5 = UIWidget.Pivot.TopLeft;
        }
        TitleLabel.pivot = pivot5;

        ContentLabel.text = detal.Content;
        UIWidget.Pivot pivot6;
        if (Enum.IsDefined(typeof(UIWidget.Pivot), detal.ContentPivot))
        {
            pivot6 = (UIWidget.Pivot)(int)Enum.ToObject(typeof(UIWidget.Pivot), detal.ContentPivot);
        }
        else
        {
            pivot6 = UIWidget.Pivot.TopLeft;
        }
        ContentLabel.pivot = pivot6;
        
    }
}

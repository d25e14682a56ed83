/*
 * Renders one rule section of the form "title|line;line" into a title label and a multi-line
 * content label with a sized background. It returns the vertical space used so the panel can stack
 * items.
 */
using UnityEngine;

public class FRuleInfoItem : MonoBehaviour 
{
    public UILabel titleLabel;
    public UILabel contentLabel;
    public UISprite contentSprite;

    private const int Content_Height_Offset = 40;
    private const int Content_Background_Height_Offset = 20;

    public int SetData(string info)
    {
        string[] contentStr = info.Split(new char[] { '|' });
        // A section without a '|' is logged and takes no space.
        if (2 > contentStr.Length)
        {
            FFileLogger.LogError("FRuleInfoItem::SetData content is invalid,content:" + info);
            return 0;
        }

        string title = contentStr[0];
        string[] splitStr = title.Split(new char[] { ';' });

        string content = GetContent(contentStr[1]);

        if (titleLabel)
        {
            titleLabel.text = title;
        }

        if (contentLabel)
        {
            contentLabel.gameObject.SetActive(false);
            contentLabel.text = content;
            contentLabel.gameObject.SetActive(true);
        }

        if (contentSprite)
        {
            // The background is the label height plus 20, and the return value adds 40 more. A
            // label 100 high gives a background of 120 and returns 160.
            contentSprite.height = contentLabel.height + Content_Background_Height_Offset;
        }

        gameObject.SetActive(true);
        return contentSprite.height + Content_Height_Offset;
    }

    private string GetContent(string info)
    {
        // Joins the ';'-separated parts with newlines, so "x;y" becomes two lines.
        string[] splitStr = info.Split(new char[] { ';' });

        string contentStr = string.Empty;
        for (int i = 0; i < splitStr.Length; i++)
        {
            contentStr += splitStr[i];
            if (i < splitStr.Length - 1)
            {
                contentStr += "\n";
            }
        }

        return contentStr;
    }
}

/*
 * Displays one property row: a name, a value and an optional increase value, each written to its
 * label through a property setter. PropertyName and PropertyValue skip the label update when the
 * value is unchanged. PropertyUpValue shows the indicator only for a non-empty string.
 * SetIndicatorType picks the indicator sprite by sign and hides it for zero.
 */
using UnityEngine;

public class FUIPropertyItem : MonoBehaviour
{
    public UILabel labelPropertyName;
    public UILabel labelPropertyValue;
    public UISprite indicator;
    public UILabel labelPropertyUpValue;

    private string propertyName;
    private string propertyValue;
    private string propertyUpValue = string.Empty;

    public string PropertyName
    {
        get { return propertyName; }
        set
        {
            if (this.propertyName == value)
                return;
            this.propertyName = value;
            if (this.labelPropertyName)
                this.labelPropertyName.text = propertyName;
        }
    }

    public string PropertyValue
    {
        get { return propertyValue; }
        set
        {
            if (this.propertyValue == value)
                return;
            this.propertyValue = value;
            if (this.labelPropertyValue)
                this.labelPropertyValue.text = propertyValue;
        }
    }

    public string PropertyUpValue
    {
        get { return propertyUpValue; }
        set
        {
            string strValue = string.Empty;
            // Only the exact empty string hides the indicator. Null takes the other branch,
            // showing the indicator and setting the label text to null.
            if (value == string.Empty)
            {
                if (indicator)
                {
                    indicator.transform.gameObject.SetActive(false);
                }
            }
            else
            {
                if (indicator)
                {
                    indicator.transform.gameObject.SetActive(true);
                }
                strValue = value;
            }
            // Stored even when unchanged, so the indicator and label are refreshed on every
            // assignment.
            this.propertyUpValue = value;
            if (this.labelPropertyUpValue)
                this.labelPropertyUpValue.text = strValue;
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// 设置指示图片类型
    /// </summary>
    /// <param name="flag">类型: 1:升, -1:降, 0:默认</param>
    public void SetIndicatorType(int flag)
    {
        if (indicator == null)
            return;

        // Only the sign counts, so a flag of 5 acts like 1.
        if (flag > 0)
        {
            indicator.spriteName = "T_Icon_ArrowGreen_02";
        }
        else if (flag < 0)
        {
            indicator.spriteName = "T_TXT_Mcontrast_07";
        }

        if (flag != 0)
        {
            indicator.gameObject.SetActive(true);
        }
        else
        {
            indicator.gameObject.SetActive(false);
        }
    }
}

/*
 * Shows one attribute row as a value and a fill bar, with an optional higher target value on a
 * second bar and an arrow for comparison.
 */
using UnityEngine;
using protocol;
/// <summary>
/// 创建 19 9  2014
/// 武器进阶角色主面板进度条 主程别人改属性表现
/// </summary>
public class FUIActorPropItemRender : MonoBehaviour {
    public UISlider attrNowSlider;
    public UISlider attrToSlider;
    public GameObject arrorw;

    public UILabel attrName1;
    public UILabel attrValue1;
    public UILabel AttrValue2;
    
    /// <summary>
    /// Hides the comparison parts for a plain info row. A later SetValue with tovalue above value
    /// shows them again.
    /// </summary>
    public void ToInfoType()
    {
        arrorw.SetActive(false);
        AttrValue2.gameObject.SetActive(false);
        attrToSlider.gameObject.SetActive(false);
    }
    
    public void SetValue(float value,float tovalue = 0,float maxValue = 10000)
    {
        attrValue1.text = value.ToString();
        // The second label, the arrow and the target bar appear only when tovalue is strictly
        // greater than value.
        AttrValue2.gameObject.SetActive(tovalue>value);
        arrorw.SetActive(tovalue > value);
        if (attrToSlider)
        {
            attrToSlider.gameObject.SetActive(tovalue > value);
        }

        AttrValue2.text = tovalue.ToString();

        if (attrNowSlider)
        {

            // Each bar is filled with its value divided by maxValue, so 2500 against the default
            // 10000 gives 0.25. Each bar's Overlay child is hidden when its value is zero or less.
            attrNowSlider.value = value / maxValue;
            GameObject overLay = FUICommon.GetChild(attrNowSlider.gameObject, "Overlay");
            if (overLay)
            {
                if (value <= 0)
                {
                    overLay.SetActive(false);
                }
                else
                {
                    overLay.SetActive(true);
                }
            }
        }

        if (attrToSlider)
        {

            attrToSlider.value = tovalue /maxValue;
            GameObject overLay = FUICommon.GetChild(attrToSlider.gameObject, "Overlay");
            if (overLay)
            {
                if (tovalue <= 0)
                {
                    overLay.SetActive(false);
                }
                else
                {
                    overLay.SetActive(true);
                }
            }
        }

      }

    void Start()
    {
    }
      
}

/*
 * A menu entry that shows the same name on two labels and remembers its list index for click
 * handling. It marks selection by showing either the toggle's on sprite or its off sprite and
 * hiding the other.
 */
using UnityEngine;

public class FRuleMenuItem : MonoBehaviour
{
    public UILabel menuNameLabelUp;
    public UILabel menuNameLabelBk;
    public FToggleBtn menuToggle;
    public int menuIndex = 0;
   

    void Awake()
    {
    }

    public void SetData(string menuName, int index)
    {
        menuNameLabelUp.text = menuName;
        menuNameLabelBk.text = menuName;
        menuIndex = index;
    }

    public void SetMenuToggle(bool isSelect)
    {
        if (menuToggle)
        {
            menuToggle.openGo.GetComponent<UISprite>().alpha = isSelect ? 255 : 0;
            menuToggle.offGo.GetComponent<UISprite>().alpha = isSelect ? 0 : 255;
        }
    }
}

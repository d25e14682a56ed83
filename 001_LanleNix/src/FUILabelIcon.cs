/*
 * Holds two optional labels and a sprite icon. Each is written through a property that stores the
 * value and pushes it to its widget only when it differs from the stored one.
 */
using UnityEngine;

public class FUILabelIcon : MonoBehaviour
{
    public UILabel labelTextFeild;
    public UILabel labelTextFeildEx;
    public UISprite textureIcon;

    protected string textShow = "";
    protected string textShowEx = "";
    protected string iconPath = "";

    public string TextShow
    {
        get
        {
            return textShow;
        }
        set
        {
            if (textShow == value)
                return;

            textShow = value;

            if (labelTextFeild)
                labelTextFeild.text = textShow;
        }
    }

    public string TextShowEx
    {
        get
        {
            return textShowEx;
        }
        set
        {
            if (textShowEx == value)
                return;

            textShowEx = value;

            if (labelTextFeildEx)
                labelTextFeildEx.text = textShowEx;
        }
    }

    public string IconPath
    {
        get
        {
            return iconPath;
        }
        set
        {
            if (iconPath == value)
                return;

            iconPath = value;

            // The path is used directly as the sprite name; with no textureIcon assigned, only the
            // stored value changes.
            if (textureIcon)
            {
                textureIcon.spriteName = iconPath;
            }
        }
    }


    void Start()
    {

    }

}

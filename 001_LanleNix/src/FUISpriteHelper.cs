/*
 * Sets the sprite's alpha on Start and lets other code tint it. SetColor finds the sprite itself,
 * so it also works when called before Start.
 */
using  UnityEngine;

public class FUISpriteHelper : MonoBehaviour
{
    private UISprite uiSpirite;
    public float alphaValue = 1.0f;

    // Use this for initialization
    void Start()
    {
        uiSpirite = GetComponent<UISprite>();
        uiSpirite.alpha = alphaValue;
    }

    public void SetColor(Color color)
    {
        if (uiSpirite == null)
        {
            uiSpirite = GetComponent<UISprite>();
        }
        if (uiSpirite)
        {
            uiSpirite.color = color;
        }
    }
}

/*
 * Stretches a UISprite over the scene's UIRoot at Start by anchoring all four edges with zero
 * offsets, using this object's own UISprite when none is assigned.
 */
using UnityEngine;

public class FFillFullScreen: MonoBehaviour
{
    public UISprite fullScreenSprite;

    void Start()
    {
        if (null == fullScreenSprite)
        {
            fullScreenSprite = GetComponent<UISprite>();
        }
        if (fullScreenSprite == null)
        {
            FDebug.LogError("fullScreenSprite");
            return;
        }

        UIRoot alluiroot = GameObject.FindObjectOfType<UIRoot>();

        if (alluiroot != null)
        {
            fullScreenSprite.SetAnchor(alluiroot.gameObject, 0, 0, 0, 0);
        }
    }
}

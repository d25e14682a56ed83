/*
 * Shows or hides one festival object and picks a banner texture from two function-open flags read
 * from FGlobalMiscData for IDs 31 and 32. UpdateState toggles festivalGo using the flag chosen by
 * festivalID, then passes both flags to UpdateTexture.
 */
using UnityEngine;

public class FFestivalControl : MonoBehaviour
{
    public int festivalID;
    public GameObject festivalGo;
    public UITexture uiTexture;

    public Texture festivalOneTexture;
    public Texture festivalTwoTexture;
    public Texture festivalDefaultTexture;

    public void UpdateState()
    {
        bool isFirstFestivalOpen = FGlobalMiscData.Instance.CheckFuncOpen(31);
        bool isSecondFestivalOpen = FGlobalMiscData.Instance.CheckFuncOpen(32);
        // Any festivalID other than 1 follows the second flag.
        if (festivalID == 1)
        {
            if (festivalGo)
            {
                festivalGo.SetActive(isFirstFestivalOpen);
            }
        }
        else
        {
            if (festivalGo)
            {
                festivalGo.SetActive(isSecondFestivalOpen);
            }
        }
        UpdateTexture(isFirstFestivalOpen, isSecondFestivalOpen);
    }

    public void UpdateTexture(bool firstFestivalOpen, bool secondFestivalOpen)
    {
        if (null == uiTexture)
        {
            return;
        }

        uiTexture.enabled = false;
        // If both flags are set, the first texture wins; if neither is set, the default texture is
        // used.
        if (firstFestivalOpen)
        {
            uiTexture.mainTexture = festivalOneTexture;
        }
        else if (secondFestivalOpen)
        {
            uiTexture.mainTexture = festivalTwoTexture;
        }
        else
        {
            uiTexture.mainTexture = festivalDefaultTexture;
        }

        uiTexture.enabled = true;
    }
}

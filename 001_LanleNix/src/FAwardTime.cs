/*
 * Registers itself as the HUD's awardTime when a player controller and HUD exist, then starts
 * hidden. Show and Hide only switch its GameObject's active state.
 */
using UnityEngine;
using protocol;

public class FAwardTime : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.awardTime = this;
        }

        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}

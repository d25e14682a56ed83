/*
 * Drives a tutorial reward panel. ShowAward hides every reward view and records the requested
 * type. It then shows the diamond or the weapon, or, for the loading type, only the network
 * spinner with the panel and confirm button hidden. A click-tip object is made once under the
 * confirm button and shown again on later calls. OnClickConfirmButton calls the onConfirmClick
 * callback and hides that tip.
 */
using UnityEngine;

public class FTutorialAward : MonoBehaviour
{
    public delegate void VoidDelegate();
    /// <summary>
    /// Must be set before the confirm button is clicked, since OnClickConfirmButton invokes it
    /// directly.
    /// </summary>
    public VoidDelegate onConfirmClick;
 

    public enum FTutorialAwardType
    {
        FTAT_NONE = 0,
        FTAT_LOADING = 1,
        FTAT_DIAMOND = 2,
        FTAT_WEAPON = 3
    }

    public GameObject ClickTipsPrefab;
    public UISprite AwardDiamond;
    public UIWidget AwardWeapon;
    public UIButton ButtonConfirm;
    public GameObject AwardContain;
    public GameObject NetLoading;

    [HideInInspector]
    public FTutorialAwardType TypeCurrentShow;

    private GameObject mClickTips;

    void Awake()
    {
        // Stays NONE until the first ShowAward call.
        TypeCurrentShow = FTutorialAwardType.FTAT_NONE;
    }

    void Start()
    {

    }

    public void ShowAward(FTutorialAwardType type)
    {
        // Hide all three views first so only the chosen type's view ends up visible.
        if (AwardDiamond != null) AwardDiamond.gameObject.SetActive(false);
        if (AwardWeapon != null) AwardWeapon.gameObject.SetActive(false);
        if (NetLoading != null) NetLoading.SetActive(false);

        // Panel and button are on by default; only the loading case turns them back off.
        if (AwardContain != null) AwardContain.SetActive(true);
        if (ButtonConfirm != null) ButtonConfirm.gameObject.SetActive(true);

        TypeCurrentShow = type;
        switch (type)
        {
            case FTutorialAwardType.FTAT_DIAMOND:
                if (AwardDiamond != null) AwardDiamond.gameObject.SetActive(true);
                break;
            case FTutorialAwardType.FTAT_WEAPON:
                if (AwardWeapon != null) AwardWeapon.gameObject.SetActive(true);
                break;
            case FTutorialAwardType.FTAT_LOADING:
                if (AwardContain != null) AwardContain.SetActive(false);
                if (ButtonConfirm != null) ButtonConfirm.gameObject.SetActive(false);
                if (NetLoading != null) NetLoading.SetActive(true);
                break;
            // NONE shows the container and confirm button with no reward inside.
            default:
                break;
        }

        // Created on the first call as a child of the confirm button; if ButtonConfirm is null no
        // tip is made, and a later call tries again.
        if (mClickTips == null)
        {
            if (ButtonConfirm != null)
                mClickTips = NGUITools.AddChild(ButtonConfirm.gameObject, ClickTipsPrefab);
        }
        else
        {
            mClickTips.SetActive(true);
        }
    }

    public void OnClickConfirmButton()
    {
        onConfirmClick();
        if (mClickTips != null)
        {
            mClickTips.SetActive(false);
        }
    }
}

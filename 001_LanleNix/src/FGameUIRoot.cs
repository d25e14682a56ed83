/*
 * Connects the in-game UI root to the player's HUD. On Start it hands the HUD the billboard label
 * and damage layer, uses the "Seting" sprite on the pause button in team PVE, hides the iPad
 * switch-weapon button and places the dual button at a fixed position. It then registers itself as
 * hud.uiRoot.
 */
using UnityEngine;

public class FGameUIRoot : MonoBehaviour
{
    private const float IPAD_BTN_SCALE_PERC = 0.8f;
    private const float IPAD_BTN_BUNKER_POS_OFFSET = 37f;
    public UILabel billboard;
    public GameObject DemageLayer;
    public FHUD hud;
    public GameObject pauseObject;

    public GameObject btnFireGo;
    public GameObject btnDownGo;
    public GameObject btnReloadBulletGo;

    public GameObject btnPreBunkerGo;
    public GameObject btnNextBunkerGo;

    public GameObject btnSwitchWeapon_IPad;

    public GameObject btnDualGo;

    Vector3 padDualVector;
    /// <summary>
    /// Fixed local position given to the dual button in InitButtonSizeAndPos.
    /// </summary>
    private Vector3 normalDualVector = new Vector3(-197, 129.8f, 0);

    // Use this for initialization
    private void Start()
    {
        var player = FPlayerController.Instance;
        hud = player.myHUD;
        hud.billBoard = billboard;
        hud.DamageLayer = DemageLayer;
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
        }

        //update button image
        if (pauseObject)
        {
            UIImageButton btn = pauseObject.GetComponent<UIImageButton>();
            // Only in team PVE do all four pause-button states take the "Seting" sprite; other
            // modes keep the prefab sprites.
            if (btn && FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                pauseObject.SetActive(false);
                btn.normalSprite = "Seting";
                btn.hoverSprite = "Seting";
                btn.pressedSprite = "Seting";
                btn.disabledSprite = "Seting";
                pauseObject.SetActive(true);
            }
        }

        if (btnDualGo)
        {
            // The prefab position is saved here, before InitButtonSizeAndPos moves the button to
            // normalDualVector.
            padDualVector = btnDualGo.transform.localPosition;
        }
        // hud.uiRoot is set only after the buttons are placed.
        InitButtonSizeAndPos();
        //按钮初始化完毕
        hud.uiRoot = this;
    }

    private void InitButtonSizeAndPos()
    {
        if (btnSwitchWeapon_IPad)
        {
            btnSwitchWeapon_IPad.SetActive(false);
        }

        if (btnDualGo)
        {
            btnDualGo.transform.localPosition = normalDualVector;
        }
    }
}

/*
 * Drives a circular reload countdown. Start registers the component with the player HUD and caches
 * the background, circle and label child widgets; vehicle indicators skip the HUD step.
 * SetReloadDuration sets the fill time, and setting Visible shows the widgets and restarts the
 * count. Update then advances the fill and the label each frame, and when the circle is full it
 * hides itself and fires the weapon-reload-finish event. The later steps need Start to have found
 * the widgets, or Visible and Update do nothing.
 */
using System;
using UnityEngine;
using System.Globalization;

public class FReloadIndicator : MonoBehaviour
{
    private const Int32 minShowInterval = 1;

    public Boolean showIndicator = false;
    public String onFinishCallback;

    private UISprite reloadBg;
    private UISprite reloadCircle;
    private UILabel reloadLabel;
    private FHUD hud = null;

    private float reloadDuration = 1.0f;

    private float totalDeltaTime = 0;

    // Reload indicator of vehicle in main panel.
    public Boolean vehicleUI = false;


    // Begin play reload clip if needs.
    void Start()
    {
        //记录下重载指示器组件的引用
        if (vehicleUI == false
            && (FPlayerController.Instance != null)
            && (FPlayerController.Instance.myHUD != null))
        {
            // Vehicle indicators skip this, so their hud stays null and showing them never hides
            // crosshairs.
            hud = FPlayerController.Instance.myHUD;
            hud.reloadIndicator = this;
        }

        Transform tfm_bg = transform.FindChild("Background");
        Transform tfm_circle = transform.FindChild("Circle");
        Transform tfm_label = transform.FindChild("Label");

        if (tfm_bg == null
            || tfm_circle == null
            || tfm_label == null)
        {
            return;
        }

        reloadBg = tfm_bg.GetComponent<UISprite>();
        reloadCircle = tfm_circle.GetComponent<UISprite>();
        reloadLabel = tfm_label.GetComponent<UILabel>();

        if (reloadBg == null
            || reloadCircle == null
            || reloadLabel == null)
        {
            return;
        }

        // Starts hidden. This is reached only when all three widgets were found.
        Visible = false;
    }


    /// <summary>
    /// The remaining time last written to the label, used to throttle label rewrites.
    /// </summary>
    private float _lastReloadCountDown = 0.0f;

    void Update()
    {
        if (reloadCircle == null
            || reloadLabel == null)
        {
            return;
        }
        // disable ui
        if (!showIndicator)
        {
            return;
        }
        // If something else deactivated the circle, stop counting so a hidden indicator does not
        // keep advancing.
        if (!reloadCircle.gameObject.activeSelf)
        {
            showIndicator = false;
            return;
        }
        // 重载完毕
        if (reloadCircle.fillAmount >= 0.9999f)
        {
            // The check uses near-full rather than exactly 1 to allow for float rounding. Hiding
            // clears showIndicator, so later frames stop at the early return above.
            Visible = false;
            totalDeltaTime = 0;
            reloadDuration = 0;
            _lastReloadCountDown = 0;

            FGameRoot.rootEventDispatcher.FireSynchorEvent(
                (uint)FChassisConst.FChassisEvent.WEAPON_RELOAD_FINISH,
                null);
        }

        totalDeltaTime += Time.deltaTime;
        reloadCircle.fillAmount = totalDeltaTime / reloadDuration;

        //容错处理
        if (totalDeltaTime > reloadDuration)
        {
            totalDeltaTime = reloadDuration;
        }
        
        float RemainTime = reloadDuration - totalDeltaTime;
        // The label is rewritten only when the remaining time has moved by more than 0.1 s, so
        // with a 3 s reload it changes about every tenth of a second instead of every frame.
        if (Mathf.Abs(RemainTime - _lastReloadCountDown) > 0.1f)
        {
            _lastReloadCountDown = RemainTime;
            string _tmres = _lastReloadCountDown.ToString(CultureInfo.InvariantCulture);

            // Keeps one decimal by taking the first three characters of the invariant string, so
            // 2.4567 gives "2.4". A whole value such as 3 prints as "3" and gets ".0" appended.
            if (_tmres.Length >= 3)
                reloadLabel.text = _lastReloadCountDown.ToString(CultureInfo.InvariantCulture).Substring(0, 3);
            else if (_tmres.Length == 1 || _tmres.Length == 2)
                reloadLabel.text = _tmres + ".0";
            else if (_tmres.Length == 0)
                reloadLabel.text = "0.0";
        }
    }

    public void SetReloadDuration(float reloadTime)
    {
        // Durations of 0.1 s or less are ignored, and the previous duration stays in effect.
        if (reloadTime > 0.1f)
        {
            reloadDuration = reloadTime;
            totalDeltaTime = 0;
        }
    }

    /// <summary>
    /// Control indicator visibility.
    /// </summary>
    public Boolean Visible
    {
        get
        {
            return showIndicator;
        }
        set
        {
            if (reloadBg == null
                || reloadCircle == null
                || reloadLabel == null)
            {
                return;
            }

            bool visible = value;

            // Showing the reload circle hides any visible crosshair from the registered HUD.
            if (visible && hud != null && hud.crosshairMgr != null)
            {
                if (hud.crosshairMgr.CrosshairIsVisible())
                {
                    hud.crosshairMgr.HideAllCrosshairs();
                }
            }

            showIndicator = visible;
            // Both showing and hiding reset the fill and the elapsed time, so each show starts a
            // fresh countdown.
            reloadCircle.fillAmount = 0;
            totalDeltaTime = 0;
            reloadBg.gameObject.SetActive(visible);
            reloadCircle.gameObject.SetActive(visible);
            reloadLabel.gameObject.SetActive(visible);
        }
    }
}

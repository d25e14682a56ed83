/*
 * Runs a group of storage popup panels that share one parent object. It links each panel back to
 * itself, opens the panel for a requested dialog type, and closes them together. When a sell or
 * drop panel opens next to a detail panel, the detail panel slides left by half its own width and
 * the new panel slides right by half its width, so the two sit side by side. A sell panel and a
 * drop panel replace each other: the open one slides out and hides, and only then does the other
 * slide in. Closing either hides everything at once, or slides the panels back toward the centre
 * and hides them after a short coroutine delay. The panels report closing back through
 * CloseDialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using protocol;
using tsf4g_tdr_csharp;
using BehaviorDesigner.Runtime;

/// <summary>
/// While alive, this object is registered on the front-end HUD as its storage dialog, so other code
/// can reach it there.
/// </summary>
public class FUIStorageDialogMgr : MonoBehaviour
{
    [Tooltip("零件详情对话框")]
    public FUIStorageDialogParts DialogPartsDetail;

    [Tooltip("道具详情对话框")]
    public FUIStorageDialogProps DialogPropsDetail;

    [Tooltip("道具出售对话框")]
    public FUIStorageDialogSell DialogPropSell;

    [Tooltip("道具掉落对话框")]
    public FUIStorageDialogDetail DialogPropProduce;

    [Tooltip("武器或佣兵装配对话框")]
    public FUIStorageConfigPanel DialogConfig;

    [Tooltip("武器合成成功弹出框")]
    public UIPopWeaponCompose DialogWeaponCompose;

    [Tooltip("黑色背景")]
    public BoxCollider DarkBack;

    [Tooltip("碎片合成")]
    public FUIStorageDialogFragile DialogFragile;

    /// <summary>
    /// Weapon_Config and Lans_Config both open the config panel. Weapon_Compose opens the compose
    /// popup, and Weapon_ComposeEx opens the fragile panel.
    /// </summary>
    public enum DialogType
    {
        Detail_Part,
        Detail_Props,
        Props_Sell,
        Props_Produce,
        Weapon_Config,
        Lans_Config,
        Weapon_Compose,
        Weapon_ComposeEx,
    }

    /// <summary>
    /// Each panel that is present gets a back-reference to this manager and starts hidden, so only
    /// ShowDialog decides what appears. Only the parts, props and sell panels get their close
    /// callback here. The drop panel gets its callback each time ShowDialog opens it.
    /// </summary>
    private void Awake()
    {
        var hud = FFrontEndHUD.Instance;

        if(hud)
        {
            hud.uiStorageDialog = this;
        }

        if (this.DialogPartsDetail != null)
        {
            this.DialogPartsDetail.onCloseCallback = new FUIStorageDialogParts.VoidDelegate(this.CloseDialog);
            this.DialogPartsDetail.mDialogManager = this;
            // The slide tweens add half-width offsets from the panel's current position. Starting
            // every panel at the local origin makes those offsets land on the intended left and
            // right slots.
            this.DialogPartsDetail.transform.localPosition = Vector3.zero;
            this.DialogPartsDetail.gameObject.SetActive(false);

        }

        if (this.DialogPropsDetail != null)
        {
            this.DialogPropsDetail.onCloseCallback = new FUIStorageDialogProps.VoidDelegate(this.CloseDialog);
            this.DialogPropsDetail.mDialogManager = this;
            this.DialogPropsDetail.transform.localPosition = Vector3.zero;
            this.DialogPropsDetail.gameObject.SetActive(false);

        }

        if (this.DialogPropSell != null)
        {
            this.DialogPropSell.onCloseCallback = new FUIStorageDialogSell.VoidDelegate(this.CloseDialog);
            this.DialogPropSell.mDialogManager = this;
            this.DialogPropSell.transform.localPosition = Vector3.zero;
            this.DialogPropSell.gameObject.SetActive(false);

        }

        if (this.DialogPropProduce != null)
        {
            this.DialogPropProduce.mDialogManager = this;
            this.DialogPropProduce.transform.localPosition = Vector3.zero;
            this.DialogPropProduce.gameObject.SetActive(false);
        }
        if (this.DialogConfig != null)
        {
            this.DialogConfig.mDialogManager = this;
            this.DialogConfig.gameObject.SetActive(false);
        }

        if (this.DialogWeaponCompose != null)
        {
            // The compose popup gets no manager reference here. It is only initialised and hidden.
            this.DialogWeaponCompose.Init();
            this.DialogWeaponCompose.gameObject.SetActive(false);
        }

        if (DialogFragile != null)
        {
            DialogFragile.mDialogManager = this;
            DialogFragile.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the HUD's reference only if the HUD still exists, so the HUD does not keep pointing
    /// at a destroyed manager.
    /// </summary>
    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.uiStorageDialog = null;
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// A non-positive nResID is logged and ignored, and no panel, root or backdrop state changes.
    /// nRevID is used only by the two compose types, and subType only by Weapon_Compose.
    /// </summary>
    public void ShowDialog(DialogType type, int nResID, int nRevID = 0, WeaponDecomposeType subType = WeaponDecomposeType.DecomposeTypeNull)
    {
        if (nResID <= 0)
        {
            FFileLogger.Log("[FUIStorageDialogMgr]:ShowDialog type=" + type + " nResID = " + nResID);
            return;
        }
        // The root must be active before any child panel can show. The backdrop collider is
        // switched on for every accepted request.
        this.gameObject.SetActive(true);
        if (DarkBack!=null)
        {
            DarkBack.enabled = true;
        }
        switch (type)
        {
            case DialogType.Detail_Part:
                if (this.DialogPartsDetail != null)
                {
                    this.DialogPartsDetail.gameObject.SetActive(true);
                    this.DialogPartsDetail.Show(nResID);
                }
                break;
            case DialogType.Detail_Props:
                if (this.DialogPropsDetail != null)
                {
                    this.DialogPropsDetail.gameObject.SetActive(true);
                    this.DialogPropsDetail.Show(nResID);
                }
                break;
            // How the detail panel moves depends on whether the drop panel is already open. If it
            // is not, the detail panel slides left by half its width. If it is, the detail panel
            // is already on the left, so it nudges right and plays back. Example: width 400 at
            // x=-200 tweens to 0 and then returns to -200.
            case DialogType.Props_Sell:
                if (this.DialogPropSell != null)
                {
                    if (this.DialogPartsDetail.gameObject.activeSelf && !this.DialogPropProduce.gameObject.activeSelf)
                    {
                        float x = this.DialogPartsDetail.DialogSize.x / 2f;
                        this.ActionPositionDialog(this.DialogPartsDetail.gameObject, -x);
                    }
                    else if (this.DialogPartsDetail.gameObject.activeSelf && this.DialogPropProduce.gameObject.activeSelf)
                    {
                        float x = this.DialogPartsDetail.DialogSize.x / 2f;
                        this.ActionPositionDialogAndReverse(this.DialogPartsDetail.gameObject, x);
                    }
                    if (this.DialogPropsDetail.gameObject.activeSelf && !this.DialogPropProduce.gameObject.activeSelf)
                    {
                        float x = this.DialogPropsDetail.DialogSize.x / 2f;
                        this.ActionPositionDialog(this.DialogPropsDetail.gameObject, -x);
                    }
                    if (this.DialogPropsDetail.gameObject.activeSelf && this.DialogPropProduce.gameObject.activeSelf)
                    {
                        float x = this.DialogPropsDetail.DialogSize.x / 2f;
                        this.ActionPositionDialogAndReverse(this.DialogPropsDetail.gameObject, x);
                    }
                    // The drop panel sits at +w/2, so it slides back left to centre. It is hidden
                    // only in the tween's finish callback, and the sell panel opens and slides
                    // right inside that callback, after the drop panel is gone.
                    if (this.DialogPropProduce.gameObject.activeSelf)
                    {
                        float x = this.DialogPropProduce.DialogSize.x / 2f;
                        TweenPosition t = this.ActionPositionDialogAndClose(this.DialogPropProduce.gameObject, -x);
                        EventDelegate.Add(t.onFinished, delegate
                        {
                            this.DialogPropSell.ShowDialog(nResID);
                            this.ActionPositionDialog(this.DialogPropSell.gameObject, this.DialogPropSell.DialogSize.x / 2f);
                        }, false);
                    }
                    // This is tested after the block above. The drop panel is still active at this
                    // point because hiding waits for the tween to finish, so this branch and the
                    // one above never both run in one call. Example: a sell panel of width 300 at
                    // x=0 slides to 150.
                    if (!this.DialogPropProduce.gameObject.activeSelf)
                    {
                        this.DialogPropSell.ShowDialog(nResID);
                        float x = this.DialogPropSell.DialogSize.x / 2f;
                        this.ActionPositionDialog(this.DialogPropSell.gameObject, x);
                    }

                }
                break;
            // This mirrors the Props_Sell case with the sell and drop panels swapped. The drop
            // panel is handed CloseDialog as its close callback each time it opens.
            case DialogType.Props_Produce:
                if (this.DialogPropProduce != null)
                {
                    if (this.DialogPartsDetail.gameObject.activeSelf && !this.DialogPropSell.gameObject.activeSelf)
                    {
                        float x = this.DialogPartsDetail.DialogSize.x / 2f;
                        this.ActionPositionDialog(this.DialogPartsDetail.gameObject, -x);
                    }
                    else if (this.DialogPartsDetail.gameObject.activeSelf && this.DialogPropSell.gameObject.activeSelf)
                    {
                        float x = this.DialogPartsDetail.DialogSize.x / 2f;
                        this.ActionPositionDialogAndReverse(this.DialogPartsDetail.gameObject, x);
                    }
                    if (this.DialogPropsDetail.gameObject.activeSelf && !this.DialogPropSell.gameObject.activeSelf)
                    {
                        float x = this.DialogPropsDetail.DialogSize.x / 2f;
                        this.ActionPositionDialog(this.DialogPropsDetail.gameObject, -x);
                    }
                    if (this.DialogPropsDetail.gameObject.activeSelf && this.DialogPropSell.gameObject.activeSelf)
                    {
                        float x = this.DialogPropsDetail.DialogSize.x / 2f;
                        this.ActionPositionDialogAndReverse(this.DialogPropsDetail.gameObject, x);
                    }
                    if (this.DialogPropSell.gameObject.activeSelf)
                    {
                        float x = this.DialogPropSell.DialogSize.x / 2f;
                        TweenPosition t = this.ActionPositionDialogAndClose(this.DialogPropSell.gameObject, -x);
                        EventDelegate.Add(t.onFinished, delegate
                        {
                            this.DialogPropProduce.ShowDialog(nResID, new FUIStorageDialogParts.VoidDelegate(this.CloseDialog));
                            this.ActionPositionDialog(this.DialogPropProduce.gameObject, this.DialogPropProduce.DialogSize.x / 2f);
                        }, false);
                    }
                    if (!this.DialogPropSell.gameObject.activeSelf)
                    {
                        this.DialogPropProduce.ShowDialog(nResID, new FUIStorageDialogParts.VoidDelegate(this.CloseDialog));
                        float x = this.DialogPropProduce.DialogSize.x / 2f;
                        this.ActionPositionDialog(this.DialogPropProduce.gameObject, x);
                    }

                }
                break;
            // Both config types go to one panel, which gets the type to tell them apart.
            case DialogType.Weapon_Config:
            case DialogType.Lans_Config:
                this.DialogConfig.ShowDialog(type, nResID);
                break;
            case DialogType.Weapon_Compose:
                this.DialogWeaponCompose.ShowPopWeaponUpQuality(nResID, nRevID, subType);
                break;
            case DialogType.Weapon_ComposeEx:
                DialogFragile.Show(nResID, nRevID);
                break;
        }
    }

    /// <summary>
    /// The backdrop is disabled first, on every path, including the early return below.
    /// </summary>
    public void CloseDialog()
    {
        if (DarkBack != null)
        {            
            DarkBack.enabled = false;
        }

        // When the fragile panel and the compose popup are both up, only the popup closes. The
        // fragile panel and the root stay active.
        if (this.DialogFragile.gameObject.activeSelf && this.DialogWeaponCompose.gameObject.activeSelf)
        {
            this.DialogWeaponCompose.gameObject.SetActive(false);
            return;
        }
        // With no side panel open, everything is hidden at once. Each storage panel is also put
        // back at the origin for the next slide, and then the root is deactivated.
        if (!this.DialogPropProduce.gameObject.activeSelf && !this.DialogPropSell.gameObject.activeSelf)
        {
            if (this.DialogPartsDetail != null)
            {
                this.DialogPartsDetail.transform.localPosition = Vector3.zero;
                this.DialogPartsDetail.gameObject.SetActive(false);
            }
            if (this.DialogPropsDetail != null)
            {
                this.DialogPropsDetail.transform.localPosition = Vector3.zero;
                this.DialogPropsDetail.gameObject.SetActive(false);
            }
            if (this.DialogPropSell != null)
            {
                this.DialogPropSell.transform.localPosition = Vector3.zero;
                this.DialogPropSell.gameObject.SetActive(false);
            }
            if (this.DialogPropProduce != null)
            {
                this.DialogPropProduce.transform.localPosition = Vector3.zero;
                this.DialogPropProduce.gameObject.SetActive(false);
            }
            if (this.DialogConfig != null)
            {
                this.DialogConfig.gameObject.SetActive(false);
            }

            if (this.DialogWeaponCompose != null)
            {
                this.DialogWeaponCompose.gameObject.SetActive(false);
            }
            if (DialogFragile)
            {
                DialogFragile.gameObject.SetActive(false);
            }
            this.gameObject.SetActive(false);
        }
        else
        {
            if (this.DialogPartsDetail.gameObject.activeSelf)
            {
                this.ActionPositionDialog(this.DialogPartsDetail.gameObject, this.DialogPartsDetail.DialogSize.x / 2f);
            }
            if (this.DialogPropsDetail.gameObject.activeSelf)
            {
                this.ActionPositionDialog(this.DialogPropsDetail.gameObject, this.DialogPropsDetail.DialogSize.x / 2f);
            }
            if (this.DialogPropSell.gameObject.activeSelf)
            {
                this.ActionPositionDialog(this.DialogPropSell.gameObject, -this.DialogPropSell.DialogSize.x / 2f);
            }
            if (this.DialogPropProduce.gameObject.activeSelf)
            {
                this.ActionPositionDialog(this.DialogPropProduce.gameObject, -this.DialogPropProduce.DialogSize.x / 2f);
            }
            base.StartCoroutine(this.CloseDialogWithDelay(0.2f));
        }
    }

    /// <summary>
    /// Uses NGUI's UITweener.Begin to start a 0.15 s TweenPosition on go. The tween runs from the
    /// current local position to the same position moved by offsetX on x, and ResetToBeginning
    /// restarts it from there. Example: x=-200 with offset 200 tweens -200→0. The tween is returned
    /// so callers can attach onFinished handlers.
    /// </summary>
    public TweenPosition ActionPositionDialog(GameObject go, float offsetX)
    {
        TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(go, 0.15f);
        if (tweenPosition)
        {
            tweenPosition.from = go.transform.localPosition;
            tweenPosition.to = go.transform.localPosition;
            tweenPosition.to.x = tweenPosition.to.x + offsetX;
            tweenPosition.ResetToBeginning();
        }
        return tweenPosition;
    }

    /// <summary>
    /// Same slide, but when it finishes it deactivates go and switches the backdrop collider back
    /// on.
    /// </summary>
    public TweenPosition ActionPositionDialogAndClose(GameObject go, float offsetX)
    {
        TweenPosition tween = this.ActionPositionDialog(go, offsetX);
        EventDelegate.Add(tween.onFinished, delegate
        {
            go.SetActive(false);
            DarkBack.enabled = true;
        }, false);
        return tween;
    }

    /// <summary>
    /// Same slide, but when it finishes the tween plays backwards, returning go toward where it
    /// started.
    /// </summary>
    public TweenPosition ActionPositionDialogAndReverse(GameObject go, float offsetX)
    {
        TweenPosition tween = this.ActionPositionDialog(go, offsetX);
        EventDelegate.Add(tween.onFinished, delegate
        {
            tween.PlayReverse();
        }, false);
        return tween;
    }

    /// <summary>
    /// Runs after the delayed close has let the slides finish. It resets and hides only the four
    /// storage panels and then the root, and leaves the config, compose and fragile panels as they
    /// were.
    /// </summary>
    private IEnumerator CloseDialogWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (this.DialogPartsDetail != null)
        {
            this.DialogPartsDetail.transform.localPosition = Vector3.zero;
            this.DialogPartsDetail.gameObject.SetActive(false);
        }
        if (this.DialogPropsDetail != null)
        {
            this.DialogPropsDetail.transform.localPosition = Vector3.zero;
            this.DialogPropsDetail.gameObject.SetActive(false);
        }
        if (this.DialogPropSell != null)
        {
            this.DialogPropSell.transform.localPosition = Vector3.zero;
            this.DialogPropSell.gameObject.SetActive(false);
        }
        if (this.DialogPropProduce != null)
        {
            this.DialogPropProduce.transform.localPosition = Vector3.zero;
            this.DialogPropProduce.gameObject.SetActive(false);
        }
        this.gameObject.SetActive(false);
        yield break;
    }


}

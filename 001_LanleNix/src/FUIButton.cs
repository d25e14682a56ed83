/*
 * Drives an NGUI list slot made of up to three labels, a sprite or texture icon, an optional minus
 * button, effect labels and a toggle. Its text and icon setters skip values equal to the stored
 * ones. A click on the object reports SlotID to the slot callback, while OnMinusClicked reports it
 * to the other callback. Pressing shows the item tips for data through whichever HUD exists, and a
 * release or a vertical drag of more than 8 units hides them.
 */
using UnityEngine;
using System.Collections.Generic;

public class FUIButton : MonoBehaviour
{
    public delegate void CLICK_CALLBACK(int slotID);

    /// <summary>
    /// Passed to the item tips on press; it stays -1 until a caller sets it.
    /// </summary>
    [HideInInspector]
    public int data = -1;
    public UILabel labelTextFeild;
    public UILabel labelTextFeildEx;
    public UILabel labelTextFeild3;
    public UISprite contentCanvas;
    public UITexture contentTxuCanvas;
    public UIButton btnMinus;
    public UISprite spIndicator;
    public UISprite spIndicatorEx;
    public UISprite spIndicatorExBk;
    public GameObject effectOb;
    /// <summary>
    /// Must be assigned, even if empty, because ActiveEffect loops over it without a null check and
    /// Awake calls ActiveEffect.
    /// </summary>
    public UILabel[] lableEffects;
    public UISprite spBkNum;

    protected string textFeild = "";
    protected string textFeildEx = "";
    protected string textFeild3 = "";
    protected string iconPath = "";
    protected int slotID = 0;

    protected UIButton btnTarget;
    protected UIToggle toggle;

    protected CLICK_CALLBACK callBack;    
    protected CLICK_CALLBACK callBackSlot;

    public int SlotID
    {
        set { slotID = value; }
        get { return slotID; }
    }

    public string UITextFeild
    {
        get
        {
            return textFeild;
        }
        set
        {
            // An equal value returns early, so the label is not reassigned; the label is optional
            // and is written only when assigned.
            if (textFeild == value)
                return;

            textFeild = value;

            if(labelTextFeild)
                labelTextFeild.text = textFeild;
        }
    }

    public string UITextFeildEx
    {
        get
        {
            return textFeildEx;
        }
        set
        {
            if (textFeildEx == value)
                return;

            textFeildEx = value;

            if (labelTextFeildEx)
                labelTextFeildEx.text = textFeildEx;
        }
    }

    public string UITextFeild3
    {
        get
        {
            return textFeild3;
        }
        set
        {
            if (textFeild3 == value)
                return;

            textFeild3 = value;

            if (labelTextFeild3)
                labelTextFeild3.text = textFeild3;
        }
    }
    /// <summary>
    /// Caches btnTarget and toggle, which stay null when those components are absent; SetEnabled
    /// and SetToggleState tolerate that. It also hides btnMinus and every effect label at startup.
    /// </summary>
    void Awake()
    {
        btnTarget = gameObject.GetComponent<UIButton>();
        if (btnMinus)
        {
            btnMinus.gameObject.SetActive(false);
        }

        toggle = gameObject.GetComponent<UIToggle>();

        ActiveEffect(false);
    }

    public string UIIconPath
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

            if (contentCanvas)
            {
                contentCanvas.spriteName = iconPath;
            }
            // Both the sprite and the texture can be set from the same path. On each change the
            // texture is loaded through FUICommon and its object is activated, even if it had been
            // hidden.
            if (contentTxuCanvas)
            {
                FUICommon.LoadUITexture(iconPath, contentTxuCanvas);
                contentTxuCanvas.gameObject.SetActive(true);
            }
        }
    }

    public void SetEnabled(bool value)
    {
        if (btnTarget)
           btnTarget.isEnabled = value;
    }

    public void SetVisible(bool value)
    {
        // Showing an already active object skips SetActive, while hiding always calls
        // SetActive(false).
        if (gameObject.activeSelf && value)
            return;

        gameObject.SetActive(value);
    }

    public void OnRegCallBack(CLICK_CALLBACK fun)
    {
        callBack = fun;
    }

    public void OnRegSlotCallBack(CLICK_CALLBACK fun)
    {
        callBackSlot = fun;
    }

    /// <summary>
    /// Uses the callback from OnRegCallBack, while a click on the object itself uses the one from
    /// OnRegSlotCallBack; an unregistered callback makes either call do nothing.
    /// </summary>
    public void OnMinusClicked()
    {
        if (callBack != null)
        {
            callBack(slotID);
        }
    }

    /// <summary>
    /// Texts are spread over the effect labels by index modulo the list size, so three labels and
    /// two texts get texts[0], texts[1], texts[0]. A null or empty list blanks each shown label.
    /// Each shown label restarts its TweenPosition and all its TweenAlpha components from the
    /// beginning.
    /// </summary>
    public void ActiveEffect(bool bshow, List<string> texts = null)
    {
        if (effectOb)
            effectOb.SetActive(bshow);

        UILabel ll = null;
        TweenPosition tp = null;
        TweenAlpha[] tas = null;
        int nIdex = 0;
        for (int i = 0; i < lableEffects.Length;++i )
        {
            ll = lableEffects[i];
            if(ll == null)
                continue;
            if (!bshow)
            {
                ll.gameObject.SetActive(false);
            }
            else
            {
                ll.gameObject.SetActive(true);

                if (texts != null && texts.Count > 0)
                {
                    nIdex = i % texts.Count;
                    ll.text = texts[nIdex];
                }
                else
                {
                    ll.text = string.Empty;
                }
                
                tp = ll.GetComponent<TweenPosition>();

                tas = ll.GetComponents<TweenAlpha>();
                if (tas != null)
                {
                    for (int j = 0; j < tas.Length; ++j)
                    {
                        tas[j].ResetToBeginning();
                        tas[j].enabled = true;
                    }
                }

                if (tp != null)
                {
                    tp.ResetToBeginning();
                    tp.enabled = true;
                }
            }
        }
    }

    public void SetBkNumShow(bool bshow)
    {
        if(spBkNum)
        {
            spBkNum.gameObject.SetActive(bshow);
        }
    }

    public void SetToggleState(bool state)
    {
        if (toggle == null)
        {
            return;
        }
        if (state)
        {
            toggle.value = true;
        }
        else
        {
            // Setting optionCanBeNone first lets the toggle turn off even inside a radio group; it
            // is not reset to false afterwards.
            toggle.optionCanBeNone = true;
            toggle.value = false;
        }
    }

    /// <summary>
    /// NGUI calls this on press and on release. A press shows the tips for data anchored at this
    /// transform, and a release hides them.
    /// </summary>
    public void OnPress(bool isPressed)
    {
        FUIItemTips ut = GetItemTips();
        if (isPressed)
        {
            if (ut)
            {
                ut.Show(data, transform);
            }
        }
        else
        {            
            if (ut)
                ut.Hide();
        }         
    }

    void OnClick()
    {
        if (callBackSlot != null)
        {
            callBackSlot(SlotID);
        }
    }
    
    public void OnDrag(Vector2 delta)
    {
        // A drag that is mostly vertical is treated as a release, which hides the tips while the
        // finger is still down.
        if (Mathf.Abs(delta.y) > 8)
        {
            OnPress(false);
        }
    }

    /// <summary>
    /// Prefers the front-end HUD's tips, falls back to the player controller's HUD, and returns
    /// null when neither exists.
    /// </summary>
    FUIItemTips GetItemTips()
    {
        if (FFrontEndHUD.Instance != null)
            return FFrontEndHUD.Instance.ItemTips;

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
            return FPlayerController.Instance.myHUD.itemTips;

        return null;
    }
}

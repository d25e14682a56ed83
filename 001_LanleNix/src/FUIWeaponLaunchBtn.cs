/*
 * Weapon launch button. A press passes a cooldown check and then calls the player controller with
 * true; the button also draws a cooldown fill and a count. It registers as a FireCallBack listener
 * on the root dispatcher in Start and removes itself in OnDestroy. OnFireEvent returns true for
 * every key without any other action.
 */
using protocol;
using UnityEngine;

public class FUIWeaponLaunchBtn : MonoBehaviour,IEventListener
{
    /// <summary>
    /// With cdTime at 0, the check Time.time minus lastPressedTime below 0 never holds, so every
    /// press gets through.
    /// </summary>
    private const float cdTime = 0.0f;
    private float lastPressedTime;
    public UISprite spCdTime;
    public UILabel labelCdNum;
    
    void Start ()
    {
    	AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }
    
    public void SetBtnVisible(bool show)
    {
        this.gameObject.SetActive(show);
    }

    private void OnBtnPressed()
    {
        if (Time.time - this.lastPressedTime < cdTime)
        {
            return;
        }
        // The press time is recorded before forwarding, so the next press is measured from here.
        this.lastPressedTime = Time.time;

        if (FPlayerController.Instance != null)
        {
            FPlayerController.Instance.OnWeaponCallBack(true);   
        }
    }
    
    public void UpdateCDTime(float totalTime, float leftTime)
    {
        if (spCdTime)
        {
            // Same fill rule as the charge button: a left time within 0.001 of the total gives a
            // full fill, otherwise the fill is left over total.
            if (Mathf.Abs(totalTime - leftTime) < 0.001f)
            {
                spCdTime.fillAmount = 1.0f;
            }
            else
            {
                spCdTime.fillAmount = leftTime / totalTime;
            }
        }
    }
    
    public void ClearCDTime()
    {
        if (spCdTime)
        {
            spCdTime.fillAmount = 1.0f;
        }
    }

    public void UpdateCDNum(int num)
    {
        if (labelCdNum)
        {
            // Unlike the charge button, 0 is shown here; only negative counts blank the label.
            if (num >= 0)
            {
                labelCdNum.text = num.ToString();
            }
            else
            {
                labelCdNum.text = string.Empty;
            }
        }
    }
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FireCallBack :
                break;
            default:
                break;
        }
        
        return true;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void AttachEvent()
    {
        // Attached in Start and detached in OnDestroy, so the dispatcher holds this listener only
        // while the object lives.
        FGameRoot.rootEventDispatcher.AttachListenerNow(this , FEventDefine.FireCallBack);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this , FEventDefine.FireCallBack);
    }
}

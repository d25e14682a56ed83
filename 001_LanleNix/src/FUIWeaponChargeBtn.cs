/*
 * Forwards press and release of the charge weapon button to the player controller as true and
 * false, and draws the charge count and the cooldown fill. Presses are forwarded only while the
 * controller and its HUD exist.
 */
using UnityEngine;

public class FUIWeaponChargeBtn : MonoBehaviour
{
    public UISprite spCdTime;
    public UILabel labelCdNum;

    public void OnBtnPressed()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.OnWeaponCallBack(true);
        }
    }

    public void OnBtnReleased()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.OnWeaponCallBack(false);
        }
    }

    public void SetBtnVisible(bool bShow)
    {
        this.gameObject.SetActive(bShow);
    }

    public void UpdateChargeNumShow(int num)
    {
        if (labelCdNum == null)
        {
            return;
        }

        // Counts below 1 leave the label blank, so 0 charges show nothing.
        if (num >= 1)
        {
            this.labelCdNum.text = num.ToString();
        }
        else
        {
            this.labelCdNum.text = string.Empty;
        }
    }
    
    public void UpdateChargeCDShow(float totalTime, float leftTime)
    {
        if (spCdTime == null)
        {
            return;
        }

        // A left time within 0.001 of the total counts as a full fill; otherwise the fill is left
        // over total, so 3 seconds left of 10 gives 0.3.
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

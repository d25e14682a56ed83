/*
 * Slot icon for an alarm task that switches between a completed and an uncompleted look and
 * flashes a click effect. Each press shows the effect and restarts a 0.7-second timer that hides
 * it; enabling hides it, and disabling cancels the pending hide.
 */
using UnityEngine;

public class FUIAlarmSlot : MonoBehaviour
{
    public GameObject yellowEffect;
    public GameObject greenEffect;
    public GameObject clickEffect;

    // Use this for initialization
    void Awake()
    {
        HideClickEffect();
        UIEventListener.Get(this.gameObject).onPress = SelfOnPress;
    }

    void OnEnable()
    {
        HideClickEffect();
    }

    void OnDisable()
    {
        CancelInvoke("HideClickEffect");
    }

    private void SelfOnPress(GameObject btn, bool isPress)
    {
        if (isPress)
        {
            ShowClickEffect();
            this.CancelInvoke("HideClickEffect");
            // Cancelling first keeps rapid presses from stacking timers, so the effect hides 0.7 s
            // after the last press.
            this.Invoke("HideClickEffect", 0.7f);
        }
    }
    /// <summary>
    /// 更改ui
    /// </summary>
    /// <param name="iscomplete">true：完成，false：为完成</param>
    public void setState(bool iscomplete=false)
    {
        UISprite iconspri = this.transform.GetComponent<UISprite>();
        if (iscomplete)
        {
            yellowEffect.SetActive(false);
            greenEffect.SetActive(true);
            if (iconspri != null) { iconspri.spriteName = "yiwancheng"; }
        }
        else
        {
            yellowEffect.SetActive(true);
            greenEffect.SetActive(false);
            if (iconspri != null) { iconspri.spriteName = "weiwancheng"; }
        }

    }
    public void HideClickEffect()
    {
        if (clickEffect)
        {
            clickEffect.SetActive(false);
        }
    }

    public void ShowClickEffect()
    {
        if (clickEffect)
        {
            // Turning it off first makes a repeat press activate the effect again even while it is
            // still visible.
            clickEffect.SetActive(false);
            clickEffect.SetActive(true);
        }
    }
}

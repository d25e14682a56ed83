/*
 * Runs a timed shake: Show activates the object, calls the supplied callback after shakeTime
 * seconds and hides one second later, e.g. shakeTime 2 gives the callback at 2 s and the hide at 3
 * s.
 */
using UnityEngine;


public class FSpringFestivalAni : MonoBehaviour
{
    public delegate void VoidDelegate();

    public VoidDelegate endCallBack;

    void Start()
    {
    }

    public void Show(float shakeTime, VoidDelegate endCallBack)
    {
        // Cancelling first makes a repeated Show restart both timers instead of firing twice.
        CancelInvoke("ShakeEnd");
        CancelInvoke("Hide");
        if(shakeTime <= 0)
        {
            return;
        }
        gameObject.SetActive(true);
        this.endCallBack = endCallBack;
        Invoke("ShakeEnd", shakeTime);
        Invoke("Hide", shakeTime + 1);
    }

    void ShakeEnd()
    {
        if (endCallBack != null)
        {
            endCallBack();
        }
    }


    public void Hide()
    {
        CancelInvoke("ShakeEnd");
        CancelInvoke("Hide");
        this.endCallBack = null;
        gameObject.SetActive(false);
    }
}

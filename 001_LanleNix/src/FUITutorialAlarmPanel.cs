/*
 * Alarm panel: Show records through FAlarmMgr that the tutorial was shown and reveals the continue
 * button after 3 s via Invoke; Hide or a continue click cancels that timer and deactivates the
 * panel.
 */
using UnityEngine;


/// <summary>
/// 未知名原因的报警界面
/// </summary>
public class FUITutorialAlarmPanel: MonoBehaviour
{
    public GameObject btnContinue;


    void Awake()
    {
        if(btnContinue)
        {
            UIEventListener.Get(btnContinue).onClick = OnClickOk;
        }
    }


    public void Show()
    {
        if(FAlarmMgr.Instance)
        {
            FAlarmMgr.Instance.SetHaveShowedTutorial();
        }
        gameObject.SetActive(true);
        if(btnContinue)
        {
            btnContinue.SetActive(false);
        }
        // Cancelling first keeps repeated Show calls from stacking timers.
        CancelInvoke("ShowBtnContinue");
        Invoke("ShowBtnContinue", 3.0f);
    }
    public void ShowBtnContinue()
    {
        if(btnContinue)
        {
            btnContinue.SetActive(true);
        }
    }
    public void Hide()
    {
        CancelInvoke("ShowBtnContinue");
        gameObject.SetActive(false);
    }

    public void OnClickOk(GameObject btn)
    {
        Hide();
    }
}

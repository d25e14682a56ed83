/*
 * Popup shown on guild sign-in success. Awake disables the child tweens, and each enable replays
 * them from the start and writes the description with the manager's signSuccessInterActivity
 * value. The OK button exits the current state.
 */
using UnityEngine;

public class FUIGuildSignSuccess : MonoBehaviour 
{
    public UILabel desc;
    private UITweener[] twns = null;
    public GameObject btnOK;
	void Awake() 
    {
        // Collected once in Awake, so tweens on children added later are not included.
        twns = gameObject.GetComponentsInChildren<UITweener>();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].enabled = false;
            }
        }
        if (btnOK)
        {
            UIEventListener.Get(btnOK).onClick = OnCloseBtnClick;
        }
    }

    void OnEnable()
    {
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                // Each tween rewinds before it is re-enabled, so every showing plays from the
                // beginning.
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }

        if (null != FGuildManager.Instance)
        {
            // Refreshed on every enable, so the text shows the value at the moment the popup
            // appears.
            desc.text = string.Format(FTableMgr.Instance.GetPopMsgStr(50057), FGuildManager.Instance.signSuccessInterActivity);
        }
    }
    	
	void Start () 
	{
		
	}
	
	public void OnCloseBtnClick(GameObject go) 
    {
        FFileLogger.Log("FUIGuildSignSuccess::OnCLoseBtnClick()");
        FFEStateManager.Instance.ExitState(null, null);
	}
}

/*
 * Hosts the set, change and unlock second-code sub-panels and picks which one is visible. Awake
 * hides the object and registers it on the front-end HUD. Show chooses between change and set from
 * the treasure-code manager's state, and ShowUnlock opens the unlock sub-panel for a given id and
 * type.
 */
using UnityEngine;

public class FUILockCodePanel: MonoBehaviour
{
	public FUIChangeCodePanel changeCodePanel;
	public FUISetCodePanel setCodePanel;
	public FUIUnlockCodePanel unlockCodePanel;
	
	// Use this for initialization
	void Awake ()
	{
		gameObject.SetActive(false);
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance._lockCodePanel = this;
		}
	}
	
	void Start ()
	{
	}
	
	public void Show()
	{
		if(FGlobalMiscData.Instance == null)
			return;
		
		if(unlockCodePanel != null)
		{
			unlockCodePanel.Hide();
		}
		
		if (changeCodePanel == null || setCodePanel == null)
			return;
		
		SecondCodeState state = SecondCodeState.NULL;
		
		if (FTreasureCodeManager.Instance != null)
		{
			state = FTreasureCodeManager.Instance.GetSecCodeState();
		}
		// SettingCode opens the change panel. NULL, which is also the result when there is no
		// treasure-code manager, opens the set panel. Any other state returns and leaves the panel
		// inactive.
		if (state == SecondCodeState.SettingCode)
		{
			changeCodePanel.Show(this);
			setCodePanel.Hide();
		}
		else if (state == SecondCodeState.NULL)
		{
			changeCodePanel.Hide();
			setCodePanel.Show(this);
		}
		else
		{
			return;
		}
		
		gameObject.SetActive(true);
	}
	
	public void ShowUnlock(int id, UnlockWLCodeType type = UnlockWLCodeType.Weapon)
	{
		if (changeCodePanel != null)
		{
			changeCodePanel.Hide();
		}
		if (setCodePanel != null)
		{
			setCodePanel.Hide();
		}
		if(unlockCodePanel != null)
		{
			unlockCodePanel.Show(this,id,type);
		}
		
		gameObject.SetActive(true);
	}
	
	void OnCloseClick(GameObject btn)
	{
		Hide();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	void OnDestroy()
	{
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance._lockCodePanel = null;
		}
	}
}

/*
 * Collects a four-digit code from on-screen digit buttons and passes it to the HUD's confirm
 * panel. Awake wires each digit, backspace, confirm and close button. Show clears the code and
 * focuses the input, and the digit and backspace clicks edit curCode and echo it to codeInput.
 */
using UnityEngine;

public class FUISetCodePanel: MonoBehaviour
{
	public GameObject closeObj;
	public GameObject[] nums;
	public FUICodeInput codeInput;
	public GameObject minusBtn;
	public GameObject sureBtn;
	
	FUILockCodePanel parentCodePanel;
	
	/// <summary>
	/// Digits typed so far, at most four characters.
	/// </summary>
	private string curCode = string.Empty;
	// Use this for initialization
	void Awake ()
	{
		if (closeObj)
			UIEventListener.Get(closeObj).onClick = OnCloseClick;
		if(minusBtn)
			UIEventListener.Get(minusBtn).onClick = MinusClick;
		if(sureBtn)
			UIEventListener.Get(sureBtn).onClick = OnSureClick;
		if(nums != null)
		{
			for(int i = 0;i<nums.Length;i++)
			{
				if(nums[i] != null)
					UIEventListener.Get(nums[i]).onClick = OnNumsClick;
			}
		}	
	}
	
	void Start ()
	{
	}
	
	public void Show(FUILockCodePanel parentCodePanel)
	{
		this.parentCodePanel = parentCodePanel;
		curCode = string.Empty;
		if (codeInput) {
			codeInput.SetValue(curCode);
			codeInput.SetSelect(true,true,true);
		}
		gameObject.SetActive(true);
	}
	
	void RefreshValue()
	{
		if(codeInput)
			codeInput.SetValue(curCode);
	}
	
	void OnNumsClick(GameObject obj)
	{
		if(obj == null)
			return;
		
		if(nums != null)
		{
			for(int i = 0;i<nums.Length;i++)
			{
				// The digit value is the button's index in nums, so nums must be ordered 0 to 9.
				// AddValue ignores an index of 10 or more.
				if(obj == nums[i])
				{
					AddValue(i);
				}
			}
		}
	}
	
	void MinusClick(GameObject obj)
	{
		if (obj == null)
			return;
		
		MinusValue();
	}
	
	private void AddValue(int num)
	{
		if(num >= 10)
			return;
		// A fifth digit is dropped, but the input display is still refreshed.
		if(curCode.Length <4)
		{
			curCode = curCode+ num.ToString();
		}
		RefreshValue();
	}
	
	private void MinusValue()
	{
		if(curCode.Length > 0)
		{
			curCode = curCode.Substring(0,curCode.Length -1);
		}
		RefreshValue();
	}
	
	void OnCloseClick(GameObject btn)
	{
		Hide();
		// Closing also hides the parent lock panel, so the whole dialog goes away.
		if(parentCodePanel)
			parentCodePanel.Hide();
	}
	
	void OnSureClick(GameObject btn)
	{
		// Anything other than exactly four digits shows tip message 919 and stops.
		if(curCode.Length != 4)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(919), 2);
			return;
		}
		if(FFrontEndHUD.Instance.ensurelockCodePanel != null)
		{
			FFrontEndHUD.Instance.ensurelockCodePanel.Show(curCode);
		}
	}
	
	void OnSecondSureCode(bool isConfirmed)
	{
		if(isConfirmed)
		{
			if(FTreasureCodeManager.Instance)
				FTreasureCodeManager.Instance.HandleSetCodeReq(curCode);
		}
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}

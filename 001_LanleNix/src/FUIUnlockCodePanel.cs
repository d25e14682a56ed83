/*
 * Collects a four-digit code and submits it to unlock a weapon or an actor identified by gId. Show
 * stores the parent panel, the id and the type, then clears the input. The digit, backspace and
 * close handlers work like the set-code panel's. Confirm sends the code to the business manager
 * once it has four digits.
 */
using UnityEngine;

public class FUIUnlockCodePanel: MonoBehaviour
{
	public GameObject closeObj;
	public GameObject[] nums;
	public FUICodeInput codeInput;
	
	public GameObject minusBtn;
	public GameObject sureBtn;
	
	FUILockCodePanel parentCodePanel;
	/// <summary>
	/// Id of the weapon or actor to unlock. Show sets it and the confirm click uses it.
	/// </summary>
	int gId;
	UnlockWLCodeType wltype;
	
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
	
	public void Show(FUILockCodePanel parentCodePanel,int gId,UnlockWLCodeType wltype = UnlockWLCodeType.Weapon)
	{
		this.parentCodePanel = parentCodePanel;
		curCode = string.Empty;
		if (codeInput)
		{	
			codeInput.SetValue(curCode);
			codeInput.SetSelect(true,true,true);
		}
		this.gId = gId;
		this.wltype = wltype;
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
				// The button's index in nums is the digit value.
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
		// Input stops at four digits, and any extra press only refreshes the display.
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
		// Closing also hides the parent lock panel.
		if(parentCodePanel)
			parentCodePanel.Hide();
	}
	
	void OnSureClick(GameObject btn)
	{
		if(curCode.Length != 4)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(919), 2);
			return;
		}
		// The Weapon type goes to HandleUnLockWeapon and every other type goes to
		// HandleUnLockActor. Without a business manager nothing is sent and the panel stays open.
		if(wltype == UnlockWLCodeType.Weapon)
		{
			if(FBusinessMgr.Instance)
				FBusinessMgr.Instance.HandleUnLockWeapon(gId,curCode);
		}
		else
		{
			if(FBusinessMgr.Instance)
				FBusinessMgr.Instance.HandleUnLockActor(gId,curCode);
		}
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}

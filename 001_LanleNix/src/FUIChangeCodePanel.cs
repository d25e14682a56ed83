/*
 * Runs the change-code dialog, which has three four-digit fields: the old code, a new code and its
 * repeat. Keypad buttons append digits to whichever field selectState names. A field that fills
 * moves focus forward, and each field's minus button deletes from that field. The code strings are
 * held here, and RefreshValue and RefreshFocus copy them and the focus into the FUICodeInput
 * widgets. On confirm the lengths and the match are checked, then FTreasureCodeManager sends the
 * change request. Closing hides this panel and the FUILockCodePanel passed to Show.
 */
using UnityEngine;

public class FUIChangeCodePanel : MonoBehaviour
{
	/// <summary>
	/// Names the field that receives keypad digits and deletions.
	/// </summary>
	public enum CurSelect
	{
		OldCode,
		NewCode01,
		NewCode02
	}

	public GameObject closeObj;

	/// <summary>
	/// Keypad buttons. A button's array index is the digit it enters, so the array must be ordered
	/// 0 to 9.
	/// </summary>
	public GameObject[] nums;

	public FUICodeInput oldCodeInput;

	public FUICodeInput newCodeInput01;

	public FUICodeInput newCodeInput02;

	public GameObject oldMinusBtn;

	public GameObject newMinusBtn01;

	public GameObject newMinusBtn02;

	public GameObject sureBtn;

	/// <summary>
	/// Typed digits for each field, which AddValue keeps to at most four characters; the input
	/// widgets only mirror these strings.
	/// </summary>
	private string curOldCode = string.Empty;

	private string curNewCode01 = string.Empty;

	private string curNewCode02 = string.Empty;

	private FUIChangeCodePanel.CurSelect selectState;

	private FUILockCodePanel parentCodePanel;

	/// <summary>
	/// Handlers are bound only for assigned objects, so an unassigned button simply does nothing.
	/// </summary>
	private void Awake()
	{
		if (this.closeObj)
		{
			UIEventListener.Get(this.closeObj).onClick = new UIEventListener.VoidDelegate(this.OnCloseClick);
		}
		if (this.oldMinusBtn)
		{
			UIEventListener.Get(this.oldMinusBtn).onClick = new UIEventListener.VoidDelegate(this.MinusOldClick);
		}
		if (this.newMinusBtn01)
		{
			UIEventListener.Get(this.newMinusBtn01).onClick = new UIEventListener.VoidDelegate(this.MinusNewClick01);
		}
		if (this.newMinusBtn02)
		{
			UIEventListener.Get(this.newMinusBtn02).onClick = new UIEventListener.VoidDelegate(this.MinusNewClick02);
		}
		if (this.sureBtn)
		{
			UIEventListener.Get(this.sureBtn).onClick = new UIEventListener.VoidDelegate(this.OnSureClick);
		}
		if (this.oldCodeInput)
		{
			UIEventListener.Get(this.oldCodeInput.gameObject).onClick = new UIEventListener.VoidDelegate(this.FocusOnClick);
		}
		if (this.newCodeInput01)
		{
			UIEventListener.Get(this.newCodeInput01.gameObject).onClick = new UIEventListener.VoidDelegate(this.FocusOnClick);
		}
		if (this.newCodeInput02)
		{
			UIEventListener.Get(this.newCodeInput02.gameObject).onClick = new UIEventListener.VoidDelegate(this.FocusOnClick);
		}
		if (this.nums != null)
		{
			for (int i = 0; i < this.nums.Length; i++)
			{
				if (this.nums[i] != null)
				{
					UIEventListener.Get(this.nums[i]).onClick = new UIEventListener.VoidDelegate(this.OnNumsClick);
				}
			}
		}
	}

	/// <summary>
	/// Clears all three codes and focuses the old-code field. That field is selected with its
	/// placeholder forced on; the other two are deselected with their placeholders following their
	/// empty values.
	/// </summary>
	public void Show(FUILockCodePanel parentCodePanel)
	{
		this.parentCodePanel = parentCodePanel;
		this.curOldCode = string.Empty;
		this.curNewCode01 = string.Empty;
		this.curNewCode02 = string.Empty;
		this.selectState = FUIChangeCodePanel.CurSelect.OldCode;
		if (this.oldCodeInput)
		{
			this.oldCodeInput.SetValue(this.curOldCode);
			this.oldCodeInput.SetSelect(true, true, true);
		}
		if (this.newCodeInput01)
		{
			this.newCodeInput01.SetValue(this.curNewCode01);
			this.newCodeInput01.SetSelect(false, false, false);
		}
		if (this.newCodeInput02)
		{
			this.newCodeInput02.SetValue(this.curNewCode02);
			this.newCodeInput02.SetSelect(false, false, false);
		}
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// selectState gives the highlight to exactly one field. The force flag is false, so each
	/// placeholder shows only while its field is empty.
	/// </summary>
	private void RefreshFocus()
	{
		bool oldCodeSelected = false;
		bool newCode01Selected = false;
		bool newCode02Selected = false;
		if (this.selectState == FUIChangeCodePanel.CurSelect.OldCode)
		{
			oldCodeSelected = true;
		}
		else if (this.selectState == FUIChangeCodePanel.CurSelect.NewCode01)
		{
			newCode01Selected = true;
		}
		else if (this.selectState == FUIChangeCodePanel.CurSelect.NewCode02)
		{
			newCode02Selected = true;
		}
		if (this.oldCodeInput)
		{
			this.oldCodeInput.SetSelect(oldCodeSelected, false, false);
		}
		if (this.newCodeInput01)
		{
			this.newCodeInput01.SetSelect(newCode01Selected, false, false);
		}
		if (this.newCodeInput02)
		{
			this.newCodeInput02.SetSelect(newCode02Selected, false, false);
		}
	}

	private void RefreshValue()
	{
		if (this.oldCodeInput)
		{
			this.oldCodeInput.SetValue(this.curOldCode);
		}
		if (this.newCodeInput01)
		{
			this.newCodeInput01.SetValue(this.curNewCode01);
		}
		if (this.newCodeInput02)
		{
			this.newCodeInput02.SetValue(this.curNewCode02);
		}
	}

	/// <summary>
	/// The order is digit, then auto-advance, then focus redraw, because CheckMoveNext reads the
	/// length AddValue just changed. An old code of "123" plus a click on nums[4] becomes "1234",
	/// and focus moves to the first new-code field.
	/// </summary>
	private void OnNumsClick(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		if (this.nums != null)
		{
			for (int i = 0; i < this.nums.Length; i++)
			{
				if (obj == this.nums[i])
				{
					this.AddValue(i);
				}
			}
		}
		this.CheckMoveNext();
		this.RefreshFocus();
	}

	/// <summary>
	/// Focus only moves forward from the first two fields; a full repeat field keeps focus.
	/// </summary>
	private void CheckMoveNext()
	{
		if (this.selectState == FUIChangeCodePanel.CurSelect.OldCode)
		{
			if (this.curOldCode.Length >= 4)
			{
				this.selectState = FUIChangeCodePanel.CurSelect.NewCode01;
			}
		}
		else if (this.selectState == FUIChangeCodePanel.CurSelect.NewCode01 && this.curNewCode01.Length >= 4)
		{
			this.selectState = FUIChangeCodePanel.CurSelect.NewCode02;
		}
	}

	private void FocusOnClick(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		if (obj == this.oldCodeInput.gameObject)
		{
			this.selectState = FUIChangeCodePanel.CurSelect.OldCode;
		}
		else if (obj == this.newCodeInput01.gameObject)
		{
			this.selectState = FUIChangeCodePanel.CurSelect.NewCode01;
		}
		else if (obj == this.newCodeInput02.gameObject)
		{
			this.selectState = FUIChangeCodePanel.CurSelect.NewCode02;
		}
		this.RefreshFocus();
	}

	/// <summary>
	/// Each minus button first moves focus to its own field, so it deletes from that field wherever
	/// focus was before.
	/// </summary>
	private void MinusOldClick(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		this.selectState = FUIChangeCodePanel.CurSelect.OldCode;
		this.MinusValue();
		this.RefreshFocus();
	}

	private void MinusNewClick01(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		this.selectState = FUIChangeCodePanel.CurSelect.NewCode01;
		this.MinusValue();
		this.RefreshFocus();
	}

	private void MinusNewClick02(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		this.selectState = FUIChangeCodePanel.CurSelect.NewCode02;
		this.MinusValue();
		this.RefreshFocus();
	}

	/// <summary>
	/// A number of 10 or more is ignored. Appending an int to a string adds its decimal digit, so 7
	/// appends "7". Digits past the fourth are dropped for the focused field.
	/// </summary>
	private void AddValue(int num)
	{
		if (num >= 10)
		{
			return;
		}
		if (this.selectState == FUIChangeCodePanel.CurSelect.OldCode)
		{
			if (this.curOldCode.Length < 4)
			{
				this.curOldCode += num;
			}
		}
		else if (this.selectState == FUIChangeCodePanel.CurSelect.NewCode01)
		{
			if (this.curNewCode01.Length < 4)
			{
				this.curNewCode01 += num;
			}
		}
		else if (this.selectState == FUIChangeCodePanel.CurSelect.NewCode02 && this.curNewCode02.Length < 4)
		{
			this.curNewCode02 += num;
		}
		this.RefreshValue();
	}

	/// <summary>
	/// Removes the last digit of the focused field; an empty field stays empty.
	/// </summary>
	private void MinusValue()
	{
		if (this.selectState == FUIChangeCodePanel.CurSelect.OldCode)
		{
			if (this.curOldCode.Length > 0)
			{
				this.curOldCode = this.curOldCode.Substring(0, this.curOldCode.Length - 1);
			}
		}
		else if (this.selectState == FUIChangeCodePanel.CurSelect.NewCode01)
		{
			if (this.curNewCode01.Length > 0)
			{
				this.curNewCode01 = this.curNewCode01.Substring(0, this.curNewCode01.Length - 1);
			}
		}
		else if (this.selectState == FUIChangeCodePanel.CurSelect.NewCode02 && this.curNewCode02.Length > 0)
		{
			this.curNewCode02 = this.curNewCode02.Substring(0, this.curNewCode02.Length - 1);
		}
		this.RefreshValue();
	}

	/// <summary>
	/// All three codes must be exactly four digits, else table message 919 is shown. The two new
	/// codes must match, else 918 is shown. Only then is the request sent. The panel stays open,
	/// and the result comes back through FTreasureCodeManager's response handler.
	/// </summary>
	private void OnSureClick(GameObject btn)
	{
		if (this.curOldCode.Length != 4 || this.curNewCode01.Length != 4 || this.curNewCode02.Length != 4)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(919), 2f, 0f, 0f);
		}
		else if (this.curNewCode01 != this.curNewCode02)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(918), 2f, 0f, 0f);
		}
		else
		{
			this.OnSecondSureCode(true);
		}
	}

	/// <summary>
	/// Sends the old code and the first new code, and only when confirmed and the manager singleton
	/// exists.
	/// </summary>
	private void OnSecondSureCode(bool isConfirmed)
	{
		if (isConfirmed && FTreasureCodeManager.Instance)
		{
			FTreasureCodeManager.Instance.HandleChangeCodeReq(this.curOldCode, this.curNewCode01);
		}
	}

	private void OnCloseClick(GameObject btn)
	{
		this.Hide();
		if (this.parentCodePanel)
		{
			this.parentCodePanel.Hide();
		}
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}

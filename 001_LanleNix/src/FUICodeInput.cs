/*
 * Shows one code field: a value label, a highlight object toggled by selection, and a placeholder
 * label that is normally visible only while the value is empty.
 */
using UnityEngine;

public class FUICodeInput : MonoBehaviour
{
	public UILabel label;

	public GameObject selectObj;

	public UILabel unSelectLabel;

	/// <summary>
	/// Placeholder text starts empty until SetUnSelValue fills it.
	/// </summary>
	private void Awake()
	{
		if (this.unSelectLabel)
		{
			this.unSelectLabel.text = string.Empty;
		}
	}

	public void SetSelect(bool value, bool isFobidShowUnSelLab = false, bool isShowUnSelLab = false)
	{
		if (this.selectObj != null)
		{
			this.selectObj.SetActive(value);
		}
		if (this.unSelectLabel != null)
		{
			// The placeholder shows only when the field's value is empty; the second flag then
			// overrides that with the third.
			if (this.label.text.Length > 0)
			{
				this.unSelectLabel.gameObject.SetActive(false);
			}
			else
			{
				this.unSelectLabel.gameObject.SetActive(true);
			}
		}
		if (isFobidShowUnSelLab && this.unSelectLabel != null)
		{
			this.unSelectLabel.gameObject.SetActive(isShowUnSelLab);
		}
	}

	/// <summary>
	/// A non-empty value hides the placeholder. An empty one leaves the placeholder as it was until
	/// the next SetSelect.
	/// </summary>
	public void SetValue(string value)
	{
		this.label.text = value;
		if (value.Length > 0 && this.unSelectLabel != null)
		{
			this.unSelectLabel.gameObject.SetActive(false);
		}
	}

	public void SetUnSelValue(string value)
	{
		if (this.unSelectLabel != null)
		{
			this.unSelectLabel.text = value;
		}
	}
}

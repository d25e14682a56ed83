/*
 * Stores a from and to grade with an up-or-down flag. Show passes them to the HUD's LMGradeUp
 * panel through SetInfo and opens it, returning false if the HUD or that panel is missing.
 */
using UnityEngine;

public class FPopUILMGradeUp : FPopUIBase
{
	public int fromgrade;
	public int tograde;
	 public bool isUp;

	public FPopUILMGradeUp(int from, int to, bool isUpGrade)
	{
		this.type = EPopUIType.DuwanWeiUp;
		fromgrade = from;
        tograde = to;
        isUp = isUpGrade;
	}
	
	public override bool Show()
	{
		if (FFrontEndHUD.Instance == null || FFrontEndHUD.Instance.LMGradeUp == null)
		{
			return false;
		}
        FFrontEndHUD.Instance.LMGradeUp.SetInfo(fromgrade, tograde, isUp);
        FFrontEndHUD.Instance.LMGradeUp.Show();
            return true;
        }

	public override void Hide()
	{
		if (FFrontEndHUD.Instance == null || FFrontEndHUD.Instance.LMGradeUp == null)
		{
			return;
		}

		if (FFrontEndHUD.Instance.LMGradeUp)
		{
			FFrontEndHUD.Instance.LMGradeUp.hide();
		}
	}
}

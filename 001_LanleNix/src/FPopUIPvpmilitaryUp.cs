/*
 * Stores a from and to value in fromrank and torank. Show forwards them to the HUD's PVPMilitaryUp
 * panel through SetInfo and then opens it, and returns false if the HUD or that panel is missing.
 */
using UnityEngine;

public class FPopUIPvpmilitaryUp : FPopUIBase
{
	public int fromrank;
	public int torank;
	
	public FPopUIPvpmilitaryUp(int from,int to )
	{
		this.type = EPopUIType.DuwanWeiUp;
		fromrank = from;
		torank = to;
	}
	
	public override bool Show()
	{
		if (FFrontEndHUD.Instance == null || FFrontEndHUD.Instance.PVPMilitaryUp == null)
		{
			return false;
		}
		FFrontEndHUD.Instance.PVPMilitaryUp.SetInfo(fromrank, torank);
		FFrontEndHUD.Instance.PVPMilitaryUp.Show();
		return true;
	}

	public override void Hide()
	{
        if (FFrontEndHUD.Instance == null || FFrontEndHUD.Instance.PVPMilitaryUp == null)
        {
            return;
        }

        if (FFrontEndHUD.Instance.PVPMilitaryUp)
		{
			FFrontEndHUD.Instance.PVPMilitaryUp.hide();
		}
	}
}

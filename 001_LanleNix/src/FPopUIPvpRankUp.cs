/*
 * Stores a from and to value in fromrank and torank. Show forwards them to the HUD's PVPRankUp
 * panel through SetInfo before opening it, and returns false if the HUD or that panel is missing.
 */
using UnityEngine;

public class FPopUIPvpRankUp : FPopUIBase
{
	public int fromrank;
	public int torank;
	
	public FPopUIPvpRankUp(int from,int to )
	{
		this.type = EPopUIType.DuwanWeiUp;
		fromrank = from;
		torank = to;
	}
	
	public override bool Show()
	{
		if (FFrontEndHUD.Instance == null || FFrontEndHUD.Instance.PVPRankUp == null)
		{
			return false;
		}
		FFrontEndHUD.Instance.PVPRankUp.SetInfo(fromrank, torank);
		FFrontEndHUD.Instance.PVPRankUp.Show();
		return true;
	}

	public override void Hide()
	{
        if (FFrontEndHUD.Instance == null || FFrontEndHUD.Instance.PVPRankUp == null)
        {
            return;
        }

		if (FFrontEndHUD.Instance.PVPRankUp)
		{
			FFrontEndHUD.Instance.PVPRankUp.hide();
		}
	}
}

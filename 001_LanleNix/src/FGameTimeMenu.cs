/*
 * Draws the remaining round time as MM:SS for the HUD and is hidden in PVP mode. Updates are
 * skipped when the second has not changed.
 */
using System.Text;
using UnityEngine;

public class FGameTimeMenu : MonoBehaviour 
{
	public UILabel timeText;
	public UISprite BackGround;
	
	private int lastSecond = -1;
    private StringBuilder _timeBuilder = new StringBuilder(5);
	
	// Use this for initialization
	void Start () 
	{
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.gameTimeMenu = this;
		}
		
		if (timeText == null)
		{
		    timeText = GetComponent<UILabel>();
		}
		
		lastSecond = -1;

        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            this.gameObject.SetActive(false);
        }
	}
	
	public void SetRestTime(int restSecond)
	{
		// lastSecond starts at -1 so the first call always draws.
		if (restSecond == lastSecond)
		{
			return;
		}
		
		lastSecond = restSecond;
		
		// Negative times show as 00:00; e.g. 125 gives 2 minutes 5 seconds, drawn as "02:05".
		if (restSecond < 0)
			restSecond = 0;
		
		int minutes = restSecond / 60;
		int seconds = restSecond % 60;
		
		if (timeText != null)
		{
            _timeBuilder.Remove(0, _timeBuilder.Length);
		    _timeBuilder.AppendFormat("{0:D2}:{1:D2}", minutes, seconds);
            timeText.text = _timeBuilder.ToString();
		}
	}
}

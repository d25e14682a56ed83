/*
 * Trigger that shows Text on the HUD's level tips panel for ShowTime seconds. It returns false
 * without showing when the text is empty or the panel cannot be reached.
 */
using UnityEngine;

public class Trigger_ShowLevelTips : TriggerBase {

	[TooltipAttribute("Tips")]
	public string Text;
	[TooltipAttribute("显示时间")]
	public float ShowTime;
	
    public override bool OnTrigger (GameObject receiver, GameObject sender)
    {
		if (string.IsNullOrEmpty (Text)) {
			return false;
		}
		if (null == FPlayerController.Instance
			|| null == FPlayerController.Instance.MyHUD
			|| null == FPlayerController.Instance.MyHUD.LevelipsPanel) {
			return false;
		}


        FPlayerController.Instance.MyHUD.LevelipsPanel.PlayShow(Text, ShowTime);
        return true;
    }
}

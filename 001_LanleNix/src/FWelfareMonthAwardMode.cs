/*
 * Stores the activity and its config before showing the inherited month award panel.
 */
using UnityEngine;

public class FWelfareMonthAwardMode : FUIMonthAwardPanel {

	private FIdipAct idipAct;
	private protocol.ActivityCfg activityCfg;

	public void SetWelfareInfo(FIdipAct act)
	{
		idipAct = act;
		
		activityCfg = idipAct.cfg;

		ShowPanel();
	}
}

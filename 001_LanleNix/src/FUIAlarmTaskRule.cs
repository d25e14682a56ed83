/*
 * Keeps the rule and award label references and only toggles its own object;
 * FUIAlarmTaskPanel.Hide calls Close.
 */
using UnityEngine;

public class FUIAlarmTaskRule : MonoBehaviour
{
    public UILabel friendAwardTitle;
    public UILabel friendAwardContext;
    public UILabel globalAwardTitle;
    public UILabel globalAwardContext;
    public UILabel alarmTaskIntro;
    public UILabel alarmTaskSetting;


    public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}

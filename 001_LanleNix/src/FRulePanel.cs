/*
 * Registers itself as the front-end HUD's rule panel for as long as it exists, and shows one of
 * two sub-panels at a time: a rule view chosen by type, or a view built from menu and info text.
 */
using UnityEngine;

public class FRulePanel : MonoBehaviour
{
	public FRuleInfoByContentPanel ruleInfoByContentPanel;
	public FRuleInfoPanel ruleInfoPanel;

	// Use this for initialization
	void Awake ()
	{
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.rulePanel = this;
		}
	}
	
	void OnDestroy()
	{
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.rulePanel = null;
		}
	}

	public void Show(RulePanelType panelType)
	{
		if (ruleInfoByContentPanel)
		{
			// Hiding the other sub-panel first keeps only one view visible when the panel is
			// reused.
			ruleInfoByContentPanel.gameObject.SetActive(false);
		}

		gameObject.SetActive(true);
		if (ruleInfoPanel)
		{
			ruleInfoPanel.Show(panelType);
		}
	}

	public void Show(string menu, string info)
	{
		if (ruleInfoPanel)
		{
			ruleInfoPanel.gameObject.SetActive(false);
		}

		gameObject.SetActive(true);
		if (ruleInfoByContentPanel)
		{
			ruleInfoByContentPanel.Show(menu, info);
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void OnCloseClick(GameObject go)
	{
		Hide();
	}
}

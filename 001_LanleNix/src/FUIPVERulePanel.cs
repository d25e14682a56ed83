/*
 * Two-tab panel for team PvE: the rule toggle shows the rule panel with TEAM_PVE content, and the
 * record toggle shows the strategy panel with PVE_STRATEGY content. Awake wires both toggles to
 * OnTitleToggle, and each OnEnable reopens the last tab chosen, defaulting to the record tab the
 * first time.
 */
using UnityEngine;

public class FUIPVERulePanel : MonoBehaviour
{
    public UIToggle ruleToggle;                 // 规则Toggle
    public UIToggle recordToggle;               // 战绩Toggle                   
    public FRuleInfoPanel rulePanel;
    public FRuleInfoPanel strategyPanel;

    /// <summary>
    /// Last object passed to OnTitleToggle; it survives disable and enable, so the panel reopens on
    /// the same tab.
    /// </summary>
    GameObject curSelectGo;

    void Awake()
    {
        UIEventListener.Get(ruleToggle.gameObject).onClick = OnTitleToggle;
        UIEventListener.Get(recordToggle.gameObject).onClick = OnTitleToggle;
    }

	// Use this for initialization
	void Start () 
    {
	}

    void OnEnable()
    {
        if (null == curSelectGo)
        {
            OnTitleToggle(recordToggle.gameObject);
        }
        else
        {
            OnTitleToggle(curSelectGo);
        }
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Any object other than the two toggles changes no panel but is still stored as curSelectGo.
    /// </summary>
    public void OnTitleToggle(GameObject go)
    {
        if (go == ruleToggle.gameObject)
        {
            rulePanel.Show(RulePanelType.TEAM_PVE);
            strategyPanel.Hide();
            ruleToggle.value = true;
        }
        else if (go == recordToggle.gameObject)
        {
            rulePanel.Hide();
            strategyPanel.Show(RulePanelType.PVE_STRATEGY);
            recordToggle.value = true;
        }

        curSelectGo = go;
    }

    public void ClickClose()
    {
        this.gameObject.SetActive(false);
    }
}

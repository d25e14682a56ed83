/*
 * Switches the guild rule dialog between three info panels, each tied to a toggle object. It
 * remembers the last toggle chosen, so reopening the dialog shows the same panel.
 */
using UnityEngine;

public class FUIGuildDialogRule : MonoBehaviour
{
    public GameObject modelRuleToggleGo;
    public GameObject rankAwardRuleToggleGo;
    public GameObject guildActivityRuleToggleGo;

    public GameObject modelRuleInfoGo;
    public GameObject rankAwardRuleInfoGo;
    public GameObject guildActivityRuleInfoGo;

    private GameObject curToggleGo;
    void Awake()
    {
        if (modelRuleToggleGo)
        {
            UIEventListener.Get(modelRuleToggleGo).onClick = OnMenuClick;
        }
        if (rankAwardRuleToggleGo)
        {
            UIEventListener.Get( rankAwardRuleToggleGo).onClick = OnMenuClick;
        }
        if (guildActivityRuleToggleGo)
        {
            UIEventListener.Get(guildActivityRuleToggleGo).onClick = OnMenuClick;
        }
    }

    void OnEnable()
    {
        //选中上次选项
        if (null == curToggleGo)
        {
            // Falls back to the model-rule toggle until one has been chosen.
            OnMenuClick(modelRuleToggleGo);
        }
        else
        {
            OnMenuClick(curToggleGo);
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// A null object, or one without a UIToggle, is logged and leaves the panels unchanged. Each
    /// info panel is active only when its own toggle is the clicked object, so one click shows one
    /// panel and hides the other two.
    /// </summary>
    void OnMenuClick(GameObject go)
    {
        if (null == go)
        {
            FFileLogger.LogError("FUIGuildDialogRule::OnMenuClick() go is null:");
            return;
        }
        curToggleGo = go;//设置当前选择选项
        UIToggle t = go.GetComponent<UIToggle>();
        if (null == t)
        {
            FFileLogger.LogError("FUIGuildDialogRule::OnMenuClick() toggle is null:" + go.name);
            return;
        }
        //显示面板
        if (modelRuleInfoGo)
        {
            modelRuleInfoGo.SetActive(go == modelRuleToggleGo);
        }
        if (rankAwardRuleInfoGo)
        {
            rankAwardRuleInfoGo.SetActive(go == rankAwardRuleToggleGo);
        }
        if (guildActivityRuleInfoGo)
        {
            guildActivityRuleInfoGo.SetActive( go == guildActivityRuleToggleGo);
        }
    }

    public void OnCloseBtnClick()
    {
        FFEStateManager.Instance.ExitState();
    }
}

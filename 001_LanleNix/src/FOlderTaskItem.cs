/*
 * Shows one task row under an older-goal section, looked up by id in
 * FTaskSysMgr.Instance.dicOlderTask. It takes the whole section state rather than an expiry flag.
 * An unstarted section forces the unfinished look; otherwise exactly one of goto, finished or
 * unfinished is shown.
 */
using UnityEngine;

public class FOlderTaskItem : MonoBehaviour
{
    public UILabel desc;
    public GameObject UnFinishstate;
    public GameObject finishState;
    public GameObject btnGoto;

    private FOlderTask task;

    void Awake()
    {
        UIEventListener.Get(btnGoto).onClick = OnBtnGotoClick;
    }

    void OnDestroy()
    {
        // Unity's bool conversion skips a destroyed button when clearing the click handler.
        if (btnGoto)
        {
            UIEventListener.Get(btnGoto).onClick = null;
        }
    }

    public void SetData(int taskId, int index, FOlderGoal.EGoalState goalState)
    {
        if (FTaskSysMgr.Instance.dicOlderTask == null)
        {
            return;
        }
        if (FTaskSysMgr.Instance.dicOlderTask.ContainsKey(taskId))
        {
            // A missing id leaves the previously bound task in place.
            task = FTaskSysMgr.Instance.dicOlderTask[taskId];
        }
        if (task == null)
        {
            FFileLogger.Log("[FOlderTaskItem]::SetData task is null");
            return;
        }
        desc.text = task.GetDesc();
        // In an unstarted section every row looks unfinished with no goto button, even if the task
        // itself is already done.
        if (goalState == FOlderGoal.EGoalState.UnStart)
        {
            btnGoto.SetActive(false);
            finishState.SetActive(false);
            UnFinishstate.SetActive(true);
        }
        else
        {
            btnGoto.SetActive(task.gotoFlag && !task.state);
            finishState.SetActive(task.state);
            // activeSelf reflects the SetActive just above, so the unfinished mark appears only
            // when the task is not done and no goto button is shown.
            UnFinishstate.SetActive(!task.state && !btnGoto.activeSelf);
        }
        this.gameObject.SetActive(true);
    }

    private void OnBtnGotoClick(GameObject btn)
    {
        if (task != null)
        {
            task.OnGoto();
        }
    }
}

/*
 * Shows one task row under a newer goal, looked up by id in FTaskSysMgr.Instance.dicNewerTask.
 * SetData fills the description and shows exactly one of three widgets: the goto button, the
 * finished mark or the unfinished mark. The goto button forwards to the task's own OnGoto.
 */
using UnityEngine;

public class FNewerTaskItem : MonoBehaviour
{
    public UILabel desc;
    public GameObject UnFinishstate;
    public GameObject finishState;
    public GameObject btnGoto;

    private FNewerTask task;

    void Awake()
    {
        UIEventListener.Get(btnGoto).onClick = OnBtnGotoClick;
    }

    void OnDestroy()
    {
        // Unity's bool conversion on a GameObject skips a destroyed button, so the handler is
        // cleared only while the object still exists.
        if (btnGoto)
        {
            UIEventListener.Get(btnGoto).onClick = null;
        }
    }

    public void SetData(int taskId, int index, bool outOfDate = false)
    {
        if (FTaskSysMgr.Instance.dicNewerTask == null)
        {
            return;
        }
        if (FTaskSysMgr.Instance.dicNewerTask.ContainsKey(taskId))
        {
            // A missing id leaves the task from an earlier call in place.
            task = FTaskSysMgr.Instance.dicNewerTask[taskId];
        }
        if (task == null)
        {
            FFileLogger.Log("[FNewerTaskItem]::SetData task is null");
            return;
        }
        desc.text = task.GetDesc();
        // The goto button needs a goto target, an unfinished task and a goal that is not expired.
        btnGoto.SetActive(task.gotoFlag && !outOfDate && !task.state);
        finishState.SetActive(task.state);
        // activeSelf reflects the SetActive call just made, so the unfinished mark shows only when
        // the task is not done and the goto button is hidden.
        UnFinishstate.SetActive(!task.state && !btnGoto.activeSelf);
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

/*
 * Shows a short floating label whenever battle power changes. An FE_BATTLE_POWER_CHANGED event
 * carries an int delta to OnFireEvent, and ShowBattlePowerMenu then activates the object, picks
 * the rise or the fall label and sets its text and direction. Update slides that label away from
 * its start position until the display time runs out, then hides the object again. Awake registers
 * the panel with FFrontEndHUD and the event dispatcher, and OnDestroy undoes both.
 */
using UnityEngine;


public class FBattlePowerChangePanel : MonoBehaviour, IEventListener
{
    public UILabel powerUpText;
    public UILabel powerDownText;

    public float moveSpeed = 120.0f;
    public float defaultDisplayTime = 1.0f;

    /// <summary>
    /// Start position for both labels, read once from powerUpText in Awake. Each show moves both
    /// labels back here, so the two labels share one starting point.
    /// </summary>
    private Vector3 originalPosition;
    /// <summary>
    /// Seconds elapsed in the current show. ShowBattlePowerMenu resets it to zero.
    /// </summary>
    private float acculateTime = 0.0f;
    /// <summary>
    /// Length of the current show in seconds. Zero means idle, and Update does nothing while it
    /// stays zero.
    /// </summary>
    private float displayTime = 0.0f;
    private Transform textTransform;
    /// <summary>
    /// Offset per second: +moveSpeed or -moveSpeed on the y axis, chosen by the sign of the change.
    /// </summary>
    private Vector3 moveVelocity;

    private void Awake()
    {
        FFrontEndHUD.Instance.battlePowerChangeMenu = this;
        // The panel is deactivated at once, so it stays hidden until a change arrives. Awake has
        // already stored the HUD reference by then, and it goes on to attach the listener while
        // the panel is hidden.
        gameObject.SetActive(false);

        originalPosition = powerUpText.transform.localPosition;

        AttachEvent();
    }

    private void OnDestroy()
    {
        DetachEvent();

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.battlePowerChangeMenu = null;
        }
    }

    protected virtual void Update()
    {
        if (displayTime > 0)
        {
            // The label is placed at the start position plus elapsed time times velocity. With
            // moveSpeed 120 and 0.5 s elapsed, it sits 60 units from the start. The last step can
            // pass displayTime slightly, and the hide happens on the following frame.
            if ((acculateTime < displayTime))
            {
                acculateTime += RealTime.deltaTime;
                // move up the damage text
                textTransform.localPosition = originalPosition + acculateTime * moveVelocity;
            }
            else
            {
                displayTime = 0;
                // hide this item
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Attach all events that this menu needs to listen
    /// </summary>
    public virtual void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FE_BATTLE_POWER_CHANGED);
    }

    /// <summary>
    /// Detach all events that this menu listens from event manager
    /// </summary>
    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FE_BATTLE_POWER_CHANGED);
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FE_BATTLE_POWER_CHANGED:
                ShowBattlePowerMenu((int)param1);
                break;
        }

        return false;
    }

    public void ShowBattlePowerMenu(int battlePowerChangeValue)
    {
        ShowBattlePowerMenu(battlePowerChangeValue, defaultDisplayTime);
    }

    public void ShowBattlePowerMenu(int battlePowerChangeValue, float displayTime)
    {
        // A zero delta shows nothing and leaves any running display untouched.
        if (battlePowerChangeValue == 0)
        {
            return;
        }

        gameObject.SetActive(true);

        powerUpText.transform.localPosition = originalPosition;
        powerDownText.transform.localPosition = originalPosition;
        powerUpText.enabled = false;
        powerDownText.enabled = false;

        acculateTime = 0.0f;
        // A new show restarts the timer. A change that arrives mid-animation therefore replaces
        // the current one and starts again from the start position.
        this.displayTime = displayTime;
        if (battlePowerChangeValue > 0)
        {
            textTransform = powerUpText.transform;
            powerUpText.text = FTableMgr.Instance.GetPopMsgStr(172) + "+" + battlePowerChangeValue;
            powerUpText.enabled = true;
            moveVelocity = new Vector3(0, moveSpeed, 0);
        }
        else if (battlePowerChangeValue < 0)
        {
            textTransform = powerDownText.transform;
            // A negative delta is written as a minus sign plus the absolute value, so -35 becomes
            // "-" followed by 35.
            powerDownText.text = FTableMgr.Instance.GetPopMsgStr(172) + "-" + Mathf.Abs(battlePowerChangeValue);
            powerDownText.enabled = true;
            moveVelocity = new Vector3(0, -moveSpeed, 0);
        }
    }
}

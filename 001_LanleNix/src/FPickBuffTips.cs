/*
 * Slides a buff name across the screen in timed stages and tells the caller whether the request
 * was accepted. ShowPickBuffName tweens the label in from enterX to waitX, FinishEnter holds it
 * for waitTime, FinishWait tweens it out to leaveX, and FinishLeave hides it. Each stage schedules
 * the next through Invoke, and isPlaying rejects new requests until the chain ends.
 */
using UnityEngine;

public class FPickBuffTips : MonoBehaviour 
{
    public float enterX = 600;
    public float leaveX = -600;
    public float waitX;
    public float waitTime = 0.5f;
    public float enterDuration = 1;
    public float leaveDuration = 1;
    public UILabel buffText;

    private TweenPosition twPos = null;
    private TweenAlpha twAlpha = null;

    private bool isPlaying = false;

    private bool flyRightDir = true;
    /// <summary>
    /// Negates enterX and leaveX when isRight is true and leaves them unchanged otherwise.
    /// FinishLeave calls it again with the same flag, so 600 becomes -600 for the flight and
    /// returns to 600 afterwards.
    /// </summary>
    private void SetFlyDir(bool isRight)
    {
        int dir = isRight ? -1 : 1;
        enterX *= dir;
        leaveX *= dir;
    }
    private void DoEnable()
    {
        if (buffText != null)
        {
            buffText.gameObject.SetActive(true);
        }
    }
    private void DoDisable()
    {
        if (buffText != null)
        {
            buffText.gameObject.SetActive(false);
        }
    }
	void Start () 
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.pickBuffTips = this;
        }

        // Both tweens start disabled; the enter and leave stages switch position tweening on only
        // while the label moves.
        twPos = gameObject.GetComponent<TweenPosition>();
        if (twPos != null)
        {
            twPos.enabled = false;
        }

        twAlpha = gameObject.GetComponent<TweenAlpha>();
        if (twAlpha != null)
        {
            twAlpha.enabled = false;
        }

        isPlaying = false;

        DoDisable();
	}

    private void EnableTweenPosition(float duration, float fromX, float toX)
    {
        if (twPos != null)
        {
            twPos.enabled = true;
            twPos.ResetToBeginning();

            twPos.duration = duration;
            twPos.from.x = fromX;
            twPos.to.x = toX;
        }
    }

    /// <summary>
    /// Returns false and changes nothing while an earlier tip is still in flight.
    /// </summary>
    public bool ShowPickBuffName(string buffName, bool isRight)
    {
        if (isPlaying)
        {
            return false;
        }

        DoEnable();

        if (buffText != null)
        {
            buffText.text = buffName;
        }

        flyRightDir = isRight;
        SetFlyDir(flyRightDir);
        EnableTweenPosition(enterDuration, enterX, waitX);
        isPlaying = true;

        // Each stage's Invoke delay equals its tween duration, so the next stage begins as the
        // tween finishes.
        Invoke("FinishEnter", enterDuration);
        
       
        return true;
    }

    private void FinishEnter()
    {
        if (twPos != null)
        {
            twPos.enabled = false;
        }

        if (twAlpha != null)
        {
            twAlpha.enabled = false;
        }

        Invoke("FinishWait", waitTime);
    }
    private void FinishWait()
    {
        EnableTweenPosition(leaveDuration, waitX, leaveX);
        Invoke("FinishLeave", leaveDuration); 
    }
    private void FinishLeave()
    {
        if (twPos != null)
        {
            twPos.enabled = false;
        }

        if (twAlpha != null)
        {
            twAlpha.enabled = false;
        }

        DoDisable();

        isPlaying = false;
        SetFlyDir(flyRightDir);

    }
	
	
}

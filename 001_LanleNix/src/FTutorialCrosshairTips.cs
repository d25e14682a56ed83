/*
 * Shows a tutorial tip whose continue button, once clicked, runs the onContinue callback after a
 * 0.3 second delay. A per-frame timer can also step an arrow animation before showing the button
 * again.
 */
using UnityEngine;

public class FTutorialCrosshairTips : MonoBehaviour
{
    public delegate void VoidDelegate();
    public VoidDelegate onContinue;
    public UISprite tweenSprite1;
    public UISprite tweenSprite2;
    public UISprite tweenSprite3;
    public UIButton btnContinue;
    public GameObject AttackLinePoint;
    float timeArrowDelay = 0;
    bool isDelayArrow = false;
    private int mPlayAnimationCount = 0;
    bool isClickContinue = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        if (isDelayArrow)
        {
            timeArrowDelay += Time.deltaTime;
            // Each 0.9 s of frame time is one step: two steps play the animation, and the third
            // calls OnTweenFinished, which clears isDelayArrow and stops the loop.
            if (timeArrowDelay > 0.9f)
            {
                if (mPlayAnimationCount < 2)
                {
                    PlayAnimation();
                    mPlayAnimationCount++;
                    timeArrowDelay = 0;
                }
                else
                {
                    OnTweenFinished();
                }
            }
        }
	}

    void OnEnable()
    {
        isDelayArrow = false;
        timeArrowDelay = 0;
        if (btnContinue != null)
        {
            btnContinue.gameObject.SetActive(true);
        }
    }

    public void PlayAnimation()
    {
    }

    public void OnClickContinue()
    {
        // isClickContinue is only ever set to true, so each instance passes on the click at most
        // once.
        if (isClickContinue)
        {
            return;
        }
        isClickContinue = true;
        // Invoke looks the method up by name, so renaming EnterContinue breaks this call without a
        // compile error.
        Invoke("EnterContinue", 0.3f);
    }

    void EnterContinue()
    {
        if (onContinue != null)
        {
            onContinue.Invoke();
        }
    }

    public void OnTweenFinished()
    {
        isDelayArrow = false;
        timeArrowDelay = 0; 
        if (btnContinue != null)
        {
            btnContinue.gameObject.SetActive(true);
        }
    }
}

/*
 * Shows a NICE, GOOD or PERFECT rating registered with the HUD, one at a time. Show hides all
 * three, turns on the chosen one, restarts the tweens and particles under its parent and starts a
 * timer. Update then hides the whole panel after showTime seconds.
 */
using UnityEngine;

public class FGoldLevelInfo : MonoBehaviour
{
    public GameObject niceObj;
    public GameObject goodObj;
    public GameObject perfectObj;
    /// <summary>
    /// True while the hide timer runs; set by BeginDelayHide and cleared when the panel hides.
    /// </summary>
    private bool isBegin;

    /// <summary>
    /// Seconds since the current rating was shown.
    /// </summary>
    private float interAddTime;
    private float showTime = 1f;

    private void Start()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.goldLevelInfo = this;
        }
        if (niceObj) niceObj.SetActive(false);
        if (goodObj) goodObj.SetActive(false);
        if (perfectObj) perfectObj.SetActive(false);
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (isBegin)
        {
            // RealTime is NGUI's clock, which ignores Time.timeScale, so the rating still hides
            // while the game is paused.
            this.interAddTime += RealTime.deltaTime;
            if (this.interAddTime >= this.showTime)
            {
                this.interAddTime = 0f;
                isBegin = false;
                Hide();
            }
        }
    }

    public void Show(ChlgGoldLV goldLv)
    {
        // Any other rating leaves the panel as it is.
        if (goldLv != ChlgGoldLV.NICE && goldLv != ChlgGoldLV.GOOD && goldLv != ChlgGoldLV.PERFECT)
        {
            return;
        }
        // Stops a running timer so a new rating replacing an old one gets a full showTime.
        interAddTime = 0f;
        isBegin = false;
        gameObject.SetActive(true);
        if (niceObj) niceObj.SetActive(false);
        if (goodObj) goodObj.SetActive(false);
        if (perfectObj) perfectObj.SetActive(false);
        if (goldLv == ChlgGoldLV.NICE)
        {
            ShowObj(niceObj);
        }
        else if (goldLv == ChlgGoldLV.GOOD)
        {
            ShowObj(goodObj);
        }
        else if (goldLv == ChlgGoldLV.PERFECT)
        {
            ShowObj(perfectObj);
        }
    }

    private void ShowObj(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.SetActive(true);
        if (obj.transform.parent != null)
        {
            // Searching from the parent restarts every active tweener and particle effect under
            // it, not only those on obj. The two ratings hidden in Show are skipped, since
            // GetComponentsInChildren ignores inactive objects by default.
            UITweener[] m_TweenerList = obj.transform.parent.GetComponentsInChildren<UITweener>();
            if (m_TweenerList != null)
            {
                for (int index = 0; index < m_TweenerList.Length; ++index)
                {
                    m_TweenerList[index].ResetToBeginning();
                    m_TweenerList[index].enabled = true;
                }
            }

            UnpauseParticleSystem[] particleArray = obj.transform.parent.GetComponentsInChildren<UnpauseParticleSystem>();
            if (particleArray != null)
            {
                for (int index = 0; index < particleArray.Length; ++index)
                {
                    particleArray[index].Replay();
                }
            }
        }
        // Starts the timer only after a rating object is shown; if obj is null the panel stays
        // visible with nothing timed to hide it.
        BeginDelayHide();
    }

    void BeginDelayHide()
    {
        this.interAddTime = 0f;
        isBegin = true;
    }

    private void Hide()
    {
        if (niceObj) niceObj.SetActive(false);
        if (goodObj) goodObj.SetActive(false);
        if (perfectObj) perfectObj.SetActive(false);
        gameObject.SetActive(false);
    }
}

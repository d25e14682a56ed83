/*
 * Win and fail panel registered with the HUD. Each Show method activates it, switches between the
 * win and fail children and recentres them. In endless mode the win panel hides the award button,
 * plays the victory music and closes itself after menuShowInterval seconds.
 */
using UnityEngine;

public class FGameEndMenu : MonoBehaviour 
{
    /// <summary>
    /// Seconds the endless-mode win panel has been open; reset to 0 when it hides.
    /// </summary>
    private float menuShowingTime = 0f;
    private bool isShowingMenuInEndlessMode = false;
    public float menuShowInterval = 1.5f;
    
	// Use this for initialization
	void Start () 
	{
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.gameEndMenu = this;
		}
		
		gameObject.SetActive(false);
	}

    void Update()
    {
        if (isShowingMenuInEndlessMode)
        {
            menuShowingTime += Time.deltaTime;
            if (menuShowingTime > menuShowInterval)
            {
                gameObject.SetActive(false);
                menuShowingTime = 0;
            }
        }
    }

	private void SetChildVisible(string childName, bool isVisible)
	{
		Transform childTs = this.transform.FindChild(childName);
		
		if (childTs != null)
		{
			childTs.gameObject.SetActive(isVisible);
		}
	}
	
	private void SetChildPosition(string childName, Vector3 pos)
	{
		Transform childTs = this.transform.FindChild(childName);
		
		if (childTs != null)
		{
			childTs.localPosition = pos;
		}		
	}
	
	/// <summary>
	/// Outside endless mode the award button is shown and the panel stays open until hidden
	/// elsewhere.
	/// </summary>
	public void ShowWinMenu(bool isInEndlessMode)
	{
		this.transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
		
		SetChildVisible("GameWinMenu", true);
		SetChildPosition("GameWinMenu", Vector3.zero);
		SetChildVisible("GameFailMenu", false);
		SetChildPosition("GameFailMenu", Vector3.zero);

	    if (false == isInEndlessMode)
		{
		    isShowingMenuInEndlessMode = false;
		    SetChildVisible("GameWinMenu/BtnAward", true);
		    return;
		}

        isShowingMenuInEndlessMode = true;
        SetChildVisible("GameWinMenu/BtnAward", false);

	    if (isInEndlessMode)
	    {
			// Needs a main camera; the music hook is skipped when that camera has no
			// FSenceMusicManager.
			FSenceMusicManager theMusic = Camera.main.GetComponent<FSenceMusicManager>();
			if(theMusic != null)
			{
				theMusic.OnPlayerVectory();
			}
	    }
	}

	/// <summary>
	/// Clears the endless flag so Update does not auto-hide the fail panel.
	/// </summary>
	public void ShowFailMenu()
	{
		this.transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
		
		SetChildVisible("GameWinMenu", false);
		SetChildPosition("GameWinMenu", Vector3.zero);
		SetChildVisible("GameFailMenu", true);
		isShowingMenuInEndlessMode = false;
		SetChildPosition("GameFailMenu", Vector3.zero);
	}
}

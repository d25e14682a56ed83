/*
 * Registers itself on the front-end HUD while the HUD exists and clears that link on destroy; it
 * starts hidden, SetVisible toggles its game object, and the award button hides it.
 */
using UnityEngine;
using protocol;

public class FAwardPanel : MonoBehaviour 
{
	void Awake()
	{
		if(FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.awardPanel = this;
		}
		this.gameObject.SetActive(false);
	}

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.awardPanel = null;
        }
    }

	public void SetAwardData (int awardType, int awardNum)
	{
	}
	
	public void SetVisible(bool visible)
	{
		this.gameObject.SetActive(visible);
	}

	//按钮
	void OnBtnAwardClick() 
	{
		this.gameObject.SetActive(false);
	}
}

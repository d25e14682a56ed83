/*
 * Renders one selectable item row whose click toggles a selection flag and reports the choice
 * through a callback.
 */
using UnityEngine;
using protocol;

public class WeaponFluidItemRender : MonoBehaviour 
{
	public UITexture txuIcon;
	public UILabel labelItemName;
	public UILabel labelItemDesc;
	public UILabel labelOwnInfo;
	public UISprite spSelectFlag;

	private bool learnFluidSelected = false;

	public RendererCallbackFun rendererCallBack;

	public int targetResID = 0;

    public bool LearnFluidSelected
	{
		get{ return learnFluidSelected; }
		// Setting the property also shows or hides the flag sprite, so set the property rather
		// than the field.
		set
		{
			if(spSelectFlag)
			{
				spSelectFlag.gameObject.SetActive(value);
			}
			learnFluidSelected = value;
		}
	}

	void OnClick()
	{
		LearnFluidSelected = !LearnFluidSelected;
		if(rendererCallBack != null)
		{
			// The callback receives 0 on deselect and targetResID on select.
			if(!LearnFluidSelected)
			{
				rendererCallBack(0);
			}
			else
			{
				rendererCallBack(targetResID);
			}
		}
	}

	public delegate void RendererCallbackFun(int resID);
}

using UnityEngine;

public class FTutorialWeaponSwitchTips : MonoBehaviour
{
	private FPlayerController playerController;

	/// <summary>
	/// Set after Update's single hide-then-show pass, so the check never repeats, even when the
	/// show condition was not met.
	/// </summary>
	private bool tipsHandled;

	private void Start()
	{
		GameObject defaultCharacter = GameObject.Find("DefaultCharacter");
		if (defaultCharacter == null)
		{
			return;
		}
		// If either lookup fails, the field stays null and Update exits every frame.
		this.playerController = defaultCharacter.transform.GetComponent<FPlayerController>();
		if (this.playerController == null)
		{
			return;
		}
	}

	private void Update()
	{
		if (this.playerController == null)
		{
			return;
		}
		// Waits until at least one valid weapon exists before running the one-time pass.
		if (this.playerController.MyWeaponManager.GetValidWeaponCount() <= 0)
		{
			return;
		}
		if (this.tipsHandled)
		{
			return;
		}
		this.HideWeaponSwitchTips();
		this.ShowWeaponSwitchTips();
		this.tipsHandled = true;
	}

	private void ShowWeaponSwitchTips()
	{
		if (this.playerController == null)
		{
			return;
		}
		// Schedules the tips only with two or more weapons, the tutorial finished, and the global
		// displayed flag still clear.
		if (this.playerController.MyWeaponManager.GetValidWeaponCount() >= 2 && !FGlobalMiscData.SwitchTipsDisplayed && FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_END)
		{
			base.Invoke("DelayShowTips", 1f);
		}
	}

	private void DelayShowTips()
	{
		// Both tips are looked up under the parent; if either is missing, nothing shows and the
		// global flag stays clear.
		Transform buttonTips = base.transform.parent.FindChild("BottomRight/Panel/BtnSwitchWeapon/Background/WeaponSwitchTips");
		if (buttonTips == null)
		{
			return;
		}
		Transform topTips = base.transform.parent.FindChild("Top/Panel/WeaponSwitchTips");
		if (topTips == null)
		{
			return;
		}
		FGlobalMiscData.SwitchTipsDisplayed = true;
		topTips.gameObject.SetActive(true);
		buttonTips.gameObject.SetActive(true);
		base.audio.Play();
		// Hides both tips again ten seconds after showing them.
		base.Invoke("HideWeaponSwitchTips", 10f);
	}

	public void HideWeaponSwitchTips()
	{
		Transform buttonTips = base.transform.parent.FindChild("BottomRight/Panel/BtnSwitchWeapon/Background/WeaponSwitchTips");
		if (buttonTips == null)
		{
			return;
		}
		Transform topTips = base.transform.parent.FindChild("Top/Panel/WeaponSwitchTips");
		if (topTips == null)
		{
			return;
		}
		topTips.gameObject.SetActive(false);
		buttonTips.gameObject.SetActive(false);
	}
}

/*
 * Registers itself as the local HUD's timeBombUI on Start and hides; the button hides it again and
 * uses skill 1103 for the local player.
 */
using UnityEngine;



public class FTimeBombUI : MonoBehaviour
{

    void Start()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.timeBombUI = this;
        }
        this.gameObject.SetActive(false);
    }

	public void ClickBombButton () {

        this.gameObject.SetActive(false);
        FPlayerController.Instance.UseSkillByID(1103);
	}
}

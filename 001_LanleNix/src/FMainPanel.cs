/*
 * Battle main panel that adopts the HUD drop box effect on non-award challenge levels and stops
 * player fire whenever it is enabled or disabled.
 */
using UnityEngine;

public class FMainPanel : MonoBehaviour{
	void Start(){
		if(FGlobalMiscData.Instance.IsChallengeNewMode() && !FChallengeNewManager.Instance.IsCurrentAwardLevel())
		{
			FPlayerController.Instance.myHUD.dropBoxEffect.gameObject.SetActive(true);
			FPlayerController.Instance.myHUD.dropBoxEffect.transform.parent = this.transform;
		}
	}

    void OnEnable()
    {
        // Stopping on both enable and disable keeps a held fire from continuing across panel
        // switches.
        OnProcessStopFire();
    }

    void OnDisable()
    {
        OnProcessStopFire();
    }

	protected void OnProcessStopFire()
	{
		if( FPlayerController.Instance )
		{
			FPlayerController.Instance.StopFire();
		}
	}

	public void OnClickPause()
	{	
		FPlayerController.Instance.OnClickPause();
	}
}

/*
 * Dims the crouch button's background to show stance: alpha 1 while the player stands,
 * crouchStateAlpha while crouched. The button deactivates itself when the game manager enables
 * auto crouch. In PVP mode, movement changes also set the alpha: 1 while moving with
 * IsBunkerMoving, dimmed otherwise.
 */
using UnityEngine;

public class FCrouchButton : MonoBehaviour 
{
	
	public float crouchStateAlpha = 0.5f; 
	
	private FPlayerController playerController;
	/// <summary>
	/// Starts false, so the button begins dimmed and the first Update with a standing player
	/// restores full alpha.
	/// </summary>
	private bool lastIsStandUp = false;
	private bool _lastIsMoving = false;
	private UISprite buttomImage;
    private bool _isPVPMode = false;
	
	// Use this for initialization
	void Start () 
	{
		FGameManager gameManager = FGameManager.GetGameManagerSlow();
		if(gameManager != null && gameManager.bEnableAutoCrouch == true)
		{
			this.gameObject.SetActive(false);
		}

		playerController = FPlayerController.Instance;
		buttomImage = transform.FindChild("Background").GetComponent<UISprite>();
		
		if(lastIsStandUp == false)
		{
			buttomImage.alpha = crouchStateAlpha;
		}
        _isPVPMode = FGlobalMiscData.Instance.IsPVPMode();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(playerController != null)
		{
			// A stance change takes priority, and movement is only checked on frames where the
			// stance stayed the same. Alpha is written only when a tracked value changes.
			if(playerController.IsStand() != lastIsStandUp)
			{
				lastIsStandUp = playerController.IsStand();
				
				if(playerController.IsStand())
				{
					buttomImage.alpha = 1;
				}
				else
				{
					buttomImage.alpha = crouchStateAlpha;
				}
			}
            else if ((_isPVPMode == true) && (playerController.IsMoving() != _lastIsMoving))
            {
                _lastIsMoving = playerController.IsMoving();
                if (playerController.IsMoving() && playerController.IsBunkerMoving)
                { 
                    buttomImage.alpha = 1;
                }
                else
                {
                    buttomImage.alpha = crouchStateAlpha;
                }
            }
		}
	}
}

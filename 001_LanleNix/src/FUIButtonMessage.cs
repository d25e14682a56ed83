/*
 * Button message component that, on Start, falls back to the player controller's object as its
 * target and registers itself with the HUD when its object is named as the previous or next bunker
 * button. OnClickIndex passes clicks to the Call_Back delegate with the stored userinfoindex.
 */
using UnityEngine;

//On Click
public class FUIButtonMessage : UIButtonMessage
{
    [HideInInspector]
    public int userinfoindex;

    [HideInInspector]
    public BUTTON_ONCLICK_INDEX Call_Back;

    void Start()
    {
        FPlayerController player = FPlayerController.Instance;
        if (target == null && player != null)
        {
            target = player.gameObject;
        }

        if (gameObject.name == "BtnPrevBunker")
        {
            if (player != null)
            {
                if (player.myHUD != null)
                {
                    player.myHUD.prevBunkerButton = this.gameObject;
                }
                // Visibility is refreshed even when no HUD exists to hold the button.
                player.RefreshBunkerButtonVisbile();
            }
        }
        else if (gameObject.name == "BtnNextBunker")
        {
            if (player != null)
            {
                if (player.myHUD != null)
                {
                    player.myHUD.nextBunkerButton = this.gameObject;
                }
                player.RefreshBunkerButtonVisbile();
            }
        }
    }

    public void OnClickIndex()
    {
        if(Call_Back != null)
        {
            Call_Back(userinfoindex);
        }
    }

}

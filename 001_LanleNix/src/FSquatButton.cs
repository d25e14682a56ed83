/*
 * Each frame, swaps every sprite state of this button between the squat and standing names when
 * the player's stand state changes. While IsCrouching or IsStanding is true it waits. A standing
 * player gets the squat sprite, and otherwise the standing sprite.
 */
using UnityEngine;

public class FSquatButton : MonoBehaviour
{
    FPlayerController playerController;
    /// <summary>
    /// Starts false, so a player who begins standing updates the icon on the first frame without a
    /// transition. A player who begins down keeps the inspector sprites.
    /// </summary>
    private bool lastIsStandUp;
    private UIImageButton thisButton;

    public string standingSpriteName = "Standing";
    public string squattingSpriteName = "Squat";
    void Start()
    {
        thisButton = GetComponent<UIImageButton>();
        playerController = FPlayerController.Instance;
    }

    void Update()
    {
        if (playerController != null)
        {
            if (playerController.IsStand() != lastIsStandUp)
            {
                if (playerController.IsCrouching() || playerController.IsStanding())
                {
                    return;
                }
                if (playerController.IsStand())
                {
                    thisButton.normalSprite = squattingSpriteName;
                    thisButton.hoverSprite = squattingSpriteName;
                    thisButton.pressedSprite = squattingSpriteName;
                    thisButton.disabledSprite = squattingSpriteName;
                    thisButton.target.spriteName = squattingSpriteName;
                }
                else
                {
                    thisButton.normalSprite = standingSpriteName;
                    thisButton.hoverSprite = standingSpriteName;
                    thisButton.pressedSprite = standingSpriteName;
                    thisButton.disabledSprite = standingSpriteName;
                    thisButton.target.spriteName = standingSpriteName;
                }
                // Recorded only after the sprites are applied, so a change first seen during a
                // transition is retried on a later frame.
                lastIsStandUp = playerController.IsStand();
            }
        }
    }
}

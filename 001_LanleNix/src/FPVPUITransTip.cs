/*
 * HUD tip that shows a number, with an extra effect shown only when the number is at most 1; it
 * registers with the player HUD in Start and then hides.
 */
using UnityEngine;

public class FPVPUITransTip : MonoBehaviour
{

    public UILabel numberLabel;

    public GameObject oneEffect;

    // Use this for initialization
    void Start()
    {
        FPlayerController.Instance.myHUD.transTip = this;

        gameObject.SetActive(false);
    }

    public void SetNumber(int number)
    {
        numberLabel.text = number.ToString();

        // Zero and negative numbers also show the effect; 2 or more hides it.
        if (number > 1)
        {
            oneEffect.SetActive(false);
        }
        else
        {
            oneEffect.SetActive(true);
        }
    }
}

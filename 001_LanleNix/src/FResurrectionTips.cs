/*
 * Registers itself with the player HUD in Start, exposing the labels and objects for the
 * revive-time and invincibility-time tips.
 */
using UnityEngine;

public class FResurrectionTips : MonoBehaviour
{
    // 复活时间
    public GameObject resurrectionTimeObj;
    public UILabel resurrectionTimeLabel;
    // 无敌时间
    public GameObject invincibleTimeObj;
    public UILabel invincibleTimeLable;
	// Use this for initialization
	void Start ()
    {
	    if (FPlayerController.Instance!= null && FPlayerController.Instance.myHUD != null)
	    {
            FPlayerController.Instance.myHUD.resurrectionTips = this;
	    }
	}
}

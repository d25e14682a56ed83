/*
 * On start, registers this score box with the player's HUD when both exist.
 */
using UnityEngine;

public class FFreeMoveScoreBox : MonoBehaviour {

    public UILabel restTime;
	void Start () {
        if(FPlayerController.Instance!=null && FPlayerController.Instance.myHUD!=null )
        FPlayerController.Instance.myHUD.fmScoreBox = this;
	}
}

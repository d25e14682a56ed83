//-----------------------------
//@FrameLayout ----按钮UI的布局
//@FLayoutTeam
//@date: 2015/12/3
//@desc: 移除一些UIWidget，AspectRatio等东西，快速布局
//-----------------------------
using UnityEngine;

public class FLayoutTeam : MonoBehaviour 
{
    public GameObject playerWeapon;
    public GameObject team;
    public GameObject teamSlots;
    public GameObject lefttop;

	// Use this for initialization
	void Start () 
    {
        // Spreads the team screen apart by half of offsetW: playerWeapon and lefttop move left,
        // while team and teamSlots move right. offsetW 100 moves each of them 50 units, relative
        // to its current local position.
        float spriteW = FLayoutConst.offsetW * 0.5f;
        if (playerWeapon != null)
        {
            FLayoutConst.Translate(playerWeapon.transform, -spriteW, 0f);
        }

        if (team != null)
        {
            FLayoutConst.Translate(team.transform, spriteW, 0f);
        }
        if (teamSlots != null)
        {
            FLayoutConst.Translate(teamSlots.transform, spriteW, 0f);
        }

        if (lefttop != null)
        {
            FLayoutConst.Translate(lefttop.transform, -spriteW, 0f);
        }
	}
}

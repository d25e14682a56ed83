/*
 * Festival mode whose overrides for UI root load, game-start UI load and Update do nothing.
 */
using UnityEngine;

//击杀凤凰配置模式
public class FPVPFestivalMode_PkWithLansquenet : FPVPFestivalModeBase
{
    public FPVPFestivalMode_PkWithLansquenet()
    {
    }

	public override void UIRootLoadUI()
	{
		if( FPlayerController.Instance.myHUD.lansPKPanel == null )
		{
		}
	}

	public override void StartGameLoadUI()
	{
	}

	public override void Update()
	{
	}

}

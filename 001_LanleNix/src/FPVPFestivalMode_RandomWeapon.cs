/// <summary>
/// Festival mode whose only override, Update, does nothing.
/// </summary>
public class FPVPFestivalMode_RandomWeapon : FPVPFestivalModeBase
{

	public FPVPFestivalMode_RandomWeapon()
    {
    }

	public override void Update()
	{
	}

}

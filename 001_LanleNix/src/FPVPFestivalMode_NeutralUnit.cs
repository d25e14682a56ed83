/// <summary>
/// Festival mode whose only override, Update, does nothing.
/// </summary>
public class FPVPFestivalMode_NeutralUnit : FPVPFestivalModeBase
{

	public FPVPFestivalMode_NeutralUnit()
    {
    }

	public override void Update()
	{
	}

}

/// <summary>
/// Single explicit resource id.
/// </summary>
public enum ESpcecialLansquentResId
{
	SPEICAL_PLAYER_AIRCRAFT_LANS_RES_ID = 209001,		//空袭预备兵资源ID 神威战机
}

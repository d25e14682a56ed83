/// <summary>Pop-up message ids of the vehicle upgrade.</summary>
public enum POP_MSG_ID
{
    POP_VEHICLE_LEVEL_IS_ALREADY_MAXEXT = 700661,
    POP_VEHICLE_STRENGTH_POINT_NOT_ENOUGH = 700662,
    POP_VEHICLE_OVER_MAX_STRENGTH_LEVEL = 700663,
}

/// <summary>Error codes of the nearby-players search.</summary>
public enum csEno
{
    FL_ERR_LBS_PLAYER_LEVEL_NOT_ENOUGH = -68001,
    FL_ERR_LBS_PLAYER_TASK_NOT_ENOUGH = -68002,
}

/// <summary>
/// Which seat of a vehicle a passenger takes.
/// </summary>
public enum UseSeatType
{
    USE_SEAT_TYPE_LEFT = 0,
    USE_SEAT_TYPE_RIGHT = 1,
}

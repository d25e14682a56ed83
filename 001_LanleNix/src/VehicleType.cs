/// <summary>
/// The kind of vehicle, also the animator's VehicleType value (0 is on foot).
/// </summary>
public enum VehicleType
{
    VEHICLE_TYPE_TRUCK = 1,
}

// Stands in for the game server's role store: the role's vehicle, given once the story level that opens it is passed, and the strength points its refits spend.
using System;
using System.Collections.Generic;
using protocol;

public partial class GuestAccount
{
    /// <summary>The story level whose pass gives the role its vehicle (the client's FGlobalMiscData.vehicleUnlockLevel).</summary>
    public const int VEHICLE_UNLOCK_LEVEL = 4001002;
    /// <summary>The vehicle a role gets (its ResVehicleInfo record).</summary>
    public const int VEHICLE_RESID = 10401;
    /// <summary>Strength points: ten at most, one more each ATTR_POINT_SECONDS below that (the client counts 300 s a point).</summary>
    public const int MAX_ATTR_POINTS = 10;
    public const int ATTR_POINT_SECONDS = 300;

    public List<VehicleDetail> Vehicles = new List<VehicleDetail>();
    /// <summary>The strength points held at AttrPointTime, from which the next ones grow.</summary>
    public int AttrPoints = MAX_ATTR_POINTS;
    public DateTime AttrPointTime = DateTime.UtcNow;

    /// <summary>The strength points now, and the seconds until the next one (0 when full).</summary>
    public int AttrPointsNow(out int nextIn)
    {
        long seconds = (long)(DateTime.UtcNow - AttrPointTime).TotalSeconds;
        int points = (int)Math.Min(MAX_ATTR_POINTS, AttrPoints + seconds / ATTR_POINT_SECONDS);
        nextIn = points < MAX_ATTR_POINTS ? ATTR_POINT_SECONDS - (int)(seconds % ATTR_POINT_SECONDS) : 0;
        return points;
    }

    /// <summary>Takes one strength point (the caller has checked there is one); the time towards the next goes on.</summary>
    public void SpendAttrPoint()
    {
        int nextIn;
        int points = AttrPointsNow(out nextIn);
        AttrPointTime = points < MAX_ATTR_POINTS ? DateTime.UtcNow.AddSeconds(nextIn - ATTR_POINT_SECONDS) : DateTime.UtcNow;
        AttrPoints = points - 1;
    }

    /// <summary>
    /// Writes the vehicle and the strength points into the login's role data (the caller holds the
    /// account's lock). No request recruits a vehicle: a role that has passed the level that opens
    /// it and has none gets it here, at level 1, and it reaches the client in this role data.
    /// </summary>
    public void WriteVehicleEnterData(CSRoleEnterData data)
    {
        if (Vehicles.Count == 0 && HasPassed(VEHICLE_UNLOCK_LEVEL))
        {
            VehicleDetail vehicle = new VehicleDetail();
            vehicle.iId = NextGID++;
            vehicle.iResId = VEHICLE_RESID;
            vehicle.iLevel = 1;
            Vehicles.Add(vehicle);
        }
        data.iVehicleCount = Vehicles.Count;
        Vehicles.CopyTo(data.astVehicles);
        int nextIn;
        data.iCurrentPoints = AttrPointsNow(out nextIn);
        data.iPointDeadTime = nextIn;
        data.iMaxPointCount = MAX_ATTR_POINTS;
    }
}

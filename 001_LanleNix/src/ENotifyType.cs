/// <summary>Match notifications the offline PVP makes itself.</summary>
public enum ENotifyType
{
    ENT_SpawnPickup = 1,
}

/// <summary>Match notifications the offline PVP makes itself; each is the match operation it fakes.</summary>
public enum ENotifyType
{
    ENT_SpawnPickup = protocol.MatchOpType.MATCH_MAN_ROLE_SPAWN_PICKUP,
}

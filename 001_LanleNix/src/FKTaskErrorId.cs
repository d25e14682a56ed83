/// <summary>Task answers that mean nothing changed.</summary>
public enum FKTaskErrorId
{
    ERR_SEVENTASK_NONEED_UPDATE = -30001,
    ERR_OLDERTASK_NONEED_UPDATE = -30002,
}

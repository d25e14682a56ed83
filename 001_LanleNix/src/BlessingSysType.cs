/// <summary>The blessing systems, indexing the blessing lists.</summary>
public enum BlessingSysType
{
    CHAPBLESSING = 0,
    CHALLENGEBLESSING = 1,
    VEHICLEBLESSING = 2,
    TEAMPVEBLESSING = 3,
    EXPEDITIONBLESSING = 4,
}

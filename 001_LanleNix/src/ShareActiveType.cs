/// <summary>Share activity keys of the challenge results.</summary>
public enum ShareActiveType
{
    NewHighRecordAndReward = 601,
    HighRecordAndReward = 602,
}

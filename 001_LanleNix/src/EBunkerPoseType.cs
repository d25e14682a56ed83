/// <summary>How a cover is held.</summary>
public enum EBunkerPoseType
{
    EBunkerPoseType_Hard = 1,
}

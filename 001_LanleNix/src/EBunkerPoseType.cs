/// <summary>How a cover is held.</summary>
public enum EBunkerPoseType
{
    EBunkerPoseType_Normal = 0,
    EBunkerPoseType_Hard = 1,
}

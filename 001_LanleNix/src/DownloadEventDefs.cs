/// <summary>
/// Holds twelve uint identifiers for download events, numbered from 5150 to 5161 with no gaps, so
/// each name has its own value within the class.
/// </summary>
public class DownloadEventDefs
{
    public const uint Version_Progress = 5150u;
    public const uint Version_GetNewVersion = 5151u;
    public const uint Version_Error = 5152u;
    public const uint Version_CustomStr = 5153u;
    public const uint Version_Done = 5154u;
    public const uint Local_Progress = 5155u;
    public const uint Local_Error = 5156u;
    public const uint Local_Success = 5157u;
    public const uint Common_Lack = 5158u;
    public const uint AllTask_Done = 5159u;
    public const uint AllTask_Progress = 5160u;
    public const uint UserPic_Done = 5161u;
}

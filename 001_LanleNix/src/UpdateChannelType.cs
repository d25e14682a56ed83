/// <summary>
/// When a resource update may download.
/// </summary>
public enum UpdateChannelType
{
    IGNORE_TYPE = 0,
    WIFI_ONLY,
    NO_WIFI,
}

using UnityEngine;
using LitJson;

public class ShareRetInfo
{
    private CallbackFlag _flag;
    private PlatformType _platform;
    private string _extInfo;

    /// <summary>
    /// Consturctor
    /// </summary>
    /// <param name="flag">The callback error code, reference to CallbackFlag.</param>
    /// <param name="platformType">The platform where the feature is performed, reference to PlatformType.</param>
    /// <param name="extInfo">Extend information.</param>
    public ShareRetInfo(int flag, int platformType, string extInfo = null)
    {
        // Integers are cast to the enums unchecked, so values outside CallbackFlag or PlatformType
        // pass through as they are.
        _flag = (CallbackFlag)flag;
        _platform = (PlatformType)platformType;
        _extInfo = extInfo;
    }

    /// <summary>
    /// Get the error code from share result command.
    /// </summary>
    public CallbackFlag flag
    {
        get { return _flag; }
    }

    /// <summary>
    /// Get what platform is where the relative feature performed.
    /// </summary>
    public PlatformType platform
    {
        get { return _platform; }
    }

    /// <summary>
    /// Get the extend information while the share command is completed.
    /// </summary>
    public string extInfo
    {
        get { return _extInfo; }
    }

    /// <summary>
    /// Parses a share reply. Only JsonException is caught, so other exceptions from the casts reach
    /// the caller.
    /// </summary>
    public static ShareRetInfo CreateFromJson(string str)
    {
        if (str != null)
        {
            try
            {
                JsonData json = JsonMapper.ToObject(str);
                int flag = (int)json["flag"];
                int platform = (int)json["platform"];
                string ext = (string)json["extInfo"];
                return new ShareRetInfo(flag, platform, ext);
            }
            catch (JsonException e)
            {
                Debug.LogError("ShareRetInfo json parse error! \n" + e.Message);
            }
        }
        // A null string or a parse error yields flag -1000 and platform 0.
        return new ShareRetInfo(-1000, 0);
    }

}

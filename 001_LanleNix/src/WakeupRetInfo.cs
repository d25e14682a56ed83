/*
 * Holds a wakeup callback result that LitJson fills from JSON whose keys match the public
 * underscore fields. CreateFromJson then casts the flag and platform ints to the enums returned by
 * the read-only properties. It also splits _ext_info into the extInfo dictionary. On a
 * JsonException or a null mapping it returns an empty instance whose extInfo is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class WakeupRetInfo
{
    /// <summary>
    /// Public so that JsonMapper can fill them by name; the properties below expose them.
    /// </summary>
    public int _flag;
    public int _platform;
    public string _open_id;
    public string _media_tag_name;
    public string _desc;
    public string _lang;
    public string _country;
    public string _message_ext;
    public string _ext_info;

    private CallbackFlag _eFlag;
    private PlatformType _ePlatform;

    public Dictionary<string, string> extInfo;

    public WakeupRetInfo()
    {

    }
    /// <summary>
    /// Get the error code from Wakeup result command.
    /// </summary>
    public CallbackFlag flag
    {
        get { return _eFlag; }
    }

    /// <summary>
    /// Get what platform is where the relative feature performed.
    /// </summary>
    public PlatformType platform
    {
        get { return _ePlatform; }
    }

    public string openid
    {
        get { return _open_id; }
    }

    public string mediaTag
    {
        get { return _media_tag_name; }
    }

    public string messageExt
    {
        get { return _message_ext; }
    }

    public string desc
    {
        get { return _desc; }
    }

    public string lang
    {
        get { return _lang; }
    }

    public string country
    {
        get { return _country; }
    }

    public static WakeupRetInfo CreateFromJson(string str)
    {
        try
        {
			WakeupRetInfo info = JsonMapper.ToObject<WakeupRetInfo>(str);
            if (info!=null)
            {
                // Any int casts without error, so unknown codes become enum values with no named
                // member.
                info._eFlag = (CallbackFlag)info._flag;
                info._ePlatform = (PlatformType) info._platform;

                // 解析inf字符串
				info.extInfo = new Dictionary<string, string>();
				
				if (!string.IsNullOrEmpty(info._ext_info))
                {
					string[] pairIks = info._ext_info.Split(';');
                    // The last segment is never parsed. For "a:1;b:2;", the split gives "a:1",
                    // "b:2" and "", and only the first two are read.
                    for (int i = 0; i < pairIks.Length-1; i++)
                    {
                        // A segment with no colon, or with a colon at index 0 (an empty key), is
                        // skipped.
                        if ( pairIks[i].IndexOf(':') > 0 )
                        {
                            string[] pairIk = pairIks[i].Split(':');
                            // For "a:1:2" only "1" is stored under "a". A repeated key makes
                            // Dictionary.Add throw ArgumentException, which the JsonException
                            // handler below does not catch.
                            info.extInfo.Add(pairIk[0], pairIk[1]);
                        }
                    }
                }
                return info;
            }
            // Reached when the mapping yields null; this instance has extInfo null and default
            // flag and platform.
            return new WakeupRetInfo();
        }
        catch (JsonException e)
        {
            Debug.LogError("WakeupRetInfo json parse error! \n" + e.Message);
        }
        return new WakeupRetInfo();
    }
}

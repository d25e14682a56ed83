/*
 * Parses a login-result JSON string into a GLoginRetInfo, filling platform, accessToken and
 * expiration only when the flag equals eFlag_Succ.
 */
using SimpleJSON;
using System;


public class GLoginRetInfo
{
    public eFlag flag = eFlag.eFlag_Error;
    public ePlatform platform;
    public string openID = string.Empty;
    public string accessToken = string.Empty;
    public long expiration;

    public static GLoginRetInfo CreateFromJson(string str)
    {
        // Logs only the input length, never its content.
        GMSDKUtility.logLime("GLoginRetInfo", "CreateFromJson", "CreateFromJson json length = " + (str == null ? 0 : str.Length));
        GLoginRetInfo retInfo = new GLoginRetInfo ();
        try{
            JSONNode jNode = JSON.Parse (str);
            // flag and openID are read for every result, whatever the flag value.
            retInfo.flag = (eFlag)(int.Parse(jNode[eKey.flag]));
            retInfo.openID = jNode[eKey.openID];
            if(retInfo.flag == eFlag.eFlag_Succ)
            {

                retInfo.platform = (ePlatform)(int.Parse(jNode[eKey.platform]));
                retInfo.accessToken = jNode[eKey.accessToken];
                retInfo.expiration = long.Parse(jNode[eKey.expiration]);
            }

            return retInfo;
        }catch(Exception e)
        {
            UnityEngine.Debug.LogError("GLoginRetInfo json parse error! \n" + e.Message);
        }

        // Any parse exception discards the partly filled object and returns a fresh one whose flag
        // is still eFlag_Error.
        return new GLoginRetInfo();
    }
}

/*
 * Parses a share result from a JSON string and logs the input first. All five fields are read
 * whatever the flag says. Any exception, such as non-numeric text reaching int.Parse, is logged
 * and discards the partial result. A fresh instance is returned instead, with eFlag_Error, empty
 * strings and status -1.
 */
using System;
using UnityEngine;
using SimpleJSON;


public class GShareRetInfo
{
	public eFlag flag = eFlag.eFlag_Error;
	public ePlatform platform;
	public string desc = string.Empty;
	public string source = string.Empty;
	public int status = -1;

	public static GShareRetInfo CreateFromJson(string str)
	{
		GMSDKUtility.logLime("GShareRetInfo", "CreateFromJson", "json = " + str, false);
		GShareRetInfo ret = new GShareRetInfo();
		try
		{
			var jsonObj = SimpleJSON.JSON.Parse(str);
			ret.flag = (eFlag)(int.Parse((string)jsonObj[eKey.flag]));
			ret.platform = (ePlatform)(int.Parse((string)jsonObj[eKey.platform]));
			ret.desc = (string)jsonObj[eKey.desc];
			ret.source = (string)jsonObj[eKey.source];
			ret.status = int.Parse ((string)jsonObj [eKey.status]);
			return ret;
		}
		catch (Exception e)
		{
			Debug.LogError("GShareRetInfo json parse error! \n" + e.Message);
		}
		return new GShareRetInfo();
	}
}

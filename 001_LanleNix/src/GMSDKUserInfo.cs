/*
 * Builds a user profile from a JSON string, reading each field under its eKey name. If parsing
 * throws, it logs the error and returns an empty profile.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class GMSDKUserInfo {

	public string openId = string.Empty;	// 用户的opendid
	
	public string nickName = string.Empty;	// 用户的昵称
	
	public string picURL = string.Empty;// 用户的头像URL
	
	public int gender;					// 用户性别,1为男, 2为女
	
	public static GMSDKUserInfo CreateFromJson(string str)
	{
		GMSDKUtility.logLime ("GMSDKUserInfo", "CreateFromJson", "json = " + str);
		GMSDKUserInfo bean = new GMSDKUserInfo ();

		try{
			var ss = JSON.Parse(str);
			// A missing or non-numeric gender leaves the field at 0.
			int.TryParse((string)ss[eKey.gender], out bean.gender);
			bean.openId = ss[eKey.openID];
			bean.nickName = ss[eKey.nickName];
			bean.picURL = ss[eKey.iconURL];
			return bean;
		}catch(Exception e){
			Debug.LogError ("GShareRetInfo json parse error! \n" + e.Message);
		}
		
		return new GMSDKUserInfo ();
	}
}

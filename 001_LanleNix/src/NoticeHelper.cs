/*
 * Defines the notice record delivered by the platform SDK and converts it to and from JSON with
 * LitJson. CreateListFromJson checks the raw text, parses it as an array and builds one NoticeInfo
 * per element through CreateFromJson, dropping elements that fail. ToJsonString writes the same
 * snake_case keys that CreateFromJson reads, with both enums as ints, so a record survives a round
 * trip. NoticeHelper itself declares no members.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NoticeHelper {	
}
public class NoticeInfo
{
//	appID通知所属应用的ID
    public string appID;
//	openID所属好友openID
    public string openID;
//	noticeID通知ID
    public string noticeID;
//	noticeType通知类型，目前1为好友动态
    public NoticeType noticeType;
//	noticeContent通知内容,会覆盖之前的通知
    public string noticeContent;
//	contentType内容展示类型,1为文字、2为图文、3为视频
    public NoticeContentType contentType;
//	noticeScene通知场景，不同场景展示不同的通知数据
    public string noticeScene;
//	noticeTitle标题(富媒体内容展示标题)
    public string noticeTitle;
//	noticeUrl跳转Url(目前只支持MSDK提供的协议拉取游戏相关数据跳转)
    public string noticeUrl;
//	contentWebUrl网页展示Url(点击galBox,galBox弹出对话框展示网页)
    public string contentWebUrl;
//	noticeHImgHash横版头像资源唯一标识
    public string noticeHImgHash;
//	noticeHImgUrl横版头像下载地址
    public string noticeHImgUrl;
//	noticeVImgHash竖版头像资源唯一标识
    public string noticeVImgHash;
//	noticeVImgUrl竖版头像下载地址
    public string noticeVImgUrl;
//	startTime开始展示时间(时间戳，毫秒级)
    public string startTime;
//	endTime截止展示时间(时间戳，毫秒级)
    public string endTime;
	
	/// <summary>
	/// Leaves every string null and both enums at their zero value.
	/// </summary>
	public NoticeInfo()
	{
		
	}
	
    /// <summary>
    /// CreateFromJson passes its values in this order, so adding a field means changing both
    /// signatures together.
    /// </summary>
    public NoticeInfo(string appid, string openid, string noticeid, NoticeType notice_type,
                        string notice_content, NoticeContentType content_type, string notice_scene,
                        string notice_title, string notice_url, string content_weburl,
                        string hImgHash, string hImgUrl, string vImgHash, string vImgUrl, 
                        string start_time, string end_time)
    {
        appID = appid;
        openID = openid;
        noticeID = noticeid;
        noticeType = notice_type;
        noticeContent = notice_content;
        contentType = content_type;
        noticeScene = notice_scene;
        noticeTitle = notice_title;
        noticeUrl = notice_url;
        contentWebUrl = content_weburl;
        noticeHImgHash = hImgHash;
        noticeHImgUrl = hImgUrl;
        noticeVImgHash = vImgHash;
        noticeVImgUrl = vImgUrl;
        startTime = start_time;
        endTime = end_time;
    }
	
	public string ToJsonString()
	{
	    LitJson.JsonData info = new LitJson.JsonData();
		
		// Key names differ from field names in places: contentWebUrl is written as web_url and
		// noticeHImgHash as himg_hash.
		info["app_id"] = appID;
		info["open_id"] = openID;
		info["notice_id"] = noticeID;
		// The enum is stored as its underlying int, which is the form CreateFromJson reads back.
		info["notice_type"] = (int)noticeType;
		info["notice_content"] = noticeContent;
		info["content_type"] = (int)contentType;
		info["notice_scene"] = noticeScene;
		info["notice_title"] = noticeTitle;
		info["notice_url"] = noticeUrl;
		info["web_url"] = contentWebUrl;
		info["himg_hash"] = noticeHImgHash;
		info["himg_url"] = noticeHImgUrl;
		info["vimg_hash"] = noticeVImgHash;
		info["vimg_url"] = noticeVImgUrl;
		info["start_time"] = startTime;
		info["end_time"] = endTime;
		
		return info.ToJson();
	}

    //[{"app_id":"A000","open_id":"O001","notice_id":"N001","notice_type":1,"notice_content":"#FFooBar#","content_type":1,"notice_scene":"1200","notice_title":"Title>","notice_url":"tencentmsdkYOUR_APP_ID://qq_invite?scene=friendChoose&imageUrl=www.qq.com&title=QQ&desc=HelloQQ&targetUrl=www.qq.com&shareType=5","web_url":"http://www.qq.com","himg_hash":"hash-value-1","himg_url":"http://img.qq.com/head/1.jpg","vimg_hash":"hash-value-2","vimg_url":"http://img.qq.com/head/2.jpg","start_time":"1368438000000","end_time":"1368468000000"},
    //{"app_id":"A000","open_id":"O002","notice_id":"N002","notice_type":1,"notice_content":"#FFooBar#","content_type":3,"notice_scene":"1200","notice_title":"Title>","notice_url":"tencentmsdkYOUR_APP_ID://qq_invite?scene=friendChoose&imageUrl=www.qq.com&title=QQ&desc=HelloQQ&targetUrl=www.qq.com&shareType=5","web_url":"http://www.qq.com","himg_hash":"hash-value-1","himg_url":"http://img.qq.com/head/1.jpg","vimg_hash":"hash-value-2","vimg_url":"http://img.qq.com/head/2.jpg","start_time":"1368438000000","end_time":"1368468000000"}]
    public static List<NoticeInfo> CreateListFromJson(string str)
    {
        FFileLogger.Log("List<NoticeInfo> CreateListFromJson: " + str);
        // Text that is empty, or whose first character is not '[', returns null before parsing, so
        // even leading whitespace is rejected; this null differs from the empty list returned
        // below.
        if(string.IsNullOrEmpty(str) || str[0] != '[' )
            return null;

        LitJson.JsonData json = LitJson.JsonMapper.ToObject(str);
        // A value that parses but is not an array yields an empty list, not null.
        if (json == null || json.IsArray == false)
        {
            return new List<NoticeInfo>();
        }

        NoticeInfo notice = null;
        LitJson.JsonData temp = null;
        List<NoticeInfo> noticeInfoList = new List<NoticeInfo>();
        for (int i = 0; i < json.Count; i++)
        {
            temp = json[i];            
            // Elements that fail to parse come back null and are skipped, so the list can be
            // shorter than the array.
            notice = CreateFromJson(temp);
            if (notice != null)
                noticeInfoList.Add(notice);
        }
        return noticeInfoList;
    }
	
    public static NoticeInfo CreateFromJson(LitJson.JsonData json)
    {
	 	if(json == null)
			return null;
		// Any exception while reading a field, such as a missing key or a value of another JSON
		// type, is caught and logged, and the whole record becomes null.
		try{
	        //{"app_id":"A000","open_id":"O001","notice_id":"N001","notice_type":1,"notice_content":"<font size =\"30\" color=\"#FF3333\">#FF00</font><b>#FFooBar#</b><i>#FFooBar#</i>","content_type":1,"notice_scene":"1200","notice_title":"Title","notice_url":"tencentmsdkYOUR_APP_ID://qq_invite?scene=friendChoose&imageUrl=www.qq.com&title=QQ&desc=HelloQQ&targetUrl=www.qq.com&shareType=5","web_url":"http://www.qq.com","himg_hash":"hash-value-1","himg_url":"http://img.qq.com/head/1.jpg","vimg_hash":"hash-value-2","vimg_url":"http://img.qq.com/head/2.jpg","start_time":"1368438000000","end_time":"1368468000000"}	
	
		  String appid = (string)json["app_id"];
		  String openid = (string)json["open_id"];
		  String noticeid = (string)json["notice_id"];
		  // The int is cast to the enum without a range check, so an unknown type number is kept
		  // as an undefined enum value.
		  int notice_type = (int)json["notice_type"];
		  String notice_content = (string)json["notice_content"];
		  int content_type = (int)json["content_type"];
		  String notice_scene = (string)json["notice_scene"];
		  String notice_title = (string)json["notice_title"];
		  String notice_url = (string)json["notice_url"];	
		  String content_weburl = (string)json["web_url"];
		  String hImgHash = (string)json["himg_hash"];
		  String hImgUrl = (string)json["himg_url"];
		  String vImgHash = (string)json["vimg_hash"];
		  String vImgUrl = (string)json["vimg_url"];
		  String start_time = (string)json["start_time"];
		  // Timestamps stay as strings; no number parsing happens here.
		  String end_time = (string)json["end_time"];
		
		return new NoticeInfo(appid, openid, noticeid, (NoticeType)notice_type,
		                        notice_content, (NoticeContentType)content_type, notice_scene,
            		            notice_title, notice_url, content_weburl,
                				hImgHash, hImgUrl, vImgHash, vImgUrl,
                				start_time, end_time);
		}catch(System.Exception e){
			UnityEngine.Debug.LogError("NoticeInfo json parse error!\n" + e.Message);
		}
		return null;
		
    }
}

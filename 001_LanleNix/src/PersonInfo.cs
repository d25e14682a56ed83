/*
 * Holds one person's profile from a relation query: nickname, open id, gender as text, three
 * picture URLs, province and city. Values are set once by the constructor or by CreateFromJson and
 * are exposed only through read-only properties.
 */
using UnityEngine;
using LitJson;

public class PersonInfo {
	//成员变量
	private string _nickName = null;
	private string _openId = null;
	
	private string _gender = null;
	private string _pictureSmall = null;
	private string _pictureMiddle = null;
	private string _pictureLarge = null;
	private string _provice = null;
	private string _city = null;
	
	public PersonInfo(string nick, string openid, string strGender=null, string picSmall=null, string picMid=null, string picLarge=null, string prov=null, string strCity=null) {
		_nickName = nick;
		_openId = openid;
		_gender = strGender;
		_pictureSmall = picSmall;
		_pictureMiddle = picMid;
		_pictureLarge = picLarge;
		_provice = prov;
		_city = strCity;
	}
	
	//属性
	public string nickName {
		get {
			return _nickName;
		}
	}
	
	public string openId {
		get {
			return _openId;
		}
	}
	
	/// <summary>
	/// Gender stays as the SDK's text; MSDKUserMgr turns it into a bool by comparing it with a
	/// table string.
	/// </summary>
	public string gender {
		get {
			return _gender;
		}
	}
	
	public string pictureSmall {
		get {
			return _pictureSmall;
		}
	}
	
	public string pictureMiddle {
		get {
			return _pictureMiddle;
		}
	}
	
	public string pictureLarge {
		get {
			return _pictureLarge;
		}
	}
	
	public string provice {
		get {
			return _provice;
		}
	}
	
	public string city {
		get {
			return _city;
		}
	}
	
	/// <summary>
	/// Reads keys named like the properties, including provice. There is no null check or catch
	/// here, so a failed field read throws to the caller.
	/// </summary>
	public static PersonInfo CreateFromJson(JsonData json) {
		return new PersonInfo(
			(string)json["nickName"],
			(string)json["openId"],
			(string)json["gender"],
			(string)json["pictureSmall"],
			(string)json["pictureMiddle"],
			(string)json["pictureLarge"],
			(string)json["provice"],
			(string)json["city"]
		);
}
	
	public override string ToString () {
	  return string.Format ("[PersonInfo: nickName={0}, openId={1}, gender={2}, pictureSmall={3}, pictureMiddle={4}, pictureLarge={5}, provice={6}, city={7}]", nickName, openId, gender, pictureSmall, pictureMiddle, pictureLarge, provice, city);
	}		
}

/*
 * Keeps a cache of player profiles keyed by an id string, downloads their avatar images to a local
 * folder, and hands them out as textures for UI widgets, falling back to a default icon. A single
 * instance lives on its own persistent GameObject, created on first access; on startup it prepares
 * the avatar folder and deletes stale files. SyncUserInfo sets MSDK callbacks, which fill the
 * profile dictionary through AddInfo_Client and fire LoginEventDefs.MSDK_Over when the step ends.
 * DownloadPics fetches any avatar file missing on disk. Display calls read each file once and
 * cache the texture until ClearUserIcons or ClearUserInfos releases it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

//处理第三方头像数据（下载、存储、删除等）
public class MSDKUserMgr:MonoBehaviour{
	/// <summary>
	/// Set only by the Instance getter, so HasInstance can check for the manager without creating
	/// it.
	/// </summary>
	private static MSDKUserMgr _instance = null;
	//MSDK当前用户
	public LoginRetInfo msdkLoginRet;
	//当前用户信息
	public MSDKUserInfo userSelf = null;
	//好友信息
	public List<MSDKUserInfo> userFriends = new List<MSDKUserInfo>();
	//所有用户信息(Openid：MSDKUserInfo)
	private Dictionary<string, MSDKUserInfo> infos = new Dictionary<string, MSDKUserInfo>();
	//头像保存目录
	private string userIconDir = null;
	//默认图片
	private Texture defaultIcon = null;
	//是否有实例
	public static bool HasInstance(){
		return _instance != null;
	}
	
	/// <summary>
	/// AddComponent runs Awake at once, so the icon folder exists and old files are purged before
	/// the first caller gets the instance.
	/// </summary>
	public static MSDKUserMgr Instance{
		get{
			if(_instance == null){
				GameObject msdkGo = new GameObject("MSDKUserMgr");
				_instance = msdkGo.AddComponent<MSDKUserMgr>();
			}
			return _instance;
		}
	}
	
	void Awake(){
		// Keeps the manager, its cache and any running download coroutines alive across scene
		// loads.
		GameObject.DontDestroyOnLoad(this.gameObject);
		//获取Android dir
		userIconDir = FGlobalConfig.HeadIconDir() + "/";
		if(!Directory.Exists(userIconDir)){
			Directory.CreateDirectory(userIconDir);
		}
		CheckClearLocalIcons();
	}
	
	//清理存放6天以上的本地头像
	void CheckClearLocalIcons(){
		DirectoryInfo dir = new DirectoryInfo(userIconDir);
		//遍历
		FileInfo[] fileInfos = dir.GetFiles();
		for(int i=0;i<fileInfos.Length;i++){
			//计算文件存放时间
			long subTick = System.DateTime.Now.Ticks - fileInfos[i].LastWriteTime.Ticks;
			TimeSpan ts = new TimeSpan(subTick);
			if(ts.Days >= 6){
				fileInfos[i].Delete();
			}
		}
	}
	
	////////////////////获取头像相关接口
	//获取用户信息
	public MSDKUserInfo GetUserInfo(string openId){
		MSDKUserInfo info;
		// Returns null for an id that was never added; no download or default icon is involved.
		if(infos.TryGetValue(openId, out info)){
			return info;
		}else{
			return null;
		}
	}
	//查找默认图片
	public Texture GetDefaultIcon(){
		if(defaultIcon == null){
			// Loaded from Resources on first use, from the path stored under the defaultHeadIcon
			// key, then reused by every fallback below.
			defaultIcon = Resources.Load<Texture2D>(FDefaultValues.Instance.GetString("defaultHeadIcon"));
		}
		return defaultIcon;
	}
	//优先获取大头像
	public void GetUserIcon(string gid, ref UITexture tex)
	{
		if (tex == null) return;	
		MSDKUserInfo info;
		// An id missing from the cache gets the default icon, even if an avatar file for it is on
		// disk.
		if(infos.TryGetValue(gid, out info))
		{
			//显示大头像
			{
				// With no login record the path is null, File.Exists returns false for it, and the
				// default icon is shown.
				string picLargePath = GetLargePicPath(info);//获取头像路径
				if (info.picLarge == null)
				{
					if (System.IO.File.Exists(picLargePath))
					{
						// The file is decoded once and cached on the profile, so later calls skip
						// the disk until ClearUserIcons nulls the field.
						info.picLarge = FResourceMgr.Instance.LoadImage(picLargePath);
						tex.mainTexture = info.picLarge;
					}
					else
                        tex.mainTexture = GetDefaultIcon();
				}
				else
                    tex.mainTexture = info.picLarge;
			}
		}else{
            tex.mainTexture = GetDefaultIcon();
		}
	}
	
	//优先获取自己的头像
	public void GetSelfIcon(ref UITexture tex){
		if(tex == null) return;
		// Same order as GetUserIcon, but reads userSelf directly, so it works without looking the
		// player up in the dictionary.
		if((userSelf != null)&&(userSelf.picLarge != null)){
			//显示己方头像
			tex.mainTexture = userSelf.picLarge;
		}else if(userSelf != null){
			//获取本地头像
			string picPath = GetLargePicPath(userSelf);
			if(File.Exists(picPath)){
				userSelf.picLarge = FResourceMgr.Instance.LoadImage(picPath);
                tex.mainTexture = userSelf.picLarge;
			}else{
				//显示默认头像
                tex.mainTexture = GetDefaultIcon();
			}
		}else{
            tex.mainTexture = GetDefaultIcon();
		}
	}
	
	//自己信息接口结果返回，多账号之前需要保持账号，防止异步获取头像找不到自己的信息索引
	public void SaveSelfIconWithGID(UInt64 ullGID){
		// The GID is keyed by its decimal text, so 42 becomes "42". A copy of the current self
		// profile is stored under that key so lookups by game id find the player's avatar. The
		// texture reference is shared with userSelf, not duplicated. An existing entry for the key
		// is left as it is, and nothing happens while userSelf is null.
		string gid = ullGID.ToString();
		if(userSelf != null){
			if(infos.ContainsKey(gid) == false){
				try{
					MSDKUserInfo newinfo = new MSDKUserInfo();
					newinfo.openId = gid;
					newinfo.gender = userSelf.gender;
					newinfo.nickName = userSelf.nickName;
					newinfo.picLargeUrl = userSelf.picLargeUrl;
					newinfo.picLarge = userSelf.picLarge;
					infos.Add(gid, newinfo);
				}catch(Exception e){
					FFileLogger.LogError("SaveSelfIconWithName Exception: " + e.Message);
				}
			}
		}
	}
	
	//释放已加载到内存的头像
	public void ClearUserIcons(){
		// Only the textures are freed; the entries stay, so GetUserIcon can reload each avatar
		// from its file later.
		foreach(KeyValuePair<string, MSDKUserInfo> kv in this.infos){
			if(kv.Value.picLarge != null){
				GameObject.Destroy(kv.Value.picLarge);
				// Nulling the field makes the next display call read the file again instead of
				// using the destroyed texture.
				kv.Value.picLarge = null;
			}
		}
	}
	
	//获取大图路径
	private string GetLargePicPath(MSDKUserInfo info){
		if(msdkLoginRet == null) return null;
		// The file name is the open id plus a platform suffix, so one id gets a separate file per
		// platform; for example, open id "abc" under QQHall gives the folder plus "abc_l_qq_a",
		// the same as under QQ.
		switch(msdkLoginRet.platform){
			case PlatformType.QQ:
			case PlatformType.QQHall:
				return userIconDir + info.openId + "_l_qq_a";
			case PlatformType.Weixin:
				return userIconDir + info.openId + "_l_wx_a";
			default:
				return userIconDir + info.openId + "_l_a";
		}
	}
	
	private void CorrectIconUrlByPlat(MSDKUserInfo info){
	}
	
	//检查是否已经本地有头像
	public bool IsContainHeadIcon(string gid){
		if(infos == null){
			return false;
		}
		if(!(infos.ContainsKey(gid))){
			return false;
		}
		MSDKUserInfo userInfo = infos[gid];
		if(userInfo == null){
			return false;
		}
		// A profile counts only when its avatar file is on disk; whether its texture is loaded
		// does not matter.
		string picPath = GetLargePicPath(userInfo);
		if(!File.Exists(picPath)){
			return false;
		}else{
			return true;
		}
	}
	
	//////////////////////内部数据处理
	//添加信息并同步下载头像
	/// <summary>
	/// 添加用户信息(Main Interface)
	/// </summary>
	/// <param name="openId">Open identifier.</param>
	/// <param name="gender">gender = true for male else female</param>
	/// <param name="nickName">Nick name.</param>
	/// <param name="picSmall">Pic small url.</param>
	/// <param name="picLarge">Pic large url.</param>
	/// <param name="tex">Texture to show the icon.</param>
	public void AddInForAndLoadIcon(string openId, bool gender = false, string nickName = null, string picSmall = null, string picLarge = null, UITexture tex = null){
		// The work runs as a coroutine, so tex is filled only after any download has finished.
		StartCoroutine(AddInfoAndLoadIconIEnu(openId, gender, nickName, picSmall, picLarge, tex));
	}
	public IEnumerator AddInfoAndLoadIconIEnu(string openId, bool gender = false, string nickName = null, string picSmall = null, string picLarge = null, UITexture tex = null){
		// AddInfo nulls any cached texture, so the display call below reads the file again.
		MSDKUserInfo useinfo = AddInfo(openId, gender, nickName, picSmall, picLarge);
		// The flag stops this method and DownloadPics_routine from starting a second download of
		// the same profile while one is running.
		if(useinfo.isDownLoadPic == false){
			useinfo.isDownLoadPic = true;
			yield return StartCoroutine(DownloadPic(useinfo));
		}
		// Runs whether or not the download succeeded; on failure there is no file and tex gets the
		// default icon.
		GetUserIcon(useinfo.openId, ref tex);
	}
	//client 添加的头像数据，因为信息返回预期跟service的不太同步。
	private MSDKUserInfo AddInfo_Client(string gid, bool gender = false, string nickName = null, string picSmall = null, string picLarge = null){
		MSDKUserInfo curUserInfo = null;
		// Creates the entry the first time an id is seen, and otherwise overwrites the existing
		// object in place, so userSelf and userFriends, which hold the same object, see the new
		// values.
		if(!infos.ContainsKey(gid)){
			curUserInfo = new MSDKUserInfo();
			infos.Add(gid, curUserInfo);
		}else{
			curUserInfo = infos[gid];
		}
		curUserInfo.openId = gid;
		curUserInfo.gender = gender;
		curUserInfo.nickName = nickName;
		curUserInfo.picLargeUrl = picLarge;
		// Dropping the cached texture makes the next display call load the avatar from its file.
		curUserInfo.picLarge = null;
		return curUserInfo;
	}
	
	//信息结果返回，多账号之前需要保持账号，防止异步获取头像找不到自己的信息索引
	public MSDKUserInfo AddInfo(string gid, bool gender = false, string nickName = null, string picSmall = null, string picLarge = null){
		MSDKUserInfo curUserInfo = null;
		if(!infos.ContainsKey(gid)){
			curUserInfo = new MSDKUserInfo();
			infos.Add(gid, curUserInfo);
		}else{
			curUserInfo = infos[gid];
		}
		curUserInfo.openId = gid;
		curUserInfo.gender = gender;
		curUserInfo.nickName = nickName;
		curUserInfo.picLarge = null;
		curUserInfo.picLargeUrl = picLarge;
		CorrectIconUrlByPlat(curUserInfo);
		return curUserInfo;
	}
	
	//清理用户信息并释放头像
	public void ClearUserInfos(){
		// Returns to the logged-out state; until SyncUserInfo stores a new login record,
		// GetLargePicPath returns null.
		msdkLoginRet = null;
		userSelf = null;
		userFriends.Clear();
		if(this.infos != null){
			// Textures are destroyed before the dictionary is emptied, because nothing refers to
			// them afterwards.
			ClearUserIcons();
		}
		this.infos.Clear();
	}
	
	//下载图片
	public void DownloadPics(DownlaodFinish_CallBack callBack = null){
		StartCoroutine(DownloadPics_routine(callBack));
	}
	
	private IEnumerator DownloadPics_routine(DownlaodFinish_CallBack callBack = null){
		// The values are copied first because AddInfo can add entries while this coroutine waits
		// on a download, and changing a Dictionary during enumeration throws.
		MSDKUserInfo[] infoArray = new MSDKUserInfo[infos.Count];
		infos.Values.CopyTo(infoArray, 0);
		for(int i=0;i<infoArray.Length;i++){
			string picLargePath = GetLargePicPath(infoArray[i]);
			// Skips profiles whose file already exists or whose download is in flight; downloads
			// run one after another, not in parallel.
			if(!File.Exists(picLargePath) && !(infoArray[i].isDownLoadPic)){
				infoArray[i].isDownLoadPic = true;
				yield return StartCoroutine(DownloadPic(infoArray[i]));
			}
		}
		// Called once after the whole loop, even when nothing needed downloading.
		if(callBack != null){
			callBack();
		}
	}
	
	//下载单个头像
	private IEnumerator DownloadPic(MSDKUserInfo info){
		//获取己方文件路径
		string picLargePath = GetLargePicPath(info);
		if(!File.Exists(picLargePath)){
			WWW www = new WWW(info.picLargeUrl);
			yield return www;
			if(string.IsNullOrEmpty(www.error)){
				//获取
				string responseType = null;
				www.responseHeaders.TryGetValue("CONTENT-TYPE", out responseType);
				// GIF avatars are decoded and re-encoded as PNG before saving; any other content
				// type, or a missing header, is written byte for byte.
				if(responseType == "image/gif"){
					using(MemoryStream stream = new MemoryStream(www.bytes)){
						Texture2D tex = GifHelper.GifToTexture(stream);
						if(null != tex){
							byte[] imgData = tex.EncodeToPNG();
							if(null != imgData){
								FileStream fileOpen = new FileStream(picLargePath, FileMode.Create);
								fileOpen.Write(imgData, 0, imgData.Length);
								fileOpen.Close();
							}
							// The texture was needed only for encoding, so it is destroyed to
							// release its memory.
							GameObject.Destroy(tex);
						}else{
							FFileLogger.LogError("-MSDKUserMgr::DownloadPic tex is null");
						}
					}
				}else{
					FileStream fileOpen = new FileStream(picLargePath, FileMode.Create);
					fileOpen.Write(www.bytes, 0, www.bytes.Length);
					fileOpen.Close();
				}
				info.isDownLoadPic = false;
			}else{
				// On error no file is written and the flag is cleared, so a later DownloadPics
				// tries this profile again.
				info.isDownLoadPic = false;
				yield break;
			}
		}
	}
	
   ////////////////////////////获取MSDK信息相关
	/*********************请求接口*****************
	 * 
	 * 获取账户信息：此函数用于获取登录的账户信息，若登录游戏时获取到用户的好友关系链，该接口主要为了获取这部分用户的账户详情.
	 * 
	 * 获取好友列表:此函数的功能是用来获取登录用户的好友关系链。
	 * 
	***********************************************/
	public void SyncUserInfo(LoginRetInfo retInfo){
		// The login record chooses the avatar file suffix in GetLargePicPath, and its open id
		// becomes the self key in UserInfoCallback.
		msdkLoginRet = retInfo;
		//设置MSDK回调接口
		MSDK.Instance.onRelationCallback = UserInfoCallback;
		bool flag = false;
		//1.请求获取账户信息
		if(msdkLoginRet.platform == PlatformType.QQ){
			flag = MSDK.Instance.getAccountInfo_QQ();
		}else if(msdkLoginRet.platform == PlatformType.Weixin){
			flag = MSDK.Instance.getAccountInfo_WX();
		}
		// A false return, or a platform other than QQ and Weixin (QQHall included), ends the login
		// step at once instead of waiting for a callback.
		if(!flag){
			FGameRoot.rootEventDispatcher.FireSynchorEvent(LoginEventDefs.MSDK_Over, null, null);
		}
	}
	//获取账号信息回调接口
	private void UserInfoCallback(RelationRetInfo result){
		FFileLogger.Log("UserInfoCallback: " + result.flag);
		if(result.personList.Count > 0){
			PersonInfo self = result.personList[0];
			// The first person in the reply is taken as the player and stored under the login open
			// id; gender is true when the reported text equals the table string for 868.
			userSelf = AddInfo_Client(msdkLoginRet.openid, self.gender == FTableMgr.Instance.GetPopMsgStr(868), self.nickName, self.pictureSmall, self.pictureLarge);
		}
		// Fires even when the list is empty, so login continues without self info.
		FGameRoot.rootEventDispatcher.FireSynchorEvent(LoginEventDefs.MSDK_Over, null, null);
	}
	//获取账户好友列表
	private void GetFriendsInfo(){
		//设置MSDK回调接口
		MSDK.Instance.onRelationCallback = FriendsInfoCallback;
		// QQ and QQHall both use the QQ friend list; for other platforms nothing is requested.
		if(msdkLoginRet.platform == PlatformType.QQ || msdkLoginRet.platform == PlatformType.QQHall){
			MSDK.Instance.getFriendList_QQ();
		}else if(msdkLoginRet.platform == PlatformType.Weixin){
			MSDK.Instance.getFriendList_WX();
		}
	}
	//获取好友信息回调接口
	private void FriendsInfoCallback(RelationRetInfo result){
		// The list is rebuilt from scratch. Every person, the player included, goes into the
		// dictionary, but the player is kept out of userFriends by matching open id.
		userFriends.Clear();
		if(result.personList.Count > 0){
			for(int i=0;i<result.personList.Count;i++){
				PersonInfo friend = result.personList[i];
				MSDKUserInfo curUserInfo = AddInfo_Client(friend.openId, friend.gender == FTableMgr.Instance.GetPopMsgStr(868), friend.nickName, friend.pictureSmall, friend.pictureLarge);
				if(userSelf != null && curUserInfo.openId == userSelf.openId){
					FDebug.LogWarning("MSDKUserMgr friends info list skipped self");
					continue;
				}
				userFriends.Add(curUserInfo);
			}
		}
		// Fetches every missing avatar in the dictionary, not only the friends', before MSDK_Over
		// fires.
		DownloadPics(FirendsPicsDownloadCallBack);
	}
	//下载好友头像完成以后通知
	void FirendsPicsDownloadCallBack(){
		FGameRoot.rootEventDispatcher.FireSynchorEvent(LoginEventDefs.MSDK_Over, null, null);
	}
	
	
	/////////////////////服务器头像部分接口
	//设置上传头像CD
	public void BeginImgUrlCD(float cdTime){
		// Cancelling first leaves at most one pending timer, so a new call restarts the countdown:
		// BeginImgUrlCD(30) and then again 10 seconds later makes ImgUrlCDDone run 40 seconds
		// after the first call.
		CancelInvoke("ImgUrlCDDone");
		Invoke("ImgUrlCDDone", cdTime);
	}
	//CD处理
	private void ImgUrlCDDone(){
		// If the player data singleton does not exist yet, the cooldown ends with no effect.
		if(FGlobalPlayerData.Instance != null){
			FGlobalPlayerData.Instance.CheckRemoveImgKey();
		}
	}

	//此处以Android为基础填写。
	public void HandleUserInfoResult(GMSDKUserInfo result) {
		// A gender of 1 maps to true and any other value to false; the one picURL serves as both
		// the small and the large picture.
		bool gender = (result.gender == 1) ? true : false;
		userSelf = AddInfo_Client(result.openId, gender, result.nickName, result.picURL, result.picURL);
		DownloadPics();
		// Detaching the callback makes this handler run once per request.
		GMSDK.Instance.onUserInfoCallback = null;
	}
}

/*
 * Opens the news dialog when this object is clicked. It registers observer methods for the
 * dialog's notifications and creates a CNewsDialog as a child. It then initializes the dialog with
 * user info. On close it releases the dialog, cleans the notification center and unloads unused
 * assets.
 */
using UnityEngine;
using com.tencent.tplay.comm;
using com.tencent.tplay.business;
using com.tencent.tplay.ui;
using Logger = com.tencent.tplay.comm.Logger;

public class OpenNews : MonoBehaviour {

	CNewsDialog newsDialog;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Runs on every click, so observers are added again after a close.
	/// </summary>
	void AddObserver(){
		NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayNewsClose");
		NotificationCenter.DefaultCenter().AddObserver(this,"OnTplayOpenUrl");
		NotificationCenter.DefaultCenter().AddObserver(this,"OnTplayNewsTabSwitch");	
		NotificationCenter.DefaultCenter().AddObserver(this,"OnTplayNewsInitOk");	
	}

	void OnClick () {
		AddObserver();
		
		GameObject gbtarget = gameObject;
		newsDialog = NGUITools.AddChild<CNewsDialog>(gbtarget);
		newsDialog.setParentGameObject(gbtarget);
		
		newsDialog.InitUserInfo("YOUR_OPEN_ID", 
								"YOUR_APP_ID", 
								"qq", 
								"", 
								"2001");
	}
	
	/// <summary>
	/// Drops the dialog reference so a later close notification does nothing to it.
	/// </summary>
	public void OnTplayNewsClose(){
		Logger.d("close!");
		
		if(newsDialog != null){
			newsDialog.OnTplayNewsClose();
			newsDialog=null ; 
		}

		NotificationCenter.Clean();
		Resources.UnloadUnusedAssets(); 
	
	}
	
	public void OnTplayOpenUrl(object data)
	{
		// The notification's payload is expected to be a string.
		Notification notification = (Notification)data;
		string url = (string)notification.data;
		
		Logger.d("open url:"+url);
	}
	public void OnTplayNewsTabSwitch(object data)
	{
		Notification notification = (Notification)data;
		string tabName = (string)notification.data;
		
		Logger.d("cur swith to:"+tabName);
	}
	
	void OnTplayNewsInitOk(){
		if(newsDialog !=null){
			// Raises the dialog's depth to 2000 once it reports that it has initialized.
			newsDialog.setDepth(2000);
			Logger.d("yes Set!");
		}
	}
}

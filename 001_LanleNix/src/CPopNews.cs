/*
 * NGUI popup that shows a list of news items one at a time, each as rich text or as a downloaded
 * image. Start finds the child widgets by name and creates the image loader. The first Update
 * after setNewsData supplies a list calls ShowNews. ShowNews draws the item at iCurDisplayIndex,
 * advances the index and posts "OnTplayPopNewsChange" saying whether more items remain.
 * showNextNews either shows the next item or posts "OnTplayPopNewsCloseSelf". While an image
 * loads, Update keeps polling the loader and swaps the label for the texture once loading ends.
 */
using UnityEngine;
using System.Collections;
using com.tencent.tplay.data;
using com.tencent.tplay.comm;
using com.tencent.tplay.business;
using com.tencent.tplay.ui;
using Logger = com.tencent.tplay.comm.Logger;

public class CPopNews : MonoBehaviour {
	/// <summary>
	/// Makes Update call ShowNews once, on the first frame after newsData becomes non-null.
	/// </summary>
	private bool blHasShowData = false;
	
	/// <summary>
	/// Index of the next item to show; after ShowNews draws item n it holds n + 1.
	/// </summary>
	public int iCurDisplayIndex = 0;
	
	private GetNewsImage loader;
	
	private UILabel lbl;
	
	private UITexture img;
	
	private UIButton bt;
	
	private UIScrollView sv;
	
	private UISprite contextBg;
	
	/// <summary>
	/// Set when an image download starts; Update clears it and switches to image view once
	/// loader.isLoading is false.
	/// </summary>
	private bool isNeedLoading = false;
	
	private ArrayList newsData; //list of CNewsData

	
	private void increaseIndex(){
		Logger.d("-------->iCurDisplayIndex:"+iCurDisplayIndex);
		iCurDisplayIndex++;
	}
	
	/// <summary>
	/// Each loop keeps the last child whose name matches, so a field stays null if no child has
	/// that name; later code null-checks bt, sv and contextBg only.
	/// </summary>
	void Start() {
		//init label
		UILabel[] arrLbl = GetComponentsInChildren<UILabel>();		
		for(int i=0;i<arrLbl.Length;i++){
			if(arrLbl[i].name.Equals("Label_content")){
				lbl = arrLbl[i];
			}
		}
		
		//init Texture
		UITexture[] arrTx = GetComponentsInChildren<UITexture>();		
		for(int i=0;i<arrTx.Length;i++){
			if(arrTx[i].name.Equals("Texture_img")){
				img = arrTx[i];
			}
		}
		
		//init Next bt
		UIButton[] arrBt = GetComponentsInChildren<UIButton>();		
		Debug.Log("bt num:"+arrBt.Length);
		for(int i=0;i<arrBt.Length;i++){
			if(arrBt[i].name.Equals("Button_next")){
				bt = arrBt[i];
			}
		}
		
		//init ScrollView
		UIScrollView[] arrSv = GetComponentsInChildren<UIScrollView>();		
		for(int i=0;i<arrSv.Length;i++){
			if(arrSv[i].name.Equals("Scroll_content")){
				sv = arrSv[i];
			}
		}
		
		//init bg
		UISprite[] arrSp = GetComponentsInChildren<UISprite>();		
		for(int i=0;i<arrSp.Length;i++){
			if(arrSp[i].name.Equals("Background_content")){
				contextBg = arrSp[i];
			}
		}
		
		// The next button stays hidden until ShowNews has run once.
		if(bt != null)
			bt.gameObject.SetActive(false);
		
		// The prefix passed here is used by the loader for this popup's image cache.
		loader = NGUITools.AddChild<GetNewsImage>(gameObject);
		loader.setPreFix(Configer.G_CACHE_TYPE_PL_NEWS);
	}
	
	void Update(){
		if(blHasShowData == false && newsData != null){
			blHasShowData = true;
			ShowNews();
		}
		
		if(isNeedLoading == true && loader.isLoading == false){
			isNeedLoading = false;
			setShowTextType(false);
		}
	}
	
	public void setNewsData(ArrayList listData){//数据
		newsData = listData;
	}
	
	/// <summary>
	/// true shows the label and its background and hides the texture; false does the reverse.
	/// </summary>
	private void setShowTextType(bool isText){
		if(isText){
			img.gameObject.SetActive(false);
			lbl.gameObject.SetActive(true);
			
			if(contextBg != null){
				contextBg.gameObject.SetActive(true);
			}
		}else{
			img.gameObject.SetActive(true);
			lbl.gameObject.SetActive(false);
			
			if(contextBg != null){
				contextBg.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Example with 3 items: the first call shows item 0, sets the index to 1 and posts the
	/// more-news state; the third call shows item 2, sets the index to 3 and posts the no-news
	/// state. An empty list returns at once, with no notification and the button left hidden.
	/// </summary>
	public void ShowNews(){//通知
		Logger.d("net.lstNews.Count:" + newsData.Count +",iCurShowIndex："+iCurDisplayIndex);
		
		if(newsData.Count==0){
			return;
		}
		
		if(newsData.Count>0 && iCurDisplayIndex<newsData.Count){
			string sNewsDesc = ((CNewsData)newsData[iCurDisplayIndex]).sDesc;
			string sNewsImgUrl = ((CNewsData)newsData[iCurDisplayIndex]).sImgUrl;
			
			// Text view comes first even for image items, so the loading text stays visible until
			// Update swaps in the texture.
			setShowTextType(true);
			// An empty image URL marks a text-only item.
			if(sNewsImgUrl.Equals(string.Empty)){
				//文字
				setNewsDisplayAlign(Configer.ALIGN_TOP_LEFT);
				RichText.convertToRichText(ref sNewsDesc);
				// A non-empty default color wraps the text in an NGUI color tag "[rrggbb]...[-]".
				if(!sp_getDefaultColor().Equals(string.Empty)){
					lbl.text = "["+sp_getDefaultColor()+"]" + sNewsDesc + "[-]";
				}else{
					lbl.text = sNewsDesc;
				}
				
				if(sv != null){
					// Scrolls back to the start for the new text.
					sv.ResetPosition();
				}else{
					Logger.d("sv is null.........");
				}
			}else{
				//图片
				string sLoadingColor = sp_getLoadingColor();
				if(!sLoadingColor.Equals(string.Empty)){
					lbl.text = "["+sLoadingColor+"]加载中...[-]";
				}else{
					lbl.text = "加载中...";
				}
				setNewsDisplayAlign(Configer.ALIGN_CENTER);
				loader.SetAsyncImage(sNewsImgUrl,img);
				isNeedLoading = true;
			}
			
			increaseIndex();
		}else{
			// Shows a message from the popup message table when the index is already past the end.
			lbl.text = FTableMgr.Instance.GetPopMsgStr(1001021);
			setNewsDisplayAlign(Configer.ALIGN_CENTER);
			
			Debug.Log("no news!!");
		}
		
		// Computed after increaseIndex, so it reports whether any item remains after the one just
		// shown.
		string sStatus = Configer.STATE_HAS_MORE_NEWS;
		if(iCurDisplayIndex>=newsData.Count){
			sStatus = Configer.STATE_HAS_NO_NEWS;
			
			Logger.d("initPage通知关闭");
		}
		if(bt != null){
			bt.gameObject.SetActive(true);
		}
		
		Logger.d("通知关闭000000："+sStatus);
		NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayPopNewsChange",sStatus);
		
		
		// Resizes the label's collider to the new text so clicks land on it.
		NGUITools.UpdateWidgetCollider(lbl.gameObject);
	}
	
	public void showNextNews(string str){//点击下一条
		// Past the end, asks listeners to close this popup, passing itself as the data.
		if(iCurDisplayIndex>= newsData.Count ){
			//close
			NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayPopNewsCloseSelf",this);
			
		}else{
			ShowNews();
		}
	}
	
	/// <summary>
	/// Changes the pivot only when it differs; styles other than center and top-left are ignored.
	/// </summary>
	private void setNewsDisplayAlign(int iStyle){
		if(iStyle == Configer.ALIGN_CENTER){
			if(lbl.pivot != UIWidget.Pivot.Center){
				lbl.pivot = UIWidget.Pivot.Center;
			}
		}else if(iStyle == Configer.ALIGN_TOP_LEFT){
			if(lbl.pivot !=  UIWidget.Pivot.TopLeft){
				lbl.pivot = UIWidget.Pivot.TopLeft;
			}
		}
	}
	
	/// <summary>
	/// Destroys the loader and image objects; the other references are only cleared. It is also run
	/// from OnDestroy.
	/// </summary>
	public void Clean(){
		NotificationCenter.blPLNewsOpen = false;
		
		Debug.Log("do clean");
		
		if(loader != null){
			Destroy(loader.gameObject);
			loader = null;
		}
		
		lbl = null;
		
		if(img != null){
			Destroy(img.gameObject);
			img = null;
		}
		
		bt = null;
		sv = null;
		contextBg = null;
		
		newsData = null;
	}
	
	public void OnDestroy(){
		Debug.Log("do OnDestroy ");
		Clean();
	}
	
	/// <summary>
	/// Returns a color hex only for service type "9lz"; an empty string means no color tag is
	/// added.
	/// </summary>
	private string sp_getDefaultColor(){
		if(CUserData.user.sServiceType.Equals("9lz")){
			return "a89573";
		}
		return "";
	}
	
	private string sp_getLoadingColor(){
		if(CUserData.user.sServiceType.Equals("9lz")){
			return "9c9c9c";
		}
		
		return "";
	}
}

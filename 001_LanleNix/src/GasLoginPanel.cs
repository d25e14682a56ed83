/*
 * Collects an account, password and optional captcha code for the login flow. Init fills the
 * inputs and stores the callback, and the button click passes all three texts to it. showCaptcha
 * reveals the captcha widgets and fetches the image asynchronously. setErrorInfo shows messages in
 * red.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GasLoginPanel : MonoBehaviour {
	
	public Button loginBtn;
	public InputField accountInput;
	public InputField passwordInput;
	public Text errorInfo;
	public InputField securityCodeInput;
	public Image securityCodeImg;
	
	public delegate void LoginCallBack(string accout, string password, string securityCode);
	LoginCallBack _loginCallBack;
	
	
	void Awake () {
	}
	
	void Start()
	{
		if(loginBtn){
			loginBtn.onClick.RemoveAllListeners ();
			loginBtn.onClick.AddListener (LoginBtnClick);
		}
		
		// The code starts empty, which tells prelogin that no captcha was entered.
		securityCodeInput.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// A null texture hides both captcha widgets; a non-null one only shows them and is not
	/// displayed itself.
	/// </summary>
	public void Init(string account, string password, Texture securityCode, LoginCallBack loginCallback )
	{
		if(null == securityCode)
		{
			securityCodeInput.gameObject.SetActive(false);
			securityCodeImg.gameObject.SetActive(false);
		}
		else
		{
			securityCodeInput.gameObject.SetActive(true);
			securityCodeImg.gameObject.SetActive(true);
		}
		
		_loginCallBack = loginCallback;
		
		accountInput.text = account;
		passwordInput.text = password;
	}
	
	private void LoginBtnClick()
	{
		_loginCallBack(accountInput.text, passwordInput.text, securityCodeInput.text);
	}
	
	public void setErrorInfo(string error)
	{
		errorInfo.text = string.Format("<color=#FF0000>{0}</color>", error);
		errorInfo.gameObject.SetActive(true);
	}
	
	
	public void showCaptcha(string captchaUrl)
	{
		securityCodeInput.text = string.Empty;
		securityCodeInput.gameObject.SetActive(true);
		
		StartCoroutine(loadCaptchaImg(captchaUrl));
		
		securityCodeImg.gameObject.SetActive(true);
	}
	
	private IEnumerator loadCaptchaImg(string captchaUrl)
	{
		WWW www = new WWW(captchaUrl);
		yield return www;
		
		Sprite sprite = new Sprite();
		
		// Takes the 160 by 60 pixel region at the texture's bottom-left, with a bottom-left pivot
		// and 100 pixels per unit.
		sprite = Sprite.Create(www.texture, new Rect(0, 0, 160, 60), new Vector2(0, 0), 100);
		securityCodeImg.sprite = sprite;
	}
}

/*
 * Runs a username, password and OAuth login against a remote service and hands the caller a JSON
 * result. login builds an overlay canvas with the login panel, and the panel's button calls
 * prelogin. The chain then runs strictly in sequence through callbacks: prelogin, preloginCallback
 * (which shows a captcha or hashes the password), goplogin, grant, grantCallback, requestUserToken
 * and requestUserTokenCallback. Each step starts the next one from its response. NetHttp holds a
 * single pending callback and the headers of the last finished request, so only one request may be
 * in flight at a time. setEnvironment must run before login, because app_id, the key and the host
 * feed every request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Text;
using LitJson;


public class GMSDKHelper : MonoBehaviour {
	
	/// <summary>
	/// Receives either a raw HTTP response body or, for the login caller, the final serialized
	/// LoginResoult.
	/// </summary>
	public delegate void ResponseCallBack(string response);

	/// <summary>
	/// The member order matters: setEnvironment converts its bool to an int and casts it, so false
	/// (0) becomes PRODUCTION and true (1) becomes TEST.
	/// </summary>
	private enum GGEnvironment
	{
		PRODUCTION,
		TEST
	}
	
	const string PRODUCTION_HOST = "https://connect.calsaria.com";
	const string TEST_HOST = "https://testconnect.calsaria.com";
	const string CAPTCHA_SERVICE = "http://captcha.calsaria.com/image";

	// Singleton 
	private static GMSDKHelper _instance = null;
	/// <summary>
	/// Set in Awake and null before that; NetHttp reaches the login panel through this to report
	/// network errors.
	/// </summary>
	public static GMSDKHelper Instance { get { return _instance; } }

	private static readonly System.Random getrandom = new System.Random();


	/// <summary>
	/// Stored by login and invoked only once the token exchange succeeds.
	/// </summary>
	ResponseCallBack _loginResultCallBack;
	
	/// <summary>
	/// Added in Start to the same GameObject and shared by every step of the chain.
	/// </summary>
	NetHttp netHttp;
	
	GGEnvironment sandbox;
	
	/// <summary>
	/// preloginCallback appends v1 and v2 to successive hashes to build the password proof.
	/// </summary>
	class PreLoginResponse
	{
		public string account;
		public string id;
		public string v1;
		public string v2;
	}
	
	class PreLoginResponseError
	{
		public string id;
		public string error;
	}
	
	class GrantResponse
	{
		public string open_id;
		public string[] scope;
		public string code;
		public int platform;
		public string redirect_uri;
	}
	
	/// <summary>
	/// Of these fields, only access_token, open_id, platform and expiry_time are read.
	/// </summary>
	class UserTokenResponse
	{
		public int expiry_time;
		public string open_id;
		public string access_token;
		public int refresh_expiry_time;
		public int platform; 
		public int create_time;
		public string[] scope;
		public string refresh_token;
	}
	
	/// <summary>
	/// Serialized with JsonMapper.ToJson into the string handed to the login callback, with flag
	/// "0" on success.
	/// </summary>
	class LoginResoult
	{
		public string flag;
		public string platform;
		public string openID;
		public string token;
		public string expiration;
	}
	string ROOT_API
	{
		get {
			if (sandbox==GGEnvironment.TEST) 
				return TEST_HOST;
			else 
				return PRODUCTION_HOST;
		}
	}
	
	
	string captchaUrl;
	/// <summary>
	/// Generated when the server demands a captcha; the next prelogin sends it so the server can
	/// match the typed code.
	/// </summary>
	string captchaKey;
	
	public GasLoginPanel gasLoginPanelPrefab;
	GasLoginPanel gasLoginPanel;
	
	/// <summary>
	/// Set only when login had to create the EventSystem, so that teardown removes only one it
	/// created.
	/// </summary>
	bool createEventSystem = false;

	string password = "Password";
	string account = "Account";
	
	string encryptPassword = string.Empty;
	string id = "1440206332932";
	string app_id = string.Empty;
	int ChannelSource = 2;
	string ApplicationKey = string.Empty;
	
	void Awake()
	{
		_instance = this;
	}
	
	// Use this for initialization
	void Start () {
		if (netHttp == null)
		{
			gameObject.AddComponent<NetHttp>();
			netHttp = gameObject.GetComponent<NetHttp>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Must run before login. appKey becomes the client_secret in the token exchange, and appId is
	/// sent in each request and in the redirect URI.
	/// </summary>
	public void setEnvironment(string appKey, string appId, bool sandbox_)
	{
		ApplicationKey = appKey;
		app_id = appId;
		sandbox = (GGEnvironment)Convert.ToInt32(sandbox_);
	}
	
	public void login(ResponseCallBack loginCallback)
	{
		_loginResultCallBack = loginCallback;
		
		// Builds a screen-space overlay canvas root that hosts the panel instance.
		GameObject gasLoginUI = new GameObject();
		gasLoginUI.name = "GasLoginUI";
		gasLoginUI.layer = LayerMask.NameToLayer("UI");
		Canvas canvas = gasLoginUI.AddComponent<Canvas>();
		canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		UnityEngine.UI.CanvasScaler scaler = gasLoginUI.AddComponent<UnityEngine.UI.CanvasScaler>();
		scaler.uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize;
		scaler.scaleFactor = 10.0f;
		scaler.dynamicPixelsPerUnit = 10.0f;
		UnityEngine.UI.GraphicRaycaster raycaster=gasLoginUI.AddComponent<UnityEngine.UI.GraphicRaycaster>();
		
		gasLoginUI.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, 3.0f);
		gasLoginUI.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, 3.0f);
		
		gasLoginPanel = Instantiate(gasLoginPanelPrefab);
		gasLoginPanel.transform.parent = gasLoginUI.transform;
		
		RectTransform gasLoginRectTransform = gasLoginPanel.GetComponent<RectTransform>();
		gasLoginRectTransform.offsetMax = new Vector2(0,0);
		// Zero offsets put the panel's edges exactly on its anchors inside the canvas.
		gasLoginRectTransform.offsetMin = new Vector2(0,0);
		// PlayerPrefs.GetString returns an empty string for a missing key, so the placeholder text
		// is restored in that case.
		account = PlayerPrefs.GetString("gas_account");
		if(account == string.Empty)
		{
			account = "Account";
		}
		
		password = PlayerPrefs.GetString ("gas_password");
		if (password == string.Empty)
		{
			password = "Password";
		}
		
		// A null texture hides the captcha widgets, and prelogin becomes the button handler.
		gasLoginPanel.Init(account, password, null, prelogin);
		gasLoginPanel.enabled = true;
		
		// The leading slash limits the search to a root object named EventSystem; without one, the
		// UI would receive no input.
		if(GameObject.Find("/EventSystem")==null)
		{
			GameObject e=new GameObject();
			e.name="EventSystem";
			e.AddComponent<UnityEngine.EventSystems.EventSystem>();
			e.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
			e.AddComponent<UnityEngine.EventSystems.TouchInputModule>();
			e.gameObject.SetActive(true);	
			createEventSystem = true;
		}
	}
	
	/// <summary>
	/// Saves the entered credentials for the next login, then asks the server for the salts. The
	/// captcha parameters are added only when a code was typed, which pairs the code with the
	/// captchaKey from the last captcha request.
	/// </summary>
	private void prelogin(string account_, string password_, string securityCode_)
	{
		account = account_;
		password = password_;
		
		PlayerPrefs.SetString("gas_account", account_);
		PlayerPrefs.SetString("gas_password", password_);
		
		string url = string.Empty;
		
		if (securityCode_ == string.Empty)
		{
			url = string.Format("{0}/api/prelogin?account={1}&format=json&id=1440206330938&app_id={2}", ROOT_API, account, app_id);
		}		
		else
		{
			url = string.Format("{0}/api/prelogin?account={1}&format=json&id=1440206330938&app_id={2}&captcha_key={3}&captcha={4}", ROOT_API, account,  app_id, captchaKey, securityCode_);
		}
		
		netHttp.request(url, preloginCallback); 
	}


	/// <summary>
	/// Unescapes quoted JSON. Any body containing "error" in any letter case is read as an error
	/// object. Error kinds other than the two handled here return silently and leave the panel as
	/// it is.
	/// </summary>
	private void preloginCallback(string response)
	{
		Debug.Log (response);
		
		response = response.Replace("\\\"", "\"");
		if (response.ToLower().Contains("error"))
		{
			PreLoginResponseError error = JsonMapper.ToObject<PreLoginResponseError>(response);
			
			if (error.error == "error_params")
			{
				gasLoginPanel.setErrorInfo("Login failed: account or passwrod error.");	
			}
			else if (error.error == "error_require_captcha")
			{
				// Dashes are removed, so the key is 32 hex characters.
				string gameUid = uuid();
				captchaKey = gameUid.Replace("-", string.Empty);
				captchaUrl = string.Format("{0}?key={1}", CAPTCHA_SERVICE, captchaKey);
				
				gasLoginPanel.setErrorInfo("please input captcha.");
				gasLoginPanel.showCaptcha(captchaUrl);
			}
			
			return;
		}
		
		PreLoginResponse loginResponse = JsonMapper.ToObject<PreLoginResponse>(response);
		
		// The proof is a chain: hex MD5 of the password, append v1, hex SHA-256, append v2, then
		// SHA-256 again. For example, with v1 "a" and v2 "b", the result is
		// sha256(sha256(md5(pw)+"a")+"b"). Only this final hex string is sent.
		string p1 = calculateMD5Hash(password);
		string p2 = p1 + loginResponse.v1;
		
		string p3 = calculateSHA256(p2);
		string p4 = p3 + loginResponse.v2;
			
		encryptPassword = calculateSHA256(p4);

		goplogin();
	}

	// Captcha
	public string uuid() 
	{
		// Each x in the template becomes a random hex digit and each y a digit from 8 to b, which
		// gives the version-4 layout.
		Regex rgx = new Regex("[xy]");
		return rgx.Replace("xxxxxxxx-xxxx-4xxx-yxxx-xxxxxxxxxxxx", new MatchEvaluator (ComputeReplacement));
	}

	public string ComputeReplacement(Match matchResult)
	{
		int r = getrandom.Next(16);
		// & binds tighter than |, so the result is (r & 3) | 8. For example, r = 13 gives 1 | 8 =
		// 9, written as "9".
		return (matchResult.Value == "x" ? r : r & 0x3 | 0x8).ToString("x");
	}


	/// <summary>
	/// Writes a double as a hexadecimal fraction, four mantissa bits per digit. Zero, infinities
	/// and NaN fall back to ToString. Example: 1.0 has exp 0, the mantissa hex is "10000000000000",
	/// a dot goes after the first digit, and trimming leaves "1".
	/// </summary>
	static string DoubleToHex(double value) 
	{
		if (value == 0.0 || double.IsInfinity(value) || double.IsNaN(value))
			return value.ToString();
		
		var result = new StringBuilder();
		var bits = BitConverter.ToInt64(BitConverter.GetBytes(value), 0);
		var neg = bits < 0;
		bits &= 0x7fffffffffffffff;
		var exp = ((int)(bits >> 52) & 0x7ff) - 1023;
		bits &= 0x000fffffffffffff;
		bits |= 0x0010000000000000;
		// Negative exponent example: 0.5 gives exp -1, which becomes 0. No zero digits are added,
		// bits shift left by 3 to 0x80000000000000, and trimming gives "0.8".
		if (exp < 0) 
		{
			exp = -exp - 1;
			result.Append("0.").Append('0', exp / 4);
			bits <<= 3 - (exp % 4);
			result.Append(bits.ToString("x").TrimEnd('0'));
		} 
		else 
		{
			bits <<= (exp % 4);
			exp &= ~3;
			result.Append(bits.ToString("x"));
			if (exp >= 52)
				result.Append('0', (exp - 52) / 4);
			else 
			{
				result.Insert((exp / 4) + 1, '.');
				result = new StringBuilder(result.ToString()
				                           .TrimEnd('0')
				                           .TrimEnd('.'));
			}
		}
		if (neg)
			result.Insert(0, '-');
		
		return result.ToString();
	}

	// MD5
	public  string calculateMD5Hash(string input)
	{
		// step 1, calculate MD5 hash from input
		MD5 md5 = MD5.Create();
		
		// Characters outside ASCII encode as '?' before hashing, so the hex digest depends on that
		// substitution.
		byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
		byte[] hash = md5.ComputeHash(inputBytes);
		
		// step 2, convert byte array to hex string
		StringBuilder sb = new StringBuilder();
		
		foreach (byte b in hash)
		{
			sb.Append(b.ToString("x2"));
		}
		
		return sb.ToString();
	}
	
	// SHA256
	public string calculateSHA256(string input) 
	{
		SHA256 sha256 = SHA256Managed.Create();
		Byte[] bytes = Encoding.ASCII.GetBytes(input);
		Byte[] hash = sha256.ComputeHash(bytes, 0, bytes.Length);
		
		StringBuilder sb = new StringBuilder();
		
		foreach (byte b in hash)
		{
			sb.Append(b.ToString("x2"));
		}
		
		return sb.ToString();
	}

	/// <summary>
	/// Copies raw UTF-16 code units, two bytes per char, in machine byte order; GetString reverses
	/// this.
	/// </summary>
	private static byte[] GetBytes(string str)
	{
		byte[] bytes = new byte[str.Length * sizeof(char)];
		System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
		return bytes;
	}
	
	private static string GetString(byte[] bytes)
	{
		char[] chars = new char[bytes.Length / sizeof(char)];
		System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
		return new string(chars);
	}
	
	public static byte[] Combine(byte[] first, byte[] second)
	{
		byte[] bytes = new byte[first.Length + second.Length];
		System.Buffer.BlockCopy(first, 0, bytes, 0, first.Length);
		System.Buffer.BlockCopy(second, 0, bytes, first.Length, second.Length);
		return bytes;
	}

	
	/// <summary>
	/// Sends the account and hashed proof. What matters downstream is the session cookie in this
	/// response's headers, which grant reads from netHttp.
	/// </summary>
	private void goplogin() 
	{
		id = "1440206332932";
		
		string url = string.Format("{0}/api/login?account={1}&password={2}&format=json&id={3}&app_id={4}", ROOT_API, account, encryptPassword, id, app_id);
		
		netHttp.request(url, goploginCallback); 
	}
	

	/// <summary>
	/// The body is not inspected here; grant decides success by whether an sso_key cookie arrived.
	/// </summary>
	private void goploginCallback(string response)
	{
		response = response.Replace("\\\"", "\"");
		grant ();
	}
	
	
	// oauth
	private void grant()
	{	
		string url = string.Format("{0}/oauth/token/grant", ROOT_API);
		
		Dictionary<string, string> form = new Dictionary<string, string>();
		
		form.Add("redirect_uri", string.Format("gop{0}://auth/", app_id));
		form.Add("source", "2");
		form.Add("response_type", "code");
		form.Add("client_id", app_id);
		form.Add("display", "embedded");
		form.Add("locale", "zh_TW");
		form.Add("format", "json");
		form.Add("id", "1440206333156");
		form.Add("app_id", app_id);
		
		Dictionary<string, string> headers = new Dictionary<string, string> ();
		string tempCookie;
		// responseHeader still holds the headers of the goplogin response, because no other
		// request has run since.
		if (netHttp.responseHeader == null || !netHttp.responseHeader.TryGetValue("SET-COOKIE", out tempCookie) || tempCookie.IndexOf("sso_key") < 0)
		{
			gasLoginPanel.setErrorInfo("Login failed: account or passwrod error.");
			return;
		}
		// Copies from "sso_key" up to the next ';' or the end of the string. For example,
		// "sso_key=abc; Path=/" becomes "sso_key=abc".
		int index = tempCookie.IndexOf ("sso_key");
		int indexEnd = tempCookie.IndexOf(";", index);
		if (indexEnd < 0)
			indexEnd = tempCookie.Length;
		string cookie = tempCookie.Substring (index, indexEnd - index);
		headers.Add ("Cookie", cookie);

		netHttp.requestPOST(url, form, headers, grantCallback); 
	}
	
	
	/// <summary>
	/// The returned code is passed on. The exchange form rebuilds redirect_uri from app_id so that
	/// it matches the value sent in grant.
	/// </summary>
	private void grantCallback(string response)
	{
		GrantResponse r = JsonMapper.ToObject<GrantResponse>(response);
		
		Debug.Log(r.redirect_uri);
		
		requestUserToken(r.code, r.redirect_uri);
	}
	
	
	private void requestUserToken(string userToken, string redirectUrl)
	{
		string url = this.ROOT_API + "/oauth/token/exchange";
		
		Dictionary<string, string> form = new Dictionary<string, string> ();
		
		form.Add("grant_type", "authorization_code");
		form.Add("code", userToken);
		form.Add("redirect_uri", string.Format("gop{0}://auth/", app_id));
		form.Add("source", ChannelSource.ToString());
		form.Add("client_id", app_id);
		form.Add("client_secret", ApplicationKey);
		
		netHttp.requestPOST(url, form, null , requestUserTokenCallback );
	}
	
	
	/// <summary>
	/// A missing access_token leaves the panel up for another try. On success the panel and any
	/// EventSystem created here are removed before the caller is notified.
	/// </summary>
	private void requestUserTokenCallback(string response)
	{
		UserTokenResponse r = JsonMapper.ToObject<UserTokenResponse>(response);
		if (r.access_token == null)
		{
			gasLoginPanel.setErrorInfo("Login failed.");
			return;
		}
		
		LoginResoult lr = new LoginResoult ();
		
		lr.flag = "0";
		lr.platform = r.platform.ToString ();
		lr.openID = r.open_id;
		lr.token = r.access_token;
		lr.expiration = r.expiry_time.ToString ();
		
		gasLoginPanel.gameObject.SetActive(false);
		Destroy(gasLoginPanel);
		
		if(createEventSystem)
		{
			Destroy(GameObject.Find("/EventSystem"));
		}
		
		_loginResultCallBack(JsonMapper.ToJson(lr));
	}
	
	/// <summary>
	/// Holds one callback, which each new request replaces. On error it writes to the login panel
	/// and never calls the callback, so the chain stops there.
	/// </summary>
	class NetHttp : MonoBehaviour
	{
		ResponseCallBack _responseCallBack;
		
		public Dictionary<string, string> responseHeader;

		public void request(string url, ResponseCallBack callBack) 
		{
			_responseCallBack = callBack;
			StartCoroutine (send(url)); 
		}

		public void requestPOST(string url, Dictionary<string, string> formData , Dictionary<string, string> coustomHead , ResponseCallBack callBack) 
		{	
			_responseCallBack = callBack;
			WWWForm form = new WWWForm();
			
			foreach (KeyValuePair<string, string> d in formData) 
				form.AddField(d.Key, d.Value);

			// form.headers carries the form's content type. Custom headers are merged in, and a
			// key that is already present makes Dictionary.Add throw.
			Dictionary<string, string> header = HashtableToDictionary<string,string>(form.headers);
			if(coustomHead != null){
				foreach (KeyValuePair<string, string> d in coustomHead)
					header.Add(d.Key, d.Value);
			}
			
			StartCoroutine (post (url, form.data, header));
		}

		public static Dictionary<K,V> HashtableToDictionary<K,V>(Hashtable table) 
		{
			Dictionary<K,V> dict = new Dictionary<K,V>();
			foreach(DictionaryEntry kvp in table) {
				dict.Add((K)kvp.Key, (V)table[kvp.Key]);
			}
			return dict;
		}
		
		public IEnumerator send(string url)
		{
			WWW www = new WWW(url);
			yield return www;
			
			// Headers are saved before the error check, so grant can read the cookie from the
			// previous request.
			responseHeader = www.responseHeaders;
			
			String response;
			if (www.error != null)
			{
				response = www.error;
				
				Debug.Log(www.error);
				GMSDKHelper.Instance.gasLoginPanel.setErrorInfo("Login failed: network error.");
				yield break;
			}
			else
			{
				response = www.text;
			}
			
			if (_responseCallBack!=null)
			{
				_responseCallBack(response);	
			}	
		}
		
		public IEnumerator post(string url, byte[] rawData, Dictionary<string, string> headers)
		{
			Hashtable htheaders = new Hashtable(headers);
			WWW www = new WWW(url, rawData, htheaders);
			yield return www;
			
			responseHeader = www.responseHeaders;
			
			String response;
			if (www.error != null)
			{
				response = www.error;
				
				Debug.Log(www.error);
				GMSDKHelper.Instance.gasLoginPanel.setErrorInfo("Login failed: network error.");
				yield break;
			}
			else
			{
				response = www.text;
			}
			
			if (_responseCallBack!=null)
			{
				_responseCallBack(response);	
			}	
		}
	}
}

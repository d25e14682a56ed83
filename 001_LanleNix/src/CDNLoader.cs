/*
 * Fetches text from a URL and hands it to a listener, with at most one request in flight per URL.
 * If GMSDK reports a local file, its contents replace the network fetch. Load records the listener
 * under the URL and starts the DownloadCDNData coroutine. The coroutine either reads that file or
 * requests the URL with a time-based query string. GetInfoEnd then calls the listener's success or
 * failure method and removes the entry, so the same URL can be loaded again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CDNLoader : MonoBehaviour
{
	public interface ILoadListener
	{
		void OnLoadFinished(string wwwTxt);
		void OnLoadFailed();
	}

	/// <summary>
	/// Created on first access of Instance; Awake then keeps its GameObject alive across scene
	/// loads.
	/// </summary>
	private static CDNLoader _instance;
	public static CDNLoader Instance
	{
		get
		{
			if (null == _instance)
			{
				GameObject go = new GameObject();
				go.name = "CalsariaCDNLoader";
				go.AddComponent<CDNLoader>();
				_instance = go.GetComponent<CDNLoader>();
			}
			return _instance;
		}
	}

	private Dictionary<string, ILoadListener> _loadDic = new Dictionary<string, ILoadListener>();

	private void Awake()
	{
		DontDestroyOnLoad (gameObject);
	}

	public void Load(string url, ILoadListener l)
	{
		// A URL that is still pending is ignored, so a second listener for it is never called
		// back.
		if (_loadDic.ContainsKey (url))
			return;

		_loadDic.Add (url, l);
		StartCoroutine (DownloadCDNData(url));
	}

	IEnumerator DownloadCDNData(string url)
	{
        GMSDKUtility.logLime("CDNLoader", "DownloadCDNData", "start loading url: " + url, false);

		// 使用线上本地的修改过的cdn
		if (GMSDK.Instance.localCdnExists) {
			string contents = System.IO.File.ReadAllText(GMSDK.Instance.localCdnPath);
			// 客服端修改过的cdn内容
			GMSDKUtility.logLime ("CDNLoader", "DownloadCDNData", "发现本地cdn: " + GMSDK.Instance.localCdnPath + ", 不再加载cdn server", true);

			// The local contents are reported as a success without any network request.
			GetInfoEnd(url, contents, true);
			yield break;
		}

        GMSDKUtility.logLime("CDNLoader", "DownloadCDNData", "未发现本地CDN: " + GMSDK.Instance.localCdnPath + ", 从cdn server加载", true);

        string noCacheParam = GetNoCacheParam();
        // The appended query makes each request URL differ, so a cached response is not reused.
        WWW w = new WWW(url + noCacheParam);
        yield return w;

        if (w.error != null)
        {
            // cdn 加载失败
            GMSDKUtility.logAqua("CDNLoader", "DownloadCDNData", string.Format("DownloadCDNData::LoadSetting url:{0} w.error:{1}", url, w.error), false);
            GetInfoEnd(url, null, false);
            yield break;
        }

        string modelTxt = null;
        // A finished request with empty text also counts as a failure.
        if (w.isDone && w.text != null && w.text.Length > 0 && w.error == null)
        {
            modelTxt = w.text;
            GetInfoEnd(url, modelTxt, true);
        }
        else
        {
            GetInfoEnd(url, null, false);
        }
	}

	private void GetInfoEnd(string url, string contents, bool succeeded)
	{
		if (_loadDic.ContainsKey (url))
		{
			ILoadListener l = _loadDic[url];
			if (succeeded)
				l.OnLoadFinished(contents);
			else
				l.OnLoadFailed();
			_loadDic.Remove(url);
		}
		else
		{
            GMSDKUtility.logAqua("CDNLoader", "GetInfoEnd", "failed to find the listener for url: " + url, false);
		}
	}

	/// <summary>
	/// The tick count changes between calls, giving a query such as "?curtime=" followed by the
	/// current ticks.
	/// </summary>
	private string GetNoCacheParam()
	{
		return string.Format("?curtime={0}", System.DateTime.Now.Ticks.ToString());
	}
}

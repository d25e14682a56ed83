/*
 * Fetches activity data on a lazily created singleton object and stores it in FGlobalMiscData.
 * Load registers a listener and starts a coroutine that downloads an index and may follow a
 * redirect on the CDN. It may also fetch top-up ranking text, then downloads and parses the detail
 * index unless the stored one is current. The failure paths and the success path call GetInfoEnd.
 * GetInfoEnd tells every registered listener whether new details were stored, then empties the
 * list, so a listener gets one callback per registration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FNotieInfoLoader : MonoBehaviour
{
    public interface ILoadListener
    {
        void OnLoadEnd(bool isGetNew);
    }

    #region 单例
    static FNotieInfoLoader _instance;
    public static FNotieInfoLoader Instance
    {
        get
        {
            // The first access creates a named GameObject carrying the loader, which hosts the
            // coroutines; later accesses reuse it.
            if (null == _instance)
            {
                GameObject tempLoader = new GameObject();
                tempLoader.name = "FNotieInfoLoader";
                tempLoader.AddComponent<FNotieInfoLoader>();
                _instance = tempLoader.GetComponent<FNotieInfoLoader>();
            }
            return _instance;
        }
    }
    #endregion

    List<ILoadListener> _loadList = new List<ILoadListener>();

    #region 数据接口
    /// <summary>
    /// A listener that is already waiting is ignored and no request starts. Otherwise each call
    /// starts its own coroutine, even while another download is still running.
    /// </summary>
    public void Load(ILoadListener l)
    {
        if (_loadList.Contains(l))
        {
            return;
        }
        _loadList.Add(l);

        // The index URL is the ActiveIdxUrl format string with the player's login channel zone ID
        // substituted for {0}.
        string url = string.Format(
            FGlobalMiscData.Instance.ActiveIdxUrl,
            FGlobalPlayerData.Instance.LoginChannelZoneID);
        StartCoroutine(CheckRefrashData(url));
    }

    /// <summary>
    /// Removing the listener means GetInfoEnd will not call it; any running coroutine keeps going.
    /// </summary>
    public void CancelListener(ILoadListener l)
    {
        if (!_loadList.Contains(l))
        {
            return;
        }
        _loadList.Remove(l);
    }

    string GetNoCacheParam()
    {
        FDebug.Log("FNotieInfoLoader::GetNoCacheParam  DateTime.Now.Ticks:" +  DateTime.Now.Ticks);
        // Appends the current tick count as a query parameter so every request URL differs, for
        // example "?curtime=" followed by the ticks.
        return string.Format("?curtime={0}", DateTime.Now.Ticks);
    }

    IEnumerator CheckRefrashData(string url)
    {
        var www = new WWW(url + GetNoCacheParam());
        yield return www;
        string txt = www.text;
        if (www.error != null)
        {
            FFileLogger.LogError(string.Format("FActivePanel::CheckRefrashData url:{0} www.error:{1}", url, www.error));
            GetInfoEnd(false);
            yield break;
        }

        // An empty response body is treated as a failure and ends in the final else branch.
        if (www.isDone && !string.IsNullOrEmpty(txt) && (www.error == null))
        {
            string modelTxt = null;
            FActiveRefIndex refIndex = JsonMapper.ToObject<FActiveRefIndex>(txt);
            // A non-empty RefIndexUrl makes the first response a pointer, and the real index is
            // fetched from the CDN base plus that path. Otherwise the first response is the index
            // itself.
            if (!string.IsNullOrEmpty(refIndex.RefIndexUrl))
            {
                WWW w = new WWW(FGlobalMiscData.Instance.CDNUrl + refIndex.RefIndexUrl + GetNoCacheParam());
                yield return w;

                if (w.error != null)
                {
                    FFileLogger.LogError(string.Format("FActivePanel::CheckRefrashData url:{0} w.error:{1}", refIndex.RefIndexUrl, w.error));
                    GetInfoEnd(false);
                    yield break;
                }

                if (w.isDone && !string.IsNullOrEmpty(w.text) && (w.error == null))
                {
                    modelTxt = w.text;
                }
                else
                {
                    GetInfoEnd(false);
                    yield break;
                }
            }
            else
            {
                modelTxt = txt;
            }

            FActiveIndex activeIndex = JsonMapper.ToObject<FActiveIndex>(modelTxt);
            if (null == activeIndex)
            {
                GetInfoEnd(false);
                FFileLogger.LogError(string.Format("FActivePanel::CheckRefrashData !!!JsonMapper.ToObject Error!!!modelTxt:{0}", modelTxt));
                yield break;
            }

            // ActiveIdx is assigned only when empty, so the version check below compares against
            // the first index stored, not the one just downloaded.
            if (FGlobalMiscData.Instance.ActiveIdx == null)
            {
                FGlobalMiscData.Instance.ActiveIdx = activeIndex;
            }

            // 下载充值排名信息
            if (GMSDKLocalization.TOP_RANKING_INFO)
            {
                GMSDKUtility.logLime("FActivePanel", "CheckRefrashData", "需要显示充值排名，开始加载: " + GMSDK.Instance.cdnStrings.topRankingJsonUrl);

                WWW topRankingWWW = new WWW(GMSDK.Instance.cdnStrings.topRankingJsonUrl + GetNoCacheParam());
                yield return topRankingWWW;

                if (topRankingWWW.isDone && (topRankingWWW.error == null))
                {
                    GMSDKUtility.logLime("FActivePanel", "CheckRefrashData", "加载成功， www.text = " + topRankingWWW.text);
                    GMSDK.Instance.cdnStrings.topRankingDefault = topRankingWWW.text;

                    string customDecoded = string.Empty;
                    // Each byte becomes one char, and this byte-for-byte string replaces the text
                    // stored just above.
                    foreach (byte b in topRankingWWW.bytes)
                    {
                        customDecoded = customDecoded + (char)b;
                    }

                    GMSDK.Instance.cdnStrings.topRankingDefault = customDecoded;
                }
            }

            // Skips the detail download and reports nothing new when all of these hold: the
            // version and server name match the stored ones, details are already cached, and
            // ranking is off. With ranking on, the download always proceeds so the ranking text is
            // substituted again.
            if ((FGlobalMiscData.Instance.ActiveIdx.Version == activeIndex.Version) &&
                (activeIndex.ServerName.Equals(FGlobalMiscData.Instance.ActiveServerName))&&
                (FGlobalMiscData.Instance.ActiveDetalIdx != null)&& 
                (!GMSDKLocalization.TOP_RANKING_INFO))
            {
                GetInfoEnd(false);
                yield break;
            }

            // Without a detail URL, the stored index and server name are reset, so the next load
            // compares against a fresh index.
            if (string.IsNullOrEmpty(activeIndex.ActiveDetalUrl))
            {
                FGlobalMiscData.Instance.ActiveIdx = null;
                FGlobalMiscData.Instance.ActiveServerName = null;
                GetInfoEnd(false);
                FFileLogger.LogError("FActivePanel::CheckRefrashData activeIndex.ActiveDetalUrl");
                yield break;
            }

            WWW detalWWW = new WWW(FGlobalMiscData.Instance.CDNUrl + activeIndex.ActiveDetalUrl + GetNoCacheParam());
            yield return detalWWW;
            if (detalWWW.error != null)
            {
                FFileLogger.LogError(string.Format("FActivePanel::CheckRefrashData url:{0} detalWWW.error:{1}", activeIndex.ActiveDetalUrl, detalWWW.error));
                GetInfoEnd(false);
                yield break;
            }
            if (string.IsNullOrEmpty(detalWWW.text))
            {
                FFileLogger.LogError(string.Format("FActivePanel::CheckRefrashData string.IsNullOrEmpty(detalWWW.text) url:{0}", activeIndex.ActiveDetalUrl));
                GetInfoEnd(false);
                yield break;
            }

            if (detalWWW.isDone && (detalWWW.error == null))
            {
                // The server name is recorded only after the detail download succeeded, so a
                // failed download cannot satisfy the next version check.
                FGlobalMiscData.Instance.ActiveServerName = activeIndex.ServerName;

                FActiveDetasIndex detasIndex = null;
                if (GMSDKLocalization.TOP_RANKING_INFO)
                {
                    string temp = detalWWW.text;

                    // With ranking enabled, the literal placeholder in the detail JSON is replaced
                    // by topRankingDefault before parsing. If this run's ranking download failed,
                    // that field still holds whatever it held before.
                    temp = temp.Replace("TOP_UP_RANKING_PLACEHOLDER", GMSDK.Instance.cdnStrings.topRankingDefault);
                    detasIndex = JsonMapper.ToObject<FActiveDetasIndex>(temp);
                }
                else
                {
                    detasIndex = JsonMapper.ToObject<FActiveDetasIndex>(detalWWW.text);
                }

                FGlobalMiscData.Instance.ActiveDetalIdx = detasIndex;
                GetInfoEnd(true);
            }
        }
        else
        {
            GetInfoEnd(false);
        }
    }

    void GetInfoEnd(bool isGetNew)
    {
        // The count is read once, so a listener added during a callback is not notified in this
        // round and is then removed by Clear.
        for (int i = 0, imax = _loadList.Count; i < imax; ++i)
        {
            ILoadListener tempL = _loadList[i];
            if (null != tempL)
            {
                tempL.OnLoadEnd(isGetNew);
            }
        }
        _loadList.Clear();
    }
    #endregion
}

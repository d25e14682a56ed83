/*
 * Shows an image downloaded from a URL, with a loading indicator until it arrives. SetData cancels
 * any pending request, puts the view back into its loading state and asks FNetImageDownloader for
 * the image with a new listener. The listener's OnLoadEnd either shows the texture or shows a
 * failure message, then clears _curListener. Clicks on the object are passed on to
 * OnImageViewClicked.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class FNetImageView : MonoBehaviour
{

    /// <summary>
    /// Holds the view through a weak reference so that a pending download does not keep it
    /// referenced; callbacks for a collected view are ignored.
    /// </summary>
    private class LoadImageEndListener : FNetImageDownloader.ILoadImgListener
    {
        public LoadImageEndListener(FNetImageView imgView)
        {
            _reference = new WeakReference(imgView);
        }

        public void OnLoadEnd(bool isSuccess, Texture2D texture)
        {
            if (!_reference.IsAlive)
                return;

            FNetImageView ImageView = (FNetImageView)_reference.Target;
            // Unity's null comparison is also true for a destroyed UITexture, so a view torn down
            // during a download is left alone.
            if (null == ImageView.Img)
                return;

            // With no LoadingLabel, neither success nor failure changes the display, though the
            // listener is still cleared.
            if (null != ImageView.LoadingLabel)
            {
                if (isSuccess)
                {
                    if (null != ImageView.Loading)
                        ImageView.Loading.SetActive(false);

                    ImageView.Img.gameObject.SetActive(true);
                    ImageView.Img.mainTexture = texture;
                    ImageView._isDone = true;

                }
                else
                {
                    ImageView.LoadingLabel.text = FTableMgr.Instance.GetPopMsgStr(407);
                }
            }

            ImageView._curListener = null;
        }

        private WeakReference _reference;
    }

    public Action<FNetImageView> OnImageViewClicked;

    public GameObject Loading;
    public UILabel LoadingLabel;
    public UITexture Img;

    void Awake()
    {
        Img.depth = 10;
        UIEventListener.Get(gameObject).onClick = OnClicked;
    }

    void OnDestroy()
    {
        UIEventListener.Get(gameObject).onClick = null;
        if (Img != null && Img.mainTexture != null)
        {
            Img.mainTexture = null;
        }
        OnImageViewClicked = null;
    }

    /// <summary>
    /// 设置图片信息 
    /// </summary>
    /// <param name="url">url</param>
    /// <param name="md5">md5校验码</param>
    /// <param name="isReload">是否重新加载（如更新过url时需要重新加载）</param>
    public void SetData(string url, string md5 = null, bool isReload = false)
    {
        // Skips the request for the same non-empty URL once it has loaded, unless isReload is set;
        // a load that failed or is still pending is requested again.
        if (!string.IsNullOrEmpty(url) && url.Equals(_url) && _isDone && !isReload)
        {
            return;
        }

        if (_curListener != null) //存在正在加载的请求时，取消之前的请求
        {
            FNetImageDownloader.Instance.CanceLoadImage(_url, _curListener);
        }
        _url = url;
        _isDone = false;
        LoadingLabel.text = FTableMgr.Instance.GetPopMsgStr(408);
        Loading.SetActive(true);
        Img.gameObject.SetActive(false);
        // The listener passed here is stored in _curListener so a later call can cancel it.
        _curListener = new LoadImageEndListener(this);
        FNetImageDownloader.Instance.SetAsyncImage(url, _curListener, md5, isReload);
    }

    public void OnClicked(GameObject sender)
    {
        if (OnImageViewClicked != null)
        {
            OnImageViewClicked(this);
        }
    }

    private string _url;
    private bool _isDone;
    private LoadImageEndListener _curListener;
}

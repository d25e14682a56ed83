/*
 * Shows one picture news entry. SetInfo stores the name, image URL and action URL and clears
 * isInit. The next Update with a non-empty image URL pushes the title and action URL to the
 * widgets. If the image URL differs from the last one, it hides the picture, shows the loading
 * label and starts an async load. Later Updates swap the label for the picture once the loader
 * stops loading.
 */
using UnityEngine;
using com.tencent.tplay.comm;
using com.tencent.tplay.business;

namespace com.tencent.tplay.ui
{
    class ShowPicNews : MonoBehaviour
    {
        private string imUrl = string.Empty;
        private string strActUrl = string.Empty;
        public UITexture uiPic=null;
        public UIButton bt;
        private string strName = string.Empty;
        public UILabel lbLoading;
        public UILabel lbTitle;

        /// <summary>
        /// blNeedPic marks a started load, and blSetTips marks a loading label that is still shown.
        /// blSetTips is set only when lbLoading exists, which keeps the swap in Update from
        /// touching a missing label.
        /// </summary>
        bool blNeedPic = false;
        bool blSetTips = false;

        GetNewsImage imgLoader;

        string strLastPicUrl = string.Empty;

        void Start()
        {
            imgLoader = NGUITools.AddChild<GetNewsImage>(this.gameObject);
            imgLoader.setPreFix(Configer.G_CACHE_TYPE_NEWS);
        }

        void OnEnable()
        {
            // Re-requests the same URL when the object is enabled again while a load is still
            // pending.
            if (blNeedPic && imgLoader .isLoading && blSetTips && uiPic != null)
            {
                imgLoader.SetAsyncImage(imUrl, uiPic);
            }
        }

        bool isInit = false;
        void Update()
        {
            if (!isInit && !imUrl.Equals(string.Empty))
            {
                isInit = true;

                if (null != bt)
                {
                    ButtonJoin bj = bt.GetComponent<ButtonJoin>();

                    if(null!=bj)
                        bj.setUrl(strActUrl);
                }
                
                if(null!=lbTitle)
                {
                    lbTitle.text = strName;
                }
                
                if (strLastPicUrl != imUrl)
                {
                    strLastPicUrl = imUrl;
                    if (uiPic != null)
                    {
                        if (lbLoading != null)
                        {
                            lbLoading.gameObject.SetActive(true);
                            blSetTips = true;
                        }
                        uiPic.gameObject.SetActive(false);
                        imgLoader.SetAsyncImage(imUrl, uiPic);
                        blNeedPic = true;
                    }
                }
            }
            if (blNeedPic)
            {
                if (!imgLoader.isLoading && blSetTips)
                {
                    blSetTips = false;

                    lbLoading.gameObject.SetActive(false);
                    uiPic.gameObject.SetActive(true);
                }
            }
        }

        void OnDestroy()
        {
            if (uiPic != null)
            {
                GameObject.Destroy(uiPic.gameObject);
                uiPic = null;
            }
            if (imgLoader != null) 
            {
                GameObject.Destroy(imgLoader.gameObject);
            }
            imgLoader = null;
        }

        public void SetInfo(string strName, string strImgUrl, string actUrl)
        {
            this.strName = strName;
            strActUrl = actUrl;
            imUrl = strImgUrl;
            
            isInit = false;

            // A new URL hides the current picture at once, so the old image stays hidden until
            // Update starts the new load.
            if (imUrl != strLastPicUrl)
            {
                if (uiPic != null)
                {
                    uiPic.gameObject.SetActive(false);
                }
            }
        }
    }

}

/*
 * Controls a one-time news popup. Start adds a news fetcher and an image-cache loader as children,
 * and Update then runs a sequence driven by flags. Once user data is set, it queries news once.
 * When the fetch finishes, it caches each non-empty image URL, and if showing was requested it
 * waits briefly for images and builds the popup from the usable items. If no popup is built in
 * time, it aborts. Every close path posts OnTplayPopNewsClose, destroys the popup and this object,
 * and unloads font assets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using com.tencent.tplay.comm;
using com.tencent.tplay.data;

namespace com.tencent.tplay.ui
{
    class CPLNews : MonoBehaviour
    {
        /// <summary>
        /// Flags read by Update: isInit means user data is set, isQuery that the fetch started, and
        /// isCreate that building began.
        /// </summary>
        bool isInit = false;
        bool isQuery = false;
        bool isCreate = false;

        com.tencent.tplay.business.GetNewsInfo getNews;
        GetNewsImage loader;

        GameObject tplyPopNews;

        GameObject goParent;

        /// <summary>
        /// isStop shuts off both the show check and the timeout check after either fires; hasShowed
        /// keeps the popup from being built twice.
        /// </summary>
        bool isStop = false;

        bool isShow = false;

        bool hasShowed = false;

        /// <summary>
        /// Set when the query starts and again by Show; the timeout measures from it.
        /// </summary>
        System.DateTime iStartTime;

        bool isInitGetImgData = false;
        
        void Start()
        {
            NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayPopNewsCloseSelf");
            getNews = NGUITools.AddChild<com.tencent.tplay.business.GetNewsInfo>(this.gameObject);
            loader = NGUITools.AddChild<com.tencent.tplay.ui.GetNewsImage>(this.gameObject);
            loader.setPreFix(com.tencent.tplay.comm.Configer.G_CACHE_TYPE_PL_NEWS);
            
            // Static flag marking the popup as open; OnTplayPopNewsClose clears it.
            NotificationCenter.blPLNewsOpen = true;
        }

        void Update()
        {
            if (isInit && !isQuery)
            {
                // Set before the call so that the query is sent only once.
                isQuery = true;
                getNews.getPlInfo(com.tencent.tplay.business.CUserData.user.platid ,
                    com.tencent.tplay.business.CUserData.user.acctype ,
                    com.tencent.tplay.business.CUserData.user.sServiceType);
                iStartTime = System.DateTime.Now;
            }
            // Runs once per fetch because isInitGetImgData blocks repeats; items with an empty
            // image URL are skipped.
            if (getNews.isFinish && !isCreate && !isInitGetImgData)
            {
                isInitGetImgData = true;
                for (int i = 0; i < getNews.lstNews.Count; i++)
                {
                    if (!(getNews.lstNews[i] as CNewsData).sImgUrl.Equals(string.Empty) && !hasShowed)
                    {
                        loader.CacheImage((getNews.lstNews[i] as CNewsData).sImgUrl);
                    }
                }
            }
            if (!isStop)
            {
                // Success path: the fetch is done and showing was requested. The flags are set
                // before the coroutine starts so that later frames cannot start it again.
                if (getNews.isFinish && !isCreate && isShow && !hasShowed)
                {
                    isStop = true;
                    isShow = false;
                    hasShowed = true;
                    isCreate = true;
                    StartCoroutine(WaitForShowPLNews());
                }
                else if ((System.DateTime.Now - iStartTime).Seconds > 10 && isShow)
                {
                    // Timeout path: taken when the Seconds component of the elapsed time exceeds
                    // 10 while showing is requested. It stops the fetch, notifies observers and
                    // tears down.
                    isShow = false;
                    isStop = true;
                    getNews.BreakCoroutine();
                    NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayPopNewsClose", "");
                    OnTplayPopNewsClose();
                }
            }
        }
        
        public void OnTplayPopNewsCloseSelf()
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayPopNewsClose", "");
            OnTplayPopNewsClose();
        }

        /// <summary>
        /// Counts the items that have an image URL. If there are any, it polls up to 12 times at
        /// 0.2 s, about 2.4 s in all, and stops early once any one of those images is cached. The
        /// popup is built afterwards whether or not an image arrived.
        /// </summary>
        IEnumerator WaitForShowPLNews()
        {
            int iNewsNum = 0;
            for(int i=0;i<getNews.lstNews.Count;i++)
            {
                CNewsData newsInfo = getNews.lstNews[i] as CNewsData;
                if (newsInfo.sImgUrl != string.Empty )
                {
                    iNewsNum++;
                }
            }
            bool loadSucc = false;
            if (iNewsNum > 0)
            {
                for (int i = 0; i < 12; i++)
                {
                    yield return new WaitForSeconds(0.2f);
                    for (int j = 0; j < getNews.lstNews.Count; j++)
                    {
                        CNewsData newsInfo = getNews.lstNews[j] as CNewsData;
                        if (newsInfo.sImgUrl != string.Empty && loader.isImageCached(newsInfo.sImgUrl))
                        {
                            loadSucc = true;
                            break;
                        }
                    }
                    if (loadSucc)
                    {
                        break;
                    }
                }
            }
            CreatePLNews();
        }

        void CreatePLNews()
        {
            // Keeps items with no image URL and items whose image is cached, and drops those whose
            // image never loaded. Example: one item without an image, one cached and one not
            // cached give two items; zero items close the popup at once.
            System.Collections.ArrayList arrTemp = new System.Collections.ArrayList();
            for(int i=0;i<getNews.lstNews.Count;i++)
            {
                CNewsData newsInfo = getNews.lstNews[i] as CNewsData;
                if (newsInfo.sImgUrl != string.Empty)
                {
                    if (loader.isImageCached(newsInfo.sImgUrl))
                    {
                        arrTemp.Add(newsInfo);
                    }
                }
                else
                {
                    arrTemp.Add(newsInfo);
                }
            }

            if (arrTemp.Count == 0)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayPopNewsClose", "");
                OnTplayPopNewsClose();
                return;
            }
            // The prefab path depends on sServiceType, with a default for any other value; the
            // popup goes under goParent, which setParentGameObject sets.
            if (null == tplyPopNews)
            {
                if (com.tencent.tplay.business.CUserData.user.sServiceType.Equals("fenbevo"))
                {
                    tplyPopNews = NGUITools.AddChild(goParent, Resources.Load("TPlay/Prefebs/tj/TPlayPopNews") as GameObject);
                }
                else if (com.tencent.tplay.business.CUserData.user.sServiceType.Equals("tank"))
                {
                    tplyPopNews = NGUITools.AddChild(goParent, Resources.Load("TPlay/Prefebs/tank/TPlayPopNews") as GameObject);
                }
                else
                {
                    tplyPopNews = NGUITools.AddChild(goParent, Resources.Load("TPlay/TPlayPopNews") as GameObject);
                }
                // A null result posts OnTplayPopNewsInitFail and tears down; otherwise
                // OnTplayPopNewsInitOk is posted and the data is passed after the index is reset
                // to 0.
                if (null != tplyPopNews)
                {
                    NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayPopNewsInitOk" , "OK");
                }
                else
                {
                    NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayPopNewsInitFail", "");
                    CloseDialog();
                    return;
                }

                CPopNews p = tplyPopNews.GetComponent<CPopNews>();
                p.iCurDisplayIndex = 0;
                p.setNewsData(arrTemp);

                NotificationCenter.DefaultCenter().PostNotification(this, "OnPLRunInfo" ,FTableMgr.Instance.GetPopMsgStr(1001020));
            }
        }

        /// <summary>
        /// Tear-down shared by every close path. Unity defers Destroy to the end of the frame, so
        /// the rest of this method still runs. The font unloads sit in their own try, so a failure
        /// there still reaches UnloadUnusedAssets; any other exception is logged.
        /// </summary>
        public void OnTplayPopNewsClose()
        {
            try
            {
                NotificationCenter.blPLNewsOpen = false;
                NotificationCenter.RemoveObserver(this, "OnTplayPopNewsClose");
                if (null != tplyPopNews)
                {
                    Logger.d("start to tplyPopNews");
                    Destroy(tplyPopNews);
                    tplyPopNews = null;
                }
                Destroy(this.gameObject);
                try
                {
                    Material mat = Resources.Load<Material>("TPlay/Fonts/tj");
                    Texture tex = Resources.Load<Texture2D>("TPlay/Fonts/tj");

                    Resources.UnloadAsset(mat);
                    Resources.UnloadAsset(tex);
                }
                catch (System.Exception e)
                {
                    Logger.e(e.Message);
                }
                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception e)
            {
                Logger.e(e.Message);
            }
        }

        public void CloseDialog()
        {           
            OnTplayPopNewsClose();
        }

        public void setParentGameObject(GameObject parent)
        {
            goParent = parent;
        }

        /// <summary>
        /// Fills the shared user data and also requests showing, so the popup appears as soon as
        /// the fetch allows.
        /// </summary>
        public void InitUserInfo(string strOpenId,string sServiceType,
            string sAcountType, string strArea,string sPartition)
        {
            preInitUserInfo(strOpenId, sServiceType, sAcountType, strArea, sPartition);
            isInit = true;
            isShow = true;
        }

        /// <summary>
        /// Writes the shared CUserData.user record that the fetch and the prefab choice read. The
        /// platform id is 0 on iPhone and 1 elsewhere, and paging starts at page 1 with 30 per
        /// page. Setting isInit here starts the query on the next Update without requesting a show.
        /// </summary>
        public void preInitUserInfo(string strOpenId, string sServiceType,
            string sAcountType, string strArea, string sPartition)
        {
            com.tencent.tplay.business.CUserData.user.strOpenId = strOpenId;
            com.tencent.tplay.business.CUserData.user.sServiceType = sServiceType;
            com.tencent.tplay.business.CUserData.user.acctype = sAcountType;
            com.tencent.tplay.business.CUserData.user.strArea = strArea;
            com.tencent.tplay.business.CUserData.user.sPartition = sPartition;

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                com.tencent.tplay.business.CUserData.user.platid = "0";
            }
            else
            {
                com.tencent.tplay.business.CUserData.user.platid = "1";
            }
            
            com.tencent.tplay.business.CUserData.user.iNumPerPage = 30;
            com.tencent.tplay.business.CUserData.user.iPage = 1;
            isInit = true;
        }

        /// <summary>
        /// Requests showing and restarts the timeout clock, so a popup prepared through
        /// preInitUserInfo can appear later.
        /// </summary>
        public void Show()
        {
            isShow = true;
            iStartTime = System.DateTime.Now;
        }

        public GameObject getViewObject()
        {
            return tplyPopNews;
        }

        /// <summary>
        /// With no popup yet, nothing changes. Otherwise it sorts all child panels, inactive ones
        /// included, by their current depth and renumbers them from d + 7 upward in that order.
        /// Example: depths 5, 2 and 9 with d = 10 become 18, 17 and 19.
        /// </summary>
        public void setDepth(int d)
        {
            if (null == tplyPopNews)
                return;
            UIPanel[] panels = tplyPopNews.gameObject.GetComponentsInChildren<UIPanel>(true);
            //sort panels
            System.Array.Sort<UIPanel>(panels, (UIPanel s1, UIPanel s2) =>
            {
                return s1.depth.CompareTo(s2.depth);
            });
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].depth = d + i + 7;
            }
        }


    }
}

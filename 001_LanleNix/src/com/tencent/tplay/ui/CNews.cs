/*
 * Drives a two-tab news panel with a left menu and a content area. On Awake it fills the menu from
 * cached news. Once Run sets the global news state to 0, Update sends one network request and
 * retries up to three times on failure. When a network result reports an update, UpdateToNewData
 * reuses, creates or hides menu items to match the new data. Tab switches arrive as notifications
 * and set TAB_CURE, then RefreshMenu shows that tab's items and setDefaulSelectNews picks one
 * item, which showOneNews displays in one of four content views through showContentType. The
 * display flags, the pending choice goChoose and the two item lists are shared by all these paths.
 */
using UnityEngine;
using System.Collections;
using com.tencent.tplay.comm;
using com.tencent.tplay.business;
using com.tencent.tplay.data;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;


namespace com.tencent.tplay.ui
{
    /// <summary>
    /// Lives on the news prefab. Its four content GameObjects must be assigned, because Awake reads
    /// components from them without null checks.
    /// </summary>
    class CNews : MonoBehaviour
    {

        public GameObject mNewsContentText;
        public GameObject mNewsContentPic;

        public GameObject mNewsContentTextFull;
        public GameObject mNewsContentPicFull;

        /// <summary>
        /// Optional view that shows the CImageScroll pictures as TYPE_SCROLL_PIC; every use checks
        /// it for null.
        /// </summary>
        public GameObject mScrollImage;

        UIAtlas m_MainAtlas;

        public UISprite mMenu;

        /// <summary>
        /// Counts network retries made by blCanReTry. It is never reset in this class, so an
        /// instance retries at most three times.
        /// </summary>
        int iTryTimes = 0;
        /// <summary>
        /// blShowImageScroll lets an empty selection fall back to the scroll image.
        /// blDefaultSelectFirst false makes setDefaulSelectNews select only a pending goChoose
        /// instead of the tab's first item.
        /// </summary>
        bool blShowImageScroll = false;
        bool blDefaultSelectFirst = true;

        ShowTextNews showTextNews;
        ShowPicNews showPicNews;
        ShowTextNews showTextNewsFull;
        ShowPicNews showPicNewsFull;

        CImageScroll m_cImageScroll;

        UILabel lbLoading;
        /// <summary>
        /// Codes accepted by showTips: 0 loading, 1 and 2 no-data texts, 3 hides the label, 4
        /// error.
        /// </summary>
        int NOTICE_NO_GG = 1;
        int NOTICE_NO_ACT = 2;
        int NOTICE_LOADING = 0;
        int NOTICE_NONE = 3;
        int NOTICE_ERROR = 4;

        GetNewsInfo news;
        /// <summary>
        /// View codes for showContentType; TYPE_NONE leaves every content view hidden.
        /// </summary>
        public int TYPE_TEXT = 0;
        public int TYPE_PIC = 1;
        public int TYPE_TEXT_FULL = 2;
        public int TYPE_PIC_FULL = 3;
        public int TYPE_NONE = 4;
        public int TYPE_SCROLL_PIC = 5;
        /// <summary>
        /// Last type passed to showContentType. It starts at -1, which matches no code, so the
        /// first call always switches views.
        /// </summary>
        int CONTENT_TYPE_OLD = -1;

        /// <summary>
        /// TAB_CURE is the current tab and starts at TAB_GG. RefreshMenu and setDefaulSelectNews
        /// compare it with NewsConfiger.TYPE_GG and TYPE_ACT, while WaitAndSort compares it with
        /// TAB_ACT.
        /// </summary>
        int TAB_GG = 0;
        int TAB_ACT = 1;
        int TAB_CURE = 0;
        string strCurChooseName = string.Empty;
        /// <summary>
        /// Item to select on the next setDefaulSelectNews, set by JumpId; that method clears it
        /// after showing its news.
        /// </summary>
        GameObject goChoose;

        /// <summary>
        /// -1 when idle. initLeftMenu sets 0 while building and returns it to -1. UpdateToNewData
        /// sets 2 and leaves it there, so later initLeftMenu calls return early and Update skips
        /// its result branch.
        /// </summary>
        int iCanUpdate = -1;
        /// <summary>
        /// True when the latest data has no picture entries; setDisplayFlag then turns the
        /// scroll-image fallback off.
        /// </summary>
        bool noImageScrollViewData=false;

        /// <summary>
        /// Menu item GameObjects per tab, in display order. RefreshMenu positions each item by its
        /// index in its own list.
        /// </summary>
        System.Collections.ArrayList aryGGNews = new System.Collections.ArrayList();
        System.Collections.ArrayList aryActNews = new System.Collections.ArrayList();
        /// <summary>
        /// Scroll view found under left_menu_holder/Scroll_menu and parent of every menu item; it
        /// stays null if Awake does not find it.
        /// </summary>
        UIScrollView sv;

        public CNews()
        {
        }


        /// <summary>
        /// 当UI 旋转导致控件隐藏时，停掉ImageScrollShow,并且根据数据，再调整左列表显示
        /// </summary>
        public void stopImageScrollShow()
        {
            // Set before setDisplayFlag so that call forces blShowImageScroll off and
            // blDefaultSelectFirst on.
            noImageScrollViewData = true;
            // The menu is refreshed only while the scroll image is visible; otherwise only the
            // flag changes, and it takes effect on the next setDisplayFlag.
            if (mScrollImage != null
                && NGUITools.GetActive(mScrollImage))
            {
                setDisplayFlag(TAB_CURE);
                RefreshMenu();

	            if (sv != null)
	            {
	                sv.ResetPosition();
	            }
                sortSrollViewWithItem();
            }
        }

        /// <summary>
        /// 设置各参数
        /// </summary>
        void setDisplayFlag(int iCurType)
        {
            // Missing picture data overrides the service type: no scroll fallback, and the first
            // item is selected.
            if (noImageScrollViewData)
            {
                blShowImageScroll = false;
                blDefaultSelectFirst = true;
                return;
            }

            // Only "fenbevo" changes the flags; for other service types they keep their previous
            // values.
            if (CUserData.user.sServiceType.Equals("fenbevo"))
            {
                blShowImageScroll = true;
                // On the GG tab no item is selected by default, so without a goChoose the scroll
                // image is shown instead.
                if (iCurType == TAB_GG)
                {
                    blDefaultSelectFirst = false;
                }
                else
                {
                    blDefaultSelectFirst = true;
                }
            }

        }

        void Awake()
        {
            //直接设置公告为第一个
            setDisplayFlag(TAB_GG);

            // In self-test mode the first child panel is moved to the world origin.
            if (Configer.isSelfTest)
            {
                UIPanel tfPanel = this.gameObject.GetComponentInChildren<UIPanel>();
                tfPanel.transform.position = new Vector3(0, 0, 0);
            }


            // Receives the tab-switch notifications that CTopButton posts; CleanChild removes the
            // observer.
            NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayNewsTabSwitch");

            Transform tf = this.gameObject.transform.Find("left_menu_holder/Scroll_menu");
            if (tf != null)
            {
                sv = tf.gameObject.GetComponent<UIScrollView>();
            }
            else
            {
                Logger.d("tf is null");
            }


            // These four references must be set in the inspector; a missing one throws here.
            showTextNews = mNewsContentText.GetComponent<ShowTextNews>();
            showPicNews = mNewsContentPic.GetComponent<ShowPicNews>();
            showTextNewsFull = mNewsContentTextFull.GetComponent<ShowTextNews>();
            showPicNewsFull = mNewsContentPicFull.GetComponent<ShowPicNews>();

            if (mScrollImage != null)
            {
                m_cImageScroll = mScrollImage.GetComponent<CImageScroll>();
            }

            // GetNewsInfo lives on a child object created here, and CleanChild destroys it.
            news = NGUITools.AddChild<GetNewsInfo>(this.gameObject);

            Transform tfRight = this.gameObject.transform.Find("Label_loading");
            if (tfRight != null)
            {
                lbLoading = tfRight.gameObject.GetComponent<UILabel>();
            }
            else
            {
                Logger.d("tfRight is null");
            }

            //先加载本地缓存，并显示左边菜单
            news.getGGCacheFile();
            // Cached news fill the menu unless a network load has already finished with an update,
            // in which case Update rebuilds from network data. The test reduces to !isFinish ||
            // !isUpdate.
            if (news.lstCacheData.Count > 0)
            {
                if (!news.isFinish || (news.isFinish && !news.isUpdate))
                {
                    showTips(NOTICE_NONE);

                    initLeftMenu(news.lstCacheData);
                }
                else
                {
                    Logger.d("use net data");
                }
            }

            // Update acts on network results only after this is set, so the cache menu is always
            // built first.
            isCacheInit = true;

            if (news.lstCacheData.Count + news.lstNews.Count == 0 
                && !isThisObjNetRequet)
            {
                isSendNetRequest = false;
            }

            // Posted on every Awake; CNewsDialog posts the same notification name after it creates
            // the view.
            NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayNewsInitOk", "OK");


        }

        bool isCacheInit = false;
        /// <summary>
        /// Builds menu items from a list of CNewsData, keeping only GG and ACT entries; other
        /// entries reach only the image scroll.
        /// </summary>
        private void initLeftMenu(System.Collections.ArrayList data)
        {
            // Returns when a build or a network update has already claimed the menu, that is, when
            // iCanUpdate is not -1.
            if (iCanUpdate != -1)
            {
                return;
            }

            iCanUpdate = 0;

            if (m_cImageScroll != null)
            {
                // The scroll image receives the whole list, including entries that get no menu
                // item.
                NGUITools.SetActive(mScrollImage, true);
                m_cImageScroll.setData(data);
            }

            // Items outside the current tab are created hidden. For example, when TAB_CURE equals
            // TYPE_GG, ACT items stay inactive until RefreshMenu shows their tab.
            int iCurType = TAB_CURE;
            GameObject itemTemp = Resources.Load(LoadSource.getPrefebPath() + "MenuItem") as GameObject;

            for (int i = 0; i < data.Count; i++)
            {
                CNewsData oneData = (CNewsData)data[i];

                if (!NewsConfiger.isType(oneData.sTypeId, NewsConfiger.TYPE_GG) && !NewsConfiger.isType(oneData.sTypeId, NewsConfiger.TYPE_ACT))
                {
                    //如果是图片则跳过
                    continue;
                }
                GameObject item = GameObject.Instantiate(itemTemp);
                item.name = "item" + oneData.iActId;
                // sv must be set here; a missing scroll view makes this line throw.
                item.transform.parent = sv.transform;
                // Position uses the index within the item's own tab list, as RefreshMenu does.
                item.transform.localPosition = new Vector3(0, getItemHeight(NewsConfiger.isType(oneData.sTypeId, NewsConfiger.TYPE_GG) ? aryGGNews.Count : aryActNews.Count), 0);
                item.transform.localScale = new Vector3(1, 1, 1);

                if (strCurChooseName!=string.Empty && strCurChooseName.Equals(item.name))
                {
                    goChoose = item;
                }
                CMenuItem cM = item.GetComponent<CMenuItem>();
                cM.SetNewsInfo(oneData);

                //添加到list并且判断是否需要显示
                if (NewsConfiger.isType(oneData.sTypeId, NewsConfiger.TYPE_GG))
                {
                    aryGGNews.Add(item);
                    if (iCurType != NewsConfiger.TYPE_GG)
                    {
                        item.SetActive(false);
                    }
                }
                else if (NewsConfiger.isType(oneData.sTypeId, NewsConfiger.TYPE_ACT))
                {
                    aryActNews.Add(item);
                    if (iCurType != NewsConfiger.TYPE_ACT)
                    {
                        item.SetActive(false);
                    }
                }

                //显示在左边的菜单上面
                cM.InitMenu();
            }
            iCanUpdate = -1;
            // The prefab reference is dropped before the unload so that Unity can release it.
            itemTemp = null;

            Resources.UnloadUnusedAssets();
            sortSrollViewWithItem();

            // Selection runs after all items exist, so the default pick sees the full lists.
            setDefaulSelectNews();
        }

        /// <summary>
        /// 到点更新
        /// </summary>
        public void UpdateToNewData()
        {
            // Blocks initLeftMenu and the Update result branch while and after the lists are
            // rebuilt.
            iCanUpdate = 2;

            //如果有图片，则显示图片
            bool blHaveScrollViewData = false;
            // One picture entry is enough to send the whole list to the scroll image.
            for (int i = 0; i < news.lstNews.Count; i++)
            {
                CNewsData oneTempData = (CNewsData)news.lstNews[i];
                if (!NewsConfiger.isType(oneTempData.sTypeId, NewsConfiger.TYPE_PIC))
                {
                    continue;
                }
                blHaveScrollViewData = true;
                break;
            }

            // If m_cImageScroll is null, the flag keeps its old value even when picture data
            // exists.
            if (blHaveScrollViewData)
            {
                if (m_cImageScroll != null)
                {
                    noImageScrollViewData = false;
                    m_cImageScroll.setData(news.lstNews);
                }
            }
            else
            {
                noImageScrollViewData = true;
            }

            //设置显示标志
            setDisplayFlag(TAB_CURE);

            Logger.w("in UpdateNewItemData");
            // Old items move to temporary lists so they can be matched by id and reused. The live
            // lists are then refilled in the order of news.lstNews.
            System.Collections.ArrayList aryTempAct = new System.Collections.ArrayList();
            System.Collections.ArrayList aryTempGG = new System.Collections.ArrayList();

            for (int j = 0; j < aryActNews.Count; j++)
            {
                aryTempAct.Add(aryActNews[j]);
            }
            for (int i = 0; i < aryGGNews.Count; i++)
            {
                aryTempGG.Add(aryGGNews[i]);
            }

            aryActNews.Clear();
            aryGGNews.Clear();

            GameObject itemTemp = Resources.Load(LoadSource.getPrefebPath() + "MenuItem") as GameObject;

            for (int i = 0; i < news.lstNews.Count; i++)
            {
                //公告和活动条目创建更新
                CNewsData oneData = (CNewsData)news.lstNews[i];
                if (!NewsConfiger.isType(oneData.sTypeId, NewsConfiger.TYPE_GG)
                    && !NewsConfiger.isType(oneData.sTypeId, NewsConfiger.TYPE_ACT))
                {
                    //如果是图片则跳过
                    continue;
                }

                //更新或者创建
                if (NewsConfiger.isType(oneData.sTypeId, NewsConfiger.TYPE_GG))
                {
                    bool isFound = false;
                    for (int j = 0; j < aryTempGG.Count; j++)
                    {
                        CMenuItem tempCM = ((GameObject)aryTempGG[j]).GetComponent<CMenuItem>();
                        // Compares the stored sNewsId with iActId. A match updates the item and
                        // moves it to the live list, so each old item is reused at most once.
                        if (tempCM.sNewsId.Equals(oneData.iActId))
                        {
                            tempCM.SetNewsInfo(oneData);
                            aryGGNews.Add(aryTempGG[j]);
                            aryTempGG.Remove(aryTempGG[j]);
                            isFound = true;
                            break;
                        }
                    }

                    if (!isFound)
                    {
                        //创建
                        GameObject item = GameObject.Instantiate(itemTemp);
                        item.name = "item" + oneData.iActId;
                        item.transform.parent = sv.transform;
                        item.transform.localScale = new Vector3(1, 1, 1);

                        CMenuItem cM = item.GetComponent<CMenuItem>();
                        cM.SetNewsInfo(oneData);

                        item.transform.localPosition = new Vector3(0, 0, 0);
                        aryGGNews.Add(item);

                        item.SetActive(false);
                    }
                }
                else if (NewsConfiger.isType(oneData.sTypeId, NewsConfiger.TYPE_ACT))
                {
                    bool isFound = false;
                    for (int j = 0; j < aryTempAct.Count; j++)
                    {
                        CMenuItem tempCM = ((GameObject)aryTempAct[j]).GetComponent<CMenuItem>();
                        if (tempCM.sNewsId.Equals(oneData.iActId))
                        {
                            tempCM.SetNewsInfo(oneData);
                            aryActNews.Add(aryTempAct[j]);
                            aryTempAct.Remove(aryTempAct[j]);
                            isFound = true;
                            break;
                        }
                    }
                    if (!isFound)
                    {
                        //创建
                        Logger.w("not foud");
                        GameObject item = GameObject.Instantiate(itemTemp);
                        item.name = "item" + oneData.iActId;
                        item.transform.parent = sv.transform;
                        item.transform.localScale = new Vector3(1, 1, 1);

                        CMenuItem cM = item.GetComponent<CMenuItem>();
                        cM.SetNewsInfo(oneData);

                        item.transform.localPosition = new Vector3(0, 0, 0);
                        item.SetActive(false);
                        aryActNews.Add(item);
                    }
                }
            }

            itemTemp = null;

            ///删除多余的菜单
            int cnt = aryTempGG.Count;
            for (int j = 0; j < cnt; j++)
            {
                GameObject temp = aryTempGG[0] as GameObject;
                temp.SetActive(false);
                aryTempGG.Remove(temp);

                temp = null;
            }
            cnt = aryTempAct.Count;
            for (int j = 0; j < cnt; j++)
            {
                GameObject temp = aryTempAct[0] as GameObject;
                temp.SetActive(false);
                aryTempAct.Remove(temp);
                temp = null;
            }


            // RefreshMenu positions items by their new index and reselects a default item.
            RefreshMenu();
            sortSrollViewWithItem();

            //清理旧图片缓存
            CleanOldPic.doClean("news", news.lstNews);
        }

        /// <summary>
        /// Returns true for the first three calls and false after: iTryTimes goes 0→1, 1→2 and 2→3,
        /// then the check fails.
        /// </summary>
        bool blCanReTry()
        {
            if (iTryTimes < 3)
            {
                iTryTimes++;
                return true;
            }
            return false;
        }

        private bool isSendNetRequest = false;

        private bool isThisObjNetRequet = false;

        private bool isRefresh = false;
        private void Update()
        {
            //首先发送请求获取新的数据
            if (!isSendNetRequest && Configer.GLOBAL_NEWS_STATE.Equals(0))
            {
                isSendNetRequest = true;
                isThisObjNetRequet = true;//观察者，控制新闻关闭时是否释放
                news.getNetNewsInfo(CUserData.user.platid, CUserData.user.acctype, CUserData.user.sServiceType);
            }

            // isRefresh stops this branch after a successful result, isCacheInit makes it wait for
            // Awake, and iCanUpdate -1 keeps it off during a menu build.
            if (news.isFinish && !isRefresh 
                && isCacheInit
                && iCanUpdate==-1)
            {
                // An iResult of -1 means the request failed. Clearing isFinish makes Update wait
                // for the retried result.
                if (news.iResult == -1)
                {
                    //网络设置错误
                    if (blCanReTry())
                    {
                        news.isFinish = false;
                        news.getNetNewsInfo(CUserData.user.platid, CUserData.user.acctype, CUserData.user.sServiceType);
                    }
                    else
                    {

                        // The error text appears only when no cached menu is available.
                        if (news.lstCacheData.Count==0)
                        {
                            showTips(NOTICE_ERROR);
                        }
                    }
                }
                else
                {
                    isRefresh = true;
                    showTips(NOTICE_NONE);
                    // Without isUpdate, the menu built from the cache in Awake stays as it is.
                    if (news.isUpdate)
                    {
                        UpdateToNewData();
                    }
                }
            }
        }

        private void sortSrollViewWithItem()
        {
            StartCoroutine(WaitAndSort());
        }

        /// <summary>
        /// The short waits give NGUI time to lay out new items before the scroll position is reset.
        /// </summary>
        IEnumerator WaitAndSort()
        {
            yield return new WaitForSeconds(0.001f);

            if (sv!=null)
            {
                sv.ResetPosition();
            }
            yield return new WaitForSeconds(0.01f);
            int iCurType = TAB_CURE;
            int iNum = 0;
            if (iCurType == TAB_ACT)
            {
                iNum = aryActNews.Count;
            }
            else
            {
                iNum = aryGGNews.Count;
            }
            if (sv!=null)
            {
                // Dragging is enabled only when the current tab has five or more items; for
                // example, 4 GG items leave the view disabled.
                if (iNum >= 5)
                {
                    sv.enabled = true;
                }
                else
                {
                    sv.enabled = false;
                }
            }
        }

        /// <summary>
        /// 显示对应新闻内容
        /// </summary>
        /// <param name="iNewsId"></param>
        private void showOneNews(String iNewsId)
        {
            // Looks up the news by id in GetNewsInfo; an unknown id is logged and nothing changes.
            CNewsData oneNews = news.GetOneNews(iNewsId);
            if (oneNews == null)
            {
                FFileLogger.LogError("CNews::showOneNews() oneNews is null");
                return;
            }

            string strImgUrl = oneNews.sImgUrl;
            // Two tests pick the view: no image and no detail URL gives TEXT_FULL, no image with a
            // detail URL gives TEXT, an image without one gives PIC_FULL, and an image with one
            // gives PIC.
            if (strImgUrl.Equals(string.Empty))
            {
                if (oneNews.sDetailUrl.Equals(string.Empty))
                {
                    showContentType(TYPE_TEXT_FULL);
                    showTextNewsFull.SetInfo(oneNews.sName,
                        oneNews.sDesc,
                        oneNews.sDetailUrl,
                        oneNews.dtShowBegTime,
                        oneNews.dtShowEndTime,
                        oneNews.sNotice);
                }
                else
                {
                    showContentType(TYPE_TEXT);
                    showTextNews.SetInfo(oneNews.sName,
                        oneNews.sDesc,
                        oneNews.sDetailUrl,
                        oneNews.dtShowBegTime,
                        oneNews.dtShowEndTime,
                        oneNews.sNotice);
                }
            }
            else
            {
                //有图片的
                if (oneNews.sDetailUrl.Equals(string.Empty))
                {
                    showContentType(TYPE_PIC_FULL);
                    showPicNewsFull.SetInfo(oneNews.sName,
                        strImgUrl,
                        oneNews.sDetailUrl);
                }
                else
                {
                    showContentType(TYPE_PIC);
                    showPicNews.SetInfo(oneNews.sName,
                        strImgUrl,
                        oneNews.sDetailUrl);
                }

            }
        }

        private void showTips(int iNoticeType)
        {

            // Texts come from the message table by fixed ids; codes not listed leave the label
            // untouched.
            if (lbLoading != null)
            {
                if (iNoticeType == NOTICE_LOADING)
                {
                    lbLoading.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1001011));
                    lbLoading.gameObject.SetActive(true);
				}
				else if (iNoticeType == NOTICE_NO_ACT)
                {
                    lbLoading.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1001012));
                    lbLoading.gameObject.SetActive(true);
                }
                else if (iNoticeType == NOTICE_NO_GG)
                {
                    lbLoading.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1001013));
                    lbLoading.gameObject.SetActive(true);
                }
				else if (iNoticeType == NOTICE_ERROR)
                {
                    lbLoading.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1001014));
                    lbLoading.gameObject.SetActive(true);
                }
                else if (iNoticeType == NOTICE_NONE)
                {
                    lbLoading.text = string.Empty;
                    lbLoading.gameObject.SetActive(false);
                }
            }
            else
            {
                Logger.d("loading is null");
            }
        }

        /// <summary>
        /// 通过设置gamebject 的 active属性来实现不同类型的切换
        /// 提示的文本，图文混合还是全屏显示的图片
        /// </summary>
        /// <param name="iType"></param>
        public void showContentType(int iType)
        {
            // Repeated calls with the same type do nothing. The cache tracks only this method, so
            // views toggled elsewhere, such as mScrollImage in initLeftMenu, are not reflected.
            if (CONTENT_TYPE_OLD == iType)
            {
                return;
            }

            // Every view is hidden first so at most one is active; TYPE_NONE, or a missing scroll
            // image, leaves them all hidden.
            mNewsContentText.SetActive(false);
            mNewsContentTextFull.SetActive(false);
            mNewsContentPic.SetActive(false);
            mNewsContentPicFull.SetActive(false);
            if (mScrollImage != null)
            {
                mScrollImage.SetActive(false);
            }

            if (iType == TYPE_TEXT)
            {
                mNewsContentText.SetActive(true);
            }
            else if (iType == TYPE_TEXT_FULL)
            {
                mNewsContentTextFull.SetActive(true);
            }
            else if (iType == TYPE_PIC)
            {
                mNewsContentPic.SetActive(true);
            }
            else if (iType == TYPE_PIC_FULL)
            {
                mNewsContentPicFull.SetActive(true);
            }
            else if (iType == TYPE_SCROLL_PIC && mScrollImage != null)
            {
                mScrollImage.SetActive(true);
            }

            CONTENT_TYPE_OLD = iType;
        }

        public void OnTplayNewsTabSwitch(object data)
        {
            // The payload is the tab number as a string. For example, "1" from a CTopButton with
            // iNewsType 1 sets TAB_CURE to 1. Convert.ToInt32 throws on non-numeric text.
            Notification oNotification = (Notification)data;
            string strData = (string)oNotification.data;
            TAB_CURE = Convert.ToInt32(strData);

            //设置显示标志
            setDisplayFlag(TAB_CURE);

            RefreshMenu();
            
            // The scroll view is reset after the menu changes so the new tab's items are laid out
            // again.
            if (sv != null)
            {
                sv.ResetPosition();
            }
            sortSrollViewWithItem();
        }

        public void call_ShowNewsById(string sId)
        {
            showOneNews(sId);
        }

        /// <summary>
        /// The id is ignored; the scroll image is shown only while blShowImageScroll is set.
        /// </summary>
        public void call_ShowEmpty(string strId)
        {
            if (blShowImageScroll)
            {
                showContentType(TYPE_SCROLL_PIC);
            }
        }
        
        /// <summary>
        /// 初始化用户信息
        /// </summary>
        /// <param name="strOpenId"></param>
        /// <param name="sServiceType"></param>
        /// <param name="sAcountType"></param>
        /// <param name="strArea"></param>
        /// <param name="sPartition"></param>
        public void InitUserInfo(
                String strOpenId,
                String sServiceType,
                String sAcountType,
                String strArea,
                String sPartition)
        {
            // Writes the shared CUserData.user record, which Update passes to getNetNewsInfo and
            // getItemHeight reads.
            CUserData.user.strOpenId = strOpenId;
            CUserData.user.sServiceType = sServiceType;

            CUserData.user.acctype = sAcountType;

            CUserData.user.strArea = strArea;
            CUserData.user.sPartition = sPartition;

            // platid is "0" on iOS players and "1" on every other platform.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                CUserData.user.platid = "0";
            }
			else
            {
				CUserData.user.platid = "1";
            }


            // Requests 30 items per page, starting at page 1.
            CUserData.user.iNumPerPage = 30;
            CUserData.user.iPage = 1;
        }


        /// <summary>
        /// 刷新菜单，根据当前的选项重新确立菜单
        /// </summary>
        void RefreshMenu()
        {
            //刷新公告菜单,如果当前选中公告则是显示菜单
            bool blShowMenu = false;
            // A tab's items are shown only when TAB_CURE equals its type code. Positions use the
            // index within each list; for example, under "9lz" the item at i=2 sits at -(2.5*74) =
            // -185.
            if (TAB_CURE == NewsConfiger.TYPE_GG)
            {
                blShowMenu = true;
            }

            for (int i = 0; i < aryGGNews.Count; i++)
            {
                ((GameObject)(aryGGNews[i])).SetActive(blShowMenu);
                ((GameObject)(aryGGNews[i])).transform.localPosition = new Vector3(0, getItemHeight(i), 0);
            }


            //刷新活动菜单,如果当前选中活动则是显示菜单
             blShowMenu = false;
            if (TAB_CURE == NewsConfiger.TYPE_ACT)
            {
                blShowMenu = true;
            }

            for (int i = 0; i < aryActNews.Count; i++)
            {
                ((GameObject)(aryActNews[i])).SetActive(blShowMenu);
                ((GameObject)(aryActNews[i])).transform.localPosition = new Vector3(0, getItemHeight(i), 0);
            }

            //刷新完菜单后执行选择操作
            setDefaulSelectNews();
        }

        public void setDefaulSelectNews()
        {
            GameObject goFirst = null;
            // Choice order is goChoose first, then the current tab's first item; an empty tab
            // shows no content view.
            if (goChoose != null)
            {
                goFirst = goChoose;
            }
            else if (TAB_CURE == NewsConfiger.TYPE_GG)
            {
                //如果没有数据则显示空白
                if (aryGGNews.Count > 0)
                {
                    goFirst = (GameObject)aryGGNews[0];
                }
                else
                {
                    showContentType(TYPE_NONE);
                }

            }
            else
            {
                if (aryActNews.Count > 0)
                {
                    //如果没有数据则显示空白
                    goFirst = (GameObject)aryActNews[0];
                }
                else
                {
                    showContentType(TYPE_NONE);
                }

            }

            //先把所有子选项toggle选中状态都设置为取消，不会选择回调
            for (int i = 0; i < aryGGNews.Count; i++)
            {
                UIToggle tmp = ((GameObject)aryGGNews[i]).GetComponent<UIToggle>();
                tmp.optionCanBeNone = true;
                tmp.value = false;
            }
            for (int i = 0; i < aryActNews.Count; i++)
            {
                UIToggle tmp = ((GameObject)aryActNews[i]).GetComponent<UIToggle>();
                tmp.optionCanBeNone = true;
                tmp.value = false;
            }

            // With default selection off, only a pending goChoose is selected; without one,
            // goFirst becomes null.
            if (!blDefaultSelectFirst)
            {
                goFirst =goChoose;
            }
            
            if (goFirst != null)
            {
                UIToggle oT = goFirst.GetComponent<UIToggle>();
                oT.value = true;
                // The news id is the item name with the "item" prefix, added at creation, removed.
                String strId = goFirst.name.Replace("item", string.Empty);
                if (goChoose == null)
                {
                    showOneNews(strId);
                }
                else
                {
                    // goChoose is cleared after use so the next refresh falls back to the first
                    // item.
                    showOneNews(goChoose.name.Replace("item", string.Empty));
                    goChoose = null;
                }

                showTips(NOTICE_NONE);
            }
            else
            {
                Logger.d("goFirst is null");
                // With nothing selected, the scroll image fills the content area when that
                // fallback is allowed.
                if (blShowImageScroll)
                {
                    showContentType(TYPE_SCROLL_PIC);
                }
            }
        }


        public void Run()
        {
            // Lets Update send its network request on the next frame.
            Configer.GLOBAL_NEWS_STATE = 0;
        }

        public void JumpId(string id)
        {
            int iType = -1;
            // Activity items are searched first, then announcements. The loops do not break, so
            // the last name match wins.
            for (int i=0;i<aryActNews.Count;i++)
            {
                if ((aryActNews[i] as GameObject).name.Equals("item"+id))
                {
                    iType = TAB_ACT;
                    goChoose = aryActNews[i] as GameObject;
                }
            }

            if (iType == -1)
            {
                for (int i = 0; i < aryGGNews.Count; i++)
                {
                    if ((aryGGNews[i] as GameObject).name.Equals("item" + id))
                    {
                        iType = TAB_GG;
                        goChoose = aryGGNews[i] as GameObject;
                    }
                }
            }

            // An unknown id changes nothing; otherwise the tab switches and setDefaulSelectNews
            // shows goChoose.
            if (iType != -1)
            {
                TAB_CURE = iType;
                RefreshMenu();
                sortSrollViewWithItem();
            }

        }

        public void CleanChild()
        {

            // Marks the news as closed and stops tab-switch notifications before the teardown.
            NotificationCenter.blNewsOpen = false;
            NotificationCenter.RemoveObserver(this, "OnTplayNewsTabSwitch");

            int len0 = aryGGNews.Count;
            for (int i = 0; i < len0; i++)
            {
                Destroy(aryGGNews[0] as GameObject);
            }
            int len1 = aryActNews.Count;
            for(int i=0;i< len1; i++)
            {
                Destroy(aryActNews[0] as GameObject);
            }
            
            showTextNews = null;
            showPicNews = null;
            showTextNewsFull = null;
            showPicNewsFull = null;
            m_cImageScroll = null;
            Logger.d("Clean");
            mNewsContentText = null;
            mNewsContentPic = null;
            mNewsContentTextFull = null;
            mNewsContentPicFull = null;
            mScrollImage = null;

            // The GetNewsInfo child is destroyed at once so its data is gone before unused assets
            // are unloaded.
            if (news != null)
            {
                news.clean();
                DestroyImmediate(news.gameObject);
                news = null;
            }
            if (m_MainAtlas != null)
            {
                m_MainAtlas.spriteMaterial.shader = null;
                m_MainAtlas.spriteMaterial = null;
                m_MainAtlas.spriteList.Clear();
            }
            // Unloads assets that are no longer referenced, then forces a garbage collection.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        public void OnDestroy()
        {
        }

        public void closeDialog()
        {
            CleanChild();
        }

        /// <summary>
        /// Returns the local y of the menu item at index i within its tab. Under "9lz" items sit 74
        /// apart on half-steps: i=0 gives -37 and i=1 gives -111.
        /// </summary>
        private float getItemHeight(int i)
        {
            if (CUserData.user.sServiceType.Equals("9lz"))
            {
                return -(i + 0.5f) * 74;
            }
            else if (CUserData.user.sServiceType.Equals("fenbevo"))
            {
                // For "fenbevo", the first item is fixed at -41; others use 82 spacing plus 4 per
                // index, e.g. i=2 gives -(2.5*82)-8 = -213.
                if (i == 0)
                {
                    return -41;
                }
                else
                {
                    return -(i + 0.5f) * 82 - i * 4;
                }
            }

            // All other service types get 74 for every index.
            return 74;
        }
    }
}

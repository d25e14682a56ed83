/*
 * Hosts the news view. InitUserInfo fills the shared user record and marks the dialog ready, and
 * the next Update instantiates the news prefab under the parent given to setParentGameObject,
 * starts it through CNews.Run and posts an init notification. setDepth and AutoJump act on the
 * created view. CloseDialog, also reached through the OnTplayNewsClose notification, cleans the
 * CNews, destroys the view and this object, and unloads the news font assets.
 */
using UnityEngine;
using System;
using com.tencent.tplay.comm;
using com.tencent.tplay.business;

namespace com.tencent.tplay.ui
{
    class CNewsDialog : MonoBehaviour
    {
        bool isInit = false;
        bool isCreate = false;
        
        GameObject tplyNews;

        //新闻加载的路径
        GameObject goParent;

        CNews cnews;
        /// <summary>
        /// Registers for close notifications as soon as the dialog starts.
        /// </summary>
        void Start()
        {
            NotificationCenter.blNewsOpen = true;
            NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayNewsClose");
        }

        private void Update()
        {
            // isCreate is set before CreateNews, so creation happens at most once and a missing
            // parent is not retried.
            if (isInit && !isCreate)
            {
                isCreate = true;
                CreateNews();
            }
        }

        private void CreateNews()
        {
            // setParentGameObject must be called before the first Update that follows
            // InitUserInfo.
            if (goParent==null)
            {
                Logger.d("parent is null, please set it's parent");
                return;
            }

            // "fenbevo" loads its own prefab; every other service type uses the default one.
            if (CUserData.user.sServiceType.Equals("fenbevo"))
            {
                tplyNews= NGUITools.AddChild(goParent, (GameObject)Resources.Load("TPlay/Prefebs/tj/TPlayNews"));
            }
            else
            {
                tplyNews= NGUITools.AddChild(goParent, (GameObject)Resources.Load("TPlay/TPlayNews"));
            }
            if (tplyNews != null)
            {
                Logger.d("创建OK");
                // CNews.Awake already ran during AddChild, so Run only enables its network
                // request.
                cnews = tplyNews.GetComponent<CNews>();
                cnews.Run();
                NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayNewsInitOk", "OK");
            }
            else
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayNewsInitFail", "fail");
                Logger.d("创建fail");
            }

        }

        public void OnTplayNewsClose()
        {
            CloseDialog();
        }

        public void CloseDialog()
        {
            NotificationCenter.blNewsOpen = false;
            NotificationCenter.RemoveObserver(this, "OnTplayNewsCloseSelf");
            if (tplyNews != null)
            {
                // CleanChild runs before the view is destroyed so CNews can release its items and
                // its data object.
                cnews.CleanChild();
                DestroyImmediate(tplyNews);
                tplyNews = null;
            }

            DestroyImmediate(this.gameObject);
            goParent = null;
            cnews = null;

            //清理缓存
            Material matCache = Resources.Load<Material>("TPlay/Fonts/tj_news");
            Texture2D tjNews = Resources.Load<Texture2D>("TPlay/Fonts/tj_news");

            Resources.UnloadAsset(matCache);
            Resources.UnloadAsset(tjNews);

            Logger.d("CNewsDialog CloseDialog");
            Resources.UnloadUnusedAssets();
        }
        public void setParentGameObject(GameObject parent)
        {
            this.goParent = parent;

        }

        /// <summary>
        /// 接口调用，初始化用户信息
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
            CUserData.user.strOpenId = strOpenId;
            CUserData.user.sServiceType = sServiceType;

            CUserData.user.acctype = sAcountType;

            CUserData.user.strArea = strArea;
            CUserData.user.sPartition = sPartition;

            // Same user-record update as CNews.InitUserInfo, with platid "0" on iOS and "1"
            // elsewhere.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                CUserData.user.platid = "0";
            }
			else
            {
				CUserData.user.platid="1";
            }

            CUserData.user.iNumPerPage = 30;
            CUserData.user.iPage = 1;
            //不能直接在这里创建，需要到update里面判断然后创建
            isInit = true;
        }


        /// <summary>
        /// 获取tplaynews的对象
        /// </summary>
        /// <returns></returns>
        public GameObject getViewObject()
        {
            return tplyNews;
        }

        /// <summary>
        /// 设置新闻弹层的深度值
        /// </summary>
        /// <param name="d"></param>
        public void setDepth(int d)
        {
            // Does nothing before the view exists.
            if (tplyNews==null)
            {
                return;
            }

            
            // Includes inactive panels. Sorting keeps their relative order while renumbering them
            // from d+1; for example, depths 5, 2 and 9 with d=10 become 12, 11 and 13.
            UIPanel[] list = tplyNews.gameObject.GetComponentsInChildren<UIPanel>(true);
            System.Array.Sort<UIPanel>(list, delegate(UIPanel s1, UIPanel s2)
            {
                return  s1.depth.CompareTo(s2.depth);
            });
            
            for (int i = 0; i < list.Length; i++)
            {
                list[i].depth = d + i + 1;
            }

        }

        /// <summary>
        /// 自动跳转
        /// </summary>
        /// <param name="strJumpId"></param>
        public void AutoJump(String strJumpId)
        {
            // Does nothing until CreateNews has created the view.
            if (cnews!=null)
            {
                cnews.JumpId(strJumpId);
            }
        }

    }

}

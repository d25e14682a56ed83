/*
 * Shows a scrolling strip of news pictures: one content item per successfully downloaded image,
 * plus a matching index item. setData stores the news list and raises a flag, and Update then
 * calls showData once Start has created the loader. showData removes items whose URLs left the
 * list, records every picture URL and asks the loader for each one not yet shown. The loader's
 * success callback builds and links the content and index items, and its failure callback drops
 * the URL's record. The parent CNews is told to stop the image scroll show when the list has no
 * pictures, when only removals happened, or when the loader's downloadTotalCnt equals the number
 * of requests made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.tencent.tplay.ui;

public class CImageScroll : MonoBehaviour
{
    
    /// <summary>
    /// URLs whose texture arrived and got an item; OnLoadPicSucc checks it so that a repeated
    /// callback does not add a second item.
    /// </summary>
    private List<string> aryHasSuccUrl = new List<string>();

    /// <summary>
    /// Every picture URL that showData has taken from mData; DeleteDuplicatePic compares it with
    /// the new list to find the items to remove.
    /// </summary>
    private List<string> aryHasBeenSeen = new List<string>();

    /// <summary>
    /// URLs being removed in the current showData pass; OnLoadPicSucc ignores late results for
    /// them.
    /// </summary>
    private List<string> m_lstToDelete = new List<string> ();

    public UIGrid m_GridContent;

    public UIGrid m_GridIndex;

    public UILabel m_labTips;

    public UICenterOnChild centercomponent;

    /// <summary>
    /// Created as a child object in Start; its success and failure events drive item creation.
    /// </summary>
    private GetNewsImage imgLoader;

    public float m_fEnableSec = 1f;

    /// <summary>
    /// Set by setData so that the rebuild runs in the next Update rather than at call time.
    /// </summary>
    private bool blNeedFresh;

    /// <summary>
    /// Marks that Start has run and imgLoader exists; Update waits for it before calling showData.
    /// </summary>
    private bool isInit;

    /// <summary>
    /// Content and index counters name new items "1", "2", and so on. Neither is decremented on
    /// delete, so names stay unique, and they advance together per image, which lets OnDragFinish
    /// match a content name to an index name.
    /// </summary>
    private int m_iContentNum;

    private int m_iIndexNum;

    private List<UIItem> m_lstIndex = new List<UIItem> ();

    private ArrayList mData;

    public NewsAutoScroller m_autoScroller;

    /// <summary>
    /// The inactive children found by FindTemplateObj, cloned for each new item.
    /// </summary>
    private GameObject ImgaeTemplateObj;

    private GameObject IndexTemplateObj;

    /// <summary>
    /// Keyed by the string hash of the image URL, and holds the news record that supplies the
    /// detail URL; two URLs with equal hashes share one entry.
    /// </summary>
    private Dictionary<int, com.tencent.tplay.data.CNewsData> _dictdata = new Dictionary<int, com.tencent.tplay.data.CNewsData>();

    private bool m_bCalledNews;

    /// <summary>
    /// True once showData has run; Update's completion check waits for it.
    /// </summary>
    private bool m_bCallShowData;

    public UIPanel m_panelScroll;

    /// <summary>
    /// Number of loader requests made in the latest showData pass.
    /// </summary>
    private int m_nLoadNumber;

    /// <summary>
    /// Textures of live items, so that OnDestroy can destroy their objects.
    /// </summary>
    private List<UITexture> mTextureList = new System.Collections.Generic.List<UITexture>();
    /// <summary>
    /// Linear ordinal search of aryHasSuccUrl, same result as Contains.
    /// </summary>
    private bool isUrlLoadSucc(string strUrl)
    {
        for (int i =0;i<aryHasSuccUrl.Count;i++)
        {
            if(aryHasSuccUrl[i].Equals(strUrl))
            {
                return true;
            }
        }
        return false;
    }
    private void Awake()
    {
    }

    private void Start()
    {
        if (imgLoader == null)
        {
            imgLoader = NGUITools.AddChild<GetNewsImage>(base.gameObject);
            imgLoader.setPreFix(com.tencent.tplay.comm.Configer.G_CACHE_TYPE_NEWS);
        }
        isInit = true;
        // Handlers are attached in Start and detached in OnDestroy.
        imgLoader.OnFailCallBackWithTex += OnLoadPicFailed;
        imgLoader.OnSuccCallBackWithTex += OnLoadPicSucc;
    }

    private void OnEnable()
    {
        com.tencent.tplay.comm.Logger.d("-------------------onEnable........................");
        // On the first enable OnEnable runs before Start, so imgLoader is still null and this is
        // skipped; later re-enables reset the loader count and allow the completion notice again.
        if (imgLoader != null)
        {
            this.imgLoader.m_nDownLoadNumber = 0;
            this.m_bCalledNews = false;
            this.showData();
        }
    }

    /// <summary>
    /// onPress handler for content items: a press pauses the auto scroller through HandSSet, and a
    /// release restores it 2 seconds later through Invoke.
    /// </summary>
    private void OnHandDrag(GameObject go, bool state)
    {
        if (state)
        {
            this.m_autoScroller.HandSSet = true;
        }
        else
        {
            base.Invoke("setSecHandSet", 2f);
        }
    }

    private void setSecHandSet()
    {
        this.m_autoScroller.HandSSet = false;
    }

    /// <summary>
    /// Returns the URLs seen before but absent from the current pictures. Example: seen {A,B}, new
    /// {B,C} gives [A] with blRealAddSome true; seen {A,B}, new {} gives [A,B] with nothing added.
    /// </summary>
    private List<string> DeleteDuplicatePic()
    {
        int k = 0;
        List<string> realAry = new List<string>();
        if (this.mData != null)
        {
            for (k = 0; k < this.mData.Count; k++)
            {
                com.tencent.tplay.data.CNewsData oneNewsData = (com.tencent.tplay.data.CNewsData)this.mData[k];
                if (com.tencent.tplay.comm.NewsConfiger.isType(oneNewsData.sTypeId, com.tencent.tplay.comm.NewsConfiger.TYPE_PIC))
                {
                    if (oneNewsData.sImgUrl.Equals(string.Empty))
                    {
                        continue;
                    }
                    realAry.Add(oneNewsData.sImgUrl);
                }
            }
        }
        List<string> lstChange = new List<string>();
        bool blRealAddSome = false;
        for (k = 0; k < aryHasBeenSeen.Count; k++)
        {
            if (!realAry.Contains(aryHasBeenSeen[k]))
            {
                lstChange.Add(aryHasBeenSeen[k]);
            }
        }
        for (k = 0; k < realAry.Count; k++)
        {
            if (!aryHasBeenSeen.Contains(realAry[k]))
            {
                blRealAddSome = true;
                break;
            }
        }
        // Every previously seen picture is leaving and none is arriving, so the strip is about to
        // be emptied.
        if (((aryHasBeenSeen.Count == lstChange.Count) && !blRealAddSome) && (aryHasBeenSeen.Count > 0))
        {
            com.tencent.tplay.ui.CNews _parent = NGUITools.FindInParents<com.tencent.tplay.ui.CNews>(gameObject);
            if (_parent != null)
            {
                _parent.stopImageScrollShow();
            }
        }
        return lstChange; //需要删除的图片
    }

    private void DoDelete(List<string> lstRemove)
    {
        for (int i =0;i<lstRemove.Count;i++)
        {
            DeleteItem(lstRemove[i]);
        }
    }

    /// <summary>
    /// Removes every active content item whose image URL matches; Unity's Destroy is deferred to
    /// the end of the frame, so childCount does not shift during the loop.
    /// </summary>
    private bool DeleteItem(string strURL)
    {
        for (int i = 0; i < m_GridContent.transform.childCount; i++)
        {
            GameObject go = m_GridContent.transform.GetChild(i).gameObject;
            if (go.activeSelf)
            {
                UIItem item = go.GetComponent<UIItem>();
                if (item != null)
                {
                    if (item.GetImgUrl ( ) == strURL)
                    {
                        if (DeleteGo (go))
                        {
                            continue;
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Clears the item's URL from both lists, its texture from mTextureList, and its linked index
    /// object from m_lstIndex, then destroys the item and repositions both grids.
    /// </summary>
    private bool DeleteGo(GameObject go)
    { 
	    UIItem item = go.GetComponent<UIItem>();
        if (item != null)
        {
            aryHasSuccUrl.Remove(item.GetImgUrl());
            aryHasBeenSeen.Remove(item.GetImgUrl());
        }

	    //Texture
	    Transform texchild = go.transform.Find("Texture");
	    if (texchild != null)
	    {
		    UITexture nguiTex = texchild.gameObject.GetComponent<UITexture>();
		    if (nguiTex != null)
		    {
                mTextureList.Remove(nguiTex);
		    }
	    }

	    //Index
        GameObject goIndex = (null==item)?null:item.GetIndexGO();
	    if (goIndex!=null)
	    {
		    GameObject.Destroy(goIndex);
	    }

	    // goIndex can still be queried here because the Destroy above only takes effect at the end
	    // of the frame.
	    UIItem itemIndex = (null==goIndex)?null:goIndex.GetComponent<UIItem>();
	    if (itemIndex!=null)
	    {
		    m_lstIndex.Remove(itemIndex);
	    }

        Destroy (go);

        m_GridContent.repositionNow = true;
        m_GridIndex.repositionNow = true;

        return true;
    }

    private void OnLoadPicSucc(string strURL, Texture2D goTex)
    {
        //图片已经加载成功过
        if (isUrlLoadSucc(strURL))
        {
            return;
        }

        if (m_lstToDelete.Contains(strURL))
        {
            return;
        }

        aryHasSuccUrl.Add(strURL);
        if (this.m_labTips != null)
        {
            this.m_labTips.gameObject.SetActive(false);
        }

        //new img
        GameObject goImg = NGUITools.AddChild(m_GridContent.transform.gameObject, ImgaeTemplateObj);
        NGUITools.SetActive(goImg, true);

        Transform child = goImg.transform.Find("Texture");
        if (child != null)
        {
            UITexture t = child.gameObject.GetComponent<UITexture>();
            t.mainTexture = goTex;
            // Sizes the UITexture from the image's width and height through the loader.
            imgLoader.setImageSize(ref t, goTex.width, goTex.height);
            mTextureList.Add(t);
            goTex = null;
        }
        else
        {
            com.tencent.tplay.comm.Logger.d("child is null");
        }

        goImg.transform.parent = this.m_GridContent.transform;

        UIItem item = goImg.GetComponent<UIItem>();
        if (item != null)
        {
            item.name = (this.m_iContentNum + 1).ToString();
            String strUrl = String.Empty;
            // Detail URL comes from the record showData stored; it stays empty if the record was
            // dropped by a failed load.
            if (_dictdata.ContainsKey(strURL.GetHashCode()))
            {
                strUrl = _dictdata[strURL.GetHashCode()].sDetailUrl;
            }
            item.SetUrl(strUrl);
            item.SetImgUrl(strURL);
            this.m_iContentNum++;
            UIEventListener.Get(item.gameObject).onPress = this.OnHandDrag;
        }

        //new index
        GameObject goIndex = NGUITools.AddChild(m_GridIndex.transform.gameObject, IndexTemplateObj);
        NGUITools.SetActive(goIndex, true);
        goIndex.transform.parent = m_GridIndex.transform;

        UIItem indexItem = goIndex.GetComponent<UIItem>();
        if (indexItem != null)
        {
            indexItem.name = (this.m_iIndexNum + 1).ToString();
            this.m_iIndexNum++;
            m_lstIndex.Add (indexItem);

	        // Linking the index object to the content item lets DeleteGo remove both together.
	        if (null!=goImg.GetComponent<UIItem>())
	        {
		        goImg.GetComponent<UIItem>().SetIndexGO(goIndex);
	        }
        }

        m_GridContent.repositionNow = true;
        m_GridIndex.repositionNow = true;
    }

    /// <summary>
    /// Forgets the news record for a URL that failed to load; the next showData pass adds it back.
    /// </summary>
    private void OnLoadPicFailed(string strURL, Texture2D goTex)
    {
        if (_dictdata.ContainsKey(strURL.GetHashCode()))
        {
            _dictdata.Remove(strURL.GetHashCode());
        }
        goTex = null;
    }

    /// <summary>
    /// Unhooks and destroys the loader, then destroys each remaining texture object and the URL
    /// records.
    /// </summary>
    private void OnDestroy()
    {
        ImgaeTemplateObj = null;
        IndexTemplateObj = null;//清引用
        if (imgLoader != null)
        {
            imgLoader.OnFailCallBackWithTex -= OnLoadPicFailed;
            imgLoader.OnSuccCallBackWithTex -= OnLoadPicSucc;
            Destroy(imgLoader.gameObject);
            imgLoader = null;
        }

	    // The count is taken up front and index 0 is always removed, so the list ends empty.
	    int number = this.mTextureList.Count ; 
	    for(int i = 0 ; i < number ; i++ )
	    {
		    UITexture texture = mTextureList[ 0 ] ;
		    mTextureList.Remove ( texture );
		    if ( texture != null )
		    {
			    Destroy ( texture.gameObject );
		    }
		    texture = null ;
	    }

        _dictdata.Clear();
        _dictdata = null;
    }

    /// <summary>
    /// Lights the index item whose name equals the centered content item's name. Example: centered
    /// "3" enables index "3" and disables the rest; a non-numeric name parses to 0, matches no
    /// index item, and disables all of them.
    /// </summary>
    private void OnDragFinish()
    {
        GameObject go = centercomponent.centeredObject;
        if (m_lstIndex!= null && m_lstIndex.Count > 0)
        {
            int iKey = -1;
            if (null != go && go.name != "item")
            {
                int.TryParse(go.name, out iKey);
            }
            else
            {
                return;
            }
            for (int i = 0; i < m_lstIndex.Count; i++)
            {
                if(m_lstIndex[i].name.Equals(iKey.ToString()))
                {
                    m_lstIndex[i].EnablePic(true);
                }
                else
                {
                    m_lstIndex[i].EnablePic(false);
                }
                
            }
            
        }
    }

    /// <summary>
    /// Uses the inactive child of each grid as its template; continue does not end the loop, so if
    /// several are inactive the last one is kept.
    /// </summary>
    private void FindTemplateObj()
    {
        if (this.ImgaeTemplateObj == null)
        {
	            Transform tt = this.m_GridContent.transform;
	            for (int i = 0; i < tt.childCount; i++)
	            {
		            Transform goo = tt.GetChild(i);
		            if (!NGUITools.GetActive(goo.gameObject))
		            {
			            ImgaeTemplateObj = goo.gameObject;
			            continue;
		            }
	            }
        }

        if (this.IndexTemplateObj == null)
        {
            Transform tt = this.m_GridIndex.transform;
            for (int i = 0; i < tt.childCount; i++)
            {
                Transform goo = tt.GetChild(i);
                if (!NGUITools.GetActive(goo.gameObject))
                {
                    IndexTemplateObj = goo.gameObject;
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Returns the live list itself, so callers see later additions and removals.
    /// </summary>
    public List<UIItem> getLst()
    {
        return m_lstIndex;
    }

    private void Update()
    {
        if (blNeedFresh && isInit)
        {
            blNeedFresh = false;
            showData();
        }

        // Runs once per showData pass: when downloadTotalCnt matches the requests made, the parent
        // is told to stop the scroll show.
        if (this.m_nLoadNumber > 0 && this.m_nLoadNumber == imgLoader.downloadTotalCnt() && (!this.m_bCalledNews) && this.m_bCallShowData)
        {
            this.m_bCalledNews = true;
            com.tencent.tplay.ui.CNews _parent = NGUITools.FindInParents<com.tencent.tplay.ui.CNews>(base.gameObject);
            if (_parent != null)
            {
                _parent.stopImageScrollShow();
            }
        }
    }

    /// <summary>
    /// Keeps the list only if it holds at least one picture entry; otherwise mData keeps the
    /// previous list and the parent is told to stop the scroll show.
    /// </summary>
    public void setData(ArrayList tdata)
    {
        bool blNeedShow = false;
        for (int i = 0; i < tdata.Count; i++)
        {
            com.tencent.tplay.data.CNewsData oneNewsData = (com.tencent.tplay.data.CNewsData)tdata[i];
            if (!com.tencent.tplay.comm.NewsConfiger.isType(oneNewsData.sTypeId, com.tencent.tplay.comm.NewsConfiger.TYPE_PIC))
            {
                continue;
            }
            else
            {
                blNeedShow = true;
                break;
            }
        }

        if (blNeedShow)
        {
            blNeedFresh = true;
            mData = tdata;
        }
        else
        {
            com.tencent.tplay.ui.CNews _parent = NGUITools.FindInParents<com.tencent.tplay.ui.CNews>(base.gameObject);
            if (_parent != null)
            {
                _parent.stopImageScrollShow();
            }
        }
    }

    /// <summary>
    /// Moves the scroll panel back to the origin and zeroes its clip offset.
    /// </summary>
    private void ResetPosition()
    {
        this.m_panelScroll.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.m_panelScroll.clipOffset = new Vector2(0f, 0f);
    }
    

    /// <summary>
    /// The order matters: the pending loader work and its count are reset before new requests,
    /// templates are found before any item can be cloned, and removals run before the null check so
    /// they happen even without data.
    /// </summary>
    public void showData()
    {
	    this.m_nLoadNumber = 0 ;
	    imgLoader.BreakCoroutine();
        imgLoader.resetnumber();
        this.FindTemplateObj();
        this.m_lstToDelete = this.DeleteDuplicatePic();
        this.DoDelete(this.m_lstToDelete);
        if (null == this.mData)
        {
            return;
        }

        for (int i = 0; i < mData.Count; i++)
        {
            com.tencent.tplay.data.CNewsData oneNewsData = (com.tencent.tplay.data.CNewsData)mData[i];

            if (!com.tencent.tplay.comm.NewsConfiger.isType(oneNewsData.sTypeId, com.tencent.tplay.comm.NewsConfiger.TYPE_PIC))
            {
                continue;
            }
            if (oneNewsData.sImgUrl.Equals(string.Empty))
            {
                continue;
            }
            // Newest record wins when the same URL appears more than once.
            if (!_dictdata.ContainsKey(oneNewsData.sImgUrl.GetHashCode()))
            {
                _dictdata.Add(oneNewsData.sImgUrl.GetHashCode(), oneNewsData);
            }
            else
            {
                _dictdata[oneNewsData.sImgUrl.GetHashCode()] = oneNewsData;
            }
            if (!aryHasBeenSeen.Contains(oneNewsData.sImgUrl))
            {
                aryHasBeenSeen.Add(oneNewsData.sImgUrl);
            }

            // Only URLs without an item are requested, and each request is counted for the
            // completion check in Update.
            if (!isUrlLoadSucc(oneNewsData.sImgUrl))
            {
                ++this.m_nLoadNumber;
                Texture2D defaultTexture = null;
                imgLoader.SetAsyncImageAll(oneNewsData.sImgUrl, defaultTexture);
            }
        }

        this.m_autoScroller.enabled = (true);
        // Syncs the index highlight with whichever item is centered now.
        if (this.m_lstIndex.Count > 0)
        {
            this.OnDragFinish();
        }

        m_bCallShowData = true;
    }

    /// <summary>
    /// Coroutine that waits m_fEnableSec seconds and then activates both grids.
    /// </summary>
    private IEnumerator EnableObj()
    {
        yield return new WaitForSeconds(this.m_fEnableSec);
        this.m_GridIndex.gameObject.SetActive(true);
        this.m_GridContent.gameObject.SetActive(true);
        yield break;
    }
}

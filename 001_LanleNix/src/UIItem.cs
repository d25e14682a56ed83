/*
 * Holds one list entry's widgets: two indicator sprites that EnablePic switches, title and content
 * labels, a content sprite, and a link URL that a click posts as an OnTplayOpenUrl notification.
 */
using UnityEngine;

public class UIItem : MonoBehaviour {

    private GameObject m_indexGO;
    public UISprite m_sprInactive;
    public UISprite m_sprActive;

    public UISprite m_sprItemContent;

    public UILabel m_labItemTitle;
    public UILabel m_labItemContent;


    private string m_strUrl = string.Empty;

    private string m_strImgURL = string.Empty;


    
    public void SetIndexGO(GameObject go)
    {
        m_indexGO = go;
    }
    public GameObject GetIndexGO()
    {
        return m_indexGO;
    }

    void FindRes(string strResName)
    {

    }

    /// <summary>
    /// True shows the active sprite and hides the inactive one, and false does the reverse; if
    /// either sprite is unassigned, nothing changes.
    /// </summary>
    public void EnablePic(bool bTog)
    {
        if (bTog)
        {
            if (null != m_sprInactive && null != m_sprActive)
            {
                m_sprActive.gameObject.SetActive(true);

                m_sprInactive.gameObject.SetActive(false);
            }
        }
        else
        {
            if (null != m_sprInactive && null != m_sprActive)
            {
                m_sprActive.gameObject.SetActive(false);
                m_sprInactive.gameObject.SetActive(true);
            }           
        }
    }

	// Use this for initialization
	void Start () {
	
	}


    void OnClick()
    {
        // An empty URL posts nothing; the click is logged either way.
        if (!m_strUrl.Equals(string.Empty))
        {           
            com.tencent.tplay.comm.NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayOpenUrl", m_strUrl);
        }

        com.tencent.tplay.comm.Logger.d("clicked:" + m_strUrl);      
    }



    public void SetUrl(string str)
    {
        m_strUrl = str;
    }

    public string GetUrl()
    {
        return m_strUrl;
    }


    public void SetImgUrl(string str)
    {
        m_strImgURL = str;
    }

    public string GetImgUrl()
    {
        return m_strImgURL;
    }

    /// <summary>
    /// These setters write straight to their fields, and none of them checks for null.
    /// </summary>
    public void setLabelTitle(string strText)
    {
        m_labItemTitle.text = strText;
    }

    public void setLabelContent(string strText)
    {
        m_labItemContent.text = strText;
    }

    public void setItemSprName(string strName)
    {
        m_sprItemContent.spriteName = strName;
    }
}

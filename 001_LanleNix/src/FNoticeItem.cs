/*
 * Opens the HUD notice panel from a notice entry's detail button, first instantiating NoticePrefab
 * under the UI root when FFrontEndHUD has no notice panel.
 */
using UnityEngine;
using protocol;

public class FNoticeItem : MonoBehaviour
{
    public GameObject NoticePrefab;
    private UILabel txtInfo;
    public string NoticePrefabName = "NoticePanel";

    void Awake()
    {
        txtInfo = transform.FindChild("TxtInfo").GetComponent<UILabel>();
    }

    void Start()
    {
    }

    public void setItemInfo(int index)
    {
    }

    public void BtnDetailClicked()
    { 
        FFrontEndHUD HUD = FFrontEndHUD.Instance;
        if (null == HUD.noticePanel)
        {
            LoadNoticePanel();
        }
        // Read again after loading; if HUD.noticePanel is still null, or TxtInfo wasn't found in
        // Awake, no panel is shown.
        FNoticePanel noticePanel = HUD.noticePanel;
        if (null != noticePanel && null !=txtInfo)
        {
            noticePanel.ShowPanel();
        }       
    }

    private void LoadNoticePanel()
    {
        if (NoticePrefab != null)
        {

            GameObject uiObject = Instantiate(NoticePrefab);
            // Parented at the root with zero local position and unit scale.
            uiObject.transform.parent = transform.root;
            uiObject.name = NoticePrefabName;
            uiObject.transform.localPosition = new Vector3(0, 0, 0);
            uiObject.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}

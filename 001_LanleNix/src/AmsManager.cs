/*
 * Decides whether the login announcement uses the legacy active panel or AmsGongGaoMgr. Instance
 * is set only by InstanceInit and cleared on destroy.
 */
using UnityEngine;
using com.tencent.tplay;
using tdrStruct;

public class AmsManager : MonoBehaviour
{
    public static bool isUseNewGongGao = true;
    public static bool isUseNewNoticePanel = true;
    
    private static AmsManager mInstance;
    public static AmsManager Instance
    {
        get
        {
            return mInstance;
        }
    }
    private bool isInit = false;

    void Start()
    {
      
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public void InstanceInit()
    {
        mInstance = this;
    }

    public void ShowGongGaoDialog()
    {
        // No announcement is shown while isAppleReview is set.
        if (FGlobalMiscData.Instance.isAppleReview)
        {
            return;
        }

        if (!isUseNewGongGao)
        {
           FFrontEndHUD.Instance.ActivePanel.ShowPanel(true);
        }
        else
            AmsGongGaoMgr.Instance.ShowGongGaoPanel();
    }
}

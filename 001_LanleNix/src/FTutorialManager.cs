/*
 * Tracks whether any tutorial is running and starts new asynchronous tutorials. Awake stores the
 * component in a static field, so Instance is null until one has awoken and points at the most
 * recently awoken one after that. IsIntutorial combines UI state, a global status and the
 * inTutorialPhase field, which phases such as FTutorialPKWatch reset to NULL when they end.
 * CreateTutorial instantiates a configured prefab and hands the tutorial type to its
 * FTutorialAsyn.
 */
using UnityEngine;

public class FTutorialManager : MonoBehaviour 
{
    private static FTutorialManager mInstance;

    public static FTutorialManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    //当前游戏自动引导情况
    public InTutorialPhase inTutorialPhase;

    void Awake()
    {
        mInstance = this;
    }

	// Use this for initialization
	void Start () 
    {
	
	}

    //是否正在新手引导中
    public bool IsIntutorial()
    {
        // The checks run in this order and return true on the first hit: active mask panel, global
        // status, this manager's phase field, then any active arrow under the UI camera.
        GameObject uiTutorialPrefab = GameObject.Find("UI Root/_UICamera/UITutorialLouKong");
        if (uiTutorialPrefab != null && uiTutorialPrefab.activeSelf)
        {
            return true;
        }

        if (FGlobalMiscData.TutorialStatus == TutorialStatus.PROCESSING) //可能是成长线教学，也可能是势力同化
        {
            return true;
        }
        if (inTutorialPhase != InTutorialPhase.NULL)
        {
            return true;
        }

        GameObject goUI = GameObject.Find("UI Root/_UICamera");
        FTutorialUIArrow[] arrow = goUI.GetComponentsInChildren<FTutorialUIArrow>();
        for (int i = 0; i < arrow.Length; ++i)
        {
            if (arrow[i] != null && arrow[i].gameObject.activeInHierarchy)
            {
                return true;
            }
        }

        return false;
    }

    //创建新手引导的Asyn对象
    public bool CreateTutorial(FTutorialType tutorialType)
    {
        if (tutorialType == FTutorialType.None)
        {
            return false;
        }

        // The prefab path comes from configuration, and a failure in the load, the instantiate or
        // the component lookup returns false.
        string szPrefab = FDefaultValues.Instance.GetString("DefaultTutorialPrefabAsyn");

        FLoadReq _req = FResourceMgr.CreateLoadReq(szPrefab, ELoadResType.Default);
        FResourceMgr.Instance.Load(_req);
        if (_req != null && _req.asset != null)
        {
            GameObject go = Instantiate(_req.asset) as GameObject;
            if (go != null)
            {
                go.name = "TutorialAsyn";
                FTutorialAsyn tutorialAsyn = go.GetComponent<FTutorialAsyn>();
                if (tutorialAsyn != null)
                {
                    tutorialAsyn.StartTutorial(tutorialType);
                    return true;
                }
            }
        }

        return false;
    }

}

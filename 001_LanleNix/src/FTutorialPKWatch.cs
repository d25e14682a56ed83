/*
 * Runs a one-step tutorial that shows a single panel and finishes when the player clicks it. Start
 * calls the base setup, then Tutoriral_Ready finds the front-end HUD and prepares the base class's
 * mask panel and assistant dialog in a hidden state. Without a HUD the tutorial ends at once.
 * Tutorial_TipsStart instantiates the panel with OnClickPkWatchPanel as its callback, which leads
 * to Tutorial_end. Ending restores the base-class widgets, hides the mask, sets
 * IsTutorialPKWatchUnlock and clears the manager's inTutorialPhase, so IsIntutorial stops
 * reporting this tutorial.
 */
using System;
using UnityEngine;

/// <summary>
/// 教练训练基础篇引导
/// </summary>
public class FTutorialPKWatch : FTutorialPhase {
    /// <summary>
    /// 总引导提示ID
    /// </summary>
    enum TutorialTipsID
    {
        ID_Start = 401023,  //初始化和标题
    }

    
    enum usagePhase
    {
        PHASE_START = 0, //引导开始状态
        PHASE_end,
    };

    usagePhase mCurrentPhase;

    FUITutorialPKWatch pkWatchPanel;
    FFrontEndHUD mFrontEndHUD;  //前端主界面
    
    public FTutorialPKWatch()
    {
        
    }

    //---------------方法------------------------------------------
    public override void Start(GameObject gameLevelPrefab, FTutorialAsyn tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);

        //准备工作
        Tutoriral_Ready();
        // Tutoriral_Ready has already ended the tutorial when no HUD was found, so the panel must
        // not be shown.
        if (mFrontEndHUD == null)
        {
            return;
        }

        Tutorial_TipsStart();
    }

    void Tutoriral_Ready()
    {
        if (mFrontEndHUD == null)
        {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }
        // 如果没有前端界面，发生错误，跳出引导
        if (mFrontEndHUD == null)
        {
            Tutorial_ErrorClose();
            return;
        }        

        // 创建引导遮罩面板
        if (mMaskPanel == null)
        {
            // The mask and dialog are parented to the UI camera and then reset to an empty mask
            // and a closed dialog, so nothing is shown before the panel appears.
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }

        // 创建引导助手对话框
        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject);
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
    }

    //新手引导开始
    void Tutorial_TipsStart()
    {
        ShowTipsPanel();        

        mCurrentPhase = usagePhase.PHASE_START;
    }
    
    /// <summary>
    /// 显示动画面板，点击面板继续
    /// </summary>
    void ShowTipsPanel()
    {
        // The prefab path is looked up by key and loaded through Resources. A null instance ends
        // the tutorial instead of leaving it half-started.
        GameObject tempGO = UnityEngine.Object.Instantiate(Resources.Load(FDefaultValues.Instance.GetString("UITutorialPKWatch"))) as GameObject;
        if (tempGO == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        // Assigning the parent keeps the world transform, so position, scale and rotation are then
        // reset to put the panel at the loader's origin.
        tempGO.transform.parent = FFrontEndUILoader.Instance.gameObject.transform;
        tempGO.transform.localPosition = Vector3.zero;
        tempGO.transform.localScale = Vector3.one;
        tempGO.transform.localRotation = Quaternion.identity;

        pkWatchPanel = tempGO.GetComponent<FUITutorialPKWatch>();
        if (pkWatchPanel)
        {
            pkWatchPanel.Show(new FUITutorialPKWatch.VoidDelegate(OnClickPkWatchPanel));            
        }        
    }

    //点击教练训练面板
    void OnClickPkWatchPanel()
    {
        Tutorial_end();
    }

    //初始化面板
    void ResetUIPanelWidget()
    {
        RestoreUIWidget();

        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }

        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
    }

    //引导结束
    void Tutorial_end()
    {
        //复原界面元素
        ResetUIPanelWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        
        mCurrentPhase = usagePhase.PHASE_end;
        // Setting this global flag and clearing the manager's phase record completion. Ending
        // through Tutorial_ErrorClose takes the same path, so the flag is set then too.
        FGlobalMiscData.Instance.IsTutorialPKWatchUnlock = true;
        if (FTutorialManager.Instance)
        {
            FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.NULL;
        }
    }

    // 发生意外，跳出引导
    void Tutorial_ErrorClose()
    {
        Tutorial_end();
    }
}

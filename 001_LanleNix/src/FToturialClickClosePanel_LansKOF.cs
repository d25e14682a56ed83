/*
 * Awake publishes the panel to FFrontEndHUD.Instance and OnDestroy removes it. OnClickClose hides
 * the panel, then invokes ClickCloseCallBack once and resets it to null, so a repeated click runs
 * nothing.
 */
using UnityEngine;
using System;

public class FToturialClickClosePanel_LansKOF : MonoBehaviour
{
    public System.Action ClickCloseCallBack = null;

    void Awake()
    {
        if (null != FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.ToturialClickClosePanelLansKOF = this;
        }
    }

    void OnDestroy()
    {
        if (null != FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.ToturialClickClosePanelLansKOF = null;
        }
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
        if (null != ClickCloseCallBack)
        {
            ClickCloseCallBack();
            ClickCloseCallBack = null;
        }
    }
}

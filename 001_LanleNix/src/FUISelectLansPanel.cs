/*
 * Lets the player switch between the pawns listed in FPVPManger.Instance.tokenSoldier. Start
 * builds avaliableLansList and the head icons, and RefreshChosenEffect moves the highlight onto
 * the icon of the pawn the player controls. The five click handlers send a switch request for
 * slots 0 to 4 and then hide the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class FUISelectLansPanel : MonoBehaviour
{
    public Transform[] itemList;
    public UITexture[] headIconList;
    public UILabel[] lansquenetNameList;
    public UISprite chosenEffect;

    /// <summary>
    /// GIDs of the entries whose lansquenet data was found, in server order. Indices here are the
    /// slot numbers the click handlers use.
    /// </summary>
    List<int> avaliableLansList = new List<int>();
    /// <summary>
    /// Index into avaliableLansList of the pawn last seen as controlled; starts at 0.
    /// </summary>
    int curChosenIndex = 0;

    void Start()
    {
        InitLansList();
    }

    void InitLansList()
    {
        List<protocol.LansOptKOFBrief> serverLanList = FPVPManger.Instance.tokenSoldier;
        for (int i = 0; i < serverLanList.Count; i++)
        {
            // The icon goes to slot i, the position in the server list, while avaliableLansList
            // only grows for entries whose data was found.
            FTempLansquenetData lansData = FPVPManger.Instance.findLansData(serverLanList[i].iLansID);
            if (lansData != null)
            {
                SetLansIcon(i,lansData.resId);
                avaliableLansList.Add(lansData.lansquenetGID);
            }
        }
    }

    void SetLansIcon(int lansIndex,int resId)
    {
        // Indices outside headIconList log an error and skip the icon. The name is only set when
        // the name array is long enough and the slot is non-null.
        if (lansIndex < 0 || lansIndex >= headIconList.Length)
        {
            FDebug.LogError("InitLanquenetInfo failed! lansIndex=" + lansIndex+",resId="+resId);
            return;
        }
        tdrStruct.ResLansquenetBase lansBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resId);
        if (lansBase == null)
        {
            FDebug.LogError("lansBase is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem, lansId=" + resId);
            return;
        }
        FUICommon.LoadUITexture(lansBase.szBodyPath, headIconList[lansIndex]);
        if (lansIndex < lansquenetNameList.Length)
        {
            if (lansquenetNameList[lansIndex] != null)
            {
                lansquenetNameList[lansIndex].text = lansBase.szDisplayName;
            }
        }
    }

    public void RefreshChosenEffect()
    {
        FPlayerController fpc = FPlayerController.Instance;
        if (fpc != null)
        {
            FLansquenetPawn playerPawn = fpc.MyPawn as FLansquenetPawn;
            if (playerPawn != null)
            {
                // If the controlled pawn's GID is not in the list, curChosenIndex keeps its
                // previous value.
                for (int i = 0; i < avaliableLansList.Count; i++ )
                {
                    if (playerPawn.lansquenetGID == avaliableLansList[i])
                    {
                        curChosenIndex = i;
                        break;
                    }
                }
            }
            if (curChosenIndex < headIconList.Length)
            {
                if (chosenEffect != null)
                {
                    // Reparenting puts the highlight under the chosen head icon, and the zero
                    // local position places it at that icon's origin.
                    chosenEffect.transform.parent = headIconList[curChosenIndex].transform;
                    chosenEffect.transform.localPosition = Vector3.zero;
                }
            }
        }
    }

    public void OnClickSwitchLans_1()
    {
        SendSelectLansquenet(0);
    }

    public void OnClickSwitchLans_2()
    {
        SendSelectLansquenet(1);
    }

    public void OnClickSwitchLans_3()
    {
        SendSelectLansquenet(2);
    }

    public void OnClickSwitchLans_4()
    {
        SendSelectLansquenet(3);
    }

    public void OnClickSwitchLans_5()
    {
        SendSelectLansquenet(4);
    }

    void SendSelectLansquenet(int index)
    {
        // An index past the end of the available list logs an error. A request is only sent when
        // the slot differs from curChosenIndex, and the panel closes in every case.
        if (avaliableLansList.Count > index)
        {
            if (curChosenIndex != index)
            {
                FPlayerController.Instance.actionSender.SelectLansquenetPawn(avaliableLansList[index]);
            }
        }
        else
        {
            FDebug.LogError("OnClickSwitchLans, failed, valiableLansList.Count=" + avaliableLansList.Count);
        }
        gameObject.SetActive(false);
    }
}

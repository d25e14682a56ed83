/*
 * Shows one lansquenet in the PVP side list: a head icon, a death mark and an HP slider, all
 * refreshed from the bound pawn in Update. InitLanquenetInfo binds the pawn, and a click asks the
 * server to switch control to it after local checks pass.
 */
using UnityEngine;
using tdrStruct;
using protocol;

public class FUIPVPLansquentInfo : MonoBehaviour
{
    public UITexture HeadIcon;
    public UISprite deathIcon;
    public UISlider HPSlider;
    private FPawn ownerPawn;
    /// <summary>
    /// lastHealth and isDead cache the last shown values, so Update touches widgets only when the
    /// pawn changes.
    /// </summary>
    private int lastHealth;
    private bool isDead; 
    void Awake()
    {
        //教学战.。。解决教学战时Uibutton的鼠标按下bug
        if(FPVPManger.Instance.IsLansquenetKOF())
        {
            UIButtonScale buttonScale = GetComponent<UIButtonScale>();
            if(buttonScale != null)
            {
                buttonScale.enabled = false;
            }
        }
        if (HPSlider != null)
        {
            // The HP slider starts hidden, and Update refreshes it only while it is active.
            HPSlider.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (ownerPawn != null)
        {
            if (HPSlider != null && HPSlider.gameObject.activeSelf && lastHealth != ownerPawn.Health)
            {
                // Health over maxHealth as a float: 300 of 1200 gives 0.25.
                float percentvalue = ownerPawn.Health / (float)ownerPawn.maxHealth;
                HPSlider.value = percentvalue;
                lastHealth = ownerPawn.Health;
            }
            if (isDead != ownerPawn.isDead)
            {
                isDead = ownerPawn.isDead;
                deathIcon.gameObject.SetActive(ownerPawn.isDead);
            }
        }
    }

    public void InitLanquenetInfo(FPawn pawn, int resId, bool onlySetPawn)
    {
        ownerPawn = pawn;
        // With onlySetPawn true, the pawn is rebound and the icon and death mark stay as they are.
        if (!onlySetPawn)
        {
            FUICommon.SetItemIcon(resId, HeadIcon);
            deathIcon.gameObject.SetActive(false);
        }
    }

    public void OnClickLansquenetSkill()
    {
        OnClickSwitchPawn();
    }

    public void OnClickSwitchPawn()
    {
        if(ownerPawn == null)
        {
            FDebug.LogError("OnClickSwitchPawn failed, ownwerPawn is null");
            return;
        }
        // The switch is refused when the pawn is already the controlled one, is inactive, or is
        // not on the local player's side; only then is the request sent.
        if (ownerPawn.GetID() == FPlayerController.Instance.MyPawn.GetID())
        {
            FDebug.LogError("Can't control disable pawn, pawn=" + ownerPawn.GetID() +", PlayerControllerPawnId="+ FPlayerController.Instance.MyPawn.GetID());
            return;
        }
        if (!ownerPawn.gameObject.activeSelf)
        {
            FDebug.LogError("Can't control disable pawn, pawn=" + ownerPawn + ", pawnId="+ownerPawn.GetID());
            return;
        }
        if (!FHUD.IsLocalPlayerFriend(ownerPawn.teamNum))
        {
            FDebug.LogError("OnClickSwitchPawn failed, pawn=" + ownerPawn + ", pawn's teawmNum=" + ownerPawn.teamNum + ", is not local player friend!");
            return;
        }
        FPlayerController.Instance.actionSender.SendSwitchPawnReq(ownerPawn.GetID());
    }
}

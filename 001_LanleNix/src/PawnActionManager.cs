/*
 * Applies scripted actions to a pawn: showing or hiding its weapon or socket objects, tinting the
 * screen through the HUD, standing or crouching, and enabling or disabling AI. Play is the single
 * entry point. It drops every action while free-move mode is on unless the parameter opts in, then
 * dispatches on param.action to one private helper. The helpers read string arguments from
 * param.Parameter, and the HUD reference is captured once at construction.
 */
using UnityEngine;
using System;
using LanleNix;
public class PawnActionManager {
	public enum PlayAction	// 播放方式
	{
		PlayAction_None	= 0,
		PlayAction_HideWeapon,             // 隐藏武器
        PlayAction_ShowWeapon,             // 显示武器   
        PlayAction_HideSocketObject,       // 隐藏绑定点物体
        PlayAction_ShowSocketObject,       // 显示绑定点物体
        PlayAction_FullScreenEffect,       // 全屏特效
        PlayAction_PartScreenEffect,       // 部分屏幕特效
        PlayAction_Stand,                  // 站立    
        PlayAction_Crouch,                 // 下蹲      
        PlayAction_DisableAI,              // 禁用AI
        PlayAction_EnableAI,               // 启用AI
    };

    private enum ScreenPart
    { 
        ScreenPart_Left =0,
        ScreenPart_Right,
        ScreenPart_Center,
        ScreenPart_LeftAndRight,

    }
    /// <summary>
    /// Set only if, at construction, the game is playing and the player controller and its HUD
    /// exist. Otherwise it stays null and full-screen effects do nothing for this instance's
    /// lifetime.
    /// </summary>
    private FHUD myHUD;

    public PawnActionManager()
    {
        if(Application.isPlaying && FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null ){
            myHUD = FPlayerController.Instance.myHUD;
        }
    }

    public void Play(FPawn pawn, PawnActionParameter param)
    {
        if (FGlobalMiscData.Instance.isFreeMoveMode && !param.bUseFreeMode)
        {
            return;
        }

        // PlayAction_None and any unlisted value fall through to default and do nothing.
        switch (param.action)
        {
            case PlayAction.PlayAction_HideWeapon:
                SetActorWeaponVisible(pawn, false);
                break;
            case PlayAction.PlayAction_ShowWeapon:
                SetActorWeaponVisible(pawn, true);
                break;
            case PlayAction.PlayAction_HideSocketObject:
                SetSocketObjectVisible(pawn, false, param.Parameter);
                break;
            case PlayAction.PlayAction_ShowSocketObject:
                SetSocketObjectVisible(pawn, true, param.Parameter);
                break;
            case PlayAction.PlayAction_FullScreenEffect:
                SetScreenEffect(true, param.Parameter);
                break;
            case PlayAction.PlayAction_PartScreenEffect:
                SetScreenEffect(false, param.Parameter);
                break;
            case PlayAction.PlayAction_Stand:
                SetPawnStandUp(pawn, true);
                break;
            case PlayAction.PlayAction_Crouch:
                SetPawnStandUp(pawn, false);
                break;
            case PlayAction.PlayAction_DisableAI:
                SetPawnAIState(pawn, false);
                break;
            case PlayAction.PlayAction_EnableAI:
                SetPawnAIState(pawn, true);
                break;
            default:
                break;
        }
	}

    /// <summary>
    /// 显示或者隐藏武器
    /// </summary>
    private void SetActorWeaponVisible(FPawn pawn, bool visible)
    {
        if (pawn == null)
        {
            return;
        }

        if (pawn.weaponManager != null && pawn.weaponManager.currentWeapon != null)
        {
            pawn.weaponManager.currentWeapon.SetWeaponVisible(visible);

            if (visible && pawn.controller != null)
            {
                pawn.controller.CheckWeaponHand(null);
            }
        }
    }

    /// <summary>
    /// 设置挂载点物体的显示与隐藏
    /// </summary>
    private void SetSocketObjectVisible(FPawn pawn, bool visible, string param)
    {
        if (pawn == null || param == null || param.Length <= 0)
        {
            return;
        }

        String[] datas = param.Split(' ');
        Transform socket = null;
        if (datas.Length < 1) 
        {
            return;
        }

        if (datas.Length == 1) 
        {
            int weaponType = int.Parse(param);
            socket = pawn.GetWeponSocketTransform((HoldWeaponType)weaponType);
        }
        
        else//this is a socket id
        {
            int socketId = int.Parse(datas[1]);
            socket = pawn.GetWeponSocketTransformBySocketID(socketId);
        }

        // If the lookup resolves to the pawn's own root transform, nothing is toggled, which keeps
        // the whole pawn's children from being hidden.
        if (socket == pawn.transform) 
        {
            return;
        }
        
        if (socket != null)
        {
            // Only direct children of the socket are switched, not deeper descendants.
            for (int i = 0; i < socket.childCount; ++i)
            {
                Transform child = socket.GetChild(i);
                if (child != null)
                {
                    child.gameObject.SetActive(visible);
                }
            }
        }
    }


    /// <summary>
    /// 设置屏幕特效
    /// </summary>
    private void SetScreenEffect(bool full, string param)
    {
        if (param == null || param.Length <= 0)
        {
            return;
        }

        if (full)
        {
            String[] datas = param.Split(' ');
            if (myHUD != null && datas.Length >= 3)
            {
                Color color = new Color(float.Parse(datas[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(datas[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(datas[2], System.Globalization.CultureInfo.InvariantCulture));

                if (myHUD.lowHealthMenu != null)
                {
                    myHUD.lowHealthMenu.ShowSkillDamageScreen(color);
                }
            }
        }
    }


    /// <summary>
    /// 设置角色站立或者下蹲
    /// </summary>
    private void SetPawnStandUp(FPawn target, bool isStandUp)
    {
        if (target == null) 
        {
            return;
        }

        FController controller = target.GetController();
        if (controller == null) 
        {
            return;
        }


        // A player controller goes through its state machine, and standing turns aiming off before
        // changing state. Any other controller uses its own StandUp or Crouch.
        if (controller is FPlayerController)
        {
            FPlayerController PController = controller as FPlayerController;
            if (isStandUp)
            {
                PController.SetPlayerAiming(false);
                PController.ChangeToState(FPlayerController.EPlayerState.PlayerState_Standing, true);
            }
            else
            {
                PController.ChangeToState(FPlayerController.EPlayerState.PlayerState_Crouching, true);
            }
        }
        else
        {
            if (isStandUp)
            {
                controller.StandUp();
            }
            else
            {
                controller.Crouch();
            }
        }
    }


    /// <summary>
    /// Only pawns whose controller is an FAIController are affected; other pawns are ignored. When
    /// bEnable is omitted, it defaults to disabling.
    /// </summary>
    protected void SetPawnAIState(FPawn pawn, bool bEnable = false)
    {
        if (pawn == null) 
        {
            return;
        }

        if (!(pawn.controller is FAIController)) 
        {
            return;
        }


        FAIController AI = pawn.controller as FAIController;

        if (bEnable)
        {
            AI.EnableAI();
        }
        else
        {
            AI.DisableAI();
        }
    }
}

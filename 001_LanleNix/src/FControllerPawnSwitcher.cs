/*
 * Swaps which controller drives each of two pawns. The two controllers trade current bunkers. Each
 * controller moves to the other pawn's old position and takes that pawn as a child at zero local
 * pose. Each then possesses its new pawn and rebinds its animator. When both pawns share one
 * controller, only that controller moves, and the original pawn is detached in place.
 * AfterPawnControlled then updates the target's health bar and event state. DestroyControlledPawn
 * uses SwitchPawn to give control back to a controller's last pawn before destroying the current
 * one.
 */
using UnityEngine;

public class FControllerPawnSwitcher  {

	public static int SwitchPawn(FPawn origianlPawn,FPawn targetPawn){
        #region real guard
        // Returns -1 when either pawn is null and 0 otherwise; DestroyControlledPawn ignores the
        // result.
        if (origianlPawn == null || targetPawn == null)
        {
            FDebug.LogError("SwitchPawn failed, targetPawn is null");
            return -1;
        }
        #endregion

        // The target is activated rather than rejected, so an inactive pawn can still be
        // reparented and possessed below; the error log is only a notice.
        if (! targetPawn.gameObject.activeSelf)
        {
            targetPawn.gameObject.SetActive(true);
            FDebug.LogError("targetPawn=" + targetPawn + ", is not active, set Active!");
        }

        FController originalController = origianlPawn.controller;
		FController targetController = targetPawn.controller;
        // With one shared controller, targetController becomes null, so the controller is not
        // swapped with itself: it moves to the target pawn and the original pawn is detached
        // further down.
        if (originalController == targetController)
        {
            targetController = null;
        }
        
        // sync bunker
        if( originalController!=null && targetController!=null){
            FBunker originalPawnBunker=null;
            FBunker targetPawnBunker=null;
            if(originalController!=null){
                originalPawnBunker = originalController.GetCurBunker();
            }
            if(targetController!=null){
                targetPawnBunker = targetController.GetCurBunker();
            }
            FDebug.LogForDebug("switch Bunker, originalController="+originalController+",targetController="+targetController+",originalPawnBunker="+originalPawnBunker+",targetPawnBunker="+targetPawnBunker);
            // Example: controller A in bunker X and controller B in bunker Y end with A in Y and B
            // in X, so each bunker stays with the pawn position its controller moves to.
            originalController.SetCurBunker( targetPawnBunker );
            targetController.SetCurBunker( originalPawnBunker );
        }
        
        
		// record pawn trace init
		Vector3 oldbotTrans=origianlPawn.transform.position;
		// Both positions are read before any reparenting, because the moves below place
		// controllers and pawns at each other's old spots.
		Vector3 oldperTrans=targetPawn.transform.position;

        
		// controller move with cap/ bot
		if (null != originalController) {
			// The controller jumps to the target's old position and the target snaps to the
			// controller's origin, so the target keeps its world position but is now a child with
			// zeroed local rotation.
			originalController.transform.position=oldperTrans;
			targetPawn.transform.parent=originalController.transform;
			targetPawn.transform.localPosition=Vector3.zero;
            targetPawn.transform.localEulerAngles = Vector3.zero;
        } 
		if (null != targetController) {
			// Mirrors the step above: the target's controller lands on the original pawn's old
			// spot and adopts that pawn.
			targetController.transform.position=oldbotTrans;
			origianlPawn.transform.parent=targetController.transform;
			origianlPawn.transform.localPosition=Vector3.zero;
            origianlPawn.transform.localEulerAngles = Vector3.zero;
        }

        // relink with original character controll unit
        if ( null==targetController ) // cap which lost controll:
		{

			// With no second controller the original pawn is unparented and put back at its
			// recorded spot; with a null parent, zeroed local angles are its world rotation.
			origianlPawn.transform.parent=null;
			origianlPawn.transform.position=oldbotTrans;
			origianlPawn.transform.localEulerAngles = Vector3.zero;
        }

		// controller repossess another character
		if( null!=targetController ) // is cap :
		{
			targetController.PossessPawn(origianlPawn);
			
			#region  rebind animator
			// unit animate link: rebind controller to the si bot
			Animator anim= origianlPawn.GetComponentInChildren<Animator>();
            targetController.MyAnimator=anim;
			
			
			#endregion
		}
		
		if( null!=originalController ) // is cap :
		{
			originalController.PossessPawn(targetPawn);
            // The original controller only takes the target's animator when the target is an
            // FRefinablePawn; otherwise it keeps its current MyAnimator.
            if (targetPawn is FRefinablePawn)
            {
                Animator anim = targetPawn.GetComponentInChildren<Animator>();
                originalController.MyAnimator = anim;
            }
        }

        //修改玩家控制的对象后，向其他系统触发事件
        AfterPawnControlled(targetPawn);

        return 0;
	}

    // 玩家控制角色之后触发事件
    private static void AfterPawnControlled(FPawn pawn)
    {
        // Checked after possession: a player-controlled pawn fires the async EID_PlayerControlPawn
        // event and hides its enemy health bar; any other living pawn with a health bar shows it.
        if (pawn.controller is FPlayerController)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent((uint)protocol.GameEvent.EID_PlayerControlPawn, pawn, null);
            if (pawn.HealthBar != null)
            {
                pawn.HealthBar.SetEnemyBloodVisible(false);
            }
        }//敌人被玩家控制时
        else if (!pawn.isDead && pawn.HealthBar != null)
        {
            pawn.HealthBar.SetEnemyBloodVisible(true);
        }
    }

	// cap destroy without bot controller
	// cap destroy but bot survive 
	// bot controller contain bot itselft 
	public static void DestroyControlledPawn(FPawn pawn){
		// A null pawn is ignored. A pawn with a controller is first switched back to that
		// controller's lastControlledPawn and then destroyed; without a last pawn it is only
		// logged and left alive.
		if( null==pawn)
			return;
             
		if(null!=pawn.controller ){ // is pawn
			FController con=pawn.controller;
			if( null!=con.lastControlledPawn){
				// Switching first makes the controller possess its previous pawn again, so it does
				// not keep hold of the pawn destroyed on the next line.
				SwitchPawn( pawn,con.lastControlledPawn);
				GameObject.Destroy(pawn.gameObject);
			}else{
				FDebug.LogError("DestroyControlledPawn failed, controller.lastControlledPawn="+con.lastControlledPawn);
			}
		}else if(null!=pawn.controller ){ // is controler
			GameObject.Destroy(pawn.controller.gameObject );
			
		}else{ // onley pawn no controller 
			GameObject.Destroy(pawn.gameObject );
		}
	}
}

/*
 * Trigger that mounts the player camera on a weapon socket of the receiver's pawn. It looks up the
 * socket by holdType and socketID, crouches the singleton player, and snaps and parents the camera
 * to the socket. It then either locks the camera or unlocks and recalculates it. The UI is shown
 * only when the camera is left unlocked.
 */
using UnityEngine;

public class Trigger_MountCamera : TriggerBase
{
    public HoldWeaponType holdType;
    public int socketID;
    public bool lockCamera;

    public override bool OnTrigger (GameObject receiver, GameObject sender)
    {
        FController playerController = receiver.GetComponent<FController>();
        if (null != playerController && null != playerController.MyPawn) {
            Transform parentTransform = playerController.MyPawn.GetSocketTransform(holdType, socketID);
            if (null != FPlayerController.Instance && null != FPlayerController.Instance.CameraObject)
            {
                FPlayerController.Instance.Crouch();
                // Without a socket the camera stays where it is, but locking and the UI event
                // still run.
                if(parentTransform != null){
                    FPlayerController.Instance.CameraObject.transform.position = parentTransform.transform.position;
                    FPlayerController.Instance.CameraObject.transform.rotation = parentTransform.transform.rotation;
                    FPlayerController.Instance.CameraObject.transform.parent = parentTransform;
                }
                 
                if(!lockCamera)
                {
                    FPlayerController.Instance.CameraController.UnlockCamera();
                    FPlayerController.Instance.CameraController.ReCalcCamera();
                }
                else
                {
                    FPlayerController.Instance.CameraController.LockCamera(true);
                }


                FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(!lockCamera), null);
            }
        }
        return true;
    }

    
}

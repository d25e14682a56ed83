/*
 * Vehicle trigger that seats the arriving sender at mountPoint by parenting it there with zero
 * local position and rotation. When the sender is the player and mountPoint carries an FBunker,
 * the player is marked in-vehicle and the camera is reset, moved under the mount and initialised
 * again after ApplyBunker. The player is then forced to crouch, and after delayStartVeihcleTime
 * seconds PassengerGetonVehicle is fired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 乘客上车
public class Trigger_Vehicle_GetonPassengers : Trigger_Vehicle
{
    public GameObject mountPoint;           // 安装位置
    public float delayTime;
    public bool continueMove = false;                      // 乘客上车后车辆是否继续前进
    public float delayStartVeihcleTime = 1.0f;              // 上车后车辆启动时间
    public int vehicleTriggerID = -1;                       // 乘客上车后车辆启动触发器ID

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        base.OnTrigger(wayPoint,sender);

        if (sender != null)
        {
            DelayGetonVehicle(sender, delayTime);
        }

        return true;
    }

    void DelayGetonVehicle(GameObject sender,float delayTime)
    {
        sender.transform.parent = mountPoint.transform;
        sender.transform.localPosition = Vector3.zero;
        sender.transform.localEulerAngles = Vector3.zero;


        // Other passengers are only reparented; no bunker setup and no start notification happen
        // for them.
        if (FPlayerController.Instance.gameObject == sender)
        {
            // 乘客为玩家
            var bunker = mountPoint.GetComponent<FBunker>();
            if (bunker != null)
            {
                FPlayerController.Instance.CameraController.ResetCamera();
                FPlayerController.Instance.isInVehicle = true;
                FPlayerController.Instance.CameraObject.transform.parent = mountPoint.transform;
                FPlayerController.Instance.ApplyBunker(bunker, true, true);
                FPlayerController.Instance.CameraController.InitCamera();
				FPlayerController.Instance.ForceChangeState (FPlayerController.EPlayerState.PlayerState_Crouching);

                StartCoroutine(DelayNotifyStartVehicle(delayStartVeihcleTime));
            }
        }
    }


    IEnumerator DelayNotifyStartVehicle(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // vehicleTriggerID goes as the first event parameter and continueMove as the second, so
        // listeners read them in that order.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.PassengerGetonVehicle, vehicleTriggerID, continueMove);
        yield return null;
    }
}

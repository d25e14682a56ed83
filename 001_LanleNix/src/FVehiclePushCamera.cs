/*
 * Plays a two-stage camera move around the player's vehicle. StartToPushCamera takes control from
 * the camera controller and places the camera on a circle above CameraTarget. Update then swings
 * the camera around that circle until it is behind the vehicle, and slides it in a straight line
 * to a bunker-relative end point while lowering its pitch. When the slide ends, control returns to
 * the camera controller and events stop path finding and show the player UI. Start must run first,
 * because it fetches the vehicle controller and bunker that the setup reads.
 */
using UnityEngine;

/// <summary>
/// 相机后推镜头
/// </summary>
public class FVehiclePushCamera : MonoBehaviour
{
    /// <summary>
    /// Starting value for lastRestDistance, so the first distance check in a stage can never count
    /// as moving away.
    /// </summary>
    private const float MAX_DISTANCE = 65535f;

    /* 镜头在播放时设置为false，播放完设置为true */
    private FCameraController cameraController;

    /* 玩家当前的镜头 */
    private GameObject cameraObject;

    /* 玩家当前视点 */
    private GameObject cameraTarget;

    /* 玩家战斗机控制器 */
    private FPlayerVehicleController playerVehicleController;

    /* 战斗机炮台控制器 */
    private FBunker vehicleBunker;

    /* 中心点 */
    private Vector3 rotatingCenterPoint;
    /* 圆-旋转阶段的半径 */
    private Vector3 rotatingRadius = Vector3.zero;
    /* 旋转结束时摄像机的位置 */
    private Vector3 rotatingEndPoint = Vector3.zero;

    /* 推镜头的向量 */
    private Vector3 pushingVector = Vector3.zero;
    /* 推镜头结束时摄像机的位置 */
    private Vector3 pushingEndPoint = Vector3.zero;
    /* 推镜头怎阶段使用的摄像机旋转角度，与上两个排他使用 */
    private Vector3 pushingEulerAngles = Vector3.zero;


    /* 炮台运镜向量，控制炮台运镜起始位置 */
    private Vector3 bunkerCameraOffset = Vector3.zero;

    /* 镜头运动过程中是否保持飞机的移动 */
    private bool moveVehicle = false;

    /* 运镜是否分为两个阶段 */
    private bool rotatingCameraStage = false;
    private bool pushingCameraStage = false;

    /// <summary>
    /// Once set, Update does nothing until StartToPushCamera runs again.
    /// </summary>
    private bool finishedPushing = false;

    /* 推镜过程中镜头的俯仰角度改变速率 */
    private float pushingPitchChangeRate = 0.0f;

    /* 运镜过程中，处理误差的变量 */
    private float lastRestDistance = 0.0f;
    /// <summary>
    /// Each stage ends when restDistance drops below its error or grows past lastRestDistance,
    /// which catches a camera that passed its target between frames.
    /// </summary>
    private float restDistance = 0.0f;

    /* 初始摄像机朝向与战机朝向的夹角 */
    public float initAngle = 135.0f;
    /* 推镜头结束时相机到战斗机的距离 */
    public float cameraInitDistance = 5.0f;
    /* 推镜头结束时相机的高度差 */
    public float cameraInitHeight = 5.0f;
    /* 旋转阶段的角速度 */
    public float rotationRate = 30f;
    /* 推镜头阶段的速率 */
    public float pushingRate = 0.3f;

    /* 各个阶段结束的条件，用开始时的距离 * 该系数 */
    private float rotatingDistanceError = 0.1f;
    private float pushingDistanceError = 0.1f;

    private void Start()
    {
        playerVehicleController = this.GetComponent<FPlayerVehicleController>();
        vehicleBunker = this.GetComponent<FBunker>();
    }

    private void Update()
    {
        if (finishedPushing)
        {
            return;
        }

        if (rotatingCameraStage)
        {
            // The circle's centre follows the target each frame, so the camera stays on its orbit
            // while the vehicle moves.
            rotatingCenterPoint = cameraTarget.transform.position + Vector3.up * cameraInitHeight;

            // Turns the radius by rotationRate degrees per second in the opposite sense to
            // initAngle; with 135 and 30 the camera comes round behind the vehicle after about 4.5
            // s if the heading does not change.
            Quaternion q = Quaternion.AngleAxis(-rotationRate * Time.deltaTime, Vector3.up);
            rotatingRadius = q * rotatingRadius;
             
            rotatingEndPoint = rotatingCenterPoint - playerVehicleController.transform.forward * cameraInitDistance;

            /* Update camera position & rotation */
            cameraObject.transform.position = rotatingCenterPoint + rotatingRadius;
            cameraObject.transform.rotation = Quaternion.LookRotation(cameraTarget.transform.position - cameraObject.transform.position, Vector3.up);
             
            restDistance = (cameraObject.transform.position - rotatingEndPoint).magnitude;

            // The orbit ends within rotatingDistanceError of the point behind the vehicle, or as
            // soon as the distance to it starts growing.
            if (restDistance < rotatingDistanceError || restDistance > lastRestDistance)
            {
                /* 计算推镜头阶段的终止条件 */
                float moveDistance = playerVehicleController.MoveSpeed * (1.0f / pushingRate);
                // moveDistance is how far the vehicle travels during the push, which lasts 1 /
                // pushingRate seconds: MoveSpeed 3 and rate 0.3 give 10, so initDistance is 15
                // with the default 5. Those numbers give a pushing error of (5 + 15) × 0.5 × 0.3 ×
                // 0.05 = 0.15 and a pitch rate of atan(5/5) / π × 0.3 × 180 = 13.5°/s, which over
                // the 3.33 s push lowers the pitch by 45°, the angle of the height over the
                // distance.
                float initDistance = cameraInitDistance + moveDistance;

                /* 镜头最终停靠的位置 */
                pushingEndPoint = cameraTarget.transform.position + bunkerCameraOffset
                                + (moveVehicle == true ? playerVehicleController.transform.forward * moveDistance : Vector3.zero);

                /* 推镜头阶段的向量 */
                pushingVector = pushingEndPoint - cameraObject.transform.position;
                /* 推镜头的最终误差范围 */
                pushingDistanceError = (cameraInitHeight + initDistance) * 0.5f * pushingRate * 0.05f;

                /* 固定推镜头结束时摄像机的视点，不受位置变化的影响 */
                pushingEulerAngles = cameraObject.transform.eulerAngles;

                /* 计算推镜头过程中镜头俯仰角度的变化量 */
                pushingPitchChangeRate = Mathf.Atan(cameraInitHeight / cameraInitDistance) / Mathf.PI * pushingRate * 180.0f;

                /* 为下一阶段做初始化 */
                restDistance = 0.0f;
                lastRestDistance = MAX_DISTANCE;
                /* 切换阶段 */
                rotatingCameraStage = false;
                pushingCameraStage = true;
                return;
            }

            lastRestDistance = restDistance;
        }

        if (pushingCameraStage)
        {
            // Moves a fixed share of the vector taken at the start of the stage, so the whole
            // vector is covered in 1 / pushingRate seconds whatever the frame rate.
            Vector3 movementVector = pushingVector * pushingRate * Time.deltaTime;
            cameraObject.transform.position += movementVector;

            /* 调整视点 */
            pushingEulerAngles.x -= pushingPitchChangeRate * Time.deltaTime;
            
            // Only the pitch changes during the push; yaw and roll keep the values taken when the
            // orbit ended.
            cameraObject.transform.eulerAngles = pushingEulerAngles;
            
            restDistance = (cameraObject.transform.position - pushingEndPoint).magnitude;
            if (restDistance < pushingDistanceError || restDistance > lastRestDistance)
            {
                pushingCameraStage = false;
                finishedPushing = true;
                cameraController.IsControlling = true;
                // Path finding is stopped synchronously, while the event that shows the UI is
                // queued asynchronously.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_STOP_FINDPATH_EVENT, null, null);
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true), null);
                return;
            }

            lastRestDistance = restDistance;
        }

    }

    public void StartToPushCamera(FPlayerController playerController, bool moveVehicle)
    {
        // Returns without changing anything when there is no camera to drive.
        if (playerController == null 
            || playerController.CameraController == null
            || playerController.CameraController.CameraObject == null)
        {
            return;
        }

        this.moveVehicle = moveVehicle;
        /* 记录镜头信息 */
        cameraController = playerController.CameraController;
        cameraController.IsControlling = false;
        // The orbit target is looked up by object name each time a push starts.
        cameraTarget = GameObject.Find("CameraTarget");

        rotatingCenterPoint = cameraTarget.transform.position + Vector3.up * cameraInitHeight;
        // The starting radius points cameraInitDistance behind the vehicle and is then turned
        // initAngle degrees about the vertical axis.
        rotatingRadius = playerVehicleController.transform.forward * (-cameraInitDistance);

        /* 角度为初始状态的轨道与行程夹角，逆时针 */
        Quaternion q = Quaternion.AngleAxis(initAngle, Vector3.up);
        rotatingRadius = q * rotatingRadius;

        rotatingEndPoint = rotatingCenterPoint - playerVehicleController.transform.forward * cameraInitDistance;

        /* Update camera position & rotation */
        cameraObject = cameraController.CameraObject;
        cameraObject.transform.position = rotatingCenterPoint + rotatingRadius;
        cameraObject.transform.rotation = Quaternion.LookRotation(cameraTarget.transform.position - cameraObject.transform.position, Vector3.up);

        // End-point offset built from the bunker's camera settings: back along forward, up along
        // up and sideways along right.
        bunkerCameraOffset = playerVehicleController.transform.forward * (-vehicleBunker.CameraDistanceOffset)
                                + playerVehicleController.transform.up * vehicleBunker.CameraVerticalOffset
                                + playerVehicleController.transform.right * vehicleBunker.GetCameraHorizontalOffset();

        /* 为下一阶段做初始化 */
        restDistance = 0.0f;
        lastRestDistance = MAX_DISTANCE;
        /* 开启推镜阶段 */
        finishedPushing = false;
        // Update begins the orbit on the next frame.
        rotatingCameraStage = true;
    }
}

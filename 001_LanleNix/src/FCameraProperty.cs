/*
 * Inspector-only camera framing values: follow distance, horizontal and vertical offsets, pitch
 * offset and limits, and yaw limits defaulting to a full turn.
 */
using UnityEngine;
using protocol;



public class FCameraProperty : MonoBehaviour {
    public float CameraDistanceOffset;//摄像机离物体的距离
    public float CameraHorizontalOffset;//摄像机离物体的水平距离
    public float CameraVerticalOffset;//摄像机离物体的垂直距离
    public float CameraPitchOffset;//摄像机高度偏移量
    public float MaxPitch;//俯视最大角度
    public float MinPitch;//俯视最小角度
    public float MinYaw = -180.0f;//水平视角最小角度
    public float MaxYaw = 180.0f;//水平视角最大角度
}

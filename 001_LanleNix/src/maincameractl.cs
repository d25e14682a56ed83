/*
 * Camera reply kinds FullScreen 1 and LeftScreen 2, and a callback taking one.
 */
using UnityEngine;

public enum CameraReplyType
{
    FullScreen = 1,
    LeftScreen = 2,
};

public delegate void CameraReply(CameraReplyType type);

/*
 * Logs the object's world position once per frame from the Unity callback chosen by updateType;
 * UPDATE_TYPE_NONE logs nothing.
 */
using UnityEngine;

public class FPositionLogger : MonoBehaviour
{

    public enum UpdateType
    {
        UPDATE_TYPE_UPDATE = 0,
        UPDATE_TYPE_LATEUPDATE = 1,
        UPDATE_TYPE_FIXEDUPDATE = 2,
        UPDATE_TYPE_NONE = 3,
    }

    public UpdateType updateType = UpdateType.UPDATE_TYPE_LATEUPDATE;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (updateType == UpdateType.UPDATE_TYPE_UPDATE)
        {
            PrintLog();
        }
    }

    void LateUpdate()
    {
        if (updateType == UpdateType.UPDATE_TYPE_LATEUPDATE)
        {
            PrintLog();
        }
    }

    void FixedUpdate()
    {
        if (updateType == UpdateType.UPDATE_TYPE_FIXEDUPDATE)
        {
            PrintLog();
        }
    }

    private void PrintLog()
    {
        FDebug.Log("name=" + gameObject + ",transform.positon=" + transform.position);
    }
}

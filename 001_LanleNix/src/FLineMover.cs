/*
 * Moves an object in a straight line toward a target point at a fixed speed. SetPoints sets the
 * direction, the arrival deadline and an offset starting position. Update then steps the object
 * each frame until it comes within the tolerance distance of the target or the deadline passes.
 * Subclasses override SetPoints and Update to change how the motion is applied.
 */
using UnityEngine;

public class FLineMover : MonoBehaviour
{
    public enum Line_StartPosType
    {
        Line_StartPos_FireSocket, //发射点为发射socket
        Line_StartPos_Camera,  //发射点为相机
    }

    public enum Line_EffectType
    {
        Line_Effect_Common = 0x1,  //通用
        Line_Effect_Trail = 0x2,  //拖尾/Trail
        Line_Effect_Effect = 0x3,  //喇叭
    }

    public Line_StartPosType LineStartPosType = Line_StartPosType.Line_StartPos_FireSocket;
    public Line_EffectType LineEffectType = Line_EffectType.Line_Effect_Common;
    public Vector3 startPoint;
    public Vector3 destPoint;
    public bool NeedRevise = true;

    /// <summary>
    /// when et's used to represent the muzzle flash
    /// </summary>
    public float forwardStartOffset = 3f;

    /// <summary>
    /// when et's used to represent the muzzle flash
    /// </summary>
    public float downStartOffset = 0.3f;

    /// <summary>
    /// when et's used to represent the muzzle flash
    /// </summary>
    public float lateralStartOffset = 0.2f;
    public float lineLifeTime = 0.07f;
    public float moveSpeed = 5f;
    public float toleranceDistance = 1f;
    public float startPointOffset = 2f;

    protected Vector3 moveSpeed3D;
    protected float destTime;
    protected Transform myTransform;
    /// <summary>
    /// Starts true, so Update does nothing until SetPoints begins a move.
    /// </summary>
    protected bool bAchiveDestPoint = true;

    protected virtual void Awake()
    {
        myTransform = transform;
    }

    // Use this for initialization
    protected virtual void Start()
    {
        myTransform = transform;
        // Starts a move only when inspector points differ and no SetPoints call has already
        // started one, applying the shortening rule.
        if (startPoint != destPoint && bAchiveDestPoint)
        {
            SetPoints(startPoint, destPoint, true);
        }
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        if (!bAchiveDestPoint)
        {
            Vector3 nextPos = myTransform.position + Time.deltaTime * moveSpeed3D;
            // Checks the next step before taking it, so the object stops one step short of
            // entering the tolerance radius.
            if (Vector3.Distance(nextPos, destPoint) < toleranceDistance)
            {
                bAchiveDestPoint = true;
            }
            if (Time.time > destTime)
            {
                bAchiveDestPoint = true;
            }
            if (!bAchiveDestPoint)
            {
                myTransform.position += Time.deltaTime * moveSpeed3D;
            }
        }
    }

    public virtual void SetPoints(Vector3 startPos, Vector3 destPos, bool modify)
    {
        if (startPos == destPos)
        {
            startPoint = startPos;
            destPoint = destPos;
            transform.position = startPoint;
            StopMove();
        }
        else
        {
            bAchiveDestPoint = false;
            if (modify)
            {
                // Pulls the target six-sevenths of the way from start to destination: start
                // (0,0,0) and dest (7,0,0) give (6,0,0).
                destPos = (startPos + 6 * destPos) / 7;
            }
            destPoint = destPos;
            Vector3 dir = (destPos - startPos);
            // The deadline uses the full distance from startPos even though the object begins
            // startPointOffset further along; 6 units at speed 5 gives 1.2 s.
            destTime = Time.time + dir.magnitude / moveSpeed;
            moveSpeed3D = dir.normalized * moveSpeed;
            transform.position = startPos + dir.normalized * startPointOffset;
        }
    }

    public virtual void StopMove()
    {
        bAchiveDestPoint = true;
        moveSpeed3D = Vector3.zero;
        // Zeroing the offset makes every later SetPoints call begin exactly at startPos.
        startPointOffset = 0;
    }

    public virtual bool IsArriveDestPoint()
    {
        return bAchiveDestPoint;
    }
}

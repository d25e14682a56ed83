/*
 * Keeps its own transform still and instead slides a child particle object along the
 * start-to-destination direction at particleMoveSpeed, resetting the child to its parent's origin
 * on each SetPoints.
 */
using UnityEngine;

public class FLineMoverEffect : FLineMover
{
    public GameObject particalGo;
    public float particleMoveSpeed = 100;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        // Ignores the arrival flag and deadline, so the particle keeps moving until the object is
        // disabled or destroyed.
        if (particalGo)
        {
            particalGo.transform.localPosition += Time.deltaTime * moveSpeed3D;
        }
    }

    public override void SetPoints(Vector3 startPos, Vector3 destPos, bool modify)
    {
        Vector3 dir = (destPos - startPos).normalized;
        destTime = Time.time + (destPos - startPos).magnitude / particleMoveSpeed;
        moveSpeed3D = dir * particleMoveSpeed;
        particalGo.transform.localPosition = Vector3.zero;
    }
}

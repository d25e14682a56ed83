/*
 * Faces the target and moves the object itself from the exact start point, with no shortening or
 * start offset.
 */
using UnityEngine;

public class FLineMoverTrail : FLineMover
{
    public override void SetPoints(Vector3 startPos, Vector3 destPos, bool modify)
    {
        startPoint = startPos;
        destPoint = destPos;
        Vector3 dir = (destPos - startPos);
        destTime = Time.time + dir.magnitude / moveSpeed;
        moveSpeed3D = dir.normalized * moveSpeed;
        FDebug.LogError("destTime = " + destTime + " moveSpeed3D = " + moveSpeed3D);
        bAchiveDestPoint = false;
        transform.position = startPos;
        // Turns the transform toward the target so that any trail follows the line of flight.
        transform.LookAt(destPos);
    }

    protected override void Update()
    {
        if (bAchiveDestPoint) return;
        // Stops before taking a step that would land within the tolerance of the target, or once
        // the time to cover the full distance has passed.
        Vector3 nextPos = transform.position + moveSpeed3D * Time.deltaTime;
        if (Vector3.Distance(nextPos, destPoint) < toleranceDistance)
        {
            bAchiveDestPoint = true;
            return;
        }
        if (Time.time > destTime)
        {
            bAchiveDestPoint = true;
            return;
        }
        FDebug.LogError("nextPos = " + nextPos + " position = " + transform.position);
        transform.position = nextPos;
    }
}

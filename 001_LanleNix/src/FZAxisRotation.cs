/*
 * Banks the object around its z axis based on how much its forward direction turned since the last
 * physics step, much like a vehicle leaning into a turn. Start disables the component, so
 * FixedUpdate runs only after other code enables it.
 */
using UnityEngine;

public class FZAxisRotation : MonoBehaviour
{
    Vector3 lastDirection;
    Vector3 lastEulerAngles;
    public float zAxisRotationCoe = 10f;
    public float zAxisRotationRate = 10f;
    public float zAxisRotationMaxRange = 30f;

    // Use this for initialization
    void Start()
    {
        lastDirection = new Vector3(0f, 0f, 1f);
        lastEulerAngles = new Vector3(0f, 0f, 0f);
        this.enabled = false;
    }

  

    void FixedUpdate()
    {
        Vector3 currentDirection = transform.forward.normalized;
        Vector3 currentEulerAngles = transform.rotation.eulerAngles;
        // Maps z to the range -180 to 180, so the lerp passes through 0 rather than swinging the
        // long way round.
        if (currentEulerAngles.z > 180)
            currentEulerAngles.z -= 360f;

        float diffAngle = currentEulerAngles.y - lastEulerAngles.y;
        int coe;
        // A falling yaw gives a positive bank and a rising yaw a negative one.
        if (diffAngle < 0)
        {
            coe = 1;
        }
        else
        {
            coe = -1;
        }

        float angle = Vector3.Angle(currentDirection, lastDirection);
        // For example, a 2° turn times coefficient 10 gives a 20° bank, which is then capped at
        // zAxisRotationMaxRange.
        float zAngle = angle * zAxisRotationCoe;

        if (zAngle > zAxisRotationMaxRange)
        {
            zAngle = zAxisRotationMaxRange;
        }
        Vector3 destEulerAngles = currentEulerAngles;
        destEulerAngles.z = zAngle * coe;

        // In FixedUpdate, deltaTime is the fixed step, so 0.02 × 10 moves the bank 20% of the way
        // toward its target each step.
        Vector3 actEulerAngles = Vector3.Lerp(currentEulerAngles, destEulerAngles, Time.deltaTime * zAxisRotationRate);
        transform.eulerAngles = actEulerAngles;
        lastDirection = currentDirection;
        lastEulerAngles = actEulerAngles;
    }
}

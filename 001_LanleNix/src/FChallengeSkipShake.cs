/*
 * Jitters this object's local position every frame by random X and Y offsets within plus or minus
 * the current amplitude, and keeps Z at 0. SetNormalBegin jumps the amplitude straight to its
 * target. SetSmothBegin ramps it up from zero at smothFactor units per second. SetSmothEnd ramps
 * it back down and switches shaking off near zero. Stop halts at once and leaves the last offset
 * in place.
 */
using UnityEngine;

public class FChallengeSkipShake : MonoBehaviour {

    private bool isSmoothBegin;
    private bool isSmoothEnd;
    public float shakeFactorX = 4f;
    public float shakeFactorY = 4f;
    public bool isShake = true;

    /// <summary>
    /// These are the amplitudes in use; the public shakeFactor fields are only targets.
    /// </summary>
    private float iShakeFactorX = 4f;
    private float iShakeFactorY = 4f;

    private float smothFactor = 10f;//渐变系数

	void Start () 
    {
	}

    void Update()
    {
        if (isShake)
        {
            if (isSmoothBegin)
            {
                // For example, a target of 4 at factor 10 with a 0.016 s frame adds 0.16 per
                // frame, so about 25 frames. The last step can overshoot the target by up to one
                // step.
                if (iShakeFactorX >= shakeFactorX && iShakeFactorY >= shakeFactorY)
                {
                    isSmoothBegin = false;
                }
                else
                {
                    if (iShakeFactorX < shakeFactorX)
                    {
                        iShakeFactorX += Time.deltaTime * smothFactor;
                    }
                    if (iShakeFactorY < shakeFactorY)
                    {
                        iShakeFactorY += Time.deltaTime * smothFactor;
                    }
                }

            }

            if (isSmoothEnd)
            {
                // The fade ends once either axis is within one frame's step of zero, so neither
                // amplitude goes negative. This frame's jitter below still applies and then stays
                // in place.
                if (iShakeFactorX <= smothFactor * Time.deltaTime || iShakeFactorY <= smothFactor * Time.deltaTime)
                {
                    isSmoothEnd = false;
                    isShake = false;
                }
                else
                {
                    iShakeFactorX -= Time.deltaTime * smothFactor;
                    iShakeFactorY -= Time.deltaTime * smothFactor;
                }
            }

            // Random.Range(0, 2a) minus a gives an offset in [-a, a]; an amplitude of 0 gives
            // exactly 0.
            this.transform.localPosition = new Vector3(Random.Range(0, iShakeFactorX * 2) - iShakeFactorX,
                                                       Random.Range(0, iShakeFactorY * 2) - iShakeFactorY,
                                                0);
        }
    }

    /// <summary>
    /// This factor replaces the old one and stays until SetSmothEnd sets its own.
    /// </summary>
    public void SetSmothBegin(float shakeX, float shakeY, float factor)
    {
        isShake = true;
        isSmoothBegin = true;
        shakeFactorX = shakeX;
        shakeFactorY = shakeY;
        iShakeFactorX = 0;
        iShakeFactorY = 0;
        smothFactor = factor;
    }

    /// <summary>
    /// The fade flags are left as they are, so a fade-out already running keeps lowering the
    /// amplitude.
    /// </summary>
    public void SetNormalBegin(float shakeX, float shakeY)
    {
        isShake = true;
        shakeFactorX = shakeX;
        shakeFactorY = shakeY;
        iShakeFactorX = shakeFactorX;
        iShakeFactorY = shakeFactorY;
    }

    /// <summary>
    /// Calling this mid fade-in ends the fade-in, and the amplitude fades out from its current
    /// value.
    /// </summary>
    public void SetSmothEnd(float factor)
    {
        isSmoothBegin = false;
        isSmoothEnd = true;
        smothFactor = factor;
    }

    public void Stop()
    {
        // The position is not reset, so the object keeps its last random offset.
        isShake = false;
    }
}

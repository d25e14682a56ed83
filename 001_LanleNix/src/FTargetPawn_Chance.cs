/*
 * Target that removes itself after a lifetime. Update accumulates time and, once past
 * liveTotalTime, sets the IsDisappear animator flag and calls Disappear into the Unit pool one
 * second later. With the default of 3, that is about 4 seconds after spawn. isUpdate limits this
 * to once per spawn.
 */
using UnityEngine;
using protocol;

[AddComponentMenu("TDS/Pawns/TargetPawn_RandomSpawn")]
public class FTargetPawn_Chance : FTargetPawn
{
    private float liveTimeDelta = 0f;
    public float liveTotalTime = 3f;
    private bool isUpdate = true;

    protected override void Update()
    {
        base.Update();

        liveTimeDelta += Time.deltaTime;

        if (isUpdate && liveTimeDelta > liveTotalTime)
        {
            isUpdate = false;
            if (myAnimator != null)
            {
                myAnimator.SetBool("IsDisappear", true);
            }

            Invoke("DeleyDisappear", 1.0f);
        }
    }

    void DeleyDisappear()
    {
        this.Disappear(true, EPoolType.Unit);
    }

    protected override void OnSpawned()
    {
        // Timer, flag and animator are reset before base.OnSpawned, so a pooled target starts a
        // fresh lifetime.
        liveTimeDelta = 0f;
    		
        isUpdate = true;

        if (myAnimator != null)
        {
            myAnimator.SetBool("IsDisappear",false);  
        }
        
        base.OnSpawned();
    }
}

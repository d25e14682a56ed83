/*
 * Plays a bullet-time shot: a bullet object flies from the player's weapon toward a target pawn,
 * first slowly and then fast, while a camera attached to it follows. Enter freezes game time and
 * plans the flight so that the fast phase ends endOffset short of the target. Update then moves
 * the bullet on real time and blends the camera offset between the two toBulletPostionoffset
 * entries. RealEnd restores the camera's parent, fires the UI and move-end events and plays the
 * trigger. BulletTimeEnd switches the camera to watch the target's hips during a two-second leave.
 */
using System;
using UnityEngine;

[Serializable]
public class FCutSceneBulletAnimation : FCutSceneAnimationBase
{
    public float fastSpeed = 10f;

    public float fastTime = 2f;

    public float slowSpeed = 1f;

    public float slowTime = 0.3f;

    public float startOffset = 0.1f;

    public float endOffset = 0.1f;

    public float bulletModeTimeScale = 0.1f;

    public GameObject cameraObject;

    public GameObject bulletObject;

    public float fastLeaveTime;

    public float slowLeaveTime;

    public float fullDis;

    public Vector3 sourcepos;

    public Vector3 targetpos;

    public FPawn sourcepawn;

    public Transform defaultParent;

    public bool isSlowState;

    public FPawn targetPawn;

    public bool isLookatTargetPawn;

    public Transform targetHip;

    public Vector3[] toBulletPostionoffset;

    private bool isInLeaveing;

    private float inleaveTime;

    public float endHorizontalOffset = 0.2f;

    public float endVerticalOffset = 0.2f;

    public float endDistanceOffset = 0.2f;

    public FLevelCutsceneEventTrigger trigger;

    public override void Enter()
    {
        base.Enter();
        FController instance = FPlayerController.Instance;
        FWeapon currentWeapon = instance.MyWeaponManager.currentWeapon;
        if (currentWeapon != null)
        {
            sourcepos = currentWeapon.fireSocket.position;
        }
        FCameraTrget cameraTarget = targetPawn.gameObject.GetComponentInChildren<FCameraTrget>();
        if (cameraTarget != null)
        {
            targetpos = cameraTarget.gameObject.transform.position;
        }
        else
        {
            targetpos = targetPawn.gameObject.transform.position;
        }
        // Moves the start point startOffset along the aim direction, so fullDis is measured from
        // there.
        Vector3 normalized = (targetpos - sourcepos).normalized;
        bulletObject.transform.forward = normalized;
        sourcepos += normalized * startOffset;
        bulletObject.transform.position = sourcepos;
        fullDis = (targetpos - sourcepos).magnitude;
        // The slow phase covers slowSpeed times slowTime, and the fast phase must cover the rest
        // minus endOffset within fastTime. Example: fullDis 10.4, slowSpeed 1, slowTime 0.3,
        // endOffset 0.1 and fastTime 2 give a fastSpeed of 10.0 / 2 = 5.
        float slowDistance = slowSpeed * slowTime;
        float fastDistance = fullDis - slowDistance - endOffset;
        fastSpeed = fastDistance / fastTime;
        slowLeaveTime = slowTime;
        fastLeaveTime = fastTime;
        cameraObject.transform.parent = bulletObject.transform;
        isSlowState = true;
        cameraObject.transform.localPosition = toBulletPostionoffset[0];
        isInLeaveing = false;
        inleaveTime = 2f;
        // Game time is frozen here, so all movement below uses RealTime.deltaTime rather than the
        // deltaTime passed to Update.
        Time.timeScale = 0f;
        isLookatTargetPawn = false;
        bulletObject.SetActive(true);
        cameraObject.SetActive(true);
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // Exactly one phase runs per frame: the leave countdown, otherwise the slow move while
        // slowLeaveTime is positive, otherwise the fast move.
        if (isInLeaveing)
        {
            inleaveTime -= RealTime.deltaTime;
            if (inleaveTime <= 0f)
            {
                RealEnd();
            }
        }
        else if (slowLeaveTime > 0f)
        {
            UpdateSlowMove();
        }
        else
        {
            UpdateFastMove();
        }
        if (isLookatTargetPawn)
        {
            cameraObject.transform.LookAt(targetHip);
        }
        else
        {
            // Blends from offset 0 to offset 1 during the slow phase and back during the fast
            // phase. Example: slowTime 0.3 and slowLeaveTime 0.15 put the camera halfway. This
            // needs at least two entries in toBulletPostionoffset.
            if (isSlowState)
            {
                Vector3 a = toBulletPostionoffset[1] - toBulletPostionoffset[0];
                cameraObject.transform.localPosition = toBulletPostionoffset[0] + (slowTime - slowLeaveTime) / slowTime * a;
            }
            else
            {
                Vector3 a2 = toBulletPostionoffset[0] - toBulletPostionoffset[1];
                cameraObject.transform.localPosition = toBulletPostionoffset[1] + (fastTime - fastLeaveTime) / fastTime * a2;
            }
            cameraObject.transform.LookAt(bulletObject.transform);
        }
    }

    public override void Leave()
    {
        base.Leave();
        bulletObject.SetActive(false);
    }

    public void UpdateSlowMove()
    {
        Vector3 position = bulletObject.transform.position;
        position += bulletObject.transform.forward * slowSpeed * RealTime.deltaTime;
        bulletObject.transform.position = position;
        slowLeaveTime -= RealTime.deltaTime;
        if (slowLeaveTime <= 0f)
        {
            isSlowState = false;
        }
    }

    public void UpdateFastMove()
    {
        Vector3 position = bulletObject.transform.position;
        position += bulletObject.transform.forward * fastSpeed * RealTime.deltaTime;
        bulletObject.transform.position = position;
        fastLeaveTime -= RealTime.deltaTime;
        if (fastLeaveTime <= 0f)
        {
            RealEnd();
            bulletObject.SetActive(false);
        }
    }

    public void RealEnd()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true));
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.FESTIVAL_LEVEL_BULEET_TIME_MOVE_END);
        cameraObject.transform.parent = defaultParent;
        if (trigger != null)
        {
            trigger.RealPlay();
        }
    }

    /// <summary>
    /// Detaches the camera and places it in front of, to the right of and above the target pawn by
    /// the end offsets, measured along the pawn's own axes. The camera then aims at the pawn's Hips
    /// child until the leave countdown calls RealEnd.
    /// </summary>
    public void BulletTimeEnd()
    {
        isLookatTargetPawn = true;
        targetHip = targetPawn.gameObject.transform.FindChild("Hips");
        cameraObject.transform.parent = defaultParent;
        cameraObject.transform.position = targetPawn.gameObject.transform.position;
        cameraObject.transform.position += targetPawn.gameObject.transform.forward * endDistanceOffset;
        cameraObject.transform.position += targetPawn.gameObject.transform.right * endHorizontalOffset;
        cameraObject.transform.position += targetPawn.gameObject.transform.up * endVerticalOffset;
        isInLeaveing = true;
    }
}

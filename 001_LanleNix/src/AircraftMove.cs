/*
 * Flies an aircraft controller toward the attack position under its current move-to bunker,
 * optionally leaning its body, and succeeds on arrival. OnStart returns early, leaving initOk
 * false, if the controller is not an FAIController_Aircraft, has no target bunker, is already
 * attacking that bunker, finds no FAIAttackPosition, or OnMoveStart refuses. In those cases
 * OnUpdate fails. Otherwise OnUpdate eases position and rotation each frame and calls OnMoveEnd
 * once the aircraft arrives.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary> 
/// 小飞机:移动
/// </summary>  
public class AircraftMove : FKAction 
{
	private FAIController_Aircraft aircraft;
    private bool    initOk;
    private float   startTime;
    private Quaternion rotToPos1;
    private Quaternion rotToPos2;
	
    protected FAIAttackPosition     destAP;
    /// <summary>
    /// Arrival radius: PosReached treats any remaining gap under 0.1 units as reached.
    /// </summary>
    private float distErr = 0.1f;
    /// <summary>
    /// Used as a per-second factor: Lerp with moveSpeed*deltaTime closes that fraction of the
    /// remaining gap each frame, so the approach slows near the end. At 60 fps, about 1.7% of the
    /// gap closes per frame.
    /// </summary>
    private float moveSpeed = 1f;  
    private Vector3 moveDir = Vector3.zero;

	public AircraftMove()
	{

	}

    private bool PosReached(Vector3 fromPos, Vector3 toPos)
    {
        Vector3 dir = toPos - fromPos;
        if(dir.magnitude < distErr)
        {
            return true;
        }

        if(dir.normalized == -moveDir)
        {
            return true;
        }
        return false;
    }


	public override void OnStart()
	{
		base.OnStart();
        destAP = null;
        initOk = false;
		aircraft = aiController as FAIController_Aircraft;

		if(aircraft==null)
		{
			return;
		}
		
		if (aircraft.curMoveToBunker == null)
			return;
			
		if (aircraft.curMoveToBunker==aircraft.curAttackingBunker)
			return;

		destAP = aircraft.curMoveToBunker.GetComponentInChildren<FAIAttackPosition>();

        if (destAP == null)
            return;
            
		if (!aircraft.IsEnterMoveStart 
			&& !aircraft.OnMoveStart(aircraft.curMoveToBunker))
				return;

		Vector3 destPos = destAP.transform.position;
		Vector3 moveDir = aircraft.transform.position - destPos;
		Quaternion firstFace = Quaternion.LookRotation(moveDir);
		// The first facing is only 30% of the way from the current rotation toward looking along
		// the vector from the destination to the aircraft.
		rotToPos1 = Quaternion.Lerp(aircraft.transform.rotation, firstFace, 0.3f);
        initOk = true;

		#region Lean
		if (aircraft.leanBody)
			aircraft.isMoving = true;
		
		Quaternion destAProt = destAP.transform.rotation;
		Vector3 destAPpos = destAP.transform.position;
        
		// Temporarily levels the attack position to the aircraft's height and points it at the
		// enemy on that plane to read a level facing. It then restores the position's original
		// position and rotation.
		Vector3 resetVec = destAP.transform.position;
		resetVec.y = transform.position.y;
	
		destAP.transform.position = resetVec;
		Vector3 atkTrgPos = aircraft.EnemyTarget.transform.position;
		atkTrgPos.y = destAP.transform.position.y;
		
		destAP.transform.LookAt(atkTrgPos);
		rotToPos2 = destAP.transform.rotation;

		destAP.transform.position = destAPpos;
		destAP.transform.rotation = destAProt;
		#endregion

		startTime = Time.time;
    }

	public override TaskStatus OnUpdate()
	{
        base.OnUpdate();

        if(aircraft == null)
        {
            return TaskStatus.Failure;
        }
        
        if(!initOk)
            return TaskStatus.Failure;

        Vector3 destPos = destAP.transform.position;
		// The facing used after rotateDelayTime is refreshed every frame from the attack
		// position's own rotation.
		rotToPos2 = destAP.transform.rotation;
        
        float speed = moveSpeed*Time.deltaTime;
        aircraft.transform.position = Vector3.Lerp(aircraft.transform.position,destPos,speed);
        
        if (aircraft.leanBody)
		{
			// For the first rotateDelayTime seconds the body turns toward rotToPos1, and
			// afterwards toward rotToPos2, at the same rate as the position lerp.
			if(Time.time - startTime <= aircraft.rotateDelayTime)
			{
				aircraft.transform.rotation = Quaternion.Slerp(aircraft.transform.rotation, rotToPos1, speed);
			}
			else
				aircraft.transform.rotation = Quaternion.Slerp(aircraft.transform.rotation, rotToPos2, speed);
		}
        
        bool reachTarget = PosReached(aircraft.transform.position, destPos);
        if(reachTarget)
        {
			if (aircraft.IsEnterMoveStart)
				aircraft.OnMoveEnd(aircraft.curMoveToBunker);

            aircraft.isMoving = false;
            return TaskStatus.Success;
        } 
        
        return TaskStatus.Running;
	}

	public override void OnEnd()
	{
		base.OnEnd();
	}
}

using UnityEngine;

public class FExplosionMissilePawn : FExplosionPawn
{
    protected override void Start()
    {
        // The velocity is captured before base.Start, whose setup would otherwise overwrite it.
        Rigidbody tempRigidBody = GetComponentInChildren<Rigidbody>();
        Vector3 tempSpeed = tempRigidBody.velocity;
        base.Start();
        tempRigidBody.isKinematic = false;    // !!! do must set this to false at the end, ohterwise pawn will cannot move !!!
        tempRigidBody.useGravity = true;      // !!! reset use gravity at the last, otherwise pawn will move to strange position!!!
        tempRigidBody.velocity = tempSpeed;  // !!! restore the velocity saved before base.Start() !!!
        // Gravity is switched on and then off again, leaving the missile flying straight with the
        // velocity it had before.
        tempRigidBody.useGravity = false;
    }
};

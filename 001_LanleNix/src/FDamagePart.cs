using UnityEngine;

/// <summary>
/// A hit collider on a pawn's body: the part it stands for (head, chest, limbs ...), whether it is
/// a weak spot, and the pawn that takes the damage.
/// </summary>
public class FDamagePart : MonoBehaviour
{
    public PawnBodyType bodyType = PawnBodyType.PAWN_BODY_CHEST;
    public bool isWeakness = false;

    private FPawn ownerPawn;

    public void SetOwnerPawn(FPawn pawn)
    {
        ownerPawn = pawn;
    }

    /// <summary>
    /// The pawn set by SetOwnerPawn, else the nearest FPawn above this part.
    /// </summary>
    public FPawn GetOwnerPawn()
    {
        if (ownerPawn == null)
        {
            ownerPawn = GetComponentInParent<FPawn>();
        }
        return ownerPawn;
    }
}

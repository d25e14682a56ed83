/// <summary>
/// The body part a hit lands on, sent to the server as the hit body type; the first five are the
/// protocol's EPawnBodyType. Hard parts (armour) take their own damage rate; NONE is a miss.
/// </summary>
public enum PawnBodyType
{
    PAWN_BODY_HEAD = protocol.EPawnBodyType.PAWN_BODY_HEAD,
    PAWN_BODY_CHEST = protocol.EPawnBodyType.PAWN_BODY_CHEST,
    PAWN_BODY_CHRUNK = protocol.EPawnBodyType.PAWN_BODY_CHRUNK,
    PAWN_BODY_LIMBS = protocol.EPawnBodyType.PAWN_BODY_LIMBS,
    PAWN_BODY_WIDGET = protocol.EPawnBodyType.PAWN_BODY_WIDGET,
    PAWN_BODY_HARD = 5,
    PAWN_BODY_NONE = -1,
    BodyType_Head = PAWN_BODY_HEAD,
}

/// <summary>How a moving collider moves: back and forth, or on in one direction.</summary>
public enum MovableColliderType
{
    MOVE_TYPE_RECYLE = 0,
    MOVE_TYPE_FIX_DIRECTION = 1,
}

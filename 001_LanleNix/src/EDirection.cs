/// <summary>A side-step direction along a cover.</summary>
public enum EDirection
{
    EDirection_Left = 0,
    EDirection_Right = 1,
}

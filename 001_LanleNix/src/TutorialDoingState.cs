/// <summary>Whether the player did a tutorial step right.</summary>
public enum TutorialDoingState
{
    NORMAL = 0,
    WRONG = 1,
}

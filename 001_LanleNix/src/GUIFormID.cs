/// <summary>
/// The challenge forms whose opening the challenge lesson waits for.
/// </summary>
public enum GUIFormID
{
    FRM_CHALLENGE_MAIN = 1,
    FRM_CHALLENGE_LEVEL = 2,
}

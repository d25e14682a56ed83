/// <summary>
/// Pop message ids of the common buttons.
/// </summary>
public enum POPMSGDEFENITION
{
    POP_OK = 800103,
}

/// <summary>
/// The state of a role level-up event: started, task passed, rewards computed.
/// </summary>
public enum RoleUpState
{
    Started = 0,
    PassTask = 1,
    Computed = 2,
}

/// <summary>
/// Adds an ESkillType field to the base task target's object and param.
/// </summary>
public class FTaskTargetUseSkill : FTaskTarget
{
    public ESkillType skillType;

    public FTaskTargetUseSkill()
    { 
    }
}

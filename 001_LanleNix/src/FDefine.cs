/// <summary>Ids the team-mate menu reads.</summary>
public class FDefine
{
    /// <summary>Skills that call a pet.</summary>
    public enum ECallPetSkillID
    {
        Libra = 1,
    }
}

/// <summary>Skill ids of the bomb commands.</summary>
public enum FBulletCommandType
{
    INSTALL_BOMB = 90001,
    CLEAR_BORMB = 90002,
}

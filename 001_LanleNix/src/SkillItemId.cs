/// <summary>Skill ids of the free-move bomb skills.</summary>
public enum SkillItemId
{
    SKILL_FREE_MOVE_BURIE_BOMB = 90001,
    SKILL_FREE_MOVE_CLEAR_BOMB = 90002,
}

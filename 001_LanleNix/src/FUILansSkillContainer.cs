using UnityEngine;

/// <summary>
/// The in-battle bar of mercenary skill buttons, one sprite per skill slot in slot order; the
/// tutorial hangs its pointer on the slot of the skill to use.
/// </summary>
public class FUILansSkillContainer : MonoBehaviour
{
    public UISprite[] SpriteSkillList;
}

/*
 * Holds UI references for one role's challenge data: name, icon, damage output and input labels
 * and sliders, HP slider, friend and dead objects.
 */
using UnityEngine;

public class RoleChlgGameDataDetail : MonoBehaviour
{
    public UILabel name;

    public UITexture icon;

    public UILabel damageOutput;

    public UILabel damageInput;

    public UISlider hpSlider;

    public UISlider damageOutputSlider;

    public UISlider damageInputSlider;

    public GameObject friendObj;

    public GameObject deadObj;
}

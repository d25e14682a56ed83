/// <summary>
/// Report ids of the weapon upgrade lesson's steps.
/// </summary>
public enum forEndPostStrengthenGuide
{
    etypeAddProp = 20101,
    etypeAddPropAfterStrengthen,
    etypeUpgradSucess,
    etypeAfterStrengthenSucess,
}

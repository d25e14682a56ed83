/*
 * A single property attribute code, numbered 1.
 */
namespace tdrStruct
{
    public enum ResPropertyAttrType
    {
        Res_PropertyAttr_AutoPvpSkill = 1,
    }
}

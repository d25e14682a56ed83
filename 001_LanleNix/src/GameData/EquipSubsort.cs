namespace GameData
{
    /// <summary>Equipment sub sorts of the skill items.</summary>
    public enum EquipSubsort
    {
        SUBSORT_ALL_FHJEQ = 1,
        SUBSORT_ALL_LXEEQ,
        SUBSORT_ALL_JHEEQ,
        SUBSORT_ALL_QTEEQ,
        SUBSORT_ALL_UVASKILLEEQ,
        SUBSORT_ALL_XYSL,
        SUBSORT_ALL_YKZHQ,
        SUBSORT_ALL_ZJXB,
        SUBSORT_ALL_JXKR,
    }
}

namespace LanleNix
{
    /// <summary>
    /// One animator parameter to set: boolValue or intValue, as propertyType says.
    /// </summary>
    [System.Serializable]
    public class AnimParameter
    {
        public string propertyName;
        public AnimPropertyType propertyType = AnimPropertyType.PROPERTY_TYPE_BOOL;
        public bool boolValue;
        public int intValue;
    }
}

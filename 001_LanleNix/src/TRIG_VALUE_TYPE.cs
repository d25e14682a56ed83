/// <summary>How a trait trigger's value is read.</summary>
public enum TRIG_VALUE_TYPE
{
    TRIG_TYPE_POINT_SCALE = 1,
}

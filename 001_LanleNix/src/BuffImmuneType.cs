/// <summary>Buff control kinds a unit can be immune to.</summary>
public enum BuffImmuneType
{
    BuffImmuneType_Physical = 1,
}

/// <summary>Results of tournament operations.</summary>
public enum MttResult
{
    E_OP_SUCC = 0,
}

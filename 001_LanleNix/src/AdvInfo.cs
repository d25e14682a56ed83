/// <summary>
/// Plain data holder with three public mutable string fields, no logic.
/// </summary>
public class AdvInfo
{
    public string advID;
    public string advName;
    public string advUrl;
}

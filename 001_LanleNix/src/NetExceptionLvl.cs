/// <summary>How grave a connection's error is, from none to one that ends the connection.</summary>
public enum NetExceptionLvl
{
    Null = 0,
    Low,
    Mid,
    High,
}

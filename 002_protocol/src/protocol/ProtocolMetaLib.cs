/*
 * Returns fixed descriptive values for the protocol metadata library through static getters; no
 * state is kept and calls may come in any order.
 */
using tsf4g_tdr_csharp;

namespace protocol{
public partial class protocolMacros
{
    public protocolMacros()
    {
    }
}

public class MetaLib
{
    public MetaLib()
    {
    }
    public static int getVersion()
    {
        return 688;
    }
    public static string getName()
    {
        return "protocol";
    }
    public static string getMd5Sum()
    {
        return "3abd04c8b98b3f3674c818d68969ac88";
    }
    public static string getTdrVersion()
    {
        return "2.7.1, build at 20140826";
    }
}


}

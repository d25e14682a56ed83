/// <summary>Values of the operations config.</summary>
public class FIDIPDefine
{
    /// <summary>What an operations tip leads to.</summary>
    public enum TipsType
    {
        Mall = 1,
        Theme,
        Action,
        Box,
        Consume,
        HeadIcon,
        LoadImg,
    }
}

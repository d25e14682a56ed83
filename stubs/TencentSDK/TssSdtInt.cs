// Stand-in for the TSS SDK's TssSdtInt: an int kept behind the anti-cheat guard; it stores and returns the value and converts as int does.
public struct TssSdtInt
{
    private int value;

    public TssSdtInt(int value)
    {
        this.value = value;
    }

    public static implicit operator int(TssSdtInt guarded)
    {
        return guarded.value;
    }

    public static implicit operator TssSdtInt(int value)
    {
        return new TssSdtInt(value);
    }

    public override string ToString()
    {
        return value.ToString();
    }
}

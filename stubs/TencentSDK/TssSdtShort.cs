// Stand-in for the TSS SDK's TssSdtShort: a short kept behind the anti-cheat guard; it stores and returns the value and converts as short does.
public struct TssSdtShort
{
    private short value;

    public TssSdtShort(short value)
    {
        this.value = value;
    }

    public static implicit operator short(TssSdtShort guarded)
    {
        return guarded.value;
    }

    public static implicit operator TssSdtShort(short value)
    {
        return new TssSdtShort(value);
    }

    public override string ToString()
    {
        return value.ToString();
    }
}

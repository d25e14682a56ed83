// Stand-in for the TSS SDK's TssSdtFloat: a float kept behind the anti-cheat guard; it stores and returns the value and converts as float does.
public struct TssSdtFloat
{
    private float value;

    public TssSdtFloat(float value)
    {
        this.value = value;
    }

    public static implicit operator float(TssSdtFloat guarded)
    {
        return guarded.value;
    }

    public static implicit operator TssSdtFloat(float value)
    {
        return new TssSdtFloat(value);
    }

    public override string ToString()
    {
        return value.ToString();
    }
}

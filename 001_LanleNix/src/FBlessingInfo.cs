/// <summary>
/// Holds an ID, type and value as TssSdtInt fields, each set from 0 when constructed.
/// </summary>
public class FBlessingInfo {
    public TssSdtInt iID;
    public TssSdtInt iType;
    public TssSdtInt iValue;

    public FBlessingInfo() {
        iID = 0;
        iType = 0;
        iValue = 0;
    }
}

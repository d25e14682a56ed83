/// <summary>
/// LitJson-mapped payment callback payload; type carries a MidasPayResultType value.
/// </summary>
public class MidasCallBackInfo{
    public int type;
    public int extErrorCode;
    public string extErrorMsg;
    public string drmMpInfo;
}

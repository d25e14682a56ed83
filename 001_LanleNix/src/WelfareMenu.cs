
/// <summary>
/// Pairs a welfare FIdipAct with a sub value and isMidas/isLocal flags, which default to 0 and
/// false.
/// </summary>
public class WelfareMenu
{
    public FIdipAct idipAct;
    public int  sub;
    public bool isMidas;
    public bool isLocal;

    public WelfareMenu(FIdipAct idipAct, int sub = 0, bool isMidas = false, bool isLocal = false)
    {
        this.idipAct  = idipAct;
        this.sub      = sub;
        this.isMidas  = isMidas;
        this.isLocal  = isLocal;
    }
}

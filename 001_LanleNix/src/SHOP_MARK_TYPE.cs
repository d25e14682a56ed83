/// <summary>
/// The mark an IDIP shop entry carries.
/// </summary>
public enum SHOP_MARK_TYPE
{
    SMT_NEW = 1,
    SMT_HOT = 2,
}

/// <summary>
/// The shop tab an IDIP shop entry belongs to.
/// </summary>
public enum ShopTabType
{
    IDIP = 1,
}

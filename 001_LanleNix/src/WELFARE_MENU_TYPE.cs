/// <summary>
/// The welfare menu entries the client adds beside the server's activities; numbered above every
/// protocol.WFActivityType so the menu's switch keeps them apart.
/// </summary>
public enum WELFARE_MENU_TYPE
{
    Type_HaulBack = 1001,
    Type_MonthCard = 1002,
}

/// <summary>The in-game buttons whose clicks the tutorial hears through EPN_ClickInGameUIEvent.</summary>
public class FClickUIControl
{
    /// <summary>The click numbers sent as param1.</summary>
    public static class UIEventType
    {
        public const int BUYSOLDIER = 1;
        public const int SIGNALMAN = 2;
    }
}

namespace LanleNix
{
    /// <summary>
    /// One action PawnActionManager plays on a pawn, with its text parameter (socket or screen
    /// effect), and whether it also plays in free move mode.
    /// </summary>
    [System.Serializable]
    public class PawnActionParameter
    {
        public PawnActionManager.PlayAction action = PawnActionManager.PlayAction.PlayAction_None;
        public string Parameter = "";
        public bool bUseFreeMode = false;
    }
}

/// <summary>
/// The stand-alone tutorial FTutorialManager.CreateTutorial starts; None (or NULL) starts none.
/// </summary>
public enum FTutorialType
{
    None = 0,
    NULL = None,
    PVPRoom,
    ArmorEquip,
    VoiceOuter,
    VoiceInner,
    PKWatch,
    ExpeditionPlayAgain,
}

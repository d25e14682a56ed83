/// <summary>
/// Told which button of the guide tip was clicked (FGameGuidTip.RegisterBtnClickEvent).
/// </summary>
public interface GuidTipListener
{
    void HandleEvent(GuidTipListenerType type);
}

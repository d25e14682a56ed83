// Stand-in for NGUI's UISlider (the game's UI plug-in): a progress bar the player can drag.
public class UISlider : UIProgressBar
{
}

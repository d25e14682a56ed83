// Stand-in for HOTween's TweenDelegate: the callback types of tweens.
namespace Holoville.HOTween
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();

        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }
}

// Stand-in for HOTween's EaseType.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear
    }
}

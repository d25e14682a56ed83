// Stand-in for HOTween's PathType.
namespace Holoville.HOTween
{
    public enum PathType
    {
        Curved
    }
}

// Stands in for the Unity engine: UnityEngine.Light, settings only; nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }
}

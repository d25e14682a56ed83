// Stands in for the Unity engine: UnityEngine.ScriptableObject, a data asset made by scripts.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}

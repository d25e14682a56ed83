// Stand-in for HOTween's hidden updater object: advances the tweens each frame.
using UnityEngine;

namespace Holoville.HOTween
{
    internal class HOTweenUpdater : MonoBehaviour
    {
        void Update()
        {
            HOTween.Update(Time.deltaTime);
        }
    }
}

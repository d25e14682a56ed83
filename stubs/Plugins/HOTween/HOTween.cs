// Stand-in for HOTween's HOTween: starts and kills tweens, which advance with the player loop.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();
        private static HOTweenUpdater updater;

        // p_duration is seconds, or units per second for a speed-based tween.
        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            if (updater == null)
            {
                GameObject go = new GameObject("HOTween");
                Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<HOTweenUpdater>();
            }
            Tweener tweener = new Tweener(p_target, p_duration, p_parms);
            tweens.Add(tweener);
            return tweener;
        }

        public static void Kill(object p_target)
        {
            tweens.RemoveAll(t => t.target == p_target);
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tweener in tweens.ToArray())
            {
                // Tweens killed by an earlier callback are skipped; those of a destroyed object are dropped.
                if (!tweens.Contains(tweener))
                    continue;
                Object unityTarget = tweener.target as Object;
                bool destroyed = !ReferenceEquals(unityTarget, null) && unityTarget == null;
                if (destroyed || tweener.Update(deltaTime))
                    tweens.Remove(tweener);
            }
        }
    }
}

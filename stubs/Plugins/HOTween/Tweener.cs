// Stand-in for HOTween's Tweener: moves properties of its target from their values at the start to the end values.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
    public class Tweener
    {
        private class PropTween
        {
            public PropertyInfo property;
            public object end;
            public object start;
        }

        internal readonly object target;
        private readonly float durationOrSpeed;
        private readonly TweenParms parms;
        private readonly List<PropTween> props = new List<PropTween>();
        private float duration;
        private float elapsed;
        private bool paused;
        private bool completed;

        internal Tweener(object target, float durationOrSpeed, TweenParms parms)
        {
            this.target = target;
            this.durationOrSpeed = durationOrSpeed;
            this.parms = parms;
            foreach (KeyValuePair<string, object> prop in parms.props)
            {
                PropTween tween = new PropTween();
                // This stub looks up only a public property of the target, so a field name gives a
                // null property, whereas HOTween can also tween public fields.
                tween.property = target.GetType().GetProperty(prop.Key);
                tween.end = prop.Value;
                props.Add(tween);
            }
            Restart();
        }

        public void Pause()
        {
            paused = true;
        }

        // Plays again, from the waypoint p_waypointId0 to p_waypointId1 of the path.
        public void UsePartialPath(int p_waypointId0, int p_waypointId1)
        {
            foreach (PropTween prop in props)
            {
                PlugVector3Path path = prop.end as PlugVector3Path;
                if (path != null)
                {
                    path.fromIndex = p_waypointId0;
                    path.toIndex = p_waypointId1;
                }
            }
            Restart();
        }

        private void Restart()
        {
            float distance = 0;
            foreach (PropTween prop in props)
            {
                prop.start = prop.property.GetValue(target, null);
                PlugVector3Path path = prop.end as PlugVector3Path;
                if (path != null)
                    distance = Mathf.Max(distance, path.Length());
                else if (prop.end is Vector3 && prop.start is Vector3)
                    distance = Mathf.Max(distance, Vector3.Distance((Vector3)prop.start, (Vector3)prop.end));
            }
            duration = parms.speedBased ? (durationOrSpeed > 0 ? distance / durationOrSpeed : 0) : durationOrSpeed;
            elapsed = 0;
            paused = false;
            completed = false;
        }

        private void Apply(float t)
        {
            foreach (PropTween prop in props)
            {
                object value;
                PlugVector3Path path = prop.end as PlugVector3Path;
                if (path != null)
                {
                    value = path.GetPoint(t);
                    Transform transform = target as Transform;
                    Vector3 direction = path.GetPoint(Mathf.Min(t + 0.01f, 1f)) - path.GetPoint(Mathf.Max(t - 0.01f, 0f));
                    if (path.orientToPath && transform != null && direction != Vector3.zero)
                        transform.rotation = Quaternion.LookRotation(direction);
                }
                else if (prop.start is Quaternion)
                {
                    // A Quaternion is given its end as Euler angles.
                    value = Quaternion.Slerp((Quaternion)prop.start, Quaternion.Euler((Vector3)prop.end), t);
                }
                else
                {
                    // This stub treats any other property as a Vector3, whereas HOTween also
                    // tweens numbers, colours and other value types.
                    value = Vector3.Lerp((Vector3)prop.start, (Vector3)prop.end, t);
                }
                prop.property.SetValue(target, value, null);
            }
        }

        // Advances the tween; true when it is done and killed.
        internal bool Update(float deltaTime)
        {
            if (paused || completed)
                return false;
            elapsed += deltaTime;
            float t = duration > 0 ? Mathf.Min(elapsed / duration, 1f) : 1f;
            Apply(t);
            if (t < 1f)
                return false;
            completed = true;
            if (parms.onStepComplete != null)
                parms.onStepComplete();
            // A step callback may have started another part of the path.
            if (!completed)
                return false;
            if (parms.onComplete != null)
                parms.onComplete();
            if (parms.onCompleteWParms != null)
                parms.onCompleteWParms(new TweenEvent(parms.onCompleteParms));
            return parms.autoKill;
        }
    }
}

// Stand-in for HOTween's TweenParms: what a tween animates and how.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal bool speedBased;
        internal bool autoKill = true;
        internal TweenDelegate.TweenCallback onStepComplete;
        internal TweenDelegate.TweenCallback onComplete;
        internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
        internal object[] onCompleteParms;

        // The value is the end value (Vector3, or Euler angles for a Quaternion) or a PlugVector3Path.
        public TweenParms Prop(string p_propName, object p_endVal)
        {
            props.Add(new KeyValuePair<string, object>(p_propName, p_endVal));
            return this;
        }

        public TweenParms SpeedBased(bool p_speedBased)
        {
            speedBased = p_speedBased;
            return this;
        }

        public TweenParms AutoKill(bool p_active)
        {
            autoKill = p_active;
            return this;
        }

        // Tweens move linearly, the only ease the callers ask for.
        public TweenParms Ease(EaseType p_easeType)
        {
            return this;
        }

        public TweenParms OnStepComplete(TweenDelegate.TweenCallback p_function)
        {
            onStepComplete = p_function;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
        {
            onComplete = p_function;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
        {
            onCompleteWParms = p_function;
            onCompleteParms = p_funcParms;
            return this;
        }
    }
}

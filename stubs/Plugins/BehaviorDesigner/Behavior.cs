// Stand-in for Behavior Designer's Behavior: a component whose tree BehaviorManager runs while it is enabled.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class Behavior : MonoBehaviour
    {
        public int Group;

        private readonly BehaviorSource behaviorSource = new BehaviorSource();

        internal bool awoken;

        public BehaviorSource GetBehaviorSource()
        {
            return behaviorSource;
        }

        public SharedVariable GetVariable(string name)
        {
            foreach (SharedVariable variable in behaviorSource.Variables)
                if (variable.Name == name)
                    return variable;
            return null;
        }

        public void EnableBehavior()
        {
            if (BehaviorManager.instance == null)
            {
                GameObject manager = new GameObject("Behavior Manager");
                DontDestroyOnLoad(manager);
                manager.AddComponent<BehaviorManager>();
            }
            BehaviorManager.instance.EnableBehavior(this);
        }

        // Paused trees keep their place; stopped trees start over when enabled again.
        public void DisableBehavior(bool pause)
        {
            if (BehaviorManager.instance != null)
                BehaviorManager.instance.DisableBehavior(this, pause);
        }

        protected virtual void OnEnable()
        {
            EnableBehavior();
        }

        protected virtual void OnDisable()
        {
            // Always pauses here; Behavior Designer pauses on disable only when pauseWhenDisabled
            // is set.
            DisableBehavior(true);
        }
    }
}

// Stands in for the Unity engine: UnityEngine.Animator with no animation played. It keeps its
// parameters, layer weights and speed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class Avatar : Object
    {
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        List<float> m_LayerWeights = new List<float>();

        public float speed = 1f;
        public bool applyRootMotion;
        public bool logWarnings = true;
        public RuntimeAnimatorController runtimeAnimatorController;

        // The controller's layers are not known: there are as many as have been given a weight.
        public int layerCount { get { return m_LayerWeights.Count; } }

        public string GetLayerName(int layerIndex) { return "Layer " + layerIndex; }

        public float GetLayerWeight(int layerIndex)
        {
            if (layerIndex == 0) return 1f;
            return layerIndex > 0 && layerIndex < m_LayerWeights.Count ? m_LayerWeights[layerIndex] : 0f;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            if (layerIndex < 0) return;
            while (m_LayerWeights.Count <= layerIndex) m_LayerWeights.Add(m_LayerWeights.Count == 0 ? 1f : 0f);
            m_LayerWeights[layerIndex] = weight;
        }

        public bool GetBool(string name)
        {
            bool v;
            // A name never set gives false silently, where Unity logs a warning that the parameter
            // does not exist.
            return m_Bools.TryGetValue(name, out v) && v;
        }

        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        public float GetFloat(string name)
        {
            float v;
            return m_Floats.TryGetValue(name, out v) ? v : 0f;
        }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }

        public int GetInteger(string name)
        {
            int v;
            return m_Ints.TryGetValue(name, out v) ? v : 0;
        }

        public void SetInteger(string name, int value) { m_Ints[name] = value; }

        /// <summary>
        /// Both are ignored and no state is entered, where Unity switches the controller to the
        /// named state.
        /// </summary>
        public void Play(string stateName) { }
        public void CrossFade(string stateName, float transitionDuration) { }

        // Back to the controller's defaults.
        public void Rebind()
        {
            // Parameters then read as false or 0, whatever default values the controller gives
            // them in Unity.
            m_Bools.Clear();
            m_Floats.Clear();
            m_Ints.Clear();
        }
    }
}

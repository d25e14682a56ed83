// Stands in for the Unity engine: UnityEngine.Mesh, geometry kept in arrays and never drawn.
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public int vertexCount { get { return m_Vertices.Length; } }

        internal override Object CloneAsset()
        {
            Mesh copy = (Mesh)MemberwiseClone();
            copy.m_Vertices = (Vector3[])m_Vertices.Clone();
            return copy;
        }
    }

    public class Font : Object
    {
    }
}

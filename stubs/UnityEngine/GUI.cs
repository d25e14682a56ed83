// Stands in for the Unity engine: the immediate-mode GUI pieces the scripts hold (GUIStyle, GUIContent)
// and TextEditor, whose Copy puts text on the player's clipboard (kept in memory).
namespace UnityEngine
{
    public class GUIContent
    {
        public string text = string.Empty;

        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
    }

    public class TextEditor
    {
        internal static string s_Clipboard = string.Empty;

        public GUIContent content = new GUIContent();
        int m_SelectIndex;
        int m_CursorIndex;

        public void SelectAll()
        {
            m_SelectIndex = 0;
            m_CursorIndex = content.text.Length;
        }

        // Copies the selection, or nothing when none is made.
        public void Copy()
        {
            int from = Mathf.Min(m_SelectIndex, m_CursorIndex);
            int to = Mathf.Min(Mathf.Max(m_SelectIndex, m_CursorIndex), content.text.Length);
            if (to > from) s_Clipboard = content.text.Substring(from, to - from);
        }
    }
}

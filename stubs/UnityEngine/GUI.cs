// Stands in for the Unity engine: the immediate-mode GUI pieces the scripts hold (GUIStyle, GUIContent)
// and TextEditor, whose Copy has no clipboard to copy to on this player.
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
        public GUIContent content = new GUIContent();

        public void SelectAll() { }
        public void Copy() { }
    }
}

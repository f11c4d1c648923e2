// Part of the Unity engine stand-in: TextMesh.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }
}

// Part of the Unity engine stand-in: one GUI call of the last frame, kept for the host.
namespace UnityEngine
{
    public class GUIRecord
    {
        public string Kind;
        public Rect Rect;
        public string Texture;
        public string Text;
    }
}

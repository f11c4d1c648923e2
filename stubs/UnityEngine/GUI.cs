// Part of the Unity engine stand-in: GUI (immediate-mode calls are recorded, not drawn).
namespace UnityEngine
{
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image)
        {
            Host.GUIRecords.Add(new GUIRecord { Kind = "DrawTexture", Rect = position, Texture = image != null ? image.name : null });
        }

        public static bool Button(Rect position, string text)
        {
            Host.GUIRecords.Add(new GUIRecord { Kind = "Button", Rect = position, Text = text });
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }
}

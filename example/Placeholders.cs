using UnityEngine;

/// <summary>
/// Blank placeholder art and sounds for the scenes the example builds in code.
/// </summary>
public static class Placeholders
{
    public static Texture2D Texture(string name, int width, int height)
    {
        Texture2D texture = new Texture2D(width, height);
        texture.name = name;
        return texture;
    }

    public static AudioClip Clip(string name, float length)
    {
        return new AudioClip(name, length);
    }

    /// <summary>Adds an Animation holding one-second clips of the given names.</summary>
    public static Animation Animation(GameObject go, params string[] clipNames)
    {
        Animation animation = go.AddComponent<Animation>();
        foreach (string clipName in clipNames)
        {
            AnimationClip clip = new AnimationClip();
            clip.name = clipName;
            clip.length = 1f;
            animation.AddClip(clip, clipName);
        }
        return animation;
    }

    /// <summary>A one-unit quad lying in x/z with uv, drawn by a MeshRenderer with its own material.</summary>
    public static GameObject Plane(string name)
    {
        GameObject plane = new GameObject(name);
        Mesh mesh = new Mesh();
        mesh.vertices = new Vector3[] { new Vector3(-0.5f, 0, -0.5f), new Vector3(0.5f, 0, -0.5f), new Vector3(-0.5f, 0, 0.5f), new Vector3(0.5f, 0, 0.5f) };
        mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        plane.AddComponent<MeshFilter>().sharedMesh = mesh;
        plane.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        return plane;
    }
}

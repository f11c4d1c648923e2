/*
 * Packs the textures of the textured mesh planes under this object into one atlas, then gives
 * those planes a single shared material and rewrites their UVs into their atlas slots.
 * CollectPlanes walks the hierarchy depth first and records each plane with the index of its
 * texture, so a repeated texture takes only one slot. The atlas and material made by each pack
 * stay in a static list until ClearAllTexturesAndMaterials destroys them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Packs the textures of a GUI group's planes into one sprite sheet shared through one material.
/// </summary>
public class RapidGUIPackTextures : MonoBehaviour
{
    public int MaxSize = 1024;
    /// <summary>
    /// The list is static, so one ClearAllTexturesAndMaterials call frees what every instance has
    /// packed.
    /// </summary>
    static List<Object> PackedAssets = new List<Object>();

    public void RunTimePack()
    {
        List<Renderer> planes = new List<Renderer>();
        List<int> slots = new List<int>();
        List<Texture2D> textures = new List<Texture2D>();
        CollectPlanes(transform, planes, slots, textures);
        if (textures.Count == 0)
            return;
        Texture2D atlas = new Texture2D(1, 1);
        atlas.name = name + "_Atlas";
        // Returns one rect per texture, in the order given and in 0 to 1 atlas coordinates, which
        // is why slots index into it.
        Rect[] rects = atlas.PackTextures(textures.ToArray(), 0, MaxSize);
        // The shared material copies the first plane's, so every plane takes on that plane's
        // shader and settings.
        Material shared = new Material(planes[0].sharedMaterial);
        shared.mainTexture = atlas;
        PackedAssets.Add(atlas);
        PackedAssets.Add(shared);
        for (int i = 0; i < planes.Count; i++)
        {
            planes[i].sharedMaterial = shared;
            // Reading mesh gives this renderer its own copy, so the rewritten UVs leave the shared
            // mesh asset untouched.
            Mesh mesh = planes[i].GetComponent<MeshFilter>().mesh;
            Rect r = rects[slots[i]];
            Vector2[] uv = mesh.uv;
            for (int j = 0; j < uv.Length; j++)
                uv[j] = new Vector2(r.x + uv[j].x * r.width, r.y + uv[j].y * r.height);
            mesh.uv = uv;
        }
    }

    static void CollectPlanes(Transform parent, List<Renderer> planes, List<int> slots, List<Texture2D> textures)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Renderer r = child.GetComponent<Renderer>();
            Texture2D tex = r != null && child.GetComponent<MeshFilter>() != null ? r.material.mainTexture as Texture2D : null;
            if (tex != null)
            {
                // Textures are compared by reference, so planes that use the same texture share a
                // slot.
                int slot = textures.IndexOf(tex);
                if (slot < 0)
                {
                    slot = textures.Count;
                    textures.Add(tex);
                }
                planes.Add(r);
                slots.Add(slot);
            }
            CollectPlanes(child, planes, slots, textures);
        }
    }

    public static void ClearAllTexturesAndMaterials()
    {
        foreach (Object o in PackedAssets)
            Destroy(o);
        PackedAssets.Clear();
    }
}

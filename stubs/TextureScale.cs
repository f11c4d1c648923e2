// Stands in for the community TextureScale script: resizes a texture's pixels by nearest point.
using UnityEngine;

public static class TextureScale
{
    public static Texture2D Point(Texture2D tex, int width, int height)
    {
        Color[] src = tex.GetPixels();
        Color[] dst = new Color[width * height];
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
                dst[y * width + x] = src[y * tex.height / height * tex.width + x * tex.width / width];
        tex.Resize(width, height);
        tex.SetPixels(dst);
        tex.Apply();
        return tex;
    }
}

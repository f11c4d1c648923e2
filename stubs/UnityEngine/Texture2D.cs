// Part of the Unity engine stand-in: Texture2D (pixels kept in memory, allocated on first use).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        Color[] Pixels { get { return pixels ?? (pixels = new Color[width * height]); } }

        public void SetPixel(int x, int y, Color color) { Pixels[Index(x, y)] = color; }
        public Color GetPixel(int x, int y) { return Pixels[Index(x, y)]; }
        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public void Apply() { }

        public bool Resize(int width, int height)
        {
            this.width = width; this.height = height; pixels = null;
            return true;
        }

        /// <summary>
        /// Coordinates are always clamped to the edge; Unity's GetPixel clamps or repeats them by
        /// the texture's wrap mode.
        /// </summary>
        int Index(int x, int y) { return Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1); }

        // Shelf packing, tallest first; the layout is scaled down by halves until it fits maximumAtlasSize.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            int n = textures.Length, w = 0, h = 0;
            int[] xs = new int[n], ys = new int[n], ws = new int[n], hs = new int[n];
            List<int> order = new List<int>();
            for (int i = 0; i < n; i++) order.Add(i);
            order.Sort((a, b) => textures[b].height.CompareTo(textures[a].height));
            for (float scale = 1; ; scale *= 0.5f)
            {
                int x = 0, y = 0, shelf = 0;
                bool fits = true;
                w = h = 0;
                foreach (int i in order)
                {
                    ws[i] = Mathf.Max(1, (int)(textures[i].width * scale));
                    hs[i] = Mathf.Max(1, (int)(textures[i].height * scale));
                    if (x > 0 && x + ws[i] > maximumAtlasSize) { x = 0; y += shelf + padding; shelf = 0; }
                    xs[i] = x; ys[i] = y;
                    x += ws[i] + padding;
                    shelf = Mathf.Max(shelf, hs[i]);
                    w = Mathf.Max(w, xs[i] + ws[i]); h = Mathf.Max(h, y + hs[i]);
                    fits &= w <= maximumAtlasSize && h <= maximumAtlasSize;
                }
                if (fits || scale < 1e-3f) break;
            }
            Resize(w, h);
            Rect[] rects = new Rect[n];
            for (int i = 0; i < n; i++)
            {
                Texture2D t = textures[i];
                if (t.pixels != null)
                    for (int py = 0; py < hs[i]; py++)
                        for (int px = 0; px < ws[i]; px++)
                            Pixels[(ys[i] + py) * w + xs[i] + px] = t.pixels[py * t.height / hs[i] * t.width + px * t.width / ws[i]];
                rects[i] = new Rect((float)xs[i] / w, (float)ys[i] / h, (float)ws[i] / w, (float)hs[i] / h);
            }
            return rects;
        }
    }
}

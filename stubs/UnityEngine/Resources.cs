// Part of the Unity engine stand-in: Resources, loading files from the Resources folder beside the program.
using System;
using System.IO;

namespace UnityEngine
{
    public class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path), dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                Object asset = null;
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".txt") asset = new TextAsset(File.ReadAllText(file));
                else if (ext == ".png")
                {
                    byte[] h = new byte[24];
                    using (FileStream s = File.OpenRead(file)) s.ReadExactly(h, 0, 24);
                    // Only the PNG's width and height are read and the pixels stay unset, unlike
                    // Unity, which loads the image itself.
                    asset = new Texture2D(h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23]);
                }
                if (asset == null || !systemTypeInstance.IsInstanceOfType(asset)) continue;
                asset.name = Path.GetFileNameWithoutExtension(file);
                return asset;
            }
            return null;
        }

        public static void UnloadUnusedAssets() { }
    }
}

using UnityEngine;

public class MultipleLightMaps : MonoBehaviour
{
    public Texture2D test;

    // Use this for initialization
    void Start()
    {
        // Switch reschedules itself, swapping lightmap sets every 0.4 to 1.0 seconds.
        Invoke("Switch", Random.Range(0.4f, 1.0f));
    }
    public int Index = 1;
    public int NumberOfLightMap = 1;
    void Switch()
    {
        
        Index = Index == 1 ? 2 : 1;
        //Switches the lightmap data beetween the two that are stored
        InitLightmaps(NumberOfLightMap, Index);
        Invoke("Switch", Random.Range(0.4f, 1.0f));
    }


    // Update is called once per frame
    void Update()
    {

    }

    void InitLightmaps(int lightmapCount, int lightmapSet)
    {
        LightmapData[] LightMap = LightmapSettings.lightmaps;

        LightmapSettings.lightmapsMode = LightmapsMode.SeparateDirectional;
        // LightmapSettings.lightmaps must hold at least lightmapCount entries, else indexing
        // throws.
        for (int i = 0; i < lightmapCount; i++)
        {
            test = LightMap[i].lightmapNear;
            string folder = "LightMap/" + lightmapSet + "/";

            // Loads e.g. "LightMap/2/LightmapColor-0" from Resources; a missing file gives null.
            LightMap[i].lightmapFar = Resources.Load(folder + "LightmapColor-" + i, typeof(Texture2D)) as Texture2D;
            LightMap[i].lightmapNear = Resources.Load(folder + "LightmapScale-" + i, typeof(Texture2D)) as Texture2D;
        }
        // Changes take effect only once the array is assigned back.
        LightmapSettings.lightmaps = LightMap;
        print(LightmapSettings.bakedColorSpace);
    }
}

/*
 * Pulses a marker by swinging its texture tiling between minScale and minScale + maxScale, with an
 * offset that keeps the texture centred.
 */
using UnityEngine;

public class MarkerAnimation : MonoBehaviour
{
    public float speed = 1f;
    public float minScale = 1;
    public float maxScale = 2;
    float currentScale;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        currentScale = Mathf.PingPong(Time.time * speed, maxScale) + minScale;
        GetComponent<Renderer>().sharedMaterial.mainTextureScale = Vector2.one * (currentScale);
        // The offset (1 - s) / 2 keeps the centre fixed: s = 2 gives -0.5. sharedMaterial changes
        // every renderer using it.
        GetComponent<Renderer>().sharedMaterial.mainTextureOffset = Vector2.one * ((1 - currentScale) / 2);
    }
}

using UnityEngine;

public class Hair : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Up and Down shift scale between x and y by one unit per second, each kept within 0 to 1.
        if (AIS.InputX.GetKey(KeyCode.UpArrow))
        {
            // Renderer.material gives this renderer its own material copy, so other objects keep
            // their scale.
            Vector2 NewTextureScal = GetComponent<Renderer>().material.mainTextureScale;
            NewTextureScal.x += Time.deltaTime;
            NewTextureScal.y -= Time.deltaTime;
            NewTextureScal.x = Mathf.Clamp(NewTextureScal.x, 0f, 1f);
            NewTextureScal.y = Mathf.Clamp(NewTextureScal.y, 0f, 1f);
            GetComponent<Renderer>().material.mainTextureScale = NewTextureScal;
        }
        if (AIS.InputX.GetKey(KeyCode.DownArrow))
        {
            Vector2 NewTextureScal = GetComponent<Renderer>().material.mainTextureScale;
            NewTextureScal.x -= Time.deltaTime;
            NewTextureScal.y += Time.deltaTime;
            NewTextureScal.x = Mathf.Clamp(NewTextureScal.x, 0f, 1f);
            NewTextureScal.y = Mathf.Clamp(NewTextureScal.y, 0f, 1f);
            GetComponent<Renderer>().material.mainTextureScale = NewTextureScal;
        }
    }
}

/*
 * Trades this object's texture scale between its two axes while the arrow keys are held. Up grows
 * X and shrinks Y by one unit per second, Down does the reverse, and each axis is clamped to 0..1.
 */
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
        if (AIS.InputX.GetKey(KeyCode.UpArrow))
        {
            Vector2 NewTextureScale = GetComponent<Renderer>().material.mainTextureScale;
            NewTextureScale.x += Time.deltaTime;
            NewTextureScale.y -= Time.deltaTime;
            // Clamping each axis on its own means one can stop while the other keeps moving: (1,
            // 0.5) with Up held becomes (1, 0.5 - deltaTime).
            NewTextureScale.x = Mathf.Clamp(NewTextureScale.x, 0f, 1f);
            NewTextureScale.y = Mathf.Clamp(NewTextureScale.y, 0f, 1f);
            GetComponent<Renderer>().material.mainTextureScale = NewTextureScale;
        }
        if (AIS.InputX.GetKey(KeyCode.DownArrow))
        {
            Vector2 NewTextureScale = GetComponent<Renderer>().material.mainTextureScale;
            NewTextureScale.x -= Time.deltaTime;
            NewTextureScale.y += Time.deltaTime;
            NewTextureScale.x = Mathf.Clamp(NewTextureScale.x, 0f, 1f);
            NewTextureScale.y = Mathf.Clamp(NewTextureScale.y, 0f, 1f);
            GetComponent<Renderer>().material.mainTextureScale = NewTextureScale;
        }
    }
}

using UnityEngine;
public class READFILE : MonoBehaviour
{
    public TextAsset metaData;
    // Use this for initialization
    void Start()
    {

        // metaData must be assigned in the Inspector or this throws.
        print(metaData.text);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

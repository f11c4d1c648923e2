/*
 * Makes this object act as a pressable popup button: pressing shrinks and tints it, and releasing
 * restores it. A completed click closes the popup, and for any object not named "NoToPopUp" it
 * first opens the market page.
 */
using UnityEngine;

public class PopupSelection : MonoBehaviour
{
    public GameObject PopUpPerent;
    public DownloadPopUpAtStart_New PopupObject;

    public Color DefaultColor;
    public Color TouchedColor;

    public Vector3 TouchedScale;
    public Vector3 DefaultScale;

    private string ObjectName = string.Empty;
    public float ScaleFactor = 0.5f;
    // Use this for initialization
    void Start()
    {
        // Scale and color are captured at Start, and these captured values are what each release
        // restores.
        ObjectName = gameObject.name;
        DefaultScale = this.transform.localScale;
        DefaultColor = this.transform.GetComponent<Renderer>().material.color;
        // ScaleFactor 0.5 halves the scale while pressed, while a value above 1 would enlarge it.
        TouchedScale = DefaultScale * ScaleFactor;
    }

    private void OnMouseDown()
    {
        this.transform.localScale = TouchedScale;
        this.transform.GetComponent<Renderer>().material.color = TouchedColor;
    }
    private void OnMouseUp()
    {
        this.transform.localScale = DefaultScale;
        this.transform.GetComponent<Renderer>().material.color = DefaultColor;
    }
    void OnMouseUpAsButton()
    {
        // Only the object named "NoToPopUp" skips the market call; every other name acts as the
        // accept button.
        if (ObjectName == "NoToPopUp")
        {
            PopupObject.AnimateUpAndDestroy();
        }
        else
        {
            PopupObject.OpenGameInMarket();
            PopupObject.AnimateUpAndDestroy();
        }

        // Restoring here covers the completed-click path as well as OnMouseUp.
        this.transform.localScale = DefaultScale;
        this.transform.GetComponent<Renderer>().material.color = DefaultColor;

    }

}

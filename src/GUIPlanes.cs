/*
 * Builds screen-space GUI elements as textured plane copies under one group object per screen,
 * laid out in a 1024x768 design space and scaled to the real screen. Set must run first: it stores
 * the camera, creates and registers the group, and computes the scale factors that each
 * constructor reads. Every plane built afterwards is queued in a static list. PackAndCompress then
 * packs the group's textures, fits the camera to a centred 4:3 viewport and remaps the queued
 * rects to match.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// This class can also be re-purposed as Currency planes, Meaning w/o Texture Or NGUI/ or any Other plugin
/// </summary>
public class GUIPlanes {
  public static  int MaxSizeOfSpriteSheet = 1024;
  private static GameObject ThePlane;
  public static Camera cameraAssigned;

  static float Aspect;
  static float  xFactor,yFactor,CommonMultiple;
  /// <summary>
  /// Holds the planes created since the last Set; PackAndCompress remaps their rects and then
  /// empties it.
  /// </summary>
  static List<GUIPlanes> listOfRectTemp = new List<GUIPlanes>();
  static GameObject GUIGroup;
  public GameObject TheAssignedPlane;
  public Rect rect;
  public int tag;
  public string name;
  public static GameObject GetGUIGroup(string _name){
    return GUIManager.AllGUIGroup[_name];
  }
  public static void Set(Camera c,string _name){
    cameraAssigned = c;
    GUIGroup = new GameObject("GUIGroup_"+_name);
    GUIManager.AllGUIGroup.Add(_name,GUIGroup);

    if (!ThePlane)
      ThePlane = GameObject.Find("GUIManager").GetComponent<GUIManager>().ThePlane;
    c.transform.parent = GUIGroup.transform;

    Aspect          = (float)Screen.width/(float)Screen.height;
    // Screen.width divided by Aspect equals Screen.height, so the orthographic size becomes the
    // screen height in pixels.
    cameraAssigned.orthographicSize =Screen.width / Aspect;
    xFactor = Screen.width /1024f;
    yFactor = Screen.height/768f;
    CommonMultiple = xFactor < yFactor ? xFactor : yFactor;
    listOfRectTemp.Clear();
  }
  public GUIPlanes(string _name,Rect _rect,Texture2D texture,float z,bool isStatic){
    TheAssignedPlane  = Object.Instantiate(ThePlane) as GameObject;
    TheAssignedPlane.name = _name;
    TheAssignedPlane.transform.parent = GUIGroup.transform;
    name = _name;
    // Scales design coordinates to pixels; on a 2048x1536 screen both factors are 2, so
    // (705,386,268,91) becomes (1410,772,536,182).
    rect          = new Rect(_rect.x * xFactor,_rect.y * yFactor,_rect.width * xFactor,_rect.height * yFactor);

    TheAssignedPlane.GetComponent<Renderer>().material.mainTexture          = texture;
    // The rect has a top-left origin while screen points start bottom-left, so y is flipped; depth
    // is 50+z in front of the camera.
    TheAssignedPlane.transform.position = cameraAssigned.ScreenToWorldPoint(new Vector3(rect.center.x,Screen.height - rect.center.y,50+z));
    TheAssignedPlane.isStatic = isStatic;
    Vector3 scale              = Vector3.one;
    scale.x                    = rect.width * 2;
    scale.z                    = rect.height * 2;
    TheAssignedPlane.transform.localScale          = scale;
    listOfRectTemp.Add(this);
  }
  public void SetStatic(){
    TheAssignedPlane.isStatic = true;
  } 
  public bool isActive {
    get{
      // This reads false whenever the whole group is inactive, even if this plane itself is set
      // active.
      return TheAssignedPlane.activeInHierarchy;
    }
  }
  public void SetActive(bool active){
    TheAssignedPlane.SetActive(active);
  }
  public static void PackAndCompress(){
    RapidGUIPackTextures sprtSheetPacker   = GUIGroup.AddComponent<RapidGUIPackTextures>();
    sprtSheetPacker.MaxSize                = MaxSizeOfSpriteSheet;
    sprtSheetPacker.RunTimePack();
    float defaultAspect                    = cameraAssigned.aspect;
    cameraAssigned.aspect                  = 4.0f/3.0f;
    Vector3 scale                          = Vector3.one;
    // The camera is forced to 4:3 and the group is narrowed to match; on a 16:9 screen scale.x is
    // 1.333/1.778 = 0.75, giving the viewport x 0.125 and width 0.75.
    scale.x                                = cameraAssigned.aspect / defaultAspect;
    GUIGroup.transform.localScale          =  scale;
    cameraAssigned.rect                    = new Rect((1 - scale.x)/2,0,scale.x,1);
    int GUIElementsCount                   = GUIGroup.transform.childCount;

    foreach (var item in listOfRectTemp) {
      float factor                           = scale.x;
      float differenceBetweenOriginalAndNew  = (Screen.width - (Screen.width * factor))/2;
      Rect rectCopy                          = item.rect;
      // This shifts the hit rects into the centred viewport; at width 1920 the offset is
      // (1920-1440)/2 = 240, so x becomes x*0.75+240.
      rectCopy.x                             = rectCopy.x * factor + differenceBetweenOriginalAndNew;
      rectCopy.width                         = rectCopy.width * factor;
      item.rect                              = rectCopy;
    }
    listOfRectTemp.Clear();
  }
}

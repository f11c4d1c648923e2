/*
 * Shows a dimmed options panel over the screen, where Music and Sound are toggled, and a close
 * button re-enables the SetupMenu. The on/off states are static, so they carry across scene loads
 * and are reapplied in Start. Music goes to the main camera's AudioSource on the menu scene, or to
 * MusicSound on other scenes. Sound changes AudioListener.volume only in RevivePart2.
 */
using AIS;
using UnityEngine;

public class OptionScreen : MonoBehaviour {
  public static bool isMusicOn = true;
  public static bool isSoundOn = true;

  [HideInInspector]
  SetupMenu setupMenu;
  Texture2D BlackTexture;
  [HideInInspector]
  public MusicSound musicSound;
  Rect Rect_MainOption,Rect_Music,Rect_Sound,Rect_Close,TellAFriend;
  public Texture2D MainOption,On,Off;
  // Use this for initialization
  void Start () {
    if (Application.loadedLevelName == "RevivePart2"){
      musicSound = GameObject.Find("Sound_Ambience").GetComponent<MusicSound>();
    }
    setupMenu = GameObject.Find("Main Camera").GetComponent<SetupMenu>();
		BlackTexture = new Texture2D(1,1);
		// A single 80%-opaque black pixel is stretched across the screen in OnGUI to dim whatever
		// lies behind the panel.
		BlackTexture.SetPixel(0,0,new Color(0,0,0,0.8f));
		BlackTexture.Apply();
    float xFactor = Screen.width / 1024f;
    float yFactor = Screen.height / 768f;
    // The panel is scaled from 1024x768 design units and centred; every button rect below is an
    // offset from its top-left corner, also in design units.
    Rect_MainOption = new Rect
                    (
                      (Screen.width -  MainOption.width * xFactor) / 2.0f,
                      (Screen.height -  MainOption.height * yFactor) / 2.0f,
                      MainOption.width * xFactor,
                      MainOption.height * yFactor
                    );

    float startX = (Screen.width -  MainOption.width * xFactor) / 2.0f;
    float startY = (Screen.height -  MainOption.height * yFactor) / 2.0f;   
    Rect_Music = new Rect(startX + 207.0f * xFactor,startY + 40.0f * yFactor, On.width * xFactor,On.height * yFactor);
    Rect_Sound = new Rect(startX + 207.0f * xFactor,startY + 130.0f * yFactor, On.width * xFactor,On.height * yFactor);
    Rect_Close = new Rect(startX + 437.0f * xFactor,startY + 255.0f * yFactor, 77 * xFactor,72 * yFactor);

    TellAFriend = new Rect(startX + 8 * xFactor,startY + 245.0f * yFactor, 281 * xFactor,75 * yFactor);
    if (Application.loadedLevelName == "StartingMenuScreen"){
      Camera.main.GetComponent<AudioSource>().volume = isMusicOn ? 1 : 0;
    }
    else{
      musicSound.SetMusicOnOff(isMusicOn);
    }
    if (Application.loadedLevelName == "RevivePart2"){
      AudioListener.volume = isSoundOn ? 1 : 0;
    }
    // Starts disabled; a caller enables it, and Close disables it again.
    this.enabled = false;
  }
  // Update is called once per frame
  void Update () {
    if(InputX.GetMouseButtonDown(0)){
      Vector2 pos = InputX.mousePosition;
      pos.y = Screen.height - pos.y;
      if(Rect_Music.Contains(pos)){
        isMusicOn = !isMusicOn;
        if (Application.loadedLevelName == "StartingMenuScreen"){
          Camera.main.GetComponent<AudioSource>().volume = isMusicOn ? 1 : 0;
        }
        else{
          musicSound.SetMusicOnOff(isMusicOn);
        }
      }
      else if(Rect_Sound.Contains(pos)){
        isSoundOn = !isSoundOn;
        if (Application.loadedLevelName == "RevivePart2"){
          AudioListener.volume = isSoundOn ? 1 : 0;
        }
      }
      else if (Rect_Close.Contains(pos)){
        // The SetupMenu lookup can find nothing outside the menu scene, so Close only re-enables
        // it when one exists.
        if(setupMenu){
          setupMenu.enabled = true;
        }
        this.enabled = false;
      }
      else if (TellAFriend.Contains(pos)){

      }
    }
  }

  void OnGUI(){
    // The overlay and panel are drawn only while InputX is enabled.
    if(InputX.enabled){
      GUI.DrawTexture(new Rect
              (
                0,
                0,
                Screen.width,
                Screen.height
              ),BlackTexture);
      GUI.DrawTexture(Rect_MainOption,MainOption);
      if (isMusicOn){
        GUI.DrawTexture(Rect_Music,On);
      }
      else{
        GUI.DrawTexture(Rect_Music,Off);
      }

      if (isSoundOn)
        GUI.DrawTexture(Rect_Sound,On);
      else
        GUI.DrawTexture(Rect_Sound,Off);
    }
  }
}

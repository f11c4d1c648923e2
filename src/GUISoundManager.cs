using UnityEngine;

public class GUISoundManager : MonoBehaviour {

  private static AudioListener audioListener;

  public static bool isSoundOn = true;

  // Use this for initialization
  void Start () {
  }
  // Update is called once per frame
  void Update () {}
  /// <summary>
  /// Volume is only ever set to 0 or 1, so any volume set elsewhere is overwritten on the next
  /// toggle.
  /// </summary>
  public static void ToggleSound()
  {
    isSoundOn = !isSoundOn;
    AudioListener.volume = isSoundOn ? 1 : 0;
  }
}

using UnityEngine;

/// <summary>
/// Sounds every enemy shares, set in the scene and published as statics when it wakes.
/// </summary>
public class UniversalObjectsReference : MonoBehaviour {
  public static AudioClip _FootStepSound, _ReloadSound, _ShootSound;
  public AudioClip FootStepSound, ReloadSound, ShootSound;

  void Awake () {
    _FootStepSound = FootStepSound;
    _ReloadSound = ReloadSound;
    _ShootSound = ShootSound;
  }
}

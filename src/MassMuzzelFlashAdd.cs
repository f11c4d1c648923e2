using UnityEngine;

/// <summary>
/// Publishes the muzzle-flash prefab set in the scene; each enemy copies it for its gun.
/// </summary>
public class MassMuzzelFlashAdd : MonoBehaviour {
  public static GameObject MuzzelP;
  public GameObject MuzzelFlash;

  void Awake () { MuzzelP = MuzzelFlash; }
}

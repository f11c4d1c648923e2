using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of copies of Prefab (blood splats on the floor under a hit).
/// </summary>
public class BloodSplatterPoolManager : MonoBehaviour {
  public GameObject Prefab;
  List<GameObject> pool = new List<GameObject>();

  /// <summary>
  /// Hands out an inactive copy, making a new one when all are in use; callers pass false and
  /// activate it once placed.
  /// </summary>
  public GameObject GetObjectFromPool (bool activate) {
    GameObject g = pool.Find(o => !o.activeSelf);
    if (!g) {
      g = (GameObject)Instantiate(Prefab);
      pool.Add(g);
    }
    g.SetActive(activate);
    return g;
  }
}

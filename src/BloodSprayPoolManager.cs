/// <summary>
/// Pool of blood sprays shown where a bullet hits an enemy.
/// </summary>
public class BloodSprayPoolManager : BloodSplatterPoolManager {
  public UnityEngine.GameObject GetBloodSpray (bool activate) { return GetObjectFromPool(activate); }
}

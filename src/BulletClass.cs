using UnityEngine;

/// <summary>
/// A shot as the object it hits receives it through DamageAquired.
/// </summary>
public class BulletClass {
  public enum BULLETTAG { RIFLE, SNIPER }
  public Vector3 HitPoint;
  public Vector3 ShooterLocation;
  public BULLETTAG BulletTag;
  // The player's weapon that fired; the enemies' shots leave it null.
  public WeaponParameters weaponParameters;
}

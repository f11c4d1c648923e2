using UnityEngine;

/// <summary>
/// One weapon of the player's inventory; its ammo is kept under "WEAPON_AMMO" + Name.ToUpper().
/// </summary>
public class WeaponID : MonoBehaviour {
  public string Name;
  public int NumberOfAmmo;

  void Start () {
    // Takes the ammo bought on the weapon screen; the pause and mission screens save what is left.
    NumberOfAmmo = PlayerPrefs.GetInt("WEAPON_AMMO" + Name.ToUpper(), NumberOfAmmo);
  }
}

using UnityEngine;

/// <summary>
/// The player's weapons, each carrying a WeaponID; registers itself as Constants.plrWpnInvntry.
/// </summary>
public class WeopenInventory : MonoBehaviour {
  public GameObject[] WeaponsInventory;
  void Awake () { Constants.plrWpnInvntry = this; }
}

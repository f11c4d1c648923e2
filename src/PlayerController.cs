using UnityEngine;

/// <summary>
/// The player ("TheShooter", tagged Player): takes the enemies' shots and fails the mission when
/// its health is gone.
/// </summary>
public class PlayerController : MonoBehaviour {
  public static float TimeGameStarted;
  public static EnemyHearingAndCommunication _EnemyHearingAndCommunication;
  public float Health = 100;

  void Start () {
    TimeGameStarted = Time.time;
    _EnemyHearingAndCommunication = FindObjectOfType(typeof(EnemyHearingAndCommunication)) as EnemyHearingAndCommunication;
  }

  /// <summary>
  /// Sent by every enemy shot that reaches the player; a sniper hit costs 25, a rifle hit 10.
  /// </summary>
  public void DamageAquired (BulletClass bltclass) {
    if (Health <= 0)
      return;
    Health -= bltclass.BulletTag == BulletClass.BULLETTAG.SNIPER ? 25 : 10;
    if (Health <= 0)
      Constants.innrMsnCmptFld.ShowMissionFailedScreen();
  }
}

using UnityEngine;

/// <summary>
/// The level being played (1.1 to 3, set by the level screen) and its alarm.
/// </summary>
public class LevelManager : MonoBehaviour {
  public static float level;
  // Inactive group of enemies whose parents carry "alarm" in their names; the alarm sets them off.
  public GameObject AlarmEnemies;
  bool alarmTriggered;

  public void TriggerAlarm () {
    if (alarmTriggered)
      return;
    alarmTriggered = true;
    AlarmEnemies.SetActive(true);
  }
}

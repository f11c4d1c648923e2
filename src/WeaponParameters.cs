/// <summary>
/// What the player's weapon does to the enemy it hits.
/// </summary>
public class WeaponParameters {
  // Weapon types by number: melee is 0; 5, the explosive, throws the ragdoll away from the shooter.
  public static class Weapon { public const int Melee = 0, Explosive = 5; }
  // A melee CRITICALHIT kills at once; a NORMAL one costs 30 health.
  public enum AttackMode { NORMAL, CRITICALHIT }
  public int WeaponType;
  public AttackMode attackMode;
  public float WeopenPower;
}

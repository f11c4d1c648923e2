using UnityEngine;

/// <summary>
/// What a first-generation guard knows of the player; EnemyController acts on it and EnemyHealth
/// writes the hits.
/// </summary>
public class EnemyBrain : MonoBehaviour {
  public enum EnemyType { STATIC, DYNAMIC, SNIPER }
  public EnemyType _EnemyType;
  public GameObject ThePlayer;
  // How far the guard sees and shoots.
  public float FieldOfView = 30;
  public bool CanSeeEnemy, isAwareOfPlayer, PathFound, isHitted;
  // Where the player was last seen, followed while he is out of sight.
  public Vector3 FollowThis, HitDirection;

  void Start () {
    ThePlayer = GameObject.FindGameObjectWithTag("Player");
  }

  void Update () {
    Vector3 p = ThePlayer.transform.position;
    // The line test of TheEnemyMovement.CanPlayerBeShooted: layers 2, 8, 16 and 17 do not block.
    int layerBitFilter = ~((1<<2) | (1<<8) | (1<<16) | (1<<17));
    CanSeeEnemy = Vector3.Distance(transform.position, p) <= FieldOfView && !Physics.Linecast(transform.position, p, layerBitFilter);
    if (CanSeeEnemy) {
      isAwareOfPlayer = true;
      FollowThis = p;
    }
    Vector3 toGo = FollowThis - transform.position;
    toGo.y = 0;
    PathFound = isAwareOfPlayer && !CanSeeEnemy && toGo.magnitude > 0.5f;
  }
}

/*
 * Tracks one enemy's health, takes hits through DamageAquired and carries out the death sequence.
 * Awake finds the blood pool managers by object name, the child TheEnemyMovement, and the gun by a
 * recursive child-name search, and it gives the movement script the "spline" child as its gun.
 * Each hit places a pooled blood spray on the enemy and a pooled splatter on the floor below.
 * Below zero health, the kill is scored, movement, collision and the gun are switched off, and a
 * ragdoll is requested.
 */
using UnityEngine;

public class TheEnemyHealth : MonoBehaviour {

    private float EnemyActualHealth;
    public float MaxHealth = 50;
    public float Health;

    [HideInInspector]
    public BloodSprayPoolManager _bloodSprayPoolManager;
    [HideInInspector]
    public BloodSplatterPoolManager _BloodSplatterPoolManager;

    [HideInInspector]
    public TheEnemyMovement _theEnemyMovent;

    [HideInInspector]
    public GameObject MyGun;

    bool DeathCalled;



	
    /// <summary>
    /// Depth-first search below g, not including g itself; it returns the first match in child
    /// order, or null.
    /// </summary>
    GameObject FindChildRecursive(string _name, GameObject g)
    {
        int i = g.transform.childCount;

        for (int c = 0; c < i; c++)
        {
            GameObject go = g.transform.GetChild(c).gameObject;

            if (go.name == _name)
            {
                return go;
            }


			GameObject found = FindChildRecursive(_name, go);
			if(found)
			{
				return found;
			}

        }
        return null;
    }

    void Awake()
    {
        _BloodSplatterPoolManager = GameObject.Find("BloodSplatterPoolManager").GetComponent(typeof(BloodSplatterPoolManager)) as BloodSplatterPoolManager;
        _bloodSprayPoolManager = GameObject.Find("BloodSprayPoolManager").GetComponent<BloodSprayPoolManager>();
        _theEnemyMovent = GetComponentInChildren<TheEnemyMovement>();

        // When no child is named "RIFLE", the name "RIFILE" is tried instead.
        MyGun = this.FindChildRecursive("RIFLE", this.gameObject);
        if (!MyGun)
        {
            MyGun = this.FindChildRecursive("RIFILE", this.gameObject);
        }
        _theEnemyMovent.MyGun = this.FindChildRecursive("spline", this.gameObject);

    }


    // Use this for initialization
    void Start()
    {

        // OnEnable runs before Start on first activation, so this roll replaces that one; for
        // example, MaxHealth 50 times 2 gives 100. EnemyActualHealth is set only here, so a
        // reactivated enemy keeps its first roll for scoring.
        EnemyActualHealth = Health = MaxHealth * Random.Range(1.5f, 3f);
        DeathCalled = false;

    }

    void OnEnable()
    {
        Health = MaxHealth * Random.Range(1.5f, 3f);
        DeathCalled = false;
    }

    private void Update()
    {

    }

    void DestroyEnemy()
    {
        this.gameObject.SetActive(false);
    }

    public void DamageAquired(BulletClass bltclass)
    {
        // After death every further hit is ignored, so the score is added only once.
        if (DeathCalled)
        {
            return;
        }
        // Any exception while reading weaponParameters falls back to a flat 10 damage.
        try
        {
            if (bltclass.weaponParameters.WeaponType == WeaponParameters.Weapon.Melee)
            {
                if (bltclass.weaponParameters.attackMode == WeaponParameters.AttackMode.CRITICALHIT)
                {
                    // -1 is below zero, so a critical melee hit reaches the death branch below.
                    Health = -1;
                }
                else
                {
                    Health -= 30;
                }
            }
            else
            {
                Health -= bltclass.weaponParameters.WeopenPower;
            }
        }
        catch
        {
            Health -= 10;
        }
       

        Vector3 Position = bltclass.HitPoint;

        GameObject bloodSpray = _bloodSprayPoolManager.GetBloodSpray(false);

        bloodSpray.transform.position = Position;

        // The spray faces from the enemy toward the shooter, and parenting keeps it on the body as
        // the body moves.
        bloodSpray.transform.rotation = Quaternion.LookRotation((bltclass.ShooterLocation - transform.position).normalized);

        bloodSpray.transform.parent = transform;


        bloodSpray.SetActive(true);

        GenerateBloodSplatter(Position);

        // The test is strictly below zero: with 100 health, two 50-power hits leave 0 and the
        // enemy lives, and a third hit kills.
        if (Health < 0)
        {
            // The score is ten times the rolled starting health, so 100 gives 1000.
            InnerScreen_MissionDone.CurrentLevelScore += EnemyActualHealth * 10f;
            MyGun.SetActive(false);
            DeathCalled = true;
            // Pending Invoke calls still fire on a disabled component, so the movement script's
            // timer loops are cancelled here before it is disabled.
            _theEnemyMovent.CancelInvoke();


            _theEnemyMovent.navMeshAgent.speed = 0;
            _theEnemyMovent.navMeshAgent.enabled = false;
            _theEnemyMovent.characterController.enabled = false;
            _theEnemyMovent.enabled = false;
            this.GetComponent<BoxCollider>().enabled = false;

            try
            {
                // An explosive weapon throws the ragdoll away from the shooter instead of from the hit
                // point.
                if (bltclass.weaponParameters.WeaponType != WeaponParameters.Weapon.Explosive)
                {
                    SendMessage("ActivateRagdoll", bltclass.HitPoint, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    // An explosion also splatters under the body's own position, not only under
                    // the hit point.
                    GenerateBloodSplatter(transform.position);
                    SendMessage("ActivateRagdollExplosion", bltclass.ShooterLocation, SendMessageOptions.DontRequireReceiver);

                }

            }
            catch
            {
                SendMessage("ActivateRagdoll", bltclass.HitPoint, SendMessageOptions.DontRequireReceiver);
            }

            if (!this.gameObject.name.Contains("clue"))
            {
                Invoke("DestroyEnemy", 10f);
            }

        }

    }

    void GenerateBloodSplatter(Vector3 pos)
    {
        RaycastHit hit;

        // Only layer 9 is searched, straight down for up to 100 units; with nothing below, no
        // splatter appears. The splat is lifted 0.01 so it sits just above the surface.
        int lsMask = 1 << 9;

		
        if (Physics.Raycast(pos, -Vector3.up, out hit, 100, lsMask))
        {
            Vector3 splatPosition = hit.point + Vector3.up * 0.01f;
            GameObject splat = _BloodSplatterPoolManager.GetObjectFromPool(false);


            splat.transform.position = splatPosition;

            splat.SetActive(true);
        }
    }
}

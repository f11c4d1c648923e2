/*
 * Tracks one enemy's health and reacts to hits delivered by SendMessage to DamageAquired. Each hit
 * lowers Health, places pooled blood spray and a floor splat, and points EnemyBrain at the
 * shooter. It then starts either a timed death or a hurt sequence that pauses EnemyController.
 * Lookups happen in a delayed Init, and the hurt, death and voice steps run as Invoke chains that
 * check DeathCalled.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyHealth : MonoBehaviour {
	
	public CapsuleCollider _enemyCollider;
    private BloodSprayPoolManager _bloodSprayPoolManager;
	public EnemyBrain _EnemyBrain ;
	public EnemyController _EnemyController ;
	public List<AudioClip> Voices = new List<AudioClip>();
	public GameObject StaticBloodSplats;
    public BloodSplatterPoolManager _BloodSplatterPoolManager ;
	public GameObject HeadReference ;
	public GameObject Head_BloodFountain ;
	public float Health = 50;
	public GameObject A_Blood;
	public bool DeathCalled ;
	private bool HeadShot ;
	private Vector3 Force ;
	private Vector3 HitPoint ;
	void Start () {
		// Init runs 0.1 to 2 seconds after start, so enemies do their scene lookups at staggered
		// times.
		Invoke("Init",Random.Range(0.1f,2));
	}
    void Init()
    {
        A_Blood = GameObject.Find("BloodSplat");
	GetComponent<Animation>()["Die"].speed = 0.5f;
	GetComponent<Animation>()["DieHead"].speed = 0.5f;
	_EnemyBrain = gameObject.GetComponent(typeof(EnemyBrain)) as EnemyBrain;
	_EnemyController = gameObject.GetComponent(typeof(EnemyController)) as EnemyController;
	_BloodSplatterPoolManager = GameObject.Find("BloodSplatterPoolManager").GetComponent(typeof(BloodSplatterPoolManager)) as BloodSplatterPoolManager;
    _bloodSprayPoolManager = GameObject.Find("BloodSprayPoolManager").GetComponent<BloodSprayPoolManager>();
	_enemyCollider = gameObject.GetComponent<CapsuleCollider>();
				Invoke ("PlayVoice",1);
    }

    void PlayVoice ()
    {
        if (DeathCalled)
            return;
        if (_EnemyBrain.isAwareOfPlayer)
        {
            // Integer Random.Range excludes Count, so every index is valid. The volume scale of 5
            // boosts the clip.
            GetComponent<AudioSource>().PlayOneShot(Voices[Random.Range(0, Voices.Count)], 5);
        }
        // Reschedules itself at 3 to 5 second intervals until death; a voice plays only while aware.
        Invoke("PlayVoice", Random.Range(3f, 5f));
    }

    void Update()
    {

    }
    void InvokeClear()
    {

        gameObject.SetActive(false);
    }
    void Death()
    {
        if (!HeadShot)
        {
            GetComponent<Animation>().CrossFade("Die", 1);
        }else{
            
            
            Head_BloodFountain.SetActive(true);
            GetComponent<Animation>().CrossFade("DieHead", 1);

        }
        Invoke("InvokeClear",6);

    }

    public void DamageAquired(BulletClass bltclass)
    {
		if(DeathCalled)
		return ;
		// A hit before the delayed Init runs does its lookups now.
		if(IsInvoking("Init"))
		{
			CancelInvoke("Init");
			Init();
		}


		// A critical melee hit sets Health to -1 and kills outright. Other melee hits take 30, and
		// ranged hits subtract the weapon power. From 50, two normal melee hits leave 20 and then
		// -10, and the second one kills.
		if(bltclass.weaponParameters.WeaponType == WeaponParameters.Weapon.Melee)
		{
			if(bltclass.weaponParameters.attackMode == WeaponParameters.AttackMode.CRITICALHIT)
				{
					Health = -1;
				}
			else
					Health -= 30;
					
		}else{
				Health-= bltclass.weaponParameters.WeopenPower ;
		}

        Vector3 hitPosition = bltclass.HitPoint;
        GameObject BloodSpray = _bloodSprayPoolManager.GetBloodSpray(false);
        BloodSpray.transform.position = hitPosition;
        BloodSpray.transform.rotation = Quaternion.LookRotation((bltclass.ShooterLocation - transform.position).normalized);
        BloodSpray.SetActive(true);
        GenerateBloodSplatter(hitPosition);

		_EnemyBrain.HitDirection  = bltclass.ShooterLocation;
		_EnemyBrain.HitDirection.y = transform.position.y; 
		_EnemyBrain.isHitted = true;

		// Death needs Health strictly below zero, so an enemy left at exactly 0 survives.
		if (Health < 0 && !DeathCalled)
		{
				_EnemyBrain.enabled = false;
				_EnemyController.enabled = false;

			    DeathCalled =true ;

				// A head shot means the hit point lies inside the head collider's axis-aligned
				// bounds.
				if (HeadReference.GetComponent<Collider>().bounds.Contains(hitPosition))
				{
					HeadShot =true ;
				}

				Force = ((hitPosition - bltclass.ShooterLocation ).normalized * 400);
				HitPoint =hitPosition ;

				// Death plays 0.1 seconds later, and InvokeClear hides the enemy 6 seconds after
				// that.
				Invoke ("Death",0.1f);

		}else{


				_EnemyController.enabled = false;
				// A new hit restarts the sequence, so an earlier hit's timers do not cut it short.
				CancelInvoke("RevertToStandingShoot");
				CancelInvoke("EnableController");

			// The hurt sequence takes about 2.6 seconds: the hurt clip after 0.1, StandingShoot
			// after another 1.5, and the controller back after 1 more. Each step stops if the
			// enemy has died meanwhile.
			Invoke("HurtAnimation",0.1f);


					

		}
    }
	void HurtAnimation()
	{
			if(!DeathCalled)
			{
				// Random.Range(0,100)%2+1 yields 1 or 2, choosing Hurt1 or Hurt2.
				GetComponent<Animation>().CrossFade("Hurt"+ (Random.Range(0,100)%2+1));
				Invoke("RevertToStandingShoot",1.5f);
			}
	}
	void RevertToStandingShoot()
	{
		if(!DeathCalled)
		{
			 GetComponent<Animation>().CrossFade("StandingShoot",0.1f);
			 
			 Invoke("EnableController",1);
		}
	}

	void EnableController()
	{
		if(!DeathCalled)
		_EnemyController.enabled = true ;


	}

    void GenerateBloodSplatter(Vector3 pos)
    {
        
        RaycastHit hit;
        // Casts against every layer except layer 8.
        int layerMask = ~(1 << 8);
        if (Physics.Raycast(pos, -Vector3.up, out hit, 100, layerMask))
        {
            // Raising the splat 0.01 above the hit point keeps it just over the surface.
            Vector3 splatPosition = hit.point + Vector3.up * .01f;
            GameObject splat = _BloodSplatterPoolManager.GetObjectFromPool(false);
            splat.transform.position = splatPosition;
            splat.SetActive(true);
        }

    }
}

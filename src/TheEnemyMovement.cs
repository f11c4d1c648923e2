/*
 * Runs one enemy's perception, movement, animation and shooting, mostly as self-rescheduling
 * Invoke chains; Update only picks the idle, walk or run clip. The script sits on a child, and its
 * parent, TheMainObject, holds the NavMeshAgent, CharacterController and Animation. Each enable
 * leads to PostStart, which starts footsteps, idle behaviour and the periodic sight check. Once
 * the player is seen, EnemyAIActive repeats every 0.3 to 0.6 seconds: it shoots on a clear line,
 * otherwise chases the shared static position in EnemyHearingAndCommunication, reloads, and
 * sometimes hides behind cover.
 */
using UnityEngine;



public class TheEnemyMovement : MonoBehaviour
{
	[HideInInspector]
	public GameObject TheMainObject; 
	[HideInInspector]
	public CharacterController characterController;
	[HideInInspector]
	public NavMeshAgent navMeshAgent;
	/// <summary>
	/// DYNAMIC can patrol. STATIC looks around but never patrols. STATICUNIDIRECTIONAL neither
	/// looks around nor patrols and only plays gestures.
	/// </summary>
	public enum EnemyType{DYNAMIC, STATIC, STATICUNIDIRECTIONAL};
	public EnemyType MyActionType;
	public Transform ThePlayer;
	public bool isAwareOfPlayer;
	public Transform FireTrail;
	private GameObject HideLocCube;
	bool ToBeFollowed;
	GameObject muzzle; 
	public Vector3  Velocity;
	public string WalkAnimation;
	public string RunAnimation;
	public string IdleAnimation;
	public string ReloadAnimation;
	public string HideAnimation;
	float CurrentMovementSpeed;
	public bool isNavMeshProcessIsActive;
	Vector3 LastPosition;
	public Vector3 SpeedOfCharacter;
	bool EnemyCanLookAtPlayer;
	int NumberOfShootsFired;
	/// <summary>
	/// Reload starts when NumberOfShootsFired exceeds this, so with 5 it follows the sixth counted
	/// shot. Only shots whose ray hits something are counted.
	/// </summary>
	public int GunBulletsQuanta = 5;
	bool InvokingReload;
	bool isHiddenProcess;
	public GameObject HiddenSpotObject;
	Vector3 HideLocation;
	bool HideAnimationPlayed;

	public bool SoundHeard;
	
	public Vector3 MovementDirection = Vector3.zero;
	[HideInInspector]
	public Vector3 PatrolDestinationWhenToFollow;

	bool doLookAround;
	[HideInInspector]
	public GameObject AimingPoint;
	public float RangeOfView = 50;
	public float VisionConeAngle =  60f;
	/// <summary>
	/// Set in EnemyAttackInvoke. The sight test needs the dot product to be above it, so 60 degrees
	/// gives 0.5, a cone reaching 60 degrees to each side of forward.
	/// </summary>
	float VisionConeCosine;
	/// <summary>
	/// Shoot is called only from the AI loop, 0.3 to 0.6 seconds apart, so the default 0.01 never
	/// holds a shot back.
	/// </summary>
	public float DelayBetweenEachShot = 0.01f;
	float LastShotTime;
	public float HearingError = 0.1f;

	public GameObject MyGun;

	public float WalkSpeed = 1f;
	public float RunSpeed = 2f;

	/// <summary>
	/// Plays a footstep while the agent moves and reschedules itself every 0.5 seconds at walking
	/// pace or slower, or every 0.4 seconds when faster. With WalkSpeed 1, a velocity of 1.5 has a
	/// square of 2.25, which is above 1, so steps come every 0.4 seconds.
	/// </summary>
	private void FootStep()
	{
        
		float sqrSpeedOfme = navMeshAgent.velocity.sqrMagnitude;

		if(sqrSpeedOfme != 0)
		{
            // The AudioSource is added in PostStart just before the first FootStep is scheduled.
            GetComponent<AudioSource>().PlayOneShot(UniversalObjectsReference._FootStepSound);
		}
		

		if(sqrSpeedOfme <= WalkSpeed*WalkSpeed)
		{
			Invoke("FootStep",0.5f);
		}
		else if(sqrSpeedOfme > WalkSpeed*WalkSpeed)
		{
			Invoke("FootStep",0.4f);
		}
		else
		{
			Invoke("FootStep",0.5f);
		}

	}

	/// <summary>
	/// Moves pos by an independent random offset on each axis, height included, within plus or
	/// minus HearingError.
	/// </summary>
	Vector3 HearingErrorManifestation(Vector3 pos)
	{
		Vector3 errorVector = new Vector3(Random.Range(-HearingError, HearingError),Random.Range(-HearingError, HearingError), Random.Range(-HearingError, HearingError));

		return pos + errorVector;
	}


	void Awake()
	{	
		LateAwake();
	}
	void LateAwake()
	{
		ThePlayer = GameObject.FindGameObjectWithTag("Player").transform;

		TheMainObject = transform.parent.gameObject;
		characterController = TheMainObject.GetComponent<CharacterController>();
		navMeshAgent = TheMainObject.GetComponent<NavMeshAgent>();

		LastPosition = TheMainObject.transform.position;
		FireTrail.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only alarm-named enemies reach this; they run to the jittered shared position and forget the
	/// sound after 10 to 14 seconds times timeScale.
	/// </summary>
	void TriggerAction()
	{
		SoundHeard = true;
		navMeshAgent.speed = RunSpeed;
		navMeshAgent.destination = HearingErrorManifestation(EnemyHearingAndCommunication.LastPositionOfPlayerWhenSoundWasHeard);
		
		Invoke("ForgetThatSoundWasHeard", Random.Range(10,15) * Time.timeScale);
		print(" Trigger Action heading to "+navMeshAgent.destination);

	}
	void OnEnable()
	{
		Invoke("PreTriggerAction",1 * Time.timeScale);

	}

	void PreTriggerAction()
	{
		// Only a parent whose name contains "alarm" gets the delayed alert.
		if(transform.parent.name.Contains("alarm") && gameObject.activeInHierarchy)
		{
			Invoke("TriggerAction",5 * Time.timeScale);
		}
		
		Invoke("PostStart", 2 * Time.timeScale);


	}

	// Use this for initialization
	void Start()
	{
		Invoke("LateStart", Random.Range(0.6f, 2));
	}
	

	void LateStart()
	{
		Vector3 OffSet = new Vector3(-0.02596076f, -0.004126155f, 0.1172561f);

		Vector3 Rotation = Vector3.up*90f;
		muzzle = (GameObject)GameObject.Instantiate(MassMuzzelFlashAdd.MuzzelP);
		
		muzzle.transform.parent = FireTrail;
		muzzle.transform.localPosition = OffSet; 
		muzzle.transform.localEulerAngles = Rotation; 
		
		// The muzzle is placed in FireTrail's local space first. Assigning the parent afterwards
		// keeps its world placement, so it ends up as a sibling of FireTrail at that offset.
		muzzle.transform.parent = FireTrail.transform.parent;
		
		muzzle.SetActive(false);
	}


	//this to be called after everything has awaken
	void PostStart()
	{
		// If the object is inactive when this fires, none of the loops below begin.
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}



		
		isNavMeshProcessIsActive = true;


		TheMainObject.GetComponent<Animation>()[RunAnimation].speed = 1.1f;



		isAwareOfPlayer = false;

		// Parents named "clue" patrol to a fixed destination instead of random points. That
		// destination is read from Enemy_Clue_Destination only when LevelManager.level equals 2.1.
		if(transform.parent.name.Contains("clue"))
		{
			print(" i m to be followed ");
			ToBeFollowed = true;

			if(LevelManager.level == 2.1f)
				PatrolDestinationWhenToFollow = GameObject.Find("Enemy_Clue_Destination").transform.position;
			
		}
		
		
		// The AudioSource added below is needed by the footstep loop that starts 0.5 seconds
		// later.
		Invoke("EnemyAttackInvoke", 1 );
		
		gameObject.AddComponent<AudioSource>();
		
		Invoke("FootStep",0.5f);
		
		EnemyAIPassiveInvoke();
	}

	void RandomDestination()
	{
		//this to be used when player is unknown
		navMeshAgent.destination = new Vector3(Random.Range(-100,100), TheMainObject.transform.position.y, Random.Range(-100,100));

		Invoke("RandomDestination", Random.Range(5,10));
	}

	/// <summary>
	/// Gives the parent's velocity from its change in position each frame; moving 0.05 units in a
	/// 0.02-second frame gives 2.5 units per second.
	/// </summary>
	void CalculateSpeed()
	{
		//calculating the speed based on position change
		Vector3 currentPosition = TheMainObject.transform.position;
		
		Vector3 posChange = currentPosition - LastPosition;
		
		SpeedOfCharacter = posChange/Time.deltaTime;
		
		LastPosition = currentPosition;
	}


	void FixedUpdate()
	{
		
	}



	void AnimationLogic()
	{
		//if hidden return from here

		if(HideAnimationPlayed)
		{
			return;
		}
		CalculateSpeed();

		// Until PostStart sets the flag, CurrentMovementSpeed stays 0, so neither the walk nor the
		// run branch below starts a clip.
		if(isNavMeshProcessIsActive)
			CurrentMovementSpeed = navMeshAgent.speed;


		Vector3 vel = SpeedOfCharacter;

		// No x or z motion while the agent has speed means blocked, so idle plays instead of
		// walking in place.
		if(vel.x == 0 && vel.z == 0 && navMeshAgent.speed != 0 && !isHiddenProcess)
		{
			if(TheMainObject.GetComponent<Animation>().isPlaying && !TheMainObject.GetComponent<Animation>().IsPlaying(IdleAnimation))
			{
				TheMainObject.GetComponent<Animation>().Play(IdleAnimation);
			}

			return;
		}



		Vector3 horVel = vel;

		horVel.y = 0f; 

			float currSpd = CurrentMovementSpeed;

			// With WalkSpeed 1, a speed of 0.5 plays walk at half rate and a speed of 2 plays run.
			// Speed 0, set by StaticActions or while shooting, starts neither, so gestures keep
			// playing.
			if(currSpd > 0 && currSpd <= WalkSpeed)
			{
				
				TheMainObject.GetComponent<Animation>()[WalkAnimation].speed = CurrentMovementSpeed/WalkSpeed;
				
				if(!TheMainObject.GetComponent<Animation>().IsPlaying(WalkAnimation))
				{
					TheMainObject.GetComponent<Animation>().Play(WalkAnimation);
				}

			}
			else if(currSpd > WalkSpeed )
			{
				if(!TheMainObject.GetComponent<Animation>().IsPlaying(RunAnimation))
				{
					TheMainObject.GetComponent<Animation>().Play(RunAnimation);
				}
			}
	}

	void Update()
	{
		
		AnimationLogic();
		
	}
	void LateUpdate()
	{
	}

	/// <summary>
	/// A linecast from this object to AimingPoint that ignores layers 2, 8, 16 and 17. On a clear
	/// line, the aiming point becomes the shared position that chasing enemies run toward.
	/// </summary>
	bool CanPlayerBeShooted()
	{

		int layerBitFilter = ~((1<<2) | (1<<8) | (1<<16) | (1<<17));
		
		bool lineBlocked = Physics.Linecast(transform.position , AimingPoint.transform.position, layerBitFilter);
		
		
		
		if(!lineBlocked)
		{
			EnemyHearingAndCommunication.LastPositionOfPlayerWhenSoundWasHeard = AimingPoint.transform.position;
			
			return true;
		}
		
		return false;
	}



	/// <summary>
	/// Turns the parent toward the player every 0.01 seconds while EnemyCanLookAtPlayer holds and
	/// the enemy is not hiding. Each step covers deltaTime times 10 of the remaining angle, about a
	/// sixth at 60 frames per second.
	/// </summary>
	void Rotate()
	{
		if(EnemyCanLookAtPlayer && this.enabled && !isHiddenProcess)
		{
			
			
			Vector3 lookHere = ThePlayer.position;

			Quaternion rotation = Quaternion.LookRotation(lookHere - TheMainObject.transform.position);
			
			TheMainObject.transform.rotation = Quaternion.Slerp(TheMainObject.transform.rotation, rotation, Time.deltaTime*10f);
			
			Invoke("Rotate",0.01f);

	} 
	} 



	void ReloadSound()
	{
        GetComponent<AudioSource>().PlayOneShot(UniversalObjectsReference._ReloadSound);
		Invoke("ReloadSound",0.2f);
	}

	/// <summary>
	/// ReloadSound repeats every 0.2 seconds until this cancels it 2 seconds into the reload, so
	/// the sound plays about nine or ten times.
	/// </summary>
	void MakeReloadFalse()
	{
		CancelInvoke("ReloadSound");
		InvokingReload = false;
	}

	void EnemyAIActive()
	{
		if(!this.enabled)
		{
			return;
		}
		if(!InvokingReload)
		{
			if(isHiddenProcess)
			{
				// Arrival at the hide spot means being within 0.5 on x and z. The agent is then
				// switched off so the body stays put, and DisableHiddenProcess restores it 2 to 4
				// seconds later.
				if(FuzzyVectorComparision( TheMainObject.transform.position , navMeshAgent.destination , new Vector3(1,0,1), 0.5f))
				{
					if(!HideAnimationPlayed)
					{
						HideAnimationPlayed = true;
						TheMainObject.GetComponent<Animation>().CrossFade(HideAnimation);

					}

					navMeshAgent.enabled = false;
				
					Invoke("DisableHiddenProcess", Random.Range(2f,4f));
				}

			}
			else
			{
				if(NumberOfShootsFired > GunBulletsQuanta)
				{
					
					NumberOfShootsFired = 0;
					InvokingReload = true;
					TheMainObject.GetComponent<Animation>().CrossFade(ReloadAnimation);
					Invoke("ReloadSound",0.2f);
					Invoke("MakeReloadFalse",2);
				}
				
				if(CanPlayerBeShooted())
				{
					navMeshAgent.speed = 0;
					EnemyCanLookAtPlayer = true;
					// The guard keeps a single Rotate chain running.
					if(!IsInvoking("Rotate"))
						Invoke("Rotate",0f);
					Shoot();
					
				}
				else
				{
					EnemyCanLookAtPlayer = false;
                    navMeshAgent.speed = RunSpeed;
					navMeshAgent.destination = HearingErrorManifestation(EnemyHearingAndCommunication.LastPositionOfPlayerWhenSoundWasHeard);
					
					
					// Once there, a new spot is searched for only on passes whose whole-second
					// time is a multiple of 5: 10.4 passes, and 11.2 does not.
					if(FuzzyVectorComparision( TheMainObject.transform.position , navMeshAgent.destination , new Vector3(1,0,1), 0.5f) && (int)Time.time % 5 == 0)
					{
						// to take account where player was spotted last time better
						Vector3 targetDir = new Vector3(Random.Range(-2f,2f),Random.Range(-2f,2f),Random.Range(-2f,2f));

						Vector3 direction = TheMainObject.transform.TransformDirection(targetDir);

						Ray ray = new Ray( navMeshAgent.destination , direction);
						float PointAlongRay = 1;
						
						// Walks the ray in 0.05 steps until a 0.6 sphere touches nothing but layer
						// 9, no farther than RangeOfView.
						int layerBitFilter = ~(1<<9); 

						Vector3 resultPoint = ray.GetPoint(PointAlongRay);
						resultPoint.y = TheMainObject.transform.position.y;
						
						Collider[] hitColliders = Physics.OverlapSphere(resultPoint, 0.6f,layerBitFilter );
						
						while(hitColliders.Length > 0 && PointAlongRay < RangeOfView)
						{
							PointAlongRay+= 0.05f;

							resultPoint = ray.GetPoint(PointAlongRay);
							resultPoint.y = TheMainObject.transform.position.y;

							hitColliders = Physics.OverlapSphere(resultPoint, 0.6f,layerBitFilter );
						}
						// Storing the point in the static field sends other chasing enemies there
						// as well.
						EnemyHearingAndCommunication.LastPositionOfPlayerWhenSoundWasHeard = resultPoint;


						navMeshAgent.destination = HearingErrorManifestation(resultPoint);
						

					}

				}
				// One pass in ten starts hiding, because the range yields 0 to 9.
				if(Random.Range(0,10) == 0)
				{
					isHiddenProcess = true;
					Invoke("InvokeHide",0);
				}
			}
			
		}
		
		// When the script is disabled, the early return skips this line and the loop ends.
		Invoke("EnemyAIActive", Random.Range(0.3f, 0.6f));
	}
	
	void DisableHiddenProcess()
	{
		isHiddenProcess = false;
		navMeshAgent.enabled = true;
		HideAnimationPlayed = false;
	}
	
	
	void InvokeHide()
	{
		HideAnimationPlayed = false;

		int layerBitFilter = 1 << 14; 
		
		// Only layer-14 colliders within 7 units count as cover; without any, hiding ends at once.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 7f, layerBitFilter );
		
		if(hitColliders.Length == 0)
		{
			Invoke("DisableHiddenProcess", 0);
			
			return;
		}
		
		
		GameObject cover = hitColliders[Random.Range(0,hitColliders.Length)].gameObject;
		
		HiddenSpotObject = cover;


		Vector3 coverCenter = cover.GetComponent<Collider>().bounds.center;

		coverCenter.y = TheMainObject.transform.position.y ;

		Vector3 playerPosition = ThePlayer.transform.position;
		playerPosition.y = TheMainObject.transform.position.y ;
		
		// The hide spot lies on the far side of the cover from the player. With cover at the
		// origin and the player at z = -10, the ray runs along +z. The first test is at z = 1,
		// then every 0.05 until a 0.6 sphere touches nothing but layer 9 or RangeOfView is
		// reached.
		Vector3 direction = (coverCenter - playerPosition).normalized;
		
		
		Ray ray = new Ray(coverCenter, direction);
		
		float PointAlongRay = 1;

		layerBitFilter = ~(1<<9); 

		HideLocation = ray.GetPoint(PointAlongRay);
		HideLocation.y = TheMainObject.transform.position.y ;
		
		hitColliders = Physics.OverlapSphere(HideLocation, 0.6f,layerBitFilter );
		
		while(hitColliders.Length > 0 && PointAlongRay < RangeOfView)
		{
			PointAlongRay+= 0.05f;

			HideLocation = ray.GetPoint(PointAlongRay);
			HideLocation.y = TheMainObject.transform.position.y ;

			hitColliders = Physics.OverlapSphere(HideLocation, 0.6f,layerBitFilter );
		}

		navMeshAgent.speed = RunSpeed;

		// The agent may still be off from arriving at an earlier hide spot, so the destination is
		// set only when it is on.
		if(navMeshAgent.enabled)
			navMeshAgent.destination = HideLocation;
		
		navMeshAgent.stoppingDistance = 0;
		
		// Hiding ends after 1 to 3 seconds even if the spot was not reached.
		Invoke("DisableHiddenProcess", Random.Range(1f,3f) * Time.timeScale);
	}





	/// <summary>
	/// Compares only the axes whose CheckDimension component is exactly 1, each by absolute
	/// difference within error. With (1,0,1) and 0.5, (0,5,0) against (0.3,0,-0.4) is true because
	/// height is ignored.
	/// </summary>
	public static bool FuzzyVectorComparision(Vector3 v1, Vector3 v2, Vector3 CheckDimension, float error)
	{
		Vector3 difference = v1-v2;
		

		if(CheckDimension.x == 1)
		{
			
			if(Mathf.Abs(difference.x) > error)
				return false;
		}
		
		if(CheckDimension.y == 1)
		{
			
			if(Mathf.Abs(difference.y) > error)
				return false;
		}
		
		if(CheckDimension.z == 1)
		{
			
			if(Mathf.Abs(difference.z) > error)
				return false;
		}
		
		
		return true;
		
		
	}

	void SendShootingSound()
	{
		SoundSources source = new SoundSources();
		source.SourceLocation = TheMainObject.transform.position;
		source.source = SoundSources.Source.BULLET;
		// Excluding the shooter's root keeps it from hearing its own shot. The bullet sound raises
		// the alarm and reaches enemies within 30 units.
		source.Exclude = TheMainObject.gameObject;
		
		
		
		PlayerController._EnemyHearingAndCommunication.SendSoundToEnemy(source);
		
		
	}

	public void SoundReceiver(SoundSources s)
	{
		// Returns only when both the script and the agent are off, as after death.
		if(!this.enabled && !navMeshAgent.enabled)
		{
			return;
		}

		Vector3 SourcePos = s.SourceLocation;

		if(isHiddenProcess)
		{
			// Hiding keeps a zero stopping distance so the hide spot is still reached; otherwise
			// the enemy stops 2 to 4 units short.
			navMeshAgent.stoppingDistance = 0;
		}
		else
		{
			navMeshAgent.stoppingDistance = Random.Range(2,5);
		}

		if(isAwareOfPlayer)
		{
			EnemyHearingAndCommunication.LastPositionOfPlayerWhenSoundWasHeard = SourcePos;
			
			
		}
		else
		{
			SoundHeard = true;


			navMeshAgent.speed = RunSpeed;
			
			navMeshAgent.destination = HearingErrorManifestation(SourcePos);
			
           
            // Cancelling first means a repeated sound restarts the 5-to-9-second timer instead of
            // an older timer clearing SoundHeard early.
            CancelInvoke("ForgetThatSoundWasHeard");
            Invoke("ForgetThatSoundWasHeard", Random.Range(5,10) * Time.timeScale);
		}




	}
	
	void ForgetThatSoundWasHeard()
	{
		SoundHeard = false;
	}

	void EnemyAIPassiveInvoke()
	{


		Invoke("ActionSpawner",1);

		// Makes slowed copies named AhhMyWeapon, AH1 and AH2 of the Reload, Hurt1 and Hurt2 clips
		// for StaticActions; those source clips must exist on the parent's Animation.
		TheMainObject.GetComponent<Animation>().AddClip(TheMainObject.GetComponent<Animation>()["Reload"].clip , "AhhMyWeapon");

		TheMainObject.GetComponent<Animation>()["AhhMyWeapon"].speed = 0.3f;

		TheMainObject.GetComponent<Animation>().AddClip(TheMainObject.GetComponent<Animation>()["Hurt1"].clip , "AH1");

		TheMainObject.GetComponent<Animation>()["AH1"].speed = 0.3f;

		TheMainObject.GetComponent<Animation>().AddClip(TheMainObject.GetComponent<Animation>()["Hurt2"].clip , "AH2");

		TheMainObject.GetComponent<Animation>()["AH2"].speed = 0.3f;

	}


	void ActionSpawner()
	{
		// No new action starts while looking around or after a sound. A roll of 0 to 999 gives a
		// 33.3% chance of look-around, a 16.7% chance of patrol and a 50% chance of gestures.
		// Non-DYNAMIC enemies replace patrol with gestures, and STATICUNIDIRECTIONAL enemies also
		// replace look-around with gestures.
		if(!doLookAround && !SoundHeard)
		{
			int random = Random.Range(0,1000);

			if(random < 333)
			{
				if(MyActionType == EnemyType.STATICUNIDIRECTIONAL)
				{
					
					StaticActions();
				}
				else
				{
					
					LookAround();

				}
				
			}
			else if(random >= 333 && random < 500)
			{
				if(MyActionType == EnemyType.DYNAMIC)
				{
					Patrol();
					
				}

				else
				{
					StaticActions();
				}
				
				
			}
			else if(random >= 500)
			{
				StaticActions();
				

			}



		}

		// The cycle stops once the enemy is aware of the player or the script is disabled.
		if(!isAwareOfPlayer && enabled == true)
		Invoke("ActionSpawner", Random.Range(5,10) * Time.timeScale);

	}

	void Patrol()
	{
        if (navMeshAgent.enabled)
        {

            navMeshAgent.speed = WalkSpeed;

            if (ToBeFollowed)
            {
                navMeshAgent.destination = PatrolDestinationWhenToFollow;
            }
            else
            {
                // Random x and z are whole numbers from -100 to 99, at the current height.
                navMeshAgent.destination = new Vector3(Random.Range(-100, 100), TheMainObject.transform.position.y, Random.Range(-100, 100));
            }
        }

	}

	void LookAround()
	{
		doLookAround =  true;

		Invoke("RotationLogic",0.05f);

		Invoke("MakeRotationFalse", Random.Range(3,7) *  Time.timeScale) ;

	}

	void RotationLogic()
	{
        TheMainObject.transform.Rotate(Vector3.up * Time.deltaTime * 10f * Time.timeScale);
		if(doLookAround)
        { 
            Invoke("RotationLogic", 0.01f * Time.timeScale);
        }
	}

	void MakeRotationFalse()
	{
		doLookAround = false ;
	}

	void StaticActions()
	{
		// Speed 0 keeps AnimationLogic from starting idle, walk or run over the gesture.
		navMeshAgent.speed = 0;


		// 0 to 99 mod 3 gives 0 for 34 values and 1 or 2 for 33 values each.
		int action = (Random.Range(0,100)%3);
		
		if(action == 0 )
		{
			
			
			TheMainObject.GetComponent<Animation>().CrossFade("AH1");
			
		}
		else if(action == 1)
		{
			TheMainObject.GetComponent<Animation>().CrossFade("AH2");
			
		}
		else if(action == 2)
		{
			TheMainObject.GetComponent<Animation>().CrossFade("AhhMyWeapon");


		}




	}


	void FindAimingPoint()
	{
		AimingPoint = GameObject.Find("AimingPoint");

	}

	void EnemyAttackInvoke()
	{

		VisionConeCosine = Mathf.Cos(Mathf.Deg2Rad * VisionConeAngle);

		// At the same timeScale, FindAimingPoint fires within 1 to 5 seconds, at or before the
		// first sight check at 5, which reads AimingPoint.
		Invoke("CheckIfPlayerIsVisible",5 * Time.timeScale);

		Invoke("FindAimingPoint", Random.Range(1f,5f) * Time.timeScale);

	}
	void CheckIfPlayerIsVisible()
	{
		
		// To be seen, the player must be closer than RangeOfView, inside the cone around this
		// object's forward, and on a clear line to AimingPoint. The check repeats every second.
		if(Vector3.Distance(transform.position, ThePlayer.position) < RangeOfView)
		{
		
			Vector3 fromCone = transform.TransformDirection(Vector3.forward);
			
			Vector3 toPlayer = ThePlayer.position - transform.position;
			
			int layerBitFilter = ~((1<<2) | (1<<8) | (1<<16) | (1<<17));
			
			
			bool OnCone = Vector3.Dot(fromCone, toPlayer.normalized ) > VisionConeCosine;
			
			
			if(OnCone && !Physics.Linecast(transform.position , AimingPoint.transform.position, layerBitFilter))
			{
				isAwareOfPlayer = true;
				EnemyHearingAndCommunication.LastPositionOfPlayerWhenSoundWasHeard = AimingPoint.transform.position;
				
				TheMainObject.GetComponent<Animation>().CrossFade(IdleAnimation);
				
				// The AI loop keeps itself alive, so a later sighting starts no second one.
				if(!IsInvoking("EnemyAIActive"))
					Invoke("EnemyAIActive",3 * Time.timeScale);
				
				
			}
			
			
			
			
		}
		
		
		Invoke("CheckIfPlayerIsVisible", 1);
		
	}




	void HideFireTrail()
	{
		FireTrail.gameObject.SetActive(false);
		muzzle.SetActive(false);
		
		
		// Moves the gun forward 0.05, undoing the kick applied in Shoot.
		MyGun.transform.Translate(Vector3.forward * 0.05f);
	}

	void Shoot()
	{
		if(Time.time - LastShotTime >= DelayBetweenEachShot)
		{
			LastShotTime = Time.time;
			
		}
		else
		{
			return;
		}
		RaycastHit hit;
		
		
		
		// Casts a 60-unit ray along this object's forward, which Rotate keeps facing the player. A
		// miss fires nothing, counts nothing and makes no sound.
		if(Physics.Raycast(transform.position, transform.forward, out hit, 60f))
		{
			
			
			
			
			

			BulletClass bltclass = new BulletClass();
			
			bltclass.HitPoint = hit.point;
			bltclass.ShooterLocation = transform.position;
			bltclass.BulletTag = BulletClass.BULLETTAG.RIFLE;

			MyGun.transform.Translate(-Vector3.forward*0.05f);
			
			FireTrail.gameObject.SetActive(true);
		
			
			muzzle.SetActive(true);
			
			
			Invoke("HideFireTrail",0.06f);
			
			
			float dist = 1000f;
			
			Vector3 scl = Vector3.one; 
			// The trail's local z scale is set to -1000 whatever the hit distance.
			scl.z = -dist;
			
			FireTrail.transform.localScale = scl;
			
			
			hit.collider.gameObject.SendMessage("DamageAquired", bltclass, SendMessageOptions.DontRequireReceiver);
			
			NumberOfShootsFired ++;


			SendShootingSound();


            AudioSource.PlayClipAtPoint(UniversalObjectsReference._ShootSound, transform.position);
		}
	}
}

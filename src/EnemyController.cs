/*
 * Drives one enemy's movement, animation and shooting each frame from flags set by EnemyBrain and
 * EnemyHealth. Update calls Move, which branches on the enemy type. Static enemies sweep in place,
 * dynamic ones patrol until blocked, snipers hide until they see the player, and aware static or
 * dynamic enemies chase or fire. Hearing arrives through SoundReceiver, which stores a location
 * that the heard-sound turn follows until a timed forget clears it. Timed behaviour runs on Invoke
 * chains that call methods by name, so those names must stay in step.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {
    public EnemyHearingAndCommunication _EnemyHearingAndCommunication;
    public float Run_Speed =5f;
    public float Walk_Speed =3f;
    public float Crouch_Speed =1.5f;
    public EnemyBrain _EnemyBrain;
    public GameObject FireLineObject;
    public AudioClip ShootingSound;
    private AudioSource ShootingSoundSource;
    public GameObject ObstacleMaker;
    public bool SoundHeard;
    public Vector3 SoundLocation;
    // Use this for initialization
    void Start () {
            // The scene must hold an object named exactly EnemyHearingAndCommunication with that
            // component, or rifle shots cannot be relayed to other enemies.
            _EnemyHearingAndCommunication = GameObject.Find("EnemyHearingAndCommunication").GetComponent(typeof(EnemyHearingAndCommunication)) as EnemyHearingAndCommunication;
           _EnemyBrain =(EnemyBrain) GetComponent(typeof(EnemyBrain));

           GetComponent<Animation>()["RunRifle"].speed =  1;
           // This source is added at runtime, separate from any AudioSource already on the enemy.
           // Its isPlaying state gates both Shoot and ShootSniper.
           ShootingSoundSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
           ShootingSoundSource.clip = ShootingSound;
           ShootingSoundSource.volume = 0.5f;
	}

    // Update is called once per frame
    void Update()
    {

        Move();
    }
    /// <summary>
    /// Makes the first StaticUnAwareMovement call start the sweep timer chain once.
    /// </summary>
    private bool StartStatic =true ;
    private bool ToStaticRotate;
    /// <summary>
    /// Flips on every EnableRotation, so sweeps alternate direction. Since it starts at 1, the
    /// first sweep turns the negative way.
    /// </summary>
    private int StaticRotationSign = 1;
    private void StaticRotate()
    {
        transform.Rotate(new Vector3(0,0.5f*StaticRotationSign,0));

    }
    private float DelayBetweenShootAndHideProcess =7 ;
    private float TimerBetweenShootAndHideProcess;
    /// <summary>
    /// StopRotation and EnableRotation schedule each other, giving a pause of 4 to 7 seconds and
    /// then a sweep of 1 or 2 seconds. Integer Random.Range excludes its upper bound.
    /// </summary>
    private void StopRotation()
    {
        ToStaticRotate = false;
        Invoke("EnableRotation", Random.Range(4, 8));

    }
    private void EnableRotation()
    {
        ToStaticRotate = true;
        Invoke("StopRotation",Random.Range(1,3)); 
        if(StaticRotationSign<0)
        {
            StaticRotationSign = 1;
        }else{
            StaticRotationSign = -1;
        }
    }
    private void StaticUnAwareMovement()
    {
       
        if (StartStatic) {
            StartStatic = false;
            Invoke("EnableRotation",Random.Range(4,8));

        }
            if(ToStaticRotate)
                StaticRotate();
    }
    private void SniperAwareAction()
    {
        if (!GetComponent<Animation>().IsPlaying("StandingShoot"))
        {
            GetComponent<Animation>().Play("StandingShoot");
        }
        transform.LookAt(_EnemyBrain.ThePlayer.transform);
        // Truncated time modulo 5 is zero for a whole second out of every five, for example from
        // 10.0 to 10.99. During that second a shot is tried every frame but fires only when the
        // shooting sound is not already playing.
        if ((int)Time.time % 5 == 0)
            ShootSniper();
    }
    private void SniperUnAwareMovement()
    {
        if (!GetComponent<Animation>().IsPlaying("Hide"))
        {
            GetComponent<Animation>().CrossFade("Hide");
        }
    }
    private bool CanGoForward()
    {
        // Casts from one unit above the position, straight ahead for 2 units. Any collider in that
        // span counts as blocked.
        if (Physics.Raycast(transform.position+Vector3.up , transform.forward, 2))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    private void DynamicUnAwareMovement()
    {

        // While toRotate is set, the forward check is skipped, so MakeToRotateFalse is scheduled
        // once per block. If the path is still blocked when it clears, another 2-second turn of 1
        // degree per frame starts.
        if (toRotate)
        {

            transform.Rotate(new Vector3(0, 1f, 0));

        }
        else
        {
            if (CanGoForward())
            {
                transform.Translate(Vector3.forward * Time.deltaTime * Walk_Speed);
                if (!GetComponent<Animation>().IsPlaying("Walk"))
                {
                    GetComponent<Animation>().Play("Walk");
                }
            }
            else
            {
                toRotate =true;
                Invoke("MakeToRotateFalse", 2);
            }


        }
    }
    private void HittedAndMovement()
    {
        Vector3 target = _EnemyBrain.HitDirection;
        // EnemyHealth stores HitDirection with its height already set to the enemy's, so this turn
        // stays level. Slerp by deltaTime*10 closes part of the gap each frame.
        Quaternion targetedRotation = Quaternion.LookRotation(target - transform.position);

        transform.rotation = Quaternion.Slerp(transform.rotation, targetedRotation, Time.deltaTime * 10);
    }
    private void SoundHeardAndMovement()
    {
        Vector3 target = SoundLocation;
            target.y = transform.position.y;
        Quaternion targetedRotation = Quaternion.LookRotation(target - transform.position);

        transform.rotation = Quaternion.Slerp(transform.rotation, targetedRotation, Time.deltaTime * 10);
    }
        private void InvokeReload ()
        {
            // Moving the last fire time 10 seconds ahead makes the 2-second check wait 12 seconds
            // before the next shot.
            LastFireTime = Time.time + 10;
        }
    private float LastFireTime;
    /// <summary>
    /// Climbs from 0 to 11 over 11 shots. The twelfth shot sees 11 &gt; 10, triggers InvokeReload
    /// and resets it, so a burst is 12 shots spaced over 2 seconds apart.
    /// </summary>
    private int BulletCounter;
    private void DynamicAwareMovement()
    {
        if (_EnemyBrain.CanSeeEnemy)
        {
            transform.LookAt(_EnemyBrain.ThePlayer.transform);
            if (GetComponent<Animation>().isPlaying && !GetComponent<Animation>().IsPlaying("StandingShoot"))
            {
                GetComponent<Animation>().Play("StandingShoot");

            }
            if ((Time.time - LastFireTime) > 2 )
            {
                LastFireTime = Time.time;
                Shoot();
                if(BulletCounter >10)
                {
                    InvokeReload ();
                    BulletCounter=0;
                }else{
                    BulletCounter++;
                }
            }

            // Cancels any patrol turn, so after sight is lost a dynamic enemy walks forward again.
            toRotate = false;

        }else if(_EnemyBrain.PathFound){
            // This writes the enemy's height into the brain's FollowThis itself, which keeps
            // LookAt level.
            _EnemyBrain.FollowThis.y = transform.position.y;
            transform.LookAt(_EnemyBrain.FollowThis);

            transform.Translate(Vector3.forward * Time.deltaTime * Run_Speed);
            if (!GetComponent<Animation>().IsPlaying("RunRifle"))
            {
                GetComponent<Animation>().Play("RunRifle");

            }
        }
    }

    private void Move()
    {

        // Only the static branch can run the sound turn and another movement in the same frame.
        // The dynamic branch picks one of hit, sound or patrol, in that order.
        if (_EnemyBrain._EnemyType == EnemyBrain.EnemyType.STATIC)
        {
                if(!_EnemyBrain.isAwareOfPlayer)
            {
                if (SoundHeard)
                {
                    // One ForgetIfSoundWasHeard at a time; a new sound restarts it.
                    if (!IsInvoking("ForgetIfSoundWasHeard"))
                        Invoke("ForgetIfSoundWasHeard", Random.Range(7, 15));
                    SoundHeardAndMovement();
                }
                if (_EnemyBrain.isHitted)
                {
                    HittedAndMovement();
                }
                else
                {
                    StaticUnAwareMovement();
                }
            }else{
                DynamicAwareMovement();
            }

        }else if(_EnemyBrain._EnemyType == EnemyBrain.EnemyType.DYNAMIC)
        {
            
            
            if (!_EnemyBrain.isAwareOfPlayer)
            {
                if (_EnemyBrain.isHitted)
                {
                    HittedAndMovement();
                }else if (SoundHeard)
                {
                    if (!IsInvoking("ForgetIfSoundWasHeard"))
                        Invoke("ForgetIfSoundWasHeard", Random.Range(7, 15));
                    SoundHeardAndMovement();
                }
                else
                {
                    DynamicUnAwareMovement();
                }
            }
            else
            {
                DynamicAwareMovement();
            }

        }
        else if(_EnemyBrain._EnemyType == EnemyBrain.EnemyType.SNIPER)
        {

            // Snipers ignore awareness, hits and sounds, and switch only on whether the player is
            // in sight.
            if (!_EnemyBrain.CanSeeEnemy)
            {
                
                SniperUnAwareMovement();
                
               
            }
            else
            {
                
                SniperAwareAction();
            }

        }

    }
   
    void HideFireLine()
    {
        FireLineObject.SetActive(false);
    }
 
                                              

    void Shoot()
    {
        // A shot is skipped while the previous shot's sound plays, so the clip length also caps
        // the fire rate.
        if (!ShootingSoundSource.isPlaying)
        {
            ShootingSoundSource.Play();
            FireLineObject.SetActive(true);

            RaycastHit hit;
            if (Physics.Raycast(FireLineObject.transform.position, transform.forward, out hit, _EnemyBrain.FieldOfView))
            {
                // Damage goes out only when the first collider within FieldOfView belongs to an
                // object named TheShooter. Anything in between takes the ray instead.
                if (hit.collider.gameObject.name == "TheShooter")
                {

                    BulletClass _BulletClass = new BulletClass();
                    _BulletClass.HitPoint = hit.point;
                    _BulletClass.BulletTag = BulletClass.BULLETTAG.RIFLE;
                    _BulletClass.ShooterLocation = transform.position;
                    _EnemyBrain.ThePlayer.SendMessage("DamageAquired", _BulletClass, SendMessageOptions.DontRequireReceiver);
                }

            }

            // The fire line shows for 0.03 seconds. Only rifle shots, not ShootSniper, are relayed
            // as sound events.
            Invoke("HideFireLine", 0.03f);
            SendShootingSound();
        }
    }
    void ShootSniper()
    {
        if (!ShootingSoundSource.isPlaying)
        {
            ShootingSoundSource.Play();
            FireLineObject.SetActive(true);

            RaycastHit hit;
            if (Physics.Raycast(FireLineObject.transform.position, transform.forward, out hit, _EnemyBrain.FieldOfView))
            {
                if (hit.collider.gameObject.name == "TheShooter")
                {

                    BulletClass _BulletClass = new BulletClass();

                    _BulletClass.HitPoint = hit.point;
                    _BulletClass.BulletTag = BulletClass.BULLETTAG.SNIPER;
                    _BulletClass.ShooterLocation = transform.position;
                    _EnemyBrain.ThePlayer.SendMessage("DamageAquired", _BulletClass, SendMessageOptions.DontRequireReceiver);
                }

            }
            Invoke("HideFireLine", 0.03f);
        }
    }

    private void ForgetIfSoundWasHeard()
    {
        SoundHeard = false;
    }
    
    
    /// <summary>
    /// Cancelling the pending forget lets Move schedule a fresh 7 to 14 second timer, so the latest
    /// sound resets how long it is remembered.
    /// </summary>
    public void SoundReceiver(SoundSources s)
    {
        
        SoundLocation = s.SourceLocation;
        SoundHeard = true;
        CancelInvoke("ForgetIfSoundWasHeard");
        
    }
    private bool toRotate;

    private void MakeToRotateFalse()
    {
        toRotate =false;
    }
    // Forwards the gun sound to the nearby enemies
    private void SendShootingSound()
    {
        SoundSources _SoundSources = new SoundSources();
        _SoundSources.SourceLocation = transform.position;
        _SoundSources.source = SoundSources.Source.BULLET;
        _EnemyHearingAndCommunication.SendSoundToEnemy(_SoundSources);
    }


}

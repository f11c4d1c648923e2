/*
 * Drives enemies in the RevivePart2 scene and checks what they do as simulated time passes: guards
 * turning, walking and shooting, wounds and deaths, a soldier's view cone and AI pace, search and
 * cover points, hearing ranges, the alarm, the spawner and the masked vector comparison. Each test
 * reloads the scene through GameplayTests.Load, advances 1/30 s frames with Drive.Frames or
 * Host.Step, and reads components by object name. Hit and Hear build damage and sound inputs by
 * hand, so a test can strike or alert an enemy at an exact point and moment; static fields the
 * game reads are set directly where a check depends on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Shares the Engine collection with GameplayTests and MenuTests, so xUnit runs them one at a time;
/// all of them drive the one static Host, the PlayerPrefs file and the game's static fields.
/// </summary>
[Collection("Engine")]
public class EnemyTests
{
    /// <summary>
    /// Added to a soldier so a test can see which ragdoll message reached it: nothing here calls
    /// either method, and Message stays null until one arrives, as the zero-health test expects.
    /// </summary>
    public class RagdollProbe : MonoBehaviour
    {
        public string Message;
        void ActivateRagdoll(Vector3 point) { Message = "ActivateRagdoll"; }
        void ActivateRagdollExplosion(Vector3 shooter) { Message = "ActivateRagdollExplosion"; }
    }

    /// <summary>
    /// Finds the object by name and takes its component, through the same helper the gameplay tests
    /// use.
    /// </summary>
    static T Get<T>(string name) where T : Component
    {
        return GameplayTests.Get<T>(name);
    }

    /// <summary>
    /// Builds a bullet that lands at the given point from a shooter 10 units further along +z, so
    /// at (0,0,0) gives ShooterLocation (0,0,10); only weapon type, attack mode and power are set
    /// on its parameters.
    /// </summary>
    static BulletClass Hit(Vector3 at, int weapon, WeaponParameters.AttackMode mode, float power)
    {
        WeaponParameters w = new WeaponParameters { WeaponType = weapon, attackMode = mode, WeopenPower = power };
        return new BulletClass { HitPoint = at, ShooterLocation = at + Vector3.forward * 10, weaponParameters = w };
    }

    /// <summary>
    /// Hands a sound straight to the player's hearing-and-communication component, so enemies react
    /// to it without anything being played or fired.
    /// </summary>
    static void Hear(SoundSources.Source kind, Vector3 at)
    {
        PlayerController._EnemyHearingAndCommunication.SendSoundToEnemy(new SoundSources { SourceLocation = at, source = kind });
    }

    [Fact]
    public void GuardsTurnInBurstsWalkToTheWallAndShootOnSight()
    {
        GameplayTests.Load();
        PlayerController player = Get<PlayerController>("TheShooter");
        Drive.Frames(1);
        // The third argument is decimal places, so any yaw that rounds to 90.0 passes; after 1 s
        // Guard_Static faces 90 and Guard_Watch, already aware, faces 270.
        Assert.Equal(90, Get<Transform>("Guard_Static").eulerAngles.y, 1);
        Assert.True(Get<EnemyBrain>("Guard_Watch").isAwareOfPlayer);
        Assert.Equal(270, Get<Transform>("Guard_Watch").eulerAngles.y, 1);
        // Guard_Sniper starts out hiding rather than shooting.
        Assert.True(Get<Animation>("Guard_Sniper").IsPlaying("Hide"));
        // By 2.5 s the player has lost 10 health while Guard_Watch is still active.
        Drive.Frames(1.5f);
        Assert.Equal(90, player.Health);
        // With Guard_Watch switched off and the sniper's field of view set to 40, 4 s later the
        // sniper is expected to play StandingShoot and the player to be down to 65.
        GameObject.Find("Guard_Watch").SetActive(false);
        Get<EnemyBrain>("Guard_Sniper").FieldOfView = 40;
        Drive.Frames(4);
        Assert.True(Get<Animation>("Guard_Sniper").IsPlaying("StandingShoot"));
        Assert.Equal(65, player.Health);
        // At 8.5 s Guard_Static has turned off its 90-degree facing, and Guard_Dynamic has walked
        // to an x between 40.5 and 49.5 and turned as well.
        Drive.Frames(2);
        Assert.NotEqual(90, Get<Transform>("Guard_Static").eulerAngles.y, 1);
        Transform walker = Get<Transform>("Guard_Dynamic");
        Assert.InRange(walker.position.x, 40.5f, 49.5f);
        Assert.NotEqual(90, walker.eulerAngles.y, 1);
    }

    [Fact]
    public void AGuardHitBleedsIsHurtAndAMeleeCriticalHitKillsIt()
    {
        GameplayTests.Load();
        // 2.1 s in, Guard_Static is hit at its own position by weapon 1 in normal mode with power
        // 20 and is expected to drop to 30 health.
        Drive.Frames(2.1f);
        EnemyHealth guard = Get<EnemyHealth>("Guard_Static");
        Vector3 at = guard.transform.position;
        guard.DamageAquired(Hit(at, 1, WeaponParameters.AttackMode.NORMAL, 20));
        Assert.Equal(30, guard.Health);
        // The && works on UnityEngine.Object's conversion to bool, so it fails if either clone is
        // missing.
        Assert.True(GameObject.Find("BloodSpray(Clone)") && GameObject.Find("BloodSplatter(Clone)"));
        Assert.True(guard._EnemyBrain.isHitted);
        // The hurt animation is one of two, so either name passes; it must have started within 0.2
        // s of the hit.
        Drive.Frames(0.2f);
        Animation anim = guard.GetComponent<Animation>();
        Assert.True(anim.IsPlaying("Hurt1") || anim.IsPlaying("Hurt2"));
        // A melee critical hit with power 0, placed 0.8 above the guard's position, must still
        // kill; the death adds a second active BloodSpray and, 0.2 s later, the DieHead animation
        // and the head blood fountain.
        guard.DamageAquired(Hit(at + Vector3.up * 0.8f, WeaponParameters.Weapon.Melee, WeaponParameters.AttackMode.CRITICALHIT, 0));
        Assert.True(guard.DeathCalled);
        Assert.Equal(2, Host.AllGameObjects().Count(g => g.name == "BloodSpray(Clone)" && g.activeSelf));
        Drive.Frames(0.2f);
        Assert.True(anim.IsPlaying("DieHead") && guard.Head_BloodFountain.activeSelf);
        // Six seconds after death the guard's own object is expected to be inactive.
        Drive.Frames(6);
        Assert.False(guard.gameObject.activeSelf);
    }

    [Fact]
    public void ASoldierSeesThePlayerInItsConeShootsAndScoresOnDeath()
    {
        GameplayTests.Load();
        // With Guard_Watch off, Enemy_Watch is expected to have spotted the player, and the player
        // to have lost health, within 14 s.
        GameObject.Find("Guard_Watch").SetActive(false);
        PlayerController player = Get<PlayerController>("TheShooter");
        TheEnemyHealth soldier = Get<TheEnemyHealth>("Enemy_Watch");
        Drive.Frames(14);
        Assert.True(soldier._theEnemyMovent.isAwareOfPlayer);
        Assert.True(player.Health < 100);
        // The score is zeroed and the probe added only now, so just this kill's score and ragdoll
        // message are measured.
        InnerScreen_MissionDone.CurrentLevelScore = 0;
        RagdollProbe probe = soldier.gameObject.AddComponent<RagdollProbe>();
        // Health 5 and a bullet with only HitPoint set must take the soldier below zero; the
        // zero-health test shows that landing exactly on 0 does not kill.
        soldier.Health = 5;
        soldier.DamageAquired(new BulletClass { HitPoint = soldier.transform.position });
        Assert.Equal("ActivateRagdoll", probe.Message);
        // Counted from 0, the kill alone must add at least 750.
        Assert.True(InnerScreen_MissionDone.CurrentLevelScore >= 750);
        // On death the gun is hidden, the movement script stops, and the blood spray is made a
        // child of the soldier.
        Assert.False(soldier.MyGun.activeSelf || soldier._theEnemyMovent.enabled);
        Assert.Equal(soldier.transform, GameObject.Find("BloodSpray(Clone)").transform.parent);
    }

    [Fact]
    public void AGuardKilledWhileAwareOfThePlayerFallsSilent()
    {
        GameplayTests.Load();
        // At 2.1 s Guard_Watch is aware of the player, so it is killed while alerted.
        Drive.Frames(2.1f);
        EnemyHealth guard = Get<EnemyHealth>("Guard_Watch");
        Assert.True(guard._EnemyBrain.isAwareOfPlayer);
        guard.DamageAquired(Hit(guard.transform.position, WeaponParameters.Weapon.Melee, WeaponParameters.AttackMode.CRITICALHIT, 0));
        // After 1.2 s to settle, the voice is checked on each of 140 frames, about 4.7 s, so even
        // a brief sound fails rather than only one still playing at a final check.
        Drive.Frames(1.2f);
        AudioSource voice = guard.GetComponent<AudioSource>();
        for (int i = 0; i < 140; i++)
        {
            Host.Step(1f / 30f);
            Assert.False(voice.isPlaying);
        }
    }

    [Fact]
    public void ASoldierSeesOnlyInsideItsConeAndRunsOneAILoop()
    {
        GameplayTests.Load();
        GameObject.Find("Guard_Watch").SetActive(false);
        TheEnemyHealth soldier = Get<TheEnemyHealth>("Enemy_Watch");
        // The player, 28 units away, stands 80 degrees off the soldier's facing; its cone is 60.
        soldier.transform.eulerAngles = new Vector3(0, 215, 0);
        // 14 s with the player outside the cone leave the soldier unaware.
        Drive.Frames(14);
        Assert.False(soldier._theEnemyMovent.isAwareOfPlayer);
        // Facing the player puts it in the middle of the cone for the next 360 frames, 12 s.
        soldier.transform.LookAt(GameObject.Find("TheShooter").transform);
        // Shots are found by position: objects named One shot audio within 0.5 of the movement
        // component's transform.
        Transform brain = soldier._theEnemyMovent.transform;
        // The set lets each one-shot object count once however many frames it lives, and shots
        // records the Time.time of the frame it first appears in.
        HashSet<GameObject> seen = new HashSet<GameObject>();
        List<float> shots = new List<float>();
        for (int i = 0; i < 360; i++)
        {
            Host.Step(1f / 30f);
            foreach (GameObject g in Host.AllGameObjects())
                if (g.name == "One shot audio" && Vector3.Distance(g.transform.position, brain.position) < 0.5f && seen.Add(g))
                    shots.Add(Time.time);
        }
        Assert.True(soldier._theEnemyMovent.isAwareOfPlayer);
        // Times have a resolution of one 1/30 s frame, so the 0.25 s floor checked below sits
        // under the 0.3 s shortest tick with room for a frame of rounding.
        Assert.True(shots.Count >= 4);
        // One AI loop ticks every 0.3 to 0.6 s and fires at most once a tick.
        for (int i = 1; i < shots.Count; i++)
            Assert.True(shots[i] - shots[i - 1] > 0.25f);
    }

    [Fact]
    public void SearchAndHideLookNoFartherThanTheSoldierSees()
    {
        GameplayTests.Load();
        GameObject.Find("Guard_Watch").SetActive(false);
        // A hall on layer 0 fills the level, so no open space lies along any ray; a wall keeps the
        // player out of the soldier's sight, and a crate on layer 14 stands by as cover.
        new GameObject("Hall").AddComponent<BoxCollider>().size = new Vector3(400, 4, 400);
        GameObject wall = new GameObject("Wall_Between"), crate = new GameObject("Crate");
        // The wall, 2 by 4 by 2, is put halfway between the soldier and AimingPoint once the scene
        // has run 10.2 s.
        wall.AddComponent<BoxCollider>().size = new Vector3(2, 4, 2);
        crate.AddComponent<BoxCollider>();
        crate.layer = 14;
        TheEnemyHealth soldier = Get<TheEnemyHealth>("Enemy_Watch");
        TheEnemyMovement brain = soldier._theEnemyMovent;
        // After 10.2 s of frames Time.time lies just past 10, whose whole seconds are a multiple
        // of 5; the check pins the clock before the AI is called by hand.
        Drive.Frames(10.2f);
        Assert.Equal(0, (int)Time.time % 5);
        // The soldier's aim target is set to the AimingPoint object, and the wall is centred
        // between it and the soldier.
        brain.AimingPoint = GameObject.Find("AimingPoint");
        wall.transform.position = (brain.transform.position + brain.AimingPoint.transform.position) / 2;
        crate.transform.position = brain.transform.position + Vector3.right * 2;
        // Seeding the last heard position with the soldier's own spot, then calling EnemyAIActive
        // once, lets the test read back the point the AI picks to search; RequireReceiver makes a
        // missing method an error.
        EnemyHearingAndCommunication.LastPositionOfPlayerWhenSoundWasHeard = soldier.transform.position;
        brain.SendMessage("EnemyAIActive", null, SendMessageOptions.RequireReceiver);
        Vector3 searched = EnemyHearingAndCommunication.LastPositionOfPlayerWhenSoundWasHeard;
        // The search point stays at the soldier's height and no farther than RangeOfView + 1 from
        // it.
        Assert.Equal(soldier.transform.position.y, searched.y);
        Assert.InRange(Vector3.Distance(searched, soldier.transform.position), 0, brain.RangeOfView + 1);
        // InvokeHide picks a cover object; the agent's destination must lie at least 1 and at most
        // RangeOfView + 1 from that object's collider centre.
        brain.SendMessage("InvokeHide", null, SendMessageOptions.RequireReceiver);
        Vector3 cover = brain.HiddenSpotObject.GetComponent<Collider>().bounds.center;
        Assert.InRange(Vector3.Distance(brain.navMeshAgent.destination, cover), 1, brain.RangeOfView + 1);
    }

    [Fact]
    public void ExactlyZeroHealthStaysAliveAndTheExplosiveThrowsTheRagdollFromTheShooter()
    {
        GameplayTests.Load();
        Drive.Frames(0.1f);
        TheEnemyHealth soldier = Get<TheEnemyHealth>("Enemy_Patrol");
        RagdollProbe probe = soldier.gameObject.AddComponent<RagdollProbe>();
        Vector3 at = soldier.transform.position;
        // Health is set to 30 after 0.1 s of frames, so the scene's own start-up cannot overwrite
        // it.
        soldier.Health = 30;
        // A melee hit of power 0 is expected to take all 30, so melee damage does not come from
        // the power field alone; landing exactly on 0 keeps the soldier armed, moving and without
        // a ragdoll.
        soldier.DamageAquired(Hit(at, WeaponParameters.Weapon.Melee, WeaponParameters.AttackMode.NORMAL, 0));
        Assert.Equal(0, soldier.Health);
        Assert.True(soldier.MyGun.activeSelf && soldier._theEnemyMovent.enabled);
        Assert.Null(probe.Message);
        // An explosive hit of power 1 at 0 health then kills it and picks the explosion ragdoll
        // rather than the plain one.
        soldier.DamageAquired(Hit(at, WeaponParameters.Weapon.Explosive, WeaponParameters.AttackMode.NORMAL, 1));
        Assert.Equal("ActivateRagdollExplosion", probe.Message);
    }

    [Fact]
    public void AShotIsHeardRaisesTheAlarmAndTheAlarmEnemiesSetOff()
    {
        GameplayTests.Load();
        GameObject.Find("Guard_Watch").SetActive(false);
        Drive.Frames(0.5f);
        // The alarm group starts inactive; it is fetched from Host.AllGameObjects with LINQ First,
        // which throws if no object has that name.
        GameObject alarm = Host.AllGameObjects().First(g => g.name == "AlarmEnemies");
        Assert.False(alarm.activeSelf);
        // At z 25 the bullet sound lies inside the bullet range that the hearing theory brackets
        // between 29 and 31 on this line.
        Vector3 at = new Vector3(-40, 1, 25);
        Hear(SoundSources.Source.BULLET, at);
        // Hearing sets SoundHeard and switches the alarm group on within the same call, before any
        // frame runs.
        Assert.True(Get<EnemyController>("Guard_Static").SoundHeard);
        Assert.True(alarm.activeSelf);
        Drive.Frames(1);
        // A forward z above 0.999 means Guard_Static faces +z to within about 2.6 degrees after 1
        // s.
        Assert.True(Get<Transform>("Guard_Static").forward.z > 0.999f);
        Drive.Frames(6);
        TheEnemyMovement runner = Get<TheEnemyHealth>("Enemy_alarm")._theEnemyMovent;
        Assert.True(runner.SoundHeard);
        // After 6 s more, the alarm's soldier has heard too and heads for the sound: the (1,0,1)
        // mask compares x and z only, each within 0.2, ignoring height.
        Assert.True(TheEnemyMovement.FuzzyVectorComparision(runner.navMeshAgent.destination, at, new Vector3(1, 0, 1), 0.2f));
    }

    [Theory]
    [InlineData(SoundSources.Source.FOOTSTEPS, 9, true)]
    [InlineData(SoundSources.Source.FOOTSTEPS, 11, false)]
    [InlineData(SoundSources.Source.HURT, 11, false)]
    [InlineData(SoundSources.Source.BULLET, 29, true)]
    [InlineData(SoundSources.Source.BULLET, 31, false)]
    [InlineData(SoundSources.Source.EXPLOSION, 49, true)]
    [InlineData(SoundSources.Source.EXPLOSION, 51, false)]
    public void TheHearingRangeDependsOnTheKindOfSound(SoundSources.Source kind, float distance, bool heard)
    {
        GameplayTests.Load();
        Drive.Frames(0.1f);
        // The sound sits at z = distance on the line x = -40, y = 1, and each pair brackets a
        // range: footsteps heard at 9 but not 11, bullets at 29 not 31, explosions at 49 not 51; a
        // hurt sound is not heard at 11.
        Hear(kind, new Vector3(-40, 1, distance));
        Assert.Equal(heard, Get<EnemyController>("Guard_Static").SoundHeard);
    }

    [Fact]
    public void TheSpawnerMakesElevenEnemiesTenSecondsInThenOneEverySix()
    {
        GameplayTests.Load();
        // Counts spawned clones by name each time it is called.
        System.Func<int> spawned = () => Host.AllGameObjects().Count(g => g.name == "SpawnEnemy(Clone)");
        // None exist at 9.9 s and one by 10.1 s.
        Drive.Frames(9.9f);
        Assert.Equal(0, spawned());
        Drive.Frames(0.2f);
        Assert.Equal(1, spawned());
        Drive.Frames(6);
        Assert.Equal(2, spawned());
        // At one every 6 s, spawns at 10, 16, ..., 76 would make twelve by 76.1 s; eleven means
        // the spawner stops there.
        Drive.Frames(60);
        Assert.Equal(11, spawned());
    }

    [Fact]
    public void FuzzyComparisonChecksOnlyTheMarkedAxesWithinTheError()
    {
        // The differences are x 0.4, y 5 and z 0.5.
        Vector3 a = new Vector3(1, 5, 1), b = new Vector3(1.4f, 0, 0.5f);
        // Passes with z exactly at the error, so the bound is inclusive, and axes are checked one
        // by one: the combined x and z distance, about 0.64, is beyond 0.5.
        Assert.True(TheEnemyMovement.FuzzyVectorComparision(a, b, new Vector3(1, 0, 1), 0.5f));
        // Marking y brings in its difference of 5.
        Assert.False(TheEnemyMovement.FuzzyVectorComparision(a, b, new Vector3(1, 1, 1), 0.5f));
        // An error of 0.3 is below the x difference of 0.4.
        Assert.False(TheEnemyMovement.FuzzyVectorComparision(a, b, new Vector3(1, 0, 1), 0.3f));
    }
}

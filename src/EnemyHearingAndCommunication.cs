/*
 * Turns a gameplay sound into hearing events for enemies. The sound kind sets the radius:
 * footsteps and hurt 10, bullets 30, explosions 50, coins a whole number from 10 to 14, and any
 * other kind 0. Bullets and explosions also call TriggerAlarm. Every collider on layer 13 inside
 * that radius whose object is tagged ENEMYBRAIN gets SoundReceiver through SendMessage, and the
 * static LastPositionOfPlayerWhenSoundWasHeard is set to the sound's position.
 */
using UnityEngine;

public class EnemyHearingAndCommunication:MonoBehaviour
{
	public LevelManager levelMgr;
	public static Vector3 LastPositionOfPlayerWhenSoundWasHeard;
	
		
    public void SendSoundToEnemy(SoundSources s)
    {
        float Range = 0;

        if (s.source == SoundSources.Source.FOOTSTEPS)
        {
            Range = 10f;
        }
        else if (s.source == SoundSources.Source.HURT)
        {
            Range = 10f;
        }
        else if (s.source == SoundSources.Source.EXPLOSION)
        {
            Range = 50f;
			levelMgr.TriggerAlarm();
        }
        else if (s.source == SoundSources.Source.BULLET)
        {
            Range = 30f;
			levelMgr.TriggerAlarm();
        }
        else if(s.source == SoundSources.Source.COIN)
        {
            Range = UnityEngine.Random.Range(10,15);
        }
        int layerMask = 1 << 13;
        Collider[] all = Physics.OverlapSphere(s.SourceLocation, Range, layerMask);
		
		LastPositionOfPlayerWhenSoundWasHeard = s.SourceLocation;
		
        for (int i = 0; i < all.Length; i++)
        {
            GameObject go = all[i].gameObject;

            if (go.tag == "ENEMYBRAIN")
            {
                if (!s.Exclude)
                {
                    go.SendMessage("SoundReceiver", s, SendMessageOptions.DontRequireReceiver);

                }
                else if (!go.transform.IsChildOf(s.Exclude.transform))
                {
                    go.SendMessage("SoundReceiver", s, SendMessageOptions.DontRequireReceiver);
                }

            }

        }
    }

    public void CallBackUp(SoundSources s)
    {

    }

}

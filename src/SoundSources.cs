/*
 * Data for one sound event: where it happened and what made it.
 */
using UnityEngine;

public class SoundSources
{

	public Vector3 SourceLocation;
	public Source source;


   public enum Source
   {
	   FOOTSTEPS,
	   HURT,
	   BULLET,
       EXPLOSION,
       COIN,
   }

   public GameObject Exclude;
}

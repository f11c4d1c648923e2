// Part of the Unity engine stand-in: AudioSource (isPlaying until the last started sound ends).
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        [NonSerialized] float endTime = float.MinValue;
        [NonSerialized] bool temporary;

        public bool isPlaying { get { return Time.time < endTime; } }

        public void Play() { endTime = Time.time + clip.length; }

        /// <summary>
        /// In this stub volumeScale is ignored and only the end time is tracked, whereas Unity
        /// scales the shot's loudness by volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { endTime = Math.Max(endTime, Time.time + clip.length); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource s = go.AddComponent<AudioSource>();
            s.clip = clip;
            s.temporary = true;
            s.Play();
        }

        void Update() { if (temporary && !isPlaying) Destroy(gameObject); }
    }
}
